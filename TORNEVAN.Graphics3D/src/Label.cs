/*
 * Renders a text string as a textured quad in an OpenGL scene: the text is drawn into a GDI+
 * bitmap, uploaded as a texture, and mapped onto a quad whose axes follow theta and phi, the same
 * angles that place the camera point. A constructor fixes the text and its width in figures.
 * SetLabelParameters stores the position and angles and computes the distance from the camera.
 * DrawLabel uses those stored values to rebuild the texture through setText and draw the quad,
 * recording two corners that Convert can project to screen pixels.
 */
using System;
using System.Linq;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Microsoft.Win32;
using OpenTK;
using OpenTK.Input;
using OpenTK.Platform;
using OpenTK.Graphics;
using OpenTK.Platform.Windows;

namespace TORNEVAN.Graphics3D
{
    public class Label
    {
        /// <summary>
        /// Holds the GL texture name made by the latest LTexture call.
        /// </summary>
        protected internal int id { get; set; }
        /// <summary>
        /// Selects the text colour in setText; every constructor sets it to 0, which gives opaque
        /// black.
        /// </summary>
        protected internal int type { get; set; }
        /// <summary>
        /// Half the quad height in world units; DrawLabel recomputes it from baseHeight on each
        /// draw, and SetLabelParameters uses whatever value the last draw left.
        /// </summary>
        private float l_height = 0.014f;
        private readonly float baseHeight = 0.014f;
        private readonly float baseDim = 0.007f;
        private float l_dim = 0.007f; 
        /// <summary>
        /// The padded texture sizes in pixels when NPOT textures are unavailable; they keep their
        /// values between calls, so the doubling loops start from the previous size.
        /// </summary>
        private int powerWidth = 1;
        private int powerHeight = 1;

        bool NPOTisSupported;
        double myProspective = 1.0;
        /// <summary>
        /// Width of the label in character units; multiplied by l_dim it gives the half width of
        /// the quad.
        /// </summary>
        double figures;
        public string label;
        public string name;
        public decimal value;

        System.Drawing.Bitmap tmp;
        uint Texture;

        System.Drawing.Color labelColor;

        internal double distFromCamera;
        internal OpenTK.Vector3 topLeftPoint;
        internal OpenTK.Vector3 btmRightPoint;

        int intWidth;
        int intHeight;
        /// <summary>
        /// Fractions of the texture that hold text, used as the far texture coordinates so the
        /// padding is not sampled.
        /// </summary>
        float widthRatio;
        float heightRatio;

        float startX, startY, startZ, distance;
        double angle, theta, phi;
        double Xpos, Ypos, Zpos;
        double povX, povZ, povY;

        public bool hasChild = false;
        public string nameChild;
        public decimal valueChild;

        internal Label(decimal input, string name, decimal value)
        {
            this.distFromCamera = 0;
            this.type = 0;
            this.name = name;
            this.value = value;
            // Formats with at most two decimals and no trailing zeros, so 3.10 becomes "3.1".
            label = input.ToString("0.##");
            // Separators and the minus sign count as half a character, so "12.5" gives 3.5 and
            // "-3.25" gives 4.
            figures = label.Length;
            if (label.Contains('.') || label.Contains(','))
                figures = figures - 0.5;
            if (label.Contains('-'))
                figures = figures - 0.5;
            
        }

        internal Label(decimal input, string name, decimal value, string childname, decimal childvalue)
        {
            this.distFromCamera = 0;
            this.type = 0;
            this.name = name;
            this.value = value;
            this.hasChild = true;
            this.nameChild = childname;
            this.valueChild = childvalue;
            label = input.ToString("0.##");
            figures = label.Length;
            if (label.Contains('.') || label.Contains(','))
                figures = figures - 0.5;
            if (label.Contains('-'))
                figures = figures - 0.5;

        }
        
        internal Label(decimal input, string name)
        {
            this.distFromCamera = 0;
            this.type = 0;
            this.name = name;
            this.value = input;
            label = input.ToString("0.##");
            figures = label.Length;
            if (label.Contains('.') || label.Contains(','))
                figures = figures - 0.5;
            if (label.Contains('-'))
                figures = figures - 0.5;
        }
        
        /// <summary>
        /// Takes the figure count as given instead of deriving it from the text.
        /// </summary>
        internal Label(string text, int fig, string name = "")
        {
            this.distFromCamera = 0;
            this.type = 0;
            this.name = name;
            this.figures = fig;
            this.label = text;
        }

