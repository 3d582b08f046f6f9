/*
 * Renders a 2D scene with legacy OpenGL and makes text labels for it. drawing2D sets up GL state,
 * sets an orthographic projection over [xmin, xmax] × [ymin, ymax] and converts between that world
 * range and pixel coordinates, then paints the Scene's parts in a fixed order. Label turns a
 * string into a Bitmap with GDI+, uploads it as a texture and draws it as a textured quad around a
 * set anchor point. glLoad must run before glResize and glPaint, and a Label needs
 * SetLabelParameters before DrawLabel.
 */
using System.Linq;
using OpenTK.Graphics.OpenGL;
using OpenTK;
using System.Drawing;
using System.Windows.Forms;
using System;
using TORNEVAN.Poly2Tri;
using TORNEVAN;

namespace TORNEVAN.Graphics2D
{
    public class drawing2D
    {
        #region Scene description

        /// <summary>
        /// Pixel size of the drawing surface; used for the viewport and for both coordinate
        /// conversions.
        /// </summary>
        public int w { get; set; }
        public int h { get; set; }

        /// <summary>
        /// Pixel offset of the GL surface, added only by worldToScreen so its result lands in the
        /// surrounding window's coordinates.
        /// </summary>
        public int glCornerX { get; set; }
        public int glCornerY { get; set; }

        /// <summary>
        /// field of reference for graph function
        /// </summary>
        protected double xmax = 1, ymax = 1;

        /// <summary>
        /// field of reference for graph function
        /// </summary>
        protected double xmin = -1, ymin = -1;

        public Scene scene = new Scene();

        #endregion

        #region OpenGL Functions

        public void glLoad()
        {
            GL.Enable(EnableCap.DepthTest);
            // Everything is drawn at z = 0 in painter's order, so a later item must pass on equal depth.
            GL.DepthFunc(DepthFunction.Lequal);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.Multisample);
            GL.Hint(HintTarget.PointSmoothHint, HintMode.Nicest);
            GL.Hint(HintTarget.LineSmoothHint, HintMode.Nicest);
        }

        public void glResize()
        {
            // Replaces the projection matrix so repeated resizes don't stack ortho transforms.
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.ClearColor(Color.White);

            // With the default ±1 bounds, world coordinates span [-1, 1] on both axes, which is
            // the range worldToScreen and screenToWorld assume.
            GL.Ortho(xmin, xmax, ymin, ymax, -1, 1); // Обзор в два раза больше поля рисования
            GL.Viewport(0, 0, w, h); // Использовать всю поверхность элемента GLControl

        }

        public void glPaint()
        {
            // Depth is cleared each frame too, since the Lequal test would otherwise compare
            // against the previous frame.
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.Enable(EnableCap.LineSmooth);
            // Standard alpha blending, so transparent label backgrounds and translucent colors
            // show what was drawn underneath.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.Enable(EnableCap.Blend);
            DrawScene();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Maps world [-1, 1] to pixels with y flipped. For example, w = 800, x = 0.5 gives 0.5·400
        /// + 400 = 600, and h = 600, y = 0.5 gives 300 − 150 = 150. The corner offset and the fixed
        /// −10/−7 shifts are then added.
        /// </summary>
        public System.Drawing.Point worldToScreen(double x, double y)
        {
            System.Drawing.Point p = new System.Drawing.Point();

            // w / 2 and h / 2 are integer divisions, so an odd size drops half a pixel.
            x *= w / 2;
            y *= h / 2;
            int _x = (int)(x + w / 2);
            int _y = (int)(h / 2 - y);

            _x += glCornerX - 10;
            _y += glCornerY - 7;

            p.X = _x;
            p.Y = _y;
            return p;
        }

        /// <summary>
        /// Inverse of the centring step in worldToScreen, without the corner offsets: x = 600 with
        /// w = 800 gives (600 − 400) / 400 = 0.5.
        /// </summary>
        public double[] screenToWorld(double x, double y)
        {
            double _x = x - w / 2;
            double _y = h / 2 - y;

            double[] p = new double[2];
            p[0] = _x / (w / 2);
            p[1] = _y / (h / 2);
            return p;
        }

        /// <summary>
        /// Draw order is paint order: later calls cover earlier ones because every item passes the
        /// Lequal depth test. The grid is at the bottom and the quote is on top. Only one of the
        /// two polygon-editing overlays is drawn, and dragging takes priority.
        /// </summary>
        internal void DrawScene()
        {
            scene.grid.draw();

            if (scene.plate.dragvertex)
            {
                scene.editPoligon.draw();
            }
            else if (scene.plate.addvertexMode)
            {
                scene.addvertex.drawEditPolygon();
            }

            scene.plate.draw();
            scene.cornerSquare.draw();
            scene.axis.draw();

            if (scene.slotted.enable)
            {
                scene.slotted.draw();
            }

            if (scene.profile.enable)
            {
                scene.profile.draw();
            }

            scene.anchors.draw();
            // Drawn after all anchors so the selected ones appear on top of them.
            scene.anchors.drawSelected();

            if (scene.anchors.dragAnchor || scene.anchors.addAnchorMode)
            {
                scene.moveanchor.draw();
            }

            if (scene.quote.enable)
            {
                scene.quote.draw();
            }
        }
        #endregion
    }

