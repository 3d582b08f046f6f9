/*
 * Base class for drawable items. It holds primary, second and quote colours as 0 to 255 values,
 * two GL texture names, a Geometry helper and the sample count passed to it. A subclass sets
 * textureName or secondTextureName and then calls SetTexture or SetSecondTexture. That generates a
 * GL texture, uploads the matching JPEG from the assembly's embedded resources, and stores the
 * name both in id or id2 and in Texture or Texture2. These texture calls issue GL commands, so
 * they need a current GL context.
 */
namespace ZALDETIX.Graphics3D
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Reflection;
    using OpenTK.Graphics.OpenGL;
    using CommonData;

    #endregion Using Directives

    /// <summary>
    /// base class of the drawable elements
    /// </summary>
    internal abstract class Element
    {
        #region protected members
        protected internal int alpha;
        protected internal int r;
        protected internal int g;
        protected internal int b;
        protected internal int secondAlpha;
        protected internal int secondR;
        protected internal int secondG;
        protected internal int secondB;
        protected int quoteAlpha;
        protected int quoteR;
        protected int quoteG;
        protected int quoteB;
        /// <summary>
        /// 0 is GL's "no texture" name. It stays 0 until SetTexture or SetSecondTexture runs.
        /// </summary>
        protected uint Texture;
        protected uint Texture2;
        /// <summary>
        /// The initializer runs for each element, so each element gets its own Geometry instance.
        /// </summary>
        protected Geometry generalGeom = new Geometry();
        protected int nSample = 50;
        #endregion
        #region internal members
        protected internal int id { get; set; }
        protected internal int id2 { get; set; }
        protected internal string textureName { get; set; }
        protected internal string secondTextureName { get; set; }
        protected internal float quoteDistance { get; set; }
        #endregion
        /// <summary>
        /// class constructor 
        /// </summary>
        protected Element()
        {
            Texture = Texture2 = 0;

            alpha = 255;
            r = 0;
            g = 0;
            b = 0;

            secondAlpha = 255;
            secondR = 0;
            secondG = 0;
            secondB = 0;

            quoteAlpha = 255;
            quoteR = 0;
            quoteG = 0;
            quoteB = 0;

            // The default distance passed to every DrawQuote call in the subclasses.
            quoteDistance = 1.2f;
            return;
        }
        /// <summary>
        /// loads the main texture from the embedded resources
        /// </summary>
        protected internal void SetTexture()
        {
            // ".jpg" is added here, so textureName holds only the base of the resource name.
            Texture = (uint)LoadTexture(textureName + ".jpg");
            return;
        }
        /// <summary>
        /// loads the second texture from the embedded resources
        /// </summary>
        protected internal void SetSecondTexture()
        {
            Texture2 = (uint)LoadSecondTexture(secondTextureName + ".jpg");
            return;
        }

        protected int LoadTexture(string filename)
        {
            // Each call generates a new texture name and also records it in id, replacing the
            // earlier value.
            id = GL.GenTexture();
            UploadResourceTexture(id, filename);
            return id;
        }

        protected int LoadSecondTexture(string filename)
        {
            id2 = GL.GenTexture();
            UploadResourceTexture(id2, filename);
            return id2;
        }
        /// <summary>
        /// binds the texture and fills it with the embedded image
        /// </summary>
        private void UploadResourceTexture(int textureId, string filename)
        {
            GL.BindTexture(TextureTarget.Texture2D, textureId);
            // The resource name is the fixed prefix plus the filename. For a missing resource,
            // GetManifestResourceStream returns null and the Bitmap constructor throws.
            Bitmap image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZALDETIX.Graphics3D.Texture." + filename));
            // Locking the bitmap as 32bpp ARGB lays the bytes out as B, G, R, A in memory, which
            // is why the upload below uses Bgra.
            BitmapData imageData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, imageData.Width, imageData.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, imageData.Scan0);
            image.UnlockBits(imageData);
            // No mipmaps are uploaded, and GL's default minification filter needs them. Setting
            // Linear makes this single level a complete, usable texture.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
        }

        /// <summary>
        /// Float versions of the angle conversions, for subclasses that work in single precision.
        /// </summary>
        protected float DegreeToRadian(float angle)
        {
            return (float)Math.PI * angle / 180f;
        }

        protected float RadianToDegree(float angle)
        {
            return angle * (180f / (float)Math.PI);
        }
    }
}
