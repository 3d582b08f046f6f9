/*
 * Element is an abstract base holding ARGB colours, texture names and GL texture handles, with
 * loaders that upload embedded JPEG resources as 2D textures. Axis derives from it and draws a
 * triad of coordinate axes with arrowheads. It adds force arrows and moment symbols whose
 * direction follows only the sign of the given components. All drawing goes through the inherited
 * Geometry instance's DrawCylinder, DrawPyramid and Draw3dMomentum calls.
 */
namespace TORNEVAN.Graphics3D
{
    using OpenTK;
    using OpenTK.Graphics.OpenGL;
    using System;
    using System.Drawing.Imaging;
    using System.Reflection;    //Used in loadTexture, to access embedded image
    using PixelFormat = OpenTK.Graphics.OpenGL.PixelFormat;
    
    /// <summary>
    /// The constructor makes every colour opaque black and sets the texture handles to 0, which in
    /// OpenGL means no texture.
    /// </summary>
    abstract class Element      //This class contains only the basic attributes, a couple of handy methods and general elements like lines.
    {
        /// <summary>
        /// Channel values are passed as-is to the Geometry draw calls.
        /// </summary>
        protected internal int alpha, r, g, b, secondAlpha, secondR, secondG, secondB;
        protected int quoteAlpha, quoteR, quoteG, quoteB;   //Camber line on ship cell
        protected internal int id { get; set; }
        protected internal int id2 { get; set; }
        protected internal string textureName { get; set; }
        protected internal string secondTextureName { get; set; }
        protected uint Texture;
        protected uint Texture2;

        protected Geometry generalGeom = new Geometry();

        protected internal float quoteDistance {get;set;}       //Used in UP->UP_ship and UP_ship->Down

        /// <summary>
        /// Axis passes a literal 50 to its draw calls instead of this field.
        /// </summary>
        protected int nSample = 50;       //Number of segments used in the drawing of cylinder (!It's not a parameter of the cylinder function!)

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

            // Scene.Zfit is read once per instance, e.g. Zfit 10 gives 1.9; later Zfit changes do
            // not affect existing elements.
            quoteDistance = 0.19f * (float)Scene.Zfit;
        }

        /// <summary>
        /// The ".jpg" extension is appended here, so textureName holds the bare resource name.
        /// LoadTexture also stores the new GL name in id.
        /// </summary>
        protected internal void SetTexture()
        {
            Texture = (uint)LoadTexture(textureName + ".jpg");    //Make sure TextureName is set before calling this function
        }

        protected internal void SetSecondTexture()
        {
            Texture2 = (uint)LoadSecondTexture(secondTextureName + ".jpg");    //Make sure TextureName is set before calling this function
        }

        /// <summary>
        /// Generates and binds a texture, reads the resource named by the fixed prefix plus
        /// filename, and uploads it. A missing resource makes the Bitmap constructor fail. The
        /// texture stays bound on return.
        /// </summary>
        protected int LoadTexture(string filename)      //Embedded resource image file name
        {
            id = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, id);

            Assembly _assembly = Assembly.GetExecutingAssembly();