        internal void setText(string text)
        {
            this.label = text;
            
            // Types 0 and 3 both give opaque black, 1 a blue and 2 a red; any other type leaves
            // labelColor as it was.
            if (this.type == 0)
            {
                this.labelColor = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            }
            if (this.type == 1)            
            {
                this.labelColor = System.Drawing.Color.FromArgb(255, 25, 25, 225);
            }
            if (this.type == 2)            
            {
                this.labelColor = System.Drawing.Color.FromArgb(255, 225, 25, 25);
            }
            if (this.type == 3)
            {
                this.labelColor = System.Drawing.Color.Black;
            }

            // Each call builds a fresh bitmap and a fresh GL texture; the previous bitmap is
            // released here, the previous texture by the scene after each frame.
            if (tmp != null) tmp.Dispose();
            // The bitmap must exist before LTexture uploads it, and the colour must be set first
            // because CreateBitmapImage paints with it.
            tmp = CreateBitmapImage(label);
            this.Texture = (uint)LTexture(tmp);
        }

        private float DegreeToRadian(float angle)
        {
            return (float)Math.PI * angle / 180.0f;
        }

        private float RadianToDegree(float angle)
        {
            return angle * (float)(180 / Math.PI);
        }

        internal void SetLabelParameters(float startX, float startY, float startZ, float distance, double zoom, double angle = 0, double theta = 0, double phi = 0)
        {
            this.startX = startX;
            this.startY = startY;
            this.startZ = startZ;
            this.distance = distance;
            // The angle is given in degrees and stored in radians, which DrawLabel then uses
            // directly; theta and phi are stored as given.
            this.angle = angle;
            this.theta = theta;
            this.phi = phi;

            this.angle = DegreeToRadian((float)angle);

            // Uses the converted angle field for the sine and cosine, as DrawLabel does.
            Zpos = startZ + distance * Math.Cos(this.angle) + l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta);
            Xpos = startX + distance * Math.Sin(this.angle) - l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta);
            Ypos = startY + l_height * Math.Cos(phi);
            // The camera point lies at distance zoom along the direction set by theta and phi, so
            // theta 0 and phi 0 put it at (0, 0, zoom).
            povX = (float)(zoom * Math.Sin(theta) * Math.Cos(phi));
            povZ = (float)(zoom * Math.Cos(theta) * Math.Cos(phi));
            povY = (float)(zoom * Math.Sin(phi));

