/*
 * Builds and draws a plate as a prism or cylinder whose top face lies at Scene.fixed_origin.Y,
 * with the outline chosen by shape: rectangle, hexagon, equilateral triangle, cylinder, or for
 * shape 99 either a caller-supplied outline or a disc. When offset is positive, a layer of that
 * height is added beneath the plate, either a textured mortar block or a flat shadow, together
 * with dimension labels. DrawElement fills points_top and points_bottom, which DrawLeverArmQuote
 * later reads, and it overwrites the shared r, g, b fields that DrawMortar then uses.
 * SetMortarTexture must run before mortar is drawn, otherwise mortarTexture stays 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace TORNEVAN.Graphics3D
{
    class Plate : Element
    {
        protected uint mortarTexture;
        /// <summary>
        /// Half the hexagon's width across flats, recomputed from radius on each DrawElement;
        /// radius 0.5 gives about 0.433.
        /// </summary>
        internal float hex_side;

        List<Vector3> topCorners;
        List<Vector3> points_top;
        List<Vector3> points_bottom;

        internal float width { get; set; }
        internal float height { get; set; }

        internal float side_lenght { get; set; }
        internal float radius { get; set; }

        internal float depth { get; set; }

        /// <summary>
        /// Selects the outline in DrawElement: 1, 2, 3, 4 and 99 are handled, and any other value
        /// draws nothing.
        /// </summary>
        internal int shape { get; set; }
        /// <summary>
        /// Height of the mortar or shadow layer below the plate; zero or a negative value skips
        /// that layer and its labels.
        /// </summary>
        internal float offset { get; set; }
        internal bool mortar { get; set; }

        /// <summary>
        /// Base name of the embedded mortar image, without its extension.
        /// </summary>
        protected internal string mortarTextureName { get; set; }
        protected internal int mortar_id { get; set; }

        /// <summary>
        /// For the triangle, OH is the distance from the centroid to a side and CO the distance
        /// from the centroid to a vertex; with side 0.2 they are about 0.0577 and 0.1155.
        /// </summary>
        internal float OH { get; set; }
        internal float CO { get; set; }

        internal Plate()
        {
            width = 0.7f;
            height = 0.7f;
            depth = 0.05f;

            side_lenght = 0.2f;
            radius = 0.5f;
            shape = 1;
            offset = 0;
            mortar = false;

            alpha = 255;
            r = 60;
            g = 179;
            b = 113;

            secondAlpha = 255;
            secondR = 60;
            secondG = 179;
            secondB = 113;
        }

        ////////////METODI DI DISEGNO//////////////////////////////
        protected internal void SetMortarTexture()
        {
            // ".jpg" is appended here, so mortarTextureName must omit the extension;
            // LoadMortarTexture also keeps the id in mortar_id.
            mortarTexture = (uint)(LoadMortarTexture(mortarTextureName + ".jpg"));
        }

        protected int LoadMortarTexture(string filename)
        {
            // The new texture stays bound to Texture2D after this method returns.
            mortar_id = (GL.GenTexture());
            GL.BindTexture(TextureTarget.Texture2D, mortar_id);
            // The image is read from an embedded resource named by the fixed prefix plus filename;
            // if no such resource exists, GetManifestResourceStream returns null and the Bitmap
            // cannot be built.
            var bmp = new System.Drawing.Bitmap(Assembly.GetExecutingAssembly().
                GetManifestResourceStream("TORNEVAN.3DGraphics.Texture." + filename));
            // Locking as Format32bppArgb lays the pixels out in memory as B, G, R, A bytes, which
            // is why the upload below declares Bgra.
            System.Drawing.Imaging.BitmapData bmp_data = bmp.LockBits(
                new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                      System.Drawing.Imaging.ImageLockMode.ReadOnly,
                      System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            GL.TexImage2D(TextureTarget.Texture2D, 0,
                        PixelInternalFormat.Rgba, bmp_data.Width, bmp_data.Height, 0,
                        OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                        PixelType.UnsignedByte, bmp_data.Scan0);
            bmp.UnlockBits(bmp_data);

            // Only the minification filter is set; choosing Linear instead of OpenGL's
            // mipmap-based default lets the texture be used without generating mipmaps.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter,
                (int)TextureMinFilter.Linear);


            return mortar_id;
        }
        //DISEGNO DELLA PIASTRA CON PROFONDITà//
        internal void DrawElement(List<Vector3> btmCorners, float plateRadius, float bordersXp, float bordersXn, float bordersZp, float bordersZn)
        {
            // btmCorners is read only by shape 99, and plateRadius only by shapes 4 and 99. The
            // border values only clamp rectangular mortar or shadow outlines.
            Vector3 temp_top = new Vector3(), temp_bottom = new Vector3();
            topCorners = new List<Vector3>();
            points_top = new List<Vector3>();
            points_bottom = new List<Vector3>();
            hex_side = radius * (float)Math.Sqrt(3) / 2;

            Vector3 temp_mix;
 
            float H = side_lenght * (float)Math.Sqrt(3) / 2;

            // H is the triangle's height, side times √3/2. OH = (side/2)²/H works out to
            // side/(2√3), and CO = H - OH is twice OH.
            OH = (side_lenght / 2 * (side_lenght / 2) / H);

            CO = H- OH;


            // Every prism except the shape 99 outline spans from the fixed origin's Y down by
            // depth.
            temp_top.Y = Scene.fixed_origin.Y;
            temp_bottom.Y = (Scene.fixed_origin.Y - depth);

            ////////////////////////////////////////////LATO ANTERIORE
            switch (shape)
            {
                // Rectangle centred on the fixed origin. With width 0.7 and height 0.7 at origin
                // zero, the X, Z corners are (-0.35, 0.35), (0.35, 0.35), (0.35, -0.35), (-0.35,
                // -0.35), with the top at Y 0 and the bottom at -0.05.
                case 1:

                    //bottom left
                    temp_bottom.X = (Scene.fixed_origin.X - width / 2);
                    temp_top.X = (Scene.fixed_origin.X - width / 2);

                    temp_bottom.Z = (Scene.fixed_origin.Z + height / 2);
                    temp_top.Z = (Scene.fixed_origin.Z + height / 2);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    //bottom right
                    temp_bottom.X = (Scene.fixed_origin.X + width / 2);
                    temp_top.X = (Scene.fixed_origin.X + width / 2);

                    temp_bottom.Z = (Scene.fixed_origin.Z + height / 2);
                    temp_top.Z = (Scene.fixed_origin.Z + height / 2);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    //top right
                    temp_bottom.X = (Scene.fixed_origin.X + width / 2);
                    temp_top.X = (Scene.fixed_origin.X + width / 2);

                    temp_bottom.Z = (Scene.fixed_origin.Z - height / 2);
                    temp_top.Z = (Scene.fixed_origin.Z - height / 2);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    //top left
                    temp_bottom.X = (Scene.fixed_origin.X - width / 2);
                    temp_top.X = (Scene.fixed_origin.X - width / 2);

                    temp_bottom.Z = (Scene.fixed_origin.Z - height / 2);
                    temp_top.Z = (Scene.fixed_origin.Z - height / 2);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    // The colour is reset here on every draw, overriding any r, g, b assigned
                    // earlier; DrawMortar below reuses these values.
                    r = 60;
                    g = 179;
                    b = 113;

                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);

                    // The width label runs along the +Z edge (corners 0 to 1), the height label
                    // along the +X edge rotated 90, and the thickness label on corner 2's vertical
                    // edge.
                    generalGeom.DrawQuote(points_top[0], points_top[1], quoteDistance, "xz", 0);
                    generalGeom.DrawQuote(points_top[1], points_top[2], quoteDistance, "xz", 90);

                    generalGeom.DrawQuote(points_top[2], points_bottom[2], quoteDistance, "y-", 0);


                    ////////////////////MORTAIO RETTANGOLARE////
                    if (offset > 0)
                    {
                        // Both branches build the same clamped outline; only the drawing call
                        // differs.
                        if (mortar)
                        {
                            // Each bottom corner is pulled inside the border box: X toward
                            // [-bordersXn, bordersXp] and Z toward [-bordersZn, bordersZp].
                            // Example: width 0.7 at origin 0 with bordersXp 0.3 makes the right
                            // corners' X min(0.35, 0.3) = 0.3, so the layer stops at the border.
                            List<Vector3> corner = new List<Vector3>();

                            //bottom left
                            temp_mix.X = Math.Max(points_bottom[0].X, -bordersXn);
                            temp_mix.Z = Math.Min(points_bottom[0].Z, bordersZp);
                            // Y stays at the plate's bottom, so the layer hangs below it.
                            temp_mix.Y = points_bottom[0].Y;
                            corner.Add(temp_mix);

                            //bottom right
                            temp_mix.X = Math.Min(points_bottom[1].X, bordersXp);
                            temp_mix.Z = Math.Min(points_bottom[1].Z, bordersZp);
                            temp_mix.Y = points_bottom[1].Y;
                            corner.Add(temp_mix);

                            //top right
                            temp_mix.X = Math.Min(points_bottom[2].X, bordersXp);
                            temp_mix.Z = Math.Max(points_bottom[2].Z, -bordersZn);
                            temp_mix.Y = points_bottom[2].Y;
                            corner.Add(temp_mix);

                            //top left
                            temp_mix.X = Math.Max(points_bottom[3].X, -bordersXn);
                            temp_mix.Z = Math.Max(points_bottom[3].Z, -bordersZn);
                            temp_mix.Y = points_bottom[3].Y;
                            corner.Add(temp_mix);

                            DrawMortar(corner);
                        }
                        else
                        {
                            List<Vector3> corner = new List<Vector3>();

                            //bottom left
                            temp_mix.X = Math.Max(points_bottom[0].X, -bordersXn);
                            temp_mix.Z = Math.Min(points_bottom[0].Z, bordersZp);
                            temp_mix.Y = points_bottom[0].Y;
                            corner.Add(temp_mix);

                            //bottom right
                            temp_mix.X = Math.Min(points_bottom[1].X, bordersXp);
                            temp_mix.Z = Math.Min(points_bottom[1].Z, bordersZp);
                            temp_mix.Y = points_bottom[1].Y;
                            corner.Add(temp_mix);

                            //top right
                            temp_mix.X = Math.Min(points_bottom[2].X, bordersXp);
                            temp_mix.Z = Math.Max(points_bottom[2].Z, -bordersZn);
                            temp_mix.Y = points_bottom[2].Y;
                            corner.Add(temp_mix);

                            //top left
                            temp_mix.X = Math.Max(points_bottom[3].X, -bordersXn);
                            temp_mix.Z = Math.Max(points_bottom[3].Z, -bordersZn);
                            temp_mix.Y = points_bottom[3].Y;
                            corner.Add(temp_mix);

                            DrawShadow(corner);
                        }
                    }
                    break;
                ///////////////ESAGONO////
                case 2:

                    //bottom
                    temp_bottom.X = (Scene.fixed_origin.X);
                    // Hexagon with two vertices on the Z axis at ±radius and four at X ±hex_side,
                    // Z ±radius/2. Radius 0.5 gives (0, 0.5), (0.433, 0.25), (0.433, -0.25), (0,
                    // -0.5), (-0.433, -0.25), (-0.433, 0.25) relative to the origin; the order
                    // matters because the mortar and shadow labels use the last vertex.
                    temp_top.X = (Scene.fixed_origin.X);

                    temp_bottom.Z = (Scene.fixed_origin.Z + radius);
                    temp_top.Z = (Scene.fixed_origin.Z + radius);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    //bottom right
                    temp_bottom.X = (Scene.fixed_origin.X + hex_side);
                    temp_top.X = (Scene.fixed_origin.X + hex_side);

                    temp_bottom.Z = (Scene.fixed_origin.Z + radius / 2);
                    temp_top.Z = (Scene.fixed_origin.Z + radius / 2);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    //top right
                    temp_bottom.X = (Scene.fixed_origin.X + hex_side);
                    temp_top.X = (Scene.fixed_origin.X + hex_side);

                    temp_bottom.Z = (Scene.fixed_origin.Z - radius / 2);
                    temp_top.Z = (Scene.fixed_origin.Z - radius / 2);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    // top
                    temp_bottom.X = (Scene.fixed_origin.X);
                    temp_top.X = (Scene.fixed_origin.X);

                    temp_bottom.Z = (Scene.fixed_origin.Z - radius);
                    temp_top.Z = (Scene.fixed_origin.Z - radius);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    //top left
                    temp_bottom.X = (Scene.fixed_origin.X - hex_side);
                    temp_top.X = (Scene.fixed_origin.X - hex_side);

                    temp_bottom.Z = (Scene.fixed_origin.Z - radius / 2);
                    temp_top.Z = (Scene.fixed_origin.Z - radius / 2);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    //bottom left
                    temp_bottom.X = (Scene.fixed_origin.X - hex_side);
                    temp_top.X = (Scene.fixed_origin.X - hex_side);

                    temp_bottom.Z = (Scene.fixed_origin.Z + radius / 2);
                    temp_top.Z = (Scene.fixed_origin.Z + radius / 2);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    
                    r = 60;
                    g = 179;
                    b = 113;

                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);

                    // Labels the radius from vertex 0 to the fixed origin, placed radius + 0.19
                    // away so it clears the outline.
                    generalGeom.DrawQuote(points_top[0], Scene.fixed_origin, radius + 0.19f, "xz", 90);

                    generalGeom.DrawQuote(points_top[2], points_bottom[2], quoteDistance, "y-", 0);

                    if (offset > 0)
                    {
                        if (mortar)
                        {
                            // The hexagon's mortar and shadow use the unclamped bottom outline;
                            // the border values play no part here.
                            DrawMortar(points_bottom);
                        }

                        else
                        {
                            DrawShadow(points_bottom);
                        }
                    }
                    break;
                ///////////////TRIANGOLO EQUILATERO///////////////
                case 3:

                    //left
                    temp_bottom.X = (CO);
                    // Triangle with its apex at X = CO and the opposite side at X = -OH, spanning
                    // Z ±side/2, so the centroid sits at X 0. With side 0.2 the vertices are about
                    // (0.1155, 0), (-0.0577, -0.1), (-0.0577, 0.1).
                    temp_top.X = (CO);
                    temp_bottom.Z = (Scene.fixed_origin.Z);
                    temp_top.Z = (Scene.fixed_origin.Z);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    //bottom right
                    temp_bottom.X = (-OH);
                    temp_top.X = (-OH);

                    temp_bottom.Z = (-side_lenght / 2);
                    temp_top.Z = (-side_lenght / 2);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    //top right
                    temp_bottom.X = (-OH);
                    temp_top.X = (-OH);

                    temp_bottom.Z = (side_lenght / 2);
                    temp_top.Z = (side_lenght / 2);

                    points_top.Add(temp_top);
                    points_bottom.Add(temp_bottom);

                    r = 60;
                    g = 179;
                    b = 113;

                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);

                    // Side-length label from vertex 2 to vertex 0, rotated 30 with a fixed 0.19
                    // spacing; the thickness is labelled at the apex.
                    generalGeom.DrawQuote(points_top[2], points_top[0], 0.19f, "xz", 30);

                    generalGeom.DrawQuote(points_top[0], points_bottom[0], quoteDistance, "y-", 0);

                    if (offset > 0)
                    {
                        if (mortar)
                        {
                            DrawMortar(points_bottom);
                        }

                        else
                        {

                            DrawShadow(points_bottom);
                        }
                    }
                    break;

                //////////////CILINDRO////////////
                case 4:
                {
                    // cylinder
                    Vector3 origin = new Vector3(Scene.fixed_origin);
                    // destination is the centre of the bottom cap, depth below the top cap at the
                    // fixed origin.
                    Vector3 destination = new Vector3(origin.X, origin.Y - depth, origin.Z);
                    // The mantle and the mortar cylinder are drawn white, while the caps use the
                    // second colour set and Texture2.
                    r = 255;
                    g = 255;
                    b = 255;
                    generalGeom.DrawCylinder(origin, radius, depth, nSample, "y", alpha, r, g, b , Texture);

                    generalGeom.DrawCircle(origin, radius, nSample, secondAlpha, secondR, secondG, secondB, Texture2);
                    generalGeom.DrawCircle(destination, radius, nSample, secondAlpha, secondR, secondG, secondB, Texture2);

                    // The radius label runs from (0, top, radius) to the origin; the X and Z of
                    // up_point do not follow the origin's X and Z.
                    Vector3 up_point = new Vector3(0, origin.Y, radius);
                    generalGeom.DrawQuote(up_point, Scene.fixed_origin, radius + 0.19f, "xz", 90);
                    Vector3 temp_p = new Vector3(origin);
                    // The thickness label sits on the rim at 45 degrees: X = radius·cos45 and Z =
                    // -radius·sin45, so radius 0.5 gives about (0.354, -0.354). Its lower end
                    // stops 0.001 above the bottom face.
                    temp_p.X = radius * (float)Math.Cos(DegreeToRadian(45f));
                    temp_p.Z = -radius * (float)Math.Sin(DegreeToRadian(45f));

                    Vector3 temp_p2 = new Vector3(temp_p);
                    temp_p.Y -= depth - 0.001f;
                    generalGeom.DrawQuote(temp_p2, temp_p, quoteDistance, "y-", 0);

                    if (offset > 0)
                    {
                        // The lever-arm label uses plateRadius, not radius, and draws nothing when
                        // plateRadius is 0, because DrawLeverArmQuote has no branch for shape 4 in
                        // that case.
                        DrawLeverArmQuote(null, plateRadius);
                        if (mortar)
                        {
                            // The mortar is a cylinder of height offset that starts at the bottom
                            // cap and is textured with mortarTexture.
                            generalGeom.DrawCylinder(destination, radius, offset, nSample, "y", alpha, r, g, b, mortarTexture);
                        }
                        else
                        {
                            // Puts the shadow disc at origin.Y - depth - offset + 0.01, just above
                            // the lowest level of the offset layer. Example: top 0, depth 0.05 and
                            // offset 0.1 give Y -0.14.
                            origin.Y -= offset + depth - 0.01f;
                            generalGeom.DrawCircle(origin, radius, nSample, 10, 80, 80, 80, 0);
                        }
                    }                   
                    break;
                }
                ///////////CORDOLO (SOLO MORTAIO)///////////
                case 99:                    
                    // When plateRadius is 0, shape 99 takes the caller's bottom outline; otherwise
                    // it draws a disc of plateRadius, as shape 4 does.
                    if (plateRadius == 0)
                    {
                         // Each top corner copies a bottom corner's X and Z at the origin's Y, so
                         // the thickness comes from the btmCorners Y values rather than from
                         // depth.
                         for (int i = 0; i < btmCorners.Count; i++)
                        {
                            temp_top = new Vector3();
                            temp_top.X = btmCorners[i].X;
                            temp_top.Z = btmCorners[i].Z;
                            temp_top.Y = Scene.fixed_origin.Y;
                            topCorners.Add(temp_top);
                        }

                        r = 60;
                        g = 179;
                        b = 113;

                        generalGeom.DrawParallel(topCorners, btmCorners, alpha, r, g, b, true, true, true, true, Texture, Texture2);

                        // The depth label goes on the corner with the largest X; OrderByDescending
                        // is stable, so among ties the first corner in input order wins.
                        // btmCorners must not be empty here.
                        var q = btmCorners.OrderByDescending(t => t.X).ToList();

                        Vector3 p1 = q[0];
                        Vector3 p2 = new Vector3(p1.X, Scene.fixed_origin.Y, p1.Z);
                        generalGeom.DrawQuote(p2, p1, quoteDistance, "y-", 0);

                        // Stores a label position 0.1 away from the top end of that edge, for use
                        // elsewhere through Scene.
                        Scene.quotePosPlateDepth = new Vector3(p2.X + 0.1f, p2.Y + 0.1f, p2.Z - 0.1f);

                        if (offset > 0)
                        {
                            if (mortar)
                            {
                                Vector3 zMinXMax, zMinXMin, zMaxXMax, zMaxXMin;
                                // If the outline is an axis-aligned rectangle, its corners are
                                // reordered and clamped to the borders as for shape 1; otherwise
                                // the raw outline is drawn unclamped.
                                if (TryGetVertexOfAxisAlignedRectangle(btmCorners, out zMinXMax, out zMinXMin, out zMaxXMax, out zMaxXMin))
                                {
                                     
                                    List<Vector3> corner = new List<Vector3>();

                                    //bottom left
                                    temp_mix.X = Math.Max(zMaxXMin.X, -bordersXn);
                                    temp_mix.Z = Math.Min(zMaxXMin.Z, bordersZp);
                                    temp_mix.Y = zMaxXMin.Y;
                                    corner.Add(temp_mix);

                                    //bottom right
                                    temp_mix.X = Math.Min(zMaxXMax.X, bordersXp);
                                    temp_mix.Z = Math.Min(zMaxXMax.Z, bordersZp);
                                    temp_mix.Y = zMaxXMax.Y;
                                    corner.Add(temp_mix);

                                    //top right
                                    temp_mix.X = Math.Min(zMinXMax.X, bordersXp);
                                    temp_mix.Z = Math.Max(zMinXMax.Z, -bordersZn);
                                    temp_mix.Y = zMinXMax.Y;
                                    corner.Add(temp_mix);

                                    //top left
                                    temp_mix.X = Math.Max(zMinXMin.X, -bordersXn);
                                    temp_mix.Z = Math.Max(zMinXMin.Z, -bordersZn);
                                    temp_mix.Y = zMinXMin.Y;
                                    corner.Add(temp_mix);

                                    DrawMortar(corner); 
                                }
                                else DrawMortar(btmCorners);
                            }
                            else
                            {
                                DrawShadow(btmCorners);
                            }

                            // Runs for both mortar and shadow, passing the bottom outline as
                            // topPoints and radius 0 so that the polygon branch is taken.
                            DrawLeverArmQuote(btmCorners, 0f);
                        }
                    }
                    else
                    {
                        //// cylinder
                        Vector3 origin_pl = new Vector3(Scene.fixed_origin);
                        Vector3 destination_pl = new Vector3(origin_pl.X, origin_pl.Y - depth, origin_pl.Z);
                        r = 255;
                        g = 255;
                        b = 255;
                        // Same disc drawing as shape 4, but sized by plateRadius instead of
                        // radius.
                        generalGeom.DrawCylinder(origin_pl, plateRadius, depth, nSample, "y", alpha, r, g, b, Texture);

                        generalGeom.DrawCircle(origin_pl, plateRadius, nSample, secondAlpha, secondR, secondG, secondB, Texture2);
                        generalGeom.DrawCircle(destination_pl, plateRadius, nSample, secondAlpha, secondR, secondG, secondB, Texture2);

                        Vector3 up_point = new Vector3(0, origin_pl.Y, plateRadius);
                        generalGeom.DrawQuote(up_point, Scene.fixed_origin, plateRadius + 0.19f, "xz", 90);
                        Vector3 temp_p = new Vector3(origin_pl);
                        temp_p.X = plateRadius * (float)Math.Cos(DegreeToRadian(45f));
                        temp_p.Z = -plateRadius * (float)Math.Sin(DegreeToRadian(45f));

                        Vector3 temp_p2 = new Vector3(temp_p);
                        temp_p.Y -= depth - 0.001f;
                        generalGeom.DrawQuote(temp_p2, temp_p, quoteDistance, "y-", 0);

                        if (offset > 0)
                        {
                            DrawLeverArmQuote(null, plateRadius);
                            if (mortar)
                            {
                                generalGeom.DrawCylinder(destination_pl, plateRadius, offset, nSample, "y", alpha, r, g, b, mortarTexture);
                            }
                            else
                            {
                                origin_pl.Y -= offset + depth - 0.01f;
                                generalGeom.DrawCircle(origin_pl, plateRadius, nSample, 10, 80, 80, 80, 0);
                            }
                        }   
                    }
                   
                    break;

                
            }


        }

        bool TryGetVertexOfAxisAlignedRectangle(List<Vector3> bottomCorners, out Vector3 zMinXMax, out Vector3 zMinXMin, out Vector3 zMaxXMax, out Vector3 zMaxXMin)
        {
            // Coordinates are rounded to two decimals before comparing, so values that differ only
            // past the second decimal match; the returned corners carry the rounded values, Y
            // included.
            List<Vector3> pointsSource = bottomCorners.Select(pc => new Vector3(){X = (float)Math.Round(pc.X, 2), Y = (float)Math.Round(pc.Y, 2), Z = (float)Math.Round(pc.Z,2)}).ToList();

            zMinXMax = new Vector3();
            zMinXMin = new Vector3();
            zMaxXMax = new Vector3();
            zMaxXMin = new Vector3();

            bool zMinXMaxb = false;
            bool zMinXMinb = false;
            bool zMaxXMaxb = false;
            bool zMaxXMinb = false;

            // Fewer than four points cannot hold four distinct corners.
            if (pointsSource.Count < 4)
            {
                return false;
            }

            var maxZ = pointsSource.Select(bc => bc.Z).Max();
            var minZ = pointsSource.Select(bc => bc.Z).Min();
            var maxX = pointsSource.Select(bc => bc.X).Max();
            var minX = pointsSource.Select(bc => bc.X).Min();

            // A zero extent in X or Z means there is no rectangle.
            if(maxZ == minZ || maxX == minX)
            {
                return false;
            }

            // A point on the min or max Z line is recorded if it also sits at min or max X. A
            // point between those Z lines must lie on a side at min or max X, or the outline is
            // rejected. Points on the Z lines with X in between are allowed and skipped.
            foreach (Vector3 pc in pointsSource)
            {
                if (pc.Z == minZ)
                {
                    if (pc.X == maxX)
                    {
                        zMinXMax = pc;
                        zMinXMaxb = true;
                    }
                    else if (pc.X == minX)
                    {
                        zMinXMin = pc;
                        zMinXMinb = true;
                    }
                }
                else if (pc.Z == maxZ)
                {
                    if (pc.X == maxX)
                    {
                        zMaxXMax = pc;
                        zMaxXMaxb = true;
                    }
                    else if (pc.X == minX)
                    {
                        zMaxXMin = pc;
                        zMaxXMinb = true;
                    }
                }
                else if (pc.X != minX && pc.X != maxX)
                {
                    return false;
                }
            }

            // Succeeds only if all four corners were seen. Example: (0,0), (2,0), (2,1), (0,1) in
            // X, Z yields all four, while the diamond (1,0), (2,1), (1,2), (0,1) has no point at
            // both an X and a Z extreme, so it returns false.
            return (zMinXMaxb && zMinXMinb && zMaxXMaxb && zMaxXMinb);
        }

        /// <summary>
        /// Copies the outline offset below the given points and lifts it 0.001 back up, so each Y
        /// becomes points.Y - offset + 0.001.
        /// </summary>
        internal void DrawShadow(List<Vector3> points)
        {
            Vector3 temp;

            temp = new Vector3();

            List<Vector3> temp_sha = new List<Vector3>();
            for (int i = 0; i < points.Count; i++)
            {

                temp = points[i];
                temp.Y -= offset - 0.001f;
                temp_sha.Add(temp);

            }
            generalGeom.DrawSha(temp_sha);
            // The offset label uses the first point for rectangles and the last point for hexagons
            // and triangles; other shapes get no label here.
            if (shape == 1)
            {
                generalGeom.DrawQuote(points[0], temp_sha[0], quoteDistance, "y+", 0);
            }
            if (shape == 2 || shape == 3)
            {
                generalGeom.DrawQuote(points[points.Count - 1], temp_sha[points.Count - 1], quoteDistance, "y+", 0);
            }
        }

        /// <summary>
        /// Extrudes the outline downward by offset into a prism textured with mortarTexture, using
        /// the current r, g, b that the shape case in DrawElement has just set.
        /// </summary>
        internal void DrawMortar(List<Vector3> points)
        {
                       
            List<Vector3> dest = new List<Vector3>();
            for (int i = 0; i < points.Count; i++)
            {
                dest.Add(new Vector3(points[i].X, points[i].Y - offset, points[i].Z));
            }

            generalGeom.DrawParallel(points, dest, alpha, r, g, b, true, true, true, true, mortarTexture, 0);
            if(shape==1)
            {
                generalGeom.DrawQuote(points[0], dest[0], quoteDistance, "y+", 0);
            }
            if(shape == 2 || shape==3)
            {
                generalGeom.DrawQuote(points[points.Count - 1], dest[points.Count - 1], quoteDistance, "y+", 0);
            }

            
        }

        /// <summary>
        /// topPoints must be non-null when plateRadius is 0 and shape is 1, 2, 3 or 99.
        /// </summary>
        internal void DrawLeverArmQuote(List<Vector3> topPoints, float plateRadius)
        {
            Vector3 tempqp = new Vector3();
            Vector3 temp_points = new Vector3();
            Vector3 origin = new Vector3(Scene.fixed_origin);
            // Resets Scene.quotePosPlateMortar to the zero vector on every call; only the shape 99
            // polygon path then sets a real position.
            Scene.quotePosPlateMortar = tempqp;

            if (plateRadius == 0f)
            {
                if (shape == 1)
                {
                    // For polygon shapes, the label's lower end comes from points_top of the last
                    // DrawElement, moved down by offset, while its upper end comes from topPoints.
                    temp_points = points_top[0];
                    temp_points.Y -= offset;
                    generalGeom.DrawQuote(topPoints[0], temp_points, quoteDistance, "y+", 0);
                }
                if (shape == 2 || shape == 3)
                {
                    temp_points = points_top[topPoints.Count - 1];
                    temp_points.Y -= offset;
                    generalGeom.DrawQuote(topPoints[topPoints.Count - 1], temp_points, quoteDistance, "y+", 0);
                }
                if (shape == 99)
                {
                    // Sorting by X - Z puts first the corner farthest toward -X and +Z; for
                    // corners at X, Z = ±1 that is (-1, 1), with X - Z = -2.
                    List<Vector3> orderXZtp = new List<Vector3>(topPoints.OrderBy(p => p.X - p.Z));

                    temp_points = orderXZtp[0];
                    temp_points.Y -= offset;
                    generalGeom.DrawQuote(orderXZtp[0], temp_points, quoteDistance, "y+", 0);

                    tempqp = new Vector3(temp_points);
                    // The mortar label sits at the mid-height of that edge, shifted 0.6 toward -X
                    // and 0.4 toward +Z.
                    tempqp.Y = (orderXZtp[0].Y + temp_points.Y) / 2;
                    tempqp.X -= 0.6f;
                    tempqp.Z += 0.4f;
                    Scene.quotePosPlateMortar = tempqp;
                }
            }
            else
            {
                origin.Y -= depth;
                Vector3 temp_p = new Vector3(origin);
                // For the disc, the offset label sits at -135 degrees: cos gives X =
                // -0.707·plateRadius and -sin gives Z = +0.707·plateRadius, opposite the 45-degree
                // thickness label, so radius 0.5 gives about (-0.354, 0.354). It spans from the
                // bottom face down to 0.001 above the offset level.
                temp_p.X = plateRadius * (float)Math.Cos(DegreeToRadian(-135f));
                temp_p.Z = -plateRadius * (float)Math.Sin(DegreeToRadian(-135f));

                Vector3 temp_p2 = new Vector3(temp_p);
                temp_p.Y -= offset - 0.001f;
                generalGeom.DrawQuote(temp_p2, temp_p, quoteDistance, "y+", 0);
            }
            
        }
    }
}