    public class Label
    {
        protected internal int id { get; set; }

        protected internal int type { get; set; }

        private bool NPOTisSupported;

        /// <summary>
        /// Number of characters, weighted, that sets the label's width. DrawLabel makes the quad
        /// 2·l_dim·figures wide.
        /// </summary>
        private double figures;

        public string label;
        public string name;
        private Bitmap tmp;
        private uint Texture;
        private Color labelColor;
        private Color labelBackground;

        /// <summary>
        /// Half-height of the label quad and half-width per counted figure, in world units.
        /// </summary>
        private float l_height = 0.03f;
        private float l_dim = 0.014f;

        private int intWidth;
        private int intHeight;
        private int powerWidth = 1; // Удобства ради, уже является степенью 2-ки
        private int powerHeight = 1;
        /// <summary>
        /// Share of the bitmap that the text covers. It becomes the far texture coordinate, so
        /// power-of-two padding is not shown.
        /// </summary>
        private float widthRatio;
        private float heightRatio;

        private float startX;
        private float startY;

        /// <summary>
        /// Formats with at most one decimal. Dots and minus signs count as half a figure, because
        /// they are narrower. "-12.5" has length 5 and becomes 5 − 0.5 − 0.5 = 4.
        /// </summary>
        internal Label(decimal input, string name)
        // Для числового лэйбла подсчитывает количество цифр
        {
            type = 2;

            this.name = name;
            this.label = input.ToString("0.#");
            figures = label.Length;
            if (label.Contains('.')) figures -= 0.5;
            if (label.Contains('-')) figures -= 0.5;
        }

        internal Label(string text, int fig, string name = "")
        {
            this.type = 2;

            this.name = name;
            this.figures = fig;
            this.label = text;
        }

        internal void setText(string text)
        {
            this.label = text;

            // The colors depend on type. Types 0 and 1 leave the background as it was. A type
            // outside 0–4 keeps the previous colors.
            if (type == 0) // Параметры Y-прикрутки
            {
                labelColor = Color.FromArgb(255, 0, 0, 0);
            }
            else if (type == 1) // label для числа Y-прикрутки зелёным цветом 
            {
                labelColor = Color.FromArgb(100, Color.Green);
            }
            else if (type == 2) // label для реального числа размера и BC красным цветом, прозрачный фон
            {
                labelColor = Color.FromArgb(255, 225, 25, 25);
                labelBackground = Color.FromArgb(0, Color.Transparent);
            }
            else if (type == 3) // label для числа размера и BC черным цветом, прозрачный фон
            {
                labelColor = Color.FromArgb(255, 0, 0, 0);
                labelBackground = Color.FromArgb(0, Color.Transparent);
            }
            else if (type == 4) // label для числа размера и BC синим цветом, прозрачный фон
            {
                labelColor = Color.FromArgb(255, 25, 25, 250);
                labelBackground = Color.FromArgb(0, Color.Transparent);
            }

            // Each call builds a new bitmap and a new GL texture from the current text and colors.
            tmp = CreateBitmapImage(label);
            Texture = (uint)LTexture(tmp);
        }

        /// <summary>
        /// Установка позиции строки
        /// Рекомендации
        /// dImageWidth = .014f;
        /// dImageHeight = .03f;
        /// </summary>
        internal void SetLabelParameters(float startX, float startY)
        {
            this.startX = startX;
            this.startY = startY;
        }

        /// <summary>
        /// Отрисовка лейбла, не забудте указать лейбл через setText()
        /// И установить его позицию через SetLabelParameters()
        /// </summary>
        internal void DrawLabel(bool NPOT)
        {
            // Set before setText, because CreateBitmapImage reads it to choose padded or exact
            // bitmap sizes.
            NPOTisSupported = NPOT;
            setText(label);

            // A zero name means no texture was made, so the currently bound texture stays in
            // place.
            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }

            // Near-opaque white: under GL's default modulate texture environment the texel colors
            // pass through almost unchanged.
            Color colour = Color.FromArgb(254, Color.White);
            GL.Color4(colour);

            GL.Enable(EnableCap.Texture2D);

            // Texture t = 0 is mapped to the top edge (startY + l_height). This matches the
            // bitmap's first uploaded row being its top row, so the text is not mirrored.
            GL.Begin(BeginMode.Quads);
            GL.TexCoord2(0, 0);
            GL.Vertex2(startX - l_dim * figures, startY + l_height);

            GL.TexCoord2(widthRatio, 0);
            GL.Vertex2(startX + l_dim * figures, startY + l_height);

            GL.TexCoord2(widthRatio, heightRatio);
            GL.Vertex2(startX + l_dim * figures, startY - l_height);

            GL.TexCoord2(0, heightRatio);
            GL.Vertex2(startX - l_dim * figures, startY - l_height);
            GL.End();
            GL.Disable(EnableCap.Texture2D);
        }

        private Bitmap CreateBitmapImage(string sImageText)
        {
            // The 1×1 bitmap exists only to get a Graphics for MeasureString. The real size is
            // known only after measuring.
            Bitmap bmpImage = new Bitmap(1, 1);
            Font font = new Font("Arial", 48, FontStyle.Bold, GraphicsUnit.Pixel);
            Graphics graphics = Graphics.FromImage(bmpImage);

            intWidth = (int)(graphics.MeasureString(sImageText, font).Width); // Рассчет ширины растра
            intHeight = (int)graphics.MeasureString(sImageText, font).Height; // Рассчет высоты растра

            // Without non-power-of-two support, the bitmap is padded to powers of two. A 100×55
            // text gives 128×64 and ratios 0.78125 and 0.859375.
            if (!NPOTisSupported)
            {
                while (powerWidth < intWidth)
                {
                    powerWidth *= 2; // Рассчет 2-ной степени нового размера растра
                }
                while (powerHeight < intHeight)
                {
                    powerHeight *= 2; // Рассчет 2-ной степени нового размера растра
                }

                widthRatio = (float)intWidth / (float)powerWidth;
                heightRatio = (float)intHeight / (float)powerHeight;
                bmpImage = new Bitmap(bmpImage, new Size(powerWidth, powerHeight)); // Создание растра нового размера
            }
            else
            {
                widthRatio = 1.0f;
                heightRatio = 1.0f;
                bmpImage = new Bitmap(bmpImage, new Size(intWidth, intHeight));
            }

            // A fresh Graphics is needed because the previous one belongs to the discarded 1×1
            // bitmap.
            graphics = Graphics.FromImage(bmpImage);
            // Filling first means the padded area has the background color. With the transparent
            // types it blends away.
            graphics.Clear(labelBackground); // Заполнение растра фоновым цветом
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.DrawString(sImageText, font, new SolidBrush(labelColor), 0, 0);
            graphics.Flush();
            return (bmpImage); // Возврат Bitmap-объекта
        }

        /// <summary>
        /// Creates a texture, stores its name in id as well as returning it, sets clamp wrapping so
        /// the padded edge doesn't bleed in, and uploads the bitmap.
        /// </summary>
        private int LTexture(Bitmap bmp)
        {
            id = GL.GenTexture(); // Генерация имени текстуры 
            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter,
            (int)TextureMinFilter.Linear); // Установка параметров текстуры
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter,
            (int)TextureMagFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS,
            (int)TextureWrapMode.ClampToEdge);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT,
            (int)TextureWrapMode.ClampToEdge);

            // Locks as 32bpp ARGB. In memory the bytes are ordered B, G, R, A, which is why the
            // upload uses Bgra.
            System.Drawing.Imaging.BitmapData bmp_data = bmp.LockBits(
            new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
            System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // A 4-byte alignment fits because every 32-bit pixel row is a multiple of 4 bytes.
            GL.PixelStore(PixelStoreParameter.UnpackAlignment, 4);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp_data.Width, bmp_data.Height, 0,
            OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);

            bmp.UnlockBits(bmp_data); // Разблокировка растра
            // Overrides the Linear minification filter set above, so a shrunken label samples
            // nearest texels.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter,
            (int)TextureMinFilter.Nearest); // Установка параметров текстуры
            return id; // Возврат имени текстуры
        }

    }
}