            // Euclidean distance from the label corner computed above to that camera point.
            distFromCamera = Math.Sqrt(Math.Pow(Xpos - povX, 2) + Math.Pow(Ypos - povY, 2) + Math.Pow(Zpos - povZ, 2));
        }        
        internal void DrawLabel(bool NPOT)
        {
            NPOTisSupported = NPOT;
            // NPOTisSupported must be set before this call, since CreateBitmapImage reads it to
            // decide whether to pad the bitmap.
            setText(label);

            //re-calculating position
            Zpos = (startZ + distance) * Math.Cos(angle);
            Xpos = (startX + distance) * Math.Sin(angle);
            Ypos = startY * Math.Cos(angle);
            povX = (float)Math.Sin(theta) * Math.Cos(phi);
            povZ = (float)Math.Cos(theta) * Math.Cos(phi);
            povY = (float)(Math.Sin(phi));
            // Scales size by how far the label lies along the view direction relative to
            // Scene.Zfit; with Zfit 10 and a factor of 1, l_dim becomes 0.07 and l_height 0.14.
            myProspective = 1.0 - (Xpos * povX + Zpos * povZ + Ypos * povY) / Scene.Zfit;

            // l_dim and l_height are scaled from their base sizes on each draw, so the scaling
            // does not build up across repeated draws.
            l_dim = baseDim * (float)(Scene.Zfit)*(float)myProspective;
            l_height = baseHeight * (float)(Scene.Zfit) * (float)myProspective;
            // Caps keep labels from growing too large.
            if (l_dim > 5.0f)
                l_dim = 5.0f;
            if (l_height > 15.0f)
                l_height = 15.0f;

            // With no texture the quad is drawn with whatever texture is currently bound.
            if (Texture != 0) GL.BindTexture(TextureTarget.Texture2D, Texture);
            // The quad is centred at (startX + distance·sin angle, startY, startZ + distance·cos
            // angle); its width runs along (cos theta, 0, −sin theta) scaled by l_dim·figures and
            // its height along (−sin phi·sin theta, cos phi, −sin phi·cos theta) scaled by
            // l_height.
            GL.Begin(BeginMode.Quads);
            GL.TexCoord2(0, 0); GL.Vertex3(startX + distance * Math.Sin(angle) - l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta), startY + l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) + l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta));
            GL.TexCoord2(widthRatio, 0); GL.Vertex3(startX + distance * Math.Sin(angle) + l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta), startY + l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) - l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta));
            GL.TexCoord2(widthRatio, heightRatio); GL.Vertex3(startX + distance * Math.Sin(angle) + l_dim * figures * Math.Cos(theta) + l_height * Math.Sin(phi) * Math.Sin(theta), startY - l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) - l_dim * figures * Math.Sin(theta) + l_height * Math.Sin(phi) * Math.Cos(theta));
            GL.TexCoord2(0, heightRatio); GL.Vertex3(startX + distance * Math.Sin(angle) - l_dim * figures * Math.Cos(theta) + l_height * Math.Sin(phi) * Math.Sin(theta), startY - l_height * Math.Cos(phi), startZ + distance * Math.Cos(angle) + l_dim * figures * Math.Sin(theta) + l_height * Math.Sin(phi) * Math.Cos(theta));
            GL.End();

            

            // These corners repeat the first and third vertices above, so they match the drawn
            // quad exactly.
            topLeftPoint = new Vector3((float)(startX + distance * Math.Sin(angle) - l_dim * figures * Math.Cos(theta) - l_height * Math.Sin(phi) * Math.Sin(theta)), (float)(startY + l_height * Math.Cos(phi)), (float)(startZ + distance * Math.Cos(angle) + l_dim * figures * Math.Sin(theta) - l_height * Math.Sin(phi) * Math.Cos(theta)));
            btmRightPoint = new Vector3((float)(startX + distance * Math.Sin(angle) + l_dim * figures * Math.Cos(theta) + l_height * Math.Sin(phi) * Math.Sin(theta)), (float)(startY - l_height * Math.Cos(phi)), (float)(startZ + distance * Math.Cos(angle) - l_dim * figures * Math.Sin(theta) + l_height * Math.Sin(phi) * Math.Cos(theta)));

        }
        private System.Drawing.Bitmap CreateBitmapImage(string sImageText)
        {
            // A 1x1 bitmap gives a Graphics object only for measuring the text at 48 px bold.
            Bitmap b_map = new Bitmap(1, 1);
            System.Drawing.Font b_font = new System.Drawing.Font("Arial", 48, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);

            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b_map);

            intWidth = (int)g.MeasureString(sImageText, b_font).Width;
            intHeight = (int)g.MeasureString(sImageText, b_font).Height;
            g.Dispose();
            Bitmap m_map = b_map;

            if (!NPOTisSupported)
            {
                // Rounds each side up to a power of two, so a 100x55 measurement gives 128x64 with
                // ratios 0.78125 and 0.859375.
                while (powerWidth < intWidth) { powerWidth = powerWidth * 2; }
                while (powerHeight < intHeight) { powerHeight = powerHeight * 2; }
                widthRatio = (float)intWidth / (float)powerWidth;
                heightRatio = (float)intHeight / (float)powerHeight;
                // The new bitmap is the 1x1 image stretched to the target size; it is cleared
                // below, so only its size matters.
                b_map = new System.Drawing.Bitmap(b_map, new System.Drawing.Size(powerWidth, powerHeight));
            }
            else
            {
                widthRatio = 1;
                heightRatio = 1;
                b_map = new System.Drawing.Bitmap(b_map, new System.Drawing.Size(intWidth, intHeight));
            }
            // m_map still refers to the measuring bitmap, which is no longer needed once the sized
            // copy exists.
            m_map.Dispose();

            g = System.Drawing.Graphics.FromImage(b_map);
            // A fully transparent background leaves only the text visible on the quad.
            g.Clear(Color.FromArgb(0, 255, 255, 255));
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            using (System.Drawing.SolidBrush b_brush = new System.Drawing.SolidBrush(labelColor))
                g.DrawString(sImageText, b_font, b_brush, 0, 0);
            g.Flush();
            g.Dispose();
            b_font.Dispose();

            return (b_map);
        }

        private int LTexture(System.Drawing.Bitmap bmp)
        {
            // Generates a new texture on each call and stores its name in id as well as returning
            // it.
            id = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, id);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.ClampToEdge);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.ClampToEdge);
            // Format32bppArgb holds each pixel as bytes B, G, R, A in memory, which is why the
            // upload below uses Bgra.
            System.Drawing.Imaging.BitmapData bmp_data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),System.Drawing.Imaging.ImageLockMode.ReadOnly,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            
            // An alignment of 4 fits rows of 4-byte pixels, so no row padding is assumed.
            GL.PixelStore(PixelStoreParameter.UnpackAlignment, 4);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp_data.Width, bmp_data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);

            bmp.UnlockBits(bmp_data);

            // Set after the upload, this makes the final minification filter Nearest while
            // magnification stays Linear.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);

            return id;
        }

        internal Vector2 Convert(Vector3 pos, Matrix4 viewMatrix, Matrix4 projectionMatrix, int screenWidth, int screenHeight)
        {
            // Brings the point into view space, then into clip space with the projection.
            pos = Vector3.Transform(pos, viewMatrix);
            Vector4 clip = Vector4.Transform(new Vector4(pos, 1.0f), projectionMatrix);
            // Divides by the clip W to give normalised device coordinates.
            pos.X = clip.X / clip.W;
            pos.Y = clip.Y / clip.W;
            // Maps normalised coordinates from −1..1 to 0..screen size, so 0 lands at the centre;
            // Y grows upward from the bottom edge.
            pos.X = (pos.X + 1) * screenWidth / 2.0f;
            pos.Y = (pos.Y + 1) * screenHeight / 2.0f;
            return new Vector2(pos.X, pos.Y);
        }

    }
}