            //Resource must be an embedded image- see Visual Studio IDE.
            System.IO.Stream imageStream = _assembly.GetManifestResourceStream("TORNEVAN.3DGraphics.Texture." + filename);

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(imageStream);
            // Locking as Format32bppArgb converts the decoded JPEG into B, G, R, A bytes, matching
            // the Bgra upload format.
            var bmp_data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp_data.Width, bmp_data.Height, 0, PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);

            bmp.UnlockBits(bmp_data);

            // The default minification filter expects mipmaps, which are never built. Switching it
            // to Linear keeps the texture usable.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)All.Linear);

            return id;
        }

        /// <summary>
        /// Same steps as LoadTexture, but the generated name goes to id2.
        /// </summary>
        protected int LoadSecondTexture(string filename)      //Embedded resource image file name
        {
            id2 = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, id2);

            Assembly _assembly = Assembly.GetExecutingAssembly();

            //Resource must be an embedded image- see Visual Studio IDE.
            System.IO.Stream imageStream = _assembly.GetManifestResourceStream("TORNEVAN.3DGraphics.Texture." + filename);

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(imageStream);
            var bmp_data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp_data.Width, bmp_data.Height, 0, PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);
            bmp.UnlockBits(bmp_data);

            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)All.Linear);

            return id2;
        }

        protected float DegreeToRadian(float angle)
        {
            return (float)Math.PI * angle / 180.0f;
        }

        protected float RadianToDegree(float angle)
        {
            return angle * (180.0f / (float)Math.PI);
        }
    }

    /// <summary>
    /// Default sizes come from the constructor. The force and moment colour properties start at 0
    /// unless set.
    /// </summary>
    class Axis : Element
    {
        internal float axisLenghtX { get; set; }
        internal float axisLenghtY { get; set; }
        internal float axisLenghtZ { get; set; }
        internal float forceDist { get; set; }
        internal float forceLenght;
        internal float forceThick { get; set; }
        internal float arrowHeight { get; set; }
        internal float arrowThick { get; set; }
        internal float forceArrowHeight { get; set; }
        internal float forceArrowThick { get; set; }
        internal float momentumRadius { get; set; }
        internal float momentumThick { get; set; }
        internal float momentumDist { get; set; }
        internal float pace { get; set; }
        internal float axisThick { get; set; }
        internal int forceR { get; set; }
        internal int forceG { get; set; }
        internal int forceB { get; set; }
        internal int momentR { get; set; }
        internal int momentG { get; set; }
        internal int momentB { get; set; }
        Vector3 axisOriginX;
        Vector3 axisOriginY;
        Vector3 axisOriginZ;
        Vector3 forceOriginX;
        Vector3 forceOriginY;
        Vector3 forceOriginZ;
        Vector3 momentumOriginX;
        Vector3 momentumOriginY;
        Vector3 momentumOriginZ;

        /// <summary>
        /// Example: arrowThick = 0.003 × 4 = 0.012 and forceArrowThick = 0.02 × 4 = 0.08.
        /// </summary>
        internal Axis()
        {
            axisLenghtX = axisLenghtZ = 3.2f;
            axisLenghtY = 1.6f;
            axisThick = 0.003f;
            arrowHeight = 0.06f;
            arrowThick = axisThick * 4;
            pace = 0.3f;

            forceDist = 0.6f;
            forceLenght = 0.4f;
            forceThick = 0.02f;
            forceArrowHeight = 0.12f;
            forceArrowThick = forceThick * 4f;

            momentumDist = 0.1f;
            momentumRadius = 0.2f;
            momentumThick = 0.04f;

            alpha = 255;
            r = 0;
            g = 0;
            b = 0;

            secondAlpha = 255;
            secondR = 0;
            secondG = 0;
            secondB = 0;
        }

        /// <summary>
        /// Parameters come in Z, X, Y order. Only the sign of each force and moment value is used,
        /// and zero counts as positive. The offsets shift the whole figure in X and Z only.
        /// </summary>
        internal virtual void DrawElement(decimal forceZ, decimal forceX, decimal forceY, decimal momZ, decimal momX, decimal momY, float offsetZ, float offsetX)
        {
            // The same point is passed to each axis cylinder and its arrowhead. The X and Z axes
            // are raised by axisThick in Y.
            axisOriginX = new Vector3(axisLenghtX + offsetX, axisThick, 0.0f + offsetZ);
            axisOriginY = new Vector3(0.0f + offsetX, axisLenghtY, 0.0f  + offsetZ);
            axisOriginZ = new Vector3(0.0f + offsetX, axisThick, axisLenghtZ + offsetZ);

            //axis 3D drawing (with basic functions)
            generalGeom.DrawCylinder(axisOriginX, axisThick, axisLenghtX, 50, "x", alpha, r, g, b);
            generalGeom.DrawCylinder(axisOriginY, axisThick, axisLenghtY, 50, "y", alpha, r, g, b);
            generalGeom.DrawCylinder(axisOriginZ, axisThick, axisLenghtZ, 50, "z", alpha, r, g, b);

            generalGeom.DrawPyramid(axisOriginX, arrowThick, arrowHeight, 50, "x+", alpha, r, g, b);
            generalGeom.DrawPyramid(axisOriginY, arrowThick, arrowHeight, 50, "y+", alpha, r, g, b);
            generalGeom.DrawPyramid(axisOriginZ, arrowThick, arrowHeight, 50, "z+", alpha, r, g, b);


            //Force
            forceOriginX = new Vector3(axisOriginX.X - forceDist, axisOriginX.Y, 0.0f + offsetZ);
            // Force origins sit forceDist back from the axis ends. For example, the X origin is at
            // 3.2 − 0.6 = 2.6 plus offsetX, and the Y origin at 1.6 − 0.6 = 1.0.
            forceOriginZ = new Vector3(0.0f + offsetX, axisOriginX.Y, axisOriginZ.Z - forceDist);
            forceOriginY = new Vector3(0.0f + offsetX, axisOriginY.Y - forceDist, 0.0f + offsetZ);

            // Arrowheads are 80 darker per channel, floored at 0: forceR 200 gives 120, forceR 50
            // gives 0.
            int colorSub = 80;
            int subForceR = forceR - colorSub;
                if (subForceR < 0) { subForceR = 0; }
            int subForceG = forceG - colorSub;
                if (subForceG < 0) { subForceG = 0;}
            int subForceB = forceB - colorSub;
                if (subForceB < 0) { subForceB = 0;}

            //x+ or x-
            if (forceX < 0)
            {
                // For a negative force the origin moves out by the arrow height, then back by the
                // force length for a reversed head: 2.6 → 2.72 → 2.32.
                forceOriginX.X += forceArrowHeight;
                generalGeom.DrawCylinder(forceOriginX, forceThick, forceLenght, 50, "x", alpha, forceR, forceG, forceB);
                forceOriginX.X -= forceLenght;
                generalGeom.DrawPyramid(forceOriginX, forceArrowThick, forceArrowHeight, 50, "x-", alpha, subForceR, subForceG, subForceB);
            }
            else
            {
                generalGeom.DrawCylinder(forceOriginX, forceThick, forceLenght, 50, "x", alpha, forceR, forceG, forceB);
                generalGeom.DrawPyramid(forceOriginX, forceArrowThick, forceArrowHeight, 50, "x+", alpha, subForceR, subForceG, subForceB);
            }

            //y- or y+
            if (forceY < 0)
            {
                forceOriginY.Y += forceArrowHeight;
                generalGeom.DrawCylinder(forceOriginY, forceThick, forceLenght, 50, "y", alpha, forceR, forceG, forceB);
                forceOriginY.Y -= forceLenght;
                generalGeom.DrawPyramid(forceOriginY, forceArrowThick, forceArrowHeight, 50, "y-", alpha, subForceR, subForceG, subForceB);
            }
            else
            {
                generalGeom.DrawCylinder(forceOriginY, forceThick, forceLenght, 50, "y", alpha, forceR, forceG, forceB);
                generalGeom.DrawPyramid(forceOriginY, forceArrowThick, forceArrowHeight, 50, "y+", alpha, subForceR, subForceG, subForceB);
            }

            //z+ or z-
            if (forceZ < 0)
            {
                forceOriginZ.Z += forceArrowHeight;
                generalGeom.DrawCylinder(forceOriginZ, forceThick, forceLenght, 50, "z", alpha, forceR, forceG, forceB);
                forceOriginZ.Z -= forceLenght;
                generalGeom.DrawPyramid(forceOriginZ, forceArrowThick, forceArrowHeight, 50, "z-", alpha, subForceR, subForceG, subForceB);
            }
            else
            {
                generalGeom.DrawCylinder(forceOriginZ, forceThick, forceLenght, 50, "z", alpha, forceR, forceG, forceB);
                generalGeom.DrawPyramid(forceOriginZ, forceArrowThick, forceArrowHeight, 50, "z+", alpha, subForceR, subForceG, subForceB);
            }

            //momentum
            momentumOriginX = new Vector3(axisOriginX.X - momentumDist, forceOriginX.Y, forceOriginX.Z);
            // Moment origins sit momentumDist (0.1) back along each axis. The X origin takes Y and
            // Z from forceOriginX, which equal the X axis's own values.
            momentumOriginY = new Vector3(axisOriginY.X, axisOriginY.Y - momentumDist, axisOriginY.Z);
            momentumOriginZ = new Vector3(axisOriginZ.X, axisOriginZ.Y, axisOriginZ.Z - momentumDist);

            //x- or x+
            if (momX < 0)
            {
                // The sign only picks the "x-" or "x+" label given to Draw3dMomentum; radius,
                // thickness and colour are the same either way.
                generalGeom.Draw3dMomentum(momentumOriginX, momentumRadius, momentumThick, 50, "x-", alpha, momentR, momentG, momentB);
            }
            else
            {
                generalGeom.Draw3dMomentum(momentumOriginX, momentumRadius, momentumThick, 50, "x+", alpha, momentR, momentG, momentB);
            }

            //y- or y+
            if (momY < 0)
            {
                generalGeom.Draw3dMomentum(momentumOriginY, momentumRadius, momentumThick, 50, "y-", alpha, momentR, momentG, momentB);
            }
            else
            {
                generalGeom.Draw3dMomentum(momentumOriginY, momentumRadius, momentumThick, 50, "y+", alpha, momentR, momentG, momentB);
            }

            //z+ or z-
            if (momZ < 0)
            {
                generalGeom.Draw3dMomentum(momentumOriginZ, momentumRadius, momentumThick, 50, "z-", alpha, momentR, momentG, momentB);
            }
            else
            {
                generalGeom.Draw3dMomentum(momentumOriginZ, momentumRadius, momentumThick, 50, "z+", alpha, momentR, momentG, momentB);
            }
            
        }
    }
}
