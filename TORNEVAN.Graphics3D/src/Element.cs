/*
 * Abstract base for drawable items. It holds primary, second and quote colours with alpha (all
 * opaque black by default), two texture handles and a Geometry instance that subclasses draw
 * through. Textures are JPEG images embedded in the assembly and are uploaded to OpenGL by
 * SetTexture or SetSecondTexture, which need a current GL context. quoteDistance is computed from
 * Scene.Zfit when the element is constructed, so it does not follow later changes to Zfit.
 */
using System;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Drawing.Imaging;
using TORNEVAN.Project;
using System.Reflection;

namespace TORNEVAN.Graphics3D
{
    abstract class Element
    {
        #region EXTRUDED PROPERTIES
        /// <summary>
        /// Extruded element's texture id
        /// </summary>
        protected internal int id { get; set; }
        /// <summary>
        /// Handle of the second texture, set by LoadSecondTexture; after SetSecondTexture it equals
        /// Texture2.
        /// </summary>
        protected internal int id2 { get; set; }
        /// <summary>
        /// Extruded element's texture name
        /// </summary>
        protected internal string textureName { get; set; }
        protected internal string secondTextureName { get; set; }
        protected internal int alpha, r, g, b;
        protected internal int secondAlpha, secondR, secondG, secondB;
        protected int quoteAlpha, quoteR, quoteG, quoteB;
        protected internal float quoteDistance { get; set; }
        /// <summary>
        /// GL texture handles. They stay 0, OpenGL's default texture name, until a texture is
        /// loaded.
        /// </summary>
        protected uint Texture, Texture2;
        #endregion

        #region GENERAL GEOMETRIC INSTANCE
        protected Geometry generalGeom = new Geometry();
        #endregion

        #region GEOMETRIC DEFAULT VALUES

        protected int nSample = 50; // roundness factor

         protected Element()
        {
            Texture =Texture2= 0;
            //Element color and transparency
            alpha = 255; r = 0; g = 0; b = 0;
            //Second element color and transparency
            secondAlpha = 255; secondR = 0; secondG = 0; secondB = 0;
            //Quote element color and transparency
            quoteAlpha = 255; quoteR = 0; quoteG = 0; quoteB = 0;
            // 0.19 times Scene.Zfit at construction time, so it is zero while Zfit is zero.
            quoteDistance = 0.19f * (float)Scene.Zfit;
        }
        #endregion

        #region TEXTURE LOADING FUNCTION

        /// <summary>
        /// Set texture
        /// </summary>
        protected internal void SetTexture()
        {        
            // textureName is stored without an extension. ".jpg" is added here, so a given name
            // loads the resource TORNEVAN.3DGraphics.Texture.<name>.jpg.
            Texture = (uint)LoadTexture(textureName + ".jpg");
        }

        protected internal void SetSecondTexture()
        {     
            Texture2 = (uint)LoadSecondTexture(secondTextureName + ".jpg");
        }

        
        /// <summary>
        /// Loads an embedded resource named TORNEVAN.3DGraphics.Texture.&lt;filename&gt;; a missing
        /// resource gives a null stream and the Bitmap constructor throws.
        /// </summary>
        protected int LoadTexture(string filename) 
        {
            // The new handle is stored in id as well as returned, and the texture is still bound
            // to Texture2D afterwards.
            id = GL.GenTexture(); 
            GL.BindTexture(TextureTarget.Texture2D, id);
            Bitmap bmp = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("TORNEVAN.3DGraphics.Texture."+filename));
            BitmapData bmp_data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // The bitmap is locked as 32bppArgb, whose bytes are B, G, R, A in memory, hence the
            // Bgra upload format. Rows are uploaded top row first.
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp_data.Width, bmp_data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);
            bmp.UnlockBits(bmp_data);
            // A non-mipmap minification filter lets the single uploaded level be sampled on its
            // own; the default filter would expect mipmaps.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMagFilter.Linear);
            return id;
        }

        protected int LoadSecondTexture(string filename)
        {
            // Same steps as LoadTexture, with the handle stored in id2.
            id2 = GL.GenTexture(); 
            GL.BindTexture(TextureTarget.Texture2D, id2);
            Bitmap bmp = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("TORNEVAN.3DGraphics.Texture." + filename));
            BitmapData bmp_data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp_data.Width, bmp_data.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);
            bmp.UnlockBits(bmp_data);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMagFilter.Linear);
            return id2;
        }
        #endregion

        #region CONVERSION METHODS
        /// <summary>
        /// Function convert Degree to Radian
        /// </summary>
        /// <param name="angle">angle to convert</param>
        /// <returns>angle in radians</returns>
        protected float DegreeToRadian(float angle)
        {
            // For example, 90 degrees gives about 1.5708 radians, computed in float precision.
            return ((float)Math.PI / 180) * angle;
        }
        /// <summary>
        /// Function convert Radian to Degree
        /// </summary>
        /// <param name="angle">angle to convert</param>
        /// <returns>angle in degree</returns>
        protected float RadianToDegree(float angle)
        {
            return angle * (180.0f / (float)(Math.PI));
        }
        #endregion
    }
}
