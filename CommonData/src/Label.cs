/*
 * Draws a text string as a textured, camera-facing quad in an OpenGL scene. setText picks a colour
 * from type, renders the text with GDI+ into a bitmap (padded to powers of two when NPOT textures
 * are off) and uploads it as a new texture. SetLabelParameters stores the anchor, offset and view
 * angles and works out the distance to a view point. DrawLabel reads those stored fields, so
 * SetLabelParameters must run first. Each DrawLabel call rebuilds the texture, scales the quad by
 * a perspective factor, emits four textured vertices and records the drawn corners. Convert
 * projects a world point to pixel coordinates.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Drawing;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CommonData
{
    public class Label
    {
        /// <summary>
        /// Set by DrawLabel just before setText, and read by CreateBitmapImage to choose between
        /// the exact text size and a power-of-two texture size.
        /// </summary>
        private bool NPOTisSupported = false;
        public int id { get; set; }
        /// <summary>
        /// Width of the text in character units, used as a multiplier of l_dim for the quad's
        /// half-width. A decimal point or a minus sign counts as half a character.
        /// </summary>
        private double figures; 

        public string label;
        /// <summary>
        /// l_height is the quad's half-height and l_dim its half-width per figure, both in world
        /// units. DrawLabel scales them only for the duration of a draw.
        /// </summary>
        public float l_height = 0.025f;
        public float l_dim = 0.015f;
        public string name;
        public decimal value;

        /// <summary>
        /// The last bitmap rendered by setText, kept until the next setText call disposes it.
        /// </summary>
        private Bitmap tmp;
        /// <summary>
        /// Texture name from the last LTexture call; DrawLabel binds it only when it is not 0.
        /// </summary>
        private uint Texture;
        /// <summary>
        /// Start at 1 and are doubled until they cover the measured text. As fields, they keep
        /// their size from earlier calls and are never made smaller.
        /// </summary>
        private int powerWidth = 1;
        private int powerHeight = 1;
        /// <summary>
        /// Selects the text colour in setText: 0 and 3 black, 1 blue, 2 red. Every constructor sets
        /// it to 0.
        /// </summary>
        public int type { get; set; }
        /**********
        * type = 0 : nero, bisogna mettere il figures
            *               input decimal, name
        * type = 1 : blue 

        * type = 2 : rosso, bisogna mettere anche figures se non c'è
        * type = 3 : nero, bisogna mettere anche figures sempre
                * 
                * 
        * **************/
        public Color labelColor;
        /// <summary>
        /// Filled by SetLabelParameters and left at 0 until that method runs.
        /// </summary>
        public double distFromCamera = 0;

        /// <summary>
        /// Corners of the quad as last drawn, using the scaled l_dim and l_height. Both stay at
        /// their default until the first DrawLabel.
        /// </summary>
        public Vector3 topLeftPoint;
        public Vector3 btmRightPoint;
        /// <summary>
        /// intWidth and intHeight hold the measured text size in pixels. widthRatio and heightRatio
        /// hold the fraction of the texture that the text fills, used as the far texture
        /// coordinates.
        /// </summary>
        private int intWidth, intHeight;
        private float widthRatio, heightRatio;

        /// <summary>
        /// The displayed text comes from input while value is stored separately. figures starts as
        /// the string length; for example, -12.5 gives "-12.5", which is 5, minus 0.5 for the point
        /// and 0.5 for the minus, so 4.
        /// </summary>
        public Label(decimal input, string name, decimal value)
        {
            distFromCamera = 0;
            this.type = 0;
            this.name = name;
            this.value = value;
            label = input.ToString();
            figures = label.Length;
            // decimal.ToString follows the current culture, so the separator can be a point or a
            // comma, and both are checked.
            if (label.Contains('.') || label.Contains(','))
            {
                figures = figures - 0.5;
            }
            if (label.Contains('-'))
            {
                figures = figures - 0.5;
            }
        }

        /// <summary>
        /// Same as the constructor above, except that value is taken from input itself.
        /// </summary>
        public Label(decimal input, string name)
        {
            distFromCamera = 0;
            this.type = 0;
            this.name = name;
            this.value = input;
            label = input.ToString();
            figures = label.Length;
            if (label.Contains('.') || label.Contains(','))
            {
                figures = figures - 0.5;
            }
            if (label.Contains('-'))
            {
                figures = figures - 0.5;
            }
        }

        /// <summary>
        /// figures is taken as given and is not derived from the text, so the caller decides how
        /// wide the quad is.
        /// </summary>
        public Label(string text, int fig, string name = "")
        {
            distFromCamera = 0;
            this.type = 0;
            this.name = name;
            this.figures = fig;
            label = text;
        }

        /// <summary>
        /// Chooses the colour before rendering, because CreateBitmapImage builds its brush from
        /// labelColor. A type outside 0 to 3 keeps the previous colour. LTexture issues GL calls,
        /// so an OpenGL context must be current.
        /// </summary>
        internal void setText(String text)
        {
            label = text;
            if (this.type == 0)
            {
                labelColor = Color.FromArgb(255, 0, 0, 0);
            }
            else if (this.type == 1)
            {
                labelColor = Color.FromArgb(255, 25, 25, 225);
            }
            else if (this.type == 2)
            {
                labelColor = Color.FromArgb(255, 225, 25, 25);
            }
            else if(this.type == 3)
            {
                labelColor = Color.Black;
            }
            // Every call makes a new bitmap and a new texture id; the earlier bitmap is released
            // here, the earlier texture by the scene after each frame.
            if (tmp != null)
            {
                tmp.Dispose();
            }
            tmp = CreateBitmapImage(label);
            Texture = (uint)LTexture(tmp);
        }

        private float DegreeToRadian(float angle)
        {
            return (float)Math.PI * angle / 180.0f;
        }

        private float RadianToDegree(float angle)
        {
            return angle * (float)(180.0 / Math.PI);
        }

        /// <summary>
        /// The angle is in degrees, theta and phi in radians. Xpos, Ypos and Zpos are the quad's
        /// top-left corner; distFromCamera is its distance from a view point on a sphere of radius zoom.
        /// </summary>
        public void SetLabelParameters(float startX, float startY, float startZ, float distance, double zoom, double angle = 0, double theta = 0, double phi = 0)
        {
            // The raw arguments are stored first, so DrawLabel can use startX, startY, startZ,
            // distance, theta and phi later.
            this.startX = startX;
            this.startY = startY;
            this.startZ = startZ;
            this.distance = distance;
            this.angle = angle;
            this.theta = theta;
            this.phi = phi;

            // The formulas below use the converted field, as DrawLabel does.
            this.angle = DegreeToRadian((float)angle);

            // The result equals the first (top-left) vertex DrawLabel emits, but it uses the
            // unscaled l_dim and l_height.
            Zpos = startZ + distance * Math.Cos(this.angle) + l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta);
            Xpos = startX + distance * Math.Sin(this.angle) - l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta);
            Ypos = startY + l_height * Math.Cos(phi);

            // The view point lies on a sphere of radius zoom: theta turns about Y and phi raises
            // it. For example, theta = 0, phi = 0 and zoom = 10 give (0, 0, 10).
            povX = (float)(zoom * Math.Sin(theta) * Math.Cos(phi));
            povZ = (float)(zoom * Math.Cos(theta) * Math.Cos(phi));
            povY = (float)(zoom * Math.Sin(phi));

            // Straight-line distance between the top-left corner and the view point.
            distFromCamera = Math.Sqrt(Math.Pow((Xpos - povX), 2) + Math.Pow((Ypos - povY), 2) + Math.Pow((Zpos - povZ), 2));
        }

        /// <summary>
        /// A call with one argument binds to the DrawLabel(bool) overload below by C# overload
        /// rules, so this version runs only when factor is passed explicitly. It divides the scaled
        /// size by factor and applies only upper caps.
        /// </summary>
        public void DrawLabel(bool NPOT, float factor = 1)
        {
            // Blending lets the transparent bitmap background show through. Turning depth writes
            // off keeps the label's quad out of the depth buffer, and both settings are reset at
            // the end.
            GL.Enable(EnableCap.Blend);
            GL.DepthMask(false);

            NPOTisSupported = NPOT;
            // Rebuilds the bitmap and texture from the current label on every draw, after
            // NPOTisSupported has been set for this call.
            setText(label);
            
            // Overwrites the Xpos, Ypos and Zpos that SetLabelParameters stored, using a different
            // formula, only to feed the perspective factor below.
            Zpos = (startZ + distance) * Math.Cos(angle);
            Xpos = (startX + distance) * Math.Sin(angle);
            Ypos = -startY * Math.Cos(angle);

            // A unit vector toward the view point; unlike SetLabelParameters, it is not multiplied
            // by zoom.
            povX = (float)Math.Sin(theta) * Math.Cos(phi);
            povZ = (float)Math.Cos(theta) * Math.Cos(phi);
            povY = (float)(Math.Sin(phi));

            // Shrinks the label as its position lies further along the view direction. For
            // example, a dot product of 3 with Zfit 15 gives 1 - 3/15 = 0.8.
            myProspective = 1 - ((Xpos * povX + Zpos * povZ + Ypos * povY) / Zfit);
            
            // l_dim and l_height are scaled in place for this draw and restored at the end; the
            // caps below bound the result.
            float baseDim = l_dim;
            float baseHeight = l_height;
            // With the defaults and a factor of 0.8: l_dim is 0.015 × 15 × 0.8 = 0.18 and l_height
            // is 0.025 × 15 × 0.8 = 0.3.
            l_dim = l_dim * Zfit * (float)myProspective / factor;
            l_height = l_height * Zfit * (float)myProspective / factor;

            if (l_dim > 5)
            { 
                l_dim = 5; 
            }
            if (l_height > 15)
            {
                l_height = 15;
            }
            if (Texture != 0)
            { 
                GL.BindTexture(TextureTarget.Texture2D, Texture); 
            }
            
            // The quad is centred at the anchor plus distance along the angle. Its horizontal edge
            // runs along (cos theta, 0, -sin theta) and its vertical edge is tilted by phi.
            // Vertices go top-left, top-right, bottom-right, bottom-left, so the texture's first
            // row is at the top.
            GL.Begin(BeginMode.Quads);
            
            GL.TexCoord2(0, 0); GL.Vertex3(startX + distance * Math.Sin(angle) - l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta), startY + l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) + l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta));
            GL.TexCoord2(widthRatio, 0); GL.Vertex3(startX + distance * Math.Sin(angle) + l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta), startY + l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) - l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta));
            GL.TexCoord2(widthRatio, heightRatio); GL.Vertex3(startX + distance * Math.Sin(angle) + l_dim * figures * Math.Cos(theta) + l_height * Math.Sin(phi) * Math.Sin(theta), startY - l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) - l_dim * figures * Math.Sin(theta) + l_height * Math.Sin(phi) * Math.Cos(theta));
            GL.TexCoord2(0, heightRatio); GL.Vertex3(startX + distance * Math.Sin(angle) - l_dim * figures * Math.Cos(theta) + l_height * Math.Sin(phi) * Math.Sin(theta), startY - l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) + l_dim * figures * Math.Sin(theta) + l_height * Math.Sin(phi) * Math.Cos(theta));
            
            GL.End();
            
            // Taken before l_dim and l_height are restored, so the corners match the size actually
            // drawn. They equal the first and third vertices.
            topLeftPoint = new Vector3((float)(startX + distance * Math.Sin(angle) - l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta)),
                                    (float)(startY + l_height * Math.Cos(phi)),
                                    (float)(startZ + distance * Math.Cos(angle) + l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta)));
            btmRightPoint = new Vector3((float)(startX + distance * Math.Sin(angle) + l_dim * figures * Math.Cos(theta) + l_height * Math.Sin(phi) * Math.Sin(theta)),
                                    (float)(startY - l_height * Math.Cos(phi)),
                                    (float)(startZ + distance * Math.Cos(angle) - l_dim * figures * Math.Sin(theta) + l_height * Math.Sin(phi) * Math.Cos(theta)));
            
            l_dim = baseDim;
            l_height = baseHeight;
            GL.DepthMask(true);
            GL.Disable(EnableCap.Blend);
        }

        /// <summary>
        /// Same drawing as the overload above, but the scaled size is clamped both ways relative to
        /// Zfit instead of divided by a factor.
        /// </summary>
        public void DrawLabel(bool NPOT)
        {
            GL.Enable(EnableCap.Blend);
            GL.DepthMask(false);

            NPOTisSupported = NPOT;
            setText(label);

            Zpos = (startZ + distance) * Math.Cos(angle);
            Xpos = (startX + distance) * Math.Sin(angle);
            Ypos = -startY * Math.Cos(angle);

            povX = (float)Math.Sin(theta) * Math.Cos(phi);
            povZ = (float)Math.Cos(theta) * Math.Cos(phi);
            povY = (float)(Math.Sin(phi));

            myProspective = 1 - ((Xpos * povX + Zpos * povZ + Ypos * povY) / Zfit);

            float baseDim = l_dim;
            float baseHeight = l_height;
            l_dim = l_dim * Zfit * (float)myProspective / 1;
            l_height = l_height * Zfit * (float)myProspective / 1;

            // With Zfit 15, l_dim is kept within 0.15 to 0.2 and l_height within 0.3 to 0.375. A
            // scaled l_dim of 0.18 passes unchanged, while 0.25 becomes 0.2.
            if (l_dim > Zfit/75)
            {
                l_dim = Zfit/75;
            }
            if (l_height > Zfit/40)
            {
                l_height = Zfit/40;
            }
            if(l_dim < Zfit/100)
            {
                l_dim = Zfit/100;
            }
            if(l_height < Zfit/50)
            {
                l_height = Zfit/50;
            }
            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }

            GL.Begin(BeginMode.Quads);

            GL.TexCoord2(0, 0); GL.Vertex3(startX + distance * Math.Sin(angle) - l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta), startY + l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) + l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta));
            GL.TexCoord2(widthRatio, 0); GL.Vertex3(startX + distance * Math.Sin(angle) + l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta), startY + l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) - l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta));
            GL.TexCoord2(widthRatio, heightRatio); GL.Vertex3(startX + distance * Math.Sin(angle) + l_dim * figures * Math.Cos(theta) + l_height * Math.Sin(phi) * Math.Sin(theta), startY - l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) - l_dim * figures * Math.Sin(theta) + l_height * Math.Sin(phi) * Math.Cos(theta));
            GL.TexCoord2(0, heightRatio); GL.Vertex3(startX + distance * Math.Sin(angle) - l_dim * figures * Math.Cos(theta) + l_height * Math.Sin(phi) * Math.Sin(theta), startY - l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) + l_dim * figures * Math.Sin(theta) + l_height * Math.Sin(phi) * Math.Cos(theta));

            GL.End();

            topLeftPoint = new Vector3((float)(startX + distance * Math.Sin(angle) - l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta)),
                                    (float)(startY + l_height * Math.Cos(phi)),
                                    (float)(startZ + distance * Math.Cos(angle) + l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta)));
            btmRightPoint = new Vector3((float)(startX + distance * Math.Sin(angle) + l_dim * figures * Math.Cos(theta) + l_height * Math.Sin(phi) * Math.Sin(theta)),
                                    (float)(startY - l_height * Math.Cos(phi)),
                                    (float)(startZ + distance * Math.Cos(angle) - l_dim * figures * Math.Sin(theta) + l_height * Math.Sin(phi) * Math.Cos(theta)));

            // Restoring the base sizes stops the multiplication from compounding over repeated
            // draws.
            l_dim = baseDim;
            l_height = baseHeight;
            GL.DepthMask(true);
            GL.Disable(EnableCap.Blend);
        }

        /// <summary>
        /// Returns a new bitmap with the text drawn in labelColor at the top-left on a transparent
        /// background. As side effects, it sets intWidth, intHeight and the texture-coordinate
        /// ratios.
        /// </summary>
        private Bitmap CreateBitmapImage(String sImageText)
        {
            // This 1×1 bitmap only provides a Graphics object for MeasureString; it is disposed
            // once the real bitmap exists.
            Bitmap objBmpImage = new Bitmap(1, 1);

            // Create the Font object for the image text drawing.
            Font objFont = new Font("Arial", 48, FontStyle.Bold, GraphicsUnit.Pixel);

            // Create a graphics object to measure the text's width and height.
            Graphics objGraphics = Graphics.FromImage(objBmpImage);

            // This is where the bitmap size is determined.
            intWidth = (int)objGraphics.MeasureString(sImageText, objFont).Width;
            intHeight = (int)objGraphics.MeasureString(sImageText, objFont).Height;
            objGraphics.Dispose();
            Bitmap objMeasureBmp = objBmpImage;
            if (!NPOTisSupported)
            {
                // Doubling from the stored size; for example, a width of 130 gives 256 and a
                // widthRatio of 130/256 ≈ 0.51, so only the left part of the texture is mapped.
                while (powerWidth < intWidth) { powerWidth *= 2; }
                while (powerHeight < intHeight) { powerHeight *= 2; }
                widthRatio = (float)intWidth / (float)powerWidth;
                heightRatio = (float)intHeight / (float)powerHeight;
                // The resized copy is only a blank canvas of the right size; Clear below wipes
                // whatever was scaled into it.
                objBmpImage = new Bitmap(objBmpImage, new Size(powerWidth, powerHeight));
            }
            else
            {
                // With NPOT support the bitmap matches the text exactly, so the full texture is
                // mapped.
                widthRatio = 1;
                heightRatio = 1;
                objBmpImage = new Bitmap(objBmpImage, new Size(intWidth, intHeight));
            }
            objMeasureBmp.Dispose();

            // Create a new graphics object from the image.
            objGraphics = Graphics.FromImage(objBmpImage);

            // Clear the background with a fully transparent color.
            objGraphics.Clear(Color.FromArgb(0,255,255,255));

            // For good measure, draw the text with anti-aliasing.
            objGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            objGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // The using block disposes the brush; the Graphics and Font objects are disposed by
            // hand afterwards.
            using (SolidBrush objBrush = new SolidBrush(labelColor))
            {
                objGraphics.DrawString(sImageText, objFont,
                  objBrush, 0, 0);
            }
            objGraphics.Flush();
            objGraphics.Dispose();
            objFont.Dispose();

            return objBmpImage;
        }

        /// <summary>
        /// Creates a new texture for every call, uploads the bitmap into it and stores the name in
        /// id as well as returning it.
        /// </summary>
        private int LTexture(Bitmap bmp)
        {
            this.id = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, this.id);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.ClampToEdge);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.ClampToEdge);
            Rectangle rectangle = new Rectangle(0, 0, bmp.Width, bmp.Height);
            // Format32bppArgb is stored in memory as B, G, R, A bytes, which is why the upload
            // below declares Bgra.
            BitmapData data = bmp.LockBits(rectangle, ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.PixelStore(PixelStoreParameter.PackAlignment, 4);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
            bmp.UnlockBits(data);
            // Applied after the upload, so minification uses Nearest and overrides the Linear set
            // above; magnification stays Linear.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            return this.id;
        }

        private float startX;
        private float startY;
        private float startZ;
        private float distance;
        private double angle;
        private double theta;
        private double phi;
        /// <summary>
        /// Reference depth for the perspective factor, and the base for the clamps in
        /// DrawLabel(bool).
        /// </summary>
        public float Zfit = 15;
        private double Xpos;
        private double Ypos;
        private double Zpos;

        private double povX;
        private double povZ;
        private double povY;
        /// <summary>
        /// The last perspective factor computed by DrawLabel.
        /// </summary>
        private double myProspective = 1;

        /// <summary>
        /// Projects a world point to pixel coordinates. It divides by W after projection, and the
        /// result is undefined when W is 0.
        /// </summary>
        public Vector2 Convert(Vector3 pos, Matrix4 viewMatrix, Matrix4 projectionMatrix, int screenWidth, int screenHeight)
        {
            // Goes from world to view space, then to clip space, divides by W and maps -1…1 to
            // 0…size. For example, X/W = 0.5 on an 800-pixel width gives (1.5) × 400 = 600.
            pos = Vector3.Transform(pos, viewMatrix);
            Vector4 clip = Vector4.Transform(new Vector4(pos, 1), projectionMatrix);
            pos.X = clip.X / clip.W; //perspective divide.  
            pos.Y = clip.Y / clip.W;
            //pos.x is now in range [-1.0, 1.0]  
            pos.X = (pos.X + 1) * screenWidth / (float)2;
            // NDC -1 maps to 0, so the Y result is measured up from the bottom edge of the screen.
            pos.Y = (pos.Y + 1) * screenHeight / (float)2;
            return new Vector2(pos.X, pos.Y);//the result Vector2 coordinates ;  
        }


    }
}
