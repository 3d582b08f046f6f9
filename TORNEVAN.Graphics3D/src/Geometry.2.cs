using System;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using System.Drawing;
using TORNEVAN.Poly2Tri;


namespace TORNEVAN.Graphics3D
{
    /// <summary>
    /// Rendering helpers for the model view. Every Draw method issues immediate-mode OpenGL calls,
    /// so it must run on the thread that owns the current GL context. Each method resets the colour
    /// to white and unbinds the 2D texture before returning, so one call does not tint the next.
    /// </summary>
    class Geometry //questa classe fornisce degli algoritmi implementati tramite il G.U.
    {
        /// <summary>
        /// Shared loop counter. DrawParallel reads it after its loop to find the closing edge, so
        /// it is a field rather than a local. Because it is shared, a nested call that also writes
        /// i would corrupt the caller's index.
        /// </summary>
        protected int i;
        internal List<Vector3> concreteRoof = new List<Vector3>();

        internal Geometry()
        {
            
        }

        /// <summary>
        /// Converts degrees to radians. For example, 90 gives π/2, about 1.5708.
        /// </summary>
        float DegreeToRadian(float angle)
        {
            return (float)Math.PI * angle / 180.0f;
        }

        /// <summary>
        /// Converts radians to degrees. For example, π gives 180.
        /// </summary>
        float RadianToDegree(float angle)
        {
            return angle * (180.0f / (float)Math.PI);
        }


        //------------------------------------------------
        // questo metodo disegna la quotatura come frecce
        //------------------------------------------------
        internal void DrawQuote(Vector3 start_point, Vector3 end_point, float distance, string direction, int angle)
        {
            Color quoteColor = Color.FromArgb(255, 120, 120, 120);//grigio
            Color BlueColor = Color.FromArgb(255, 80, 100, 160);
            Color BlackColor = Color.Black;
            // The overshoot is 1.3% of the scene fit size. With Zfit 100 the extension lines run
            // 1.3 units beyond the dimension line.
            float high = 0.013f * (float)Scene.Zfit;

            GL.Color3(Color.White);

            GL.LineWidth(1.0f);
            GL.PointSize(3f);

            // The offset lies in the XZ plane at "angle" degrees measured from +Z towards +X: the
            // sine goes on X and the cosine on Z. With angle 0 and distance 10 the dimension line
            // sits 10 units along +Z; with angle 90 it sits 10 units along +X.
            if (direction == "xz")
            {
                GL.Color3(BlueColor);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
                GL.Vertex3(start_point.X + (distance + high) * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + (distance + high) * Math.Cos(DegreeToRadian(angle)));
                GL.End();

                GL.Begin(BeginMode.Lines);
                GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
                GL.Vertex3(end_point.X + (distance + high) * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + (distance + high) * Math.Cos(DegreeToRadian(angle)));
                GL.End();

                GL.Color3(BlackColor);
                GL.Begin(BeginMode.Points);
                GL.Vertex3(start_point.X + (distance) * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + (distance) * Math.Cos(DegreeToRadian(angle)));
                GL.Vertex3(end_point.X + (distance) * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + (distance) * Math.Cos(DegreeToRadian(angle)));
                GL.End();

                GL.Color3(quoteColor);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X + (distance) * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + (distance) * Math.Cos(DegreeToRadian(angle)));
                GL.Vertex3(end_point.X + (distance) * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + (distance) * Math.Cos(DegreeToRadian(angle)));
                GL.End();
            }

            // Fixed 45° layout. X is offset by d/2/cos45 (about 0.707·d) and Z by -d/2·tan45 (that
            // is, -d/2). With distance 10 the dimension line sits at X+7.07, Z-5 from each end
            // point.
            if (direction == "y-")
            {
                GL.Color3(BlueColor);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
                // The extension line stops at half the overshoot past the dimension line, matching
                // the halved distance.
                GL.Vertex3(start_point.X + (distance / 2 + high / 2) / Math.Cos(DegreeToRadian(45)), start_point.Y, start_point.Z - (distance / 2 + high / 2) * Math.Tan(DegreeToRadian(45)));
                GL.End();

                GL.Begin(BeginMode.Lines);
                GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
                GL.Vertex3(end_point.X + (distance / 2 + high / 2) / Math.Cos(DegreeToRadian(45)), end_point.Y, end_point.Z - (distance / 2 + high / 2) * Math.Tan(DegreeToRadian(45)));
                GL.End();

                GL.Color3(BlackColor);
                GL.Begin(BeginMode.Points);
                GL.Vertex3(start_point.X + distance / 2 / Math.Cos(DegreeToRadian(45)), start_point.Y, start_point.Z - distance / 2 * Math.Tan(DegreeToRadian(45)));
                GL.Vertex3(end_point.X + distance / 2 / Math.Cos(DegreeToRadian(45)), end_point.Y, end_point.Z - distance / 2 * Math.Tan(DegreeToRadian(45)));
                GL.End();

                GL.Color3(quoteColor);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X + distance / 2 / Math.Cos(DegreeToRadian(45)), start_point.Y, start_point.Z - distance / 2 * Math.Tan(DegreeToRadian(45)));
                GL.Vertex3(end_point.X + distance / 2 / Math.Cos(DegreeToRadian(45)), end_point.Y, end_point.Z - distance / 2 * Math.Tan(DegreeToRadian(45)));
                GL.End();
            }

            // Mirror of "y-". X is offset by -d·sin45 (about -0.707·d) and Z by +d/2. With
            // distance 10 that gives, Z+5. Here the extension lines end exactly at the
            // dimension line, with no overshoot.
            if (direction == "y+")
            {
                GL.Color3(BlueColor);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
                GL.Vertex3(start_point.X - distance * Math.Sin(DegreeToRadian(45)), start_point.Y, start_point.Z + distance / 2 * Math.Tan(DegreeToRadian(45)));
                GL.End();

                GL.Begin(BeginMode.Lines);
                GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
                GL.Vertex3(end_point.X - distance * Math.Sin(DegreeToRadian(45)), end_point.Y, end_point.Z + distance / 2 * Math.Tan(DegreeToRadian(45)));
                GL.End();

                GL.Color3(BlackColor);
                GL.Begin(BeginMode.Points);
                GL.Vertex3(start_point.X - distance * Math.Sin(DegreeToRadian(45)), start_point.Y, start_point.Z + distance / 2 * Math.Tan(DegreeToRadian(45)));
                GL.Vertex3(end_point.X - distance * Math.Sin(DegreeToRadian(45)), end_point.Y, end_point.Z + distance / 2 * Math.Tan(DegreeToRadian(45)));
                GL.End();

                GL.Color3(quoteColor);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X - distance * Math.Sin(DegreeToRadian(45)), start_point.Y, start_point.Z + distance / 2 * Math.Tan(DegreeToRadian(45)));
                GL.Vertex3(end_point.X - distance * Math.Sin(DegreeToRadian(45)), end_point.Y, end_point.Z + distance / 2 * Math.Tan(DegreeToRadian(45)));
                GL.End();
            }
            GL.Color3(Color.White);
        }

        //------------------------------------------------
        // questo metodo disegna la quotatura come frecce
        //------------------------------------------------
        internal void DrawConcrDistance(Vector3 start_point, Vector3 end_point, float distance, int angle)
        {
            Color quoteColor = Color.FromArgb(255, 120, 120, 120);//grigio
            Color BlueColor = Color.FromArgb(255, 80, 100, 160);
            Color BlackColor = Color.Black;
            // Same zoom-scaled overshoot as in DrawQuote.
            float high = 0.013f * (float)Scene.Zfit;

            GL.Color3(Color.White);

            GL.Color3(BlueColor);
            GL.Begin(BeginMode.Lines);
            GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
            GL.Vertex3(start_point.X + (distance + high) * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + (distance + high) * Math.Cos(DegreeToRadian(angle)));
            GL.End();

            GL.Color3(quoteColor);
            GL.Begin(BeginMode.Lines);
            GL.Vertex3(start_point.X + (distance) * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + (distance) * Math.Cos(DegreeToRadian(angle)));
            GL.Vertex3(end_point.X + (distance) * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + (distance) * Math.Cos(DegreeToRadian(angle)));
            GL.End();

            GL.Color3(BlackColor);
            GL.Begin(BeginMode.Points);
            GL.Vertex3(start_point.X + (distance) * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + (distance) * Math.Cos(DegreeToRadian(angle)));
            GL.Vertex3(end_point.X + (distance) * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + (distance) * Math.Cos(DegreeToRadian(angle)));
            GL.End();
        }

        #region Disegno le prismi
        //---------------------------------------------------
        //  questo algoritmo disegna i prismi con due facce parallele
        //----------------------------------------------------
        internal void DrawParallel(List<Vector3> points_top, List<Vector3> points_btm, int alpha, int r, int g, int b, 
                    bool bC1n = true, bool bC1p = true, bool bC2n = true, bool bC2p = true, uint Texture = 0, uint Texture2 = 0)
        {
            Color cColor = Color.FromArgb(alpha, r, g, b);
            List<Vector3> concreteRoofFrastagliato = new List<Vector3>();

            List<Vector3> all_points = new List<Vector3>();

            // Pure red (255,0,0) always keeps its colour so highlighted parts stay red under a
            // texture. Other colours go white, so a bound texture shows unmodulated.
            if (r == 255 && g == 0 && b == 0)
                GL.Color3(cColor);
            else
                GL.Color3(Color.White);

            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
            {
                GL.Color3(cColor);
            }

            // One Quads batch covers all plain sides and the jagged sides. DrawFrastagliato emits
            // its vertices into this open batch, so it must be called before GL.End.
            GL.Begin(BeginMode.Quads);

            // The loop stops one short of the last vertex. Afterwards i equals points_top.Count -
            // 1, which the closing edge below relies on.
            for (i = 0; i < points_top.Count - 1; i++)
            {
                all_points.Add(points_top[i]);
                ////per disegnare i quad con i vertici nella giusta posizione:  QUAD:   1---2
                ////                                                            |      |
                ////                                                            0---3
                if (i == 0)
                {
                    if (bC1p == false)
                    {
                        DrawFrastagliato(points_top[i], points_top[i + 1], points_btm[i + 1], points_btm[i], "x+", ref concreteRoofFrastagliato);
                    }
                    else
                    {
                        GL.TexCoord2(0, 1);
                        GL.Vertex3(points_top[i]);
                        GL.TexCoord2(1, 1);
                        GL.Vertex3(points_top[i + 1]);
                        GL.TexCoord2(1, 0);
                        GL.Vertex3(points_btm[i + 1]);
                        GL.TexCoord2(0, 0);
                        GL.Vertex3(points_btm[i]);
                    }
                }
                else if (i == 1)
                {
                    if (bC2p == false)
                    {
                        DrawFrastagliato(points_top[i], points_top[i + 1], points_btm[i + 1], points_btm[i], "z-", ref concreteRoofFrastagliato);
                    }
                    else
                    {
                        GL.TexCoord2(0, 1);
                        GL.Vertex3(points_top[i]);
                        GL.TexCoord2(1, 1);
                        GL.Vertex3(points_top[i + 1]);
                        GL.TexCoord2(1, 0);
                        GL.Vertex3(points_btm[i + 1]);
                        GL.TexCoord2(0, 0);
                        GL.Vertex3(points_btm[i]);
                    }
                }
                else if (i == 2)
                {
                    if (bC1n == false)
                    {
                        DrawFrastagliato(points_top[i], points_top[i + 1], points_btm[i + 1], points_btm[i], "x-", ref concreteRoofFrastagliato);
                    }
                    else
                    {
                        GL.TexCoord2(0, 1);
                        GL.Vertex3(points_top[i]);
                        GL.TexCoord2(1, 1);
                        GL.Vertex3(points_top[i + 1]);
                        GL.TexCoord2(1, 0);
                        GL.Vertex3(points_btm[i + 1]);
                        GL.TexCoord2(0, 0);
                        GL.Vertex3(points_btm[i]);
                    }
                }
                else if (i > 2)
                {
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(points_top[i]);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(points_top[i + 1]);
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(points_btm[i + 1]);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(points_btm[i]);
                }
            }
            // Completes all_points as a copy of the whole top ring, which DrawCaps uses when the
            // top is a quadrilateral.
            all_points.Add(points_top[i]);

            // Closing edge, from the last vertex back to vertex 0.
            if (bC2n == false)
            {
                DrawFrastagliato(points_top[i], points_top[0], points_btm[0], points_btm[i], "z+", ref concreteRoofFrastagliato);
            }
            else
            {
                GL.TexCoord2(0, 1);
                GL.Vertex3(points_top[i]);
                GL.TexCoord2(1, 1);
                GL.Vertex3(points_top[0]);
                GL.TexCoord2(1, 0);
                GL.Vertex3(points_btm[0]);
                GL.TexCoord2(0, 0);
                GL.Vertex3(points_btm[i]);
            }

            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);

            GL.Color3(Color.White);

            // Jagged sides collect the tips of their teeth in groups of three. DrawCaps treats
            // more than six points as separate triangles, which closes the top of each tooth.
            // Exactly three, four or six collected points would instead be drawn as a single
            // triangle, quad or hexagon.
            if (concreteRoofFrastagliato.Count != 0)
            {
                DrawCaps(concreteRoofFrastagliato, alpha, r, g, b, Texture2);
            }
            // Cleared after use, since the list only serves this call.
            concreteRoofFrastagliato.Clear();

            //cioè quando è un top poligonale
            if (points_top.Count > 4)
            {
                List<PolygonPoint> ppts = new List<PolygonPoint>{ };
                for (i = 0; i < points_top.Count; i++)
                    ppts.Add(new PolygonPoint(points_top[i].X, points_top[i].Z));
                Polygon poly = new Polygon(ppts);
                P2T.Triangulate(poly);

                float color2d_h = points_top[0].Y;
                DrawCustomCap(poly, color2d_h, alpha, r, g, b, Texture2);
            }
            else //altrimenti se il top è un quadrilatero
            {
                // With four or fewer vertices the top is drawn directly. Three gives a triangle
                // and four a quad; fewer than three draws nothing.
                DrawCaps(all_points, alpha, r, g, b, Texture2);
            }
            
        }

        //--------------------------------------------------------------------------------------
        // se il box 1 ha un lato uguale (in una faccia) al box 2 il disegno è sfaccettato
        //--------------------------------------------------------------------------------------
        internal void DrawFrastagliato(Vector3 first_top, Vector3 second_top, Vector3 second_btm, Vector3 first_btm, string direction, ref List<Vector3> concreteRoofFrast)
        {
            int qpx; float k;
            float width = Math.Abs(second_top.X - first_top.X);
            float length = Math.Abs(second_top.Z - first_top.Z);
            int add_factor = 5;
            float fix = 15;

            if (direction == "x+")
            {
                // Along X the span is the X width. For "x+" the teeth advance towards +X and bulge
                // towards +Z.
                qpx = (int)(width / fix) + add_factor;
                k = width / (qpx * 4);
                for (int t = 0; t < qpx; t++)
                {
                    concreteRoofFrast.Add(first_top);
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.X += width / (qpx * 2);
                    first_btm.X += width / (qpx * 2);
                    first_top.Z += k;
                    first_btm.Z += k;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.X += width / (qpx * 2);
                    first_btm.X += width / (qpx * 2);
                    first_top.Z -= k;
                    first_btm.Z -= k;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);
                    concreteRoofFrast.Add(first_top);
                }
            }
            // For "x-" the teeth advance towards -X and bulge towards -Z.
            if (direction == "x-")
            {
                qpx = (int)(width / fix) + add_factor;
                k = width / (qpx * 4);
                for (int t = 0; t < qpx; t++)
                {
                    concreteRoofFrast.Add(first_top);
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.X -= width / (qpx * 2);
                    first_btm.X -= width / (qpx * 2);
                    first_top.Z -= k;
                    first_btm.Z -= k;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.X -= width / (qpx * 2);
                    first_btm.X -= width / (qpx * 2);
                    first_top.Z += k;
                    first_btm.Z += k;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);
                    concreteRoofFrast.Add(first_top);
                }
            }
            // Along Z the span is the Z length. For "z-" the teeth advance towards -Z and bulge
            // towards +X.
            if (direction == "z-")
            {
                qpx = (int)(length / fix) + add_factor;
                k = length / (qpx * 4);
                for (int t = 0; t < qpx; t++)
                {
                    concreteRoofFrast.Add(first_top);
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.Z -= length / (qpx * 2);
                    first_btm.Z -= length / (qpx * 2);
                    first_top.X += k;
                    first_btm.X += k;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.Z -= length / (qpx * 2);
                    first_btm.Z -= length / (qpx * 2);
                    first_top.X -= k;
                    first_btm.X -= k;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);
                    concreteRoofFrast.Add(first_top);
                }
            }
            // For "z+" the teeth advance towards +Z and bulge towards -X.
            if (direction == "z+")
            {
                qpx = (int)(length / fix) + add_factor;
                k = length / (qpx * 4);
                for (int t = 0; t < qpx; t++)
                {
                    concreteRoofFrast.Add(first_top);
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.Z += length / (qpx * 2);
                    first_btm.Z += length / (qpx * 2);
                    first_top.X -= k;
                    first_btm.X -= k;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.Z += length / (qpx * 2);
                    first_btm.Z += length / (qpx * 2);
                    first_top.X += k;
                    first_btm.X += k;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);
                    concreteRoofFrast.Add(first_top);
                }
            }
        }

        //--------------------------
        // questo metodo disegna il top concavo o arbitrario con figure regolari (cc, quad o esagoni)
        //--------------------------
        internal void DrawCustomCap(Polygon points, float h, int alpha, int r, int g, int b, uint Texture = 0)
        {
            Color cColor = Color.FromArgb(alpha, r, g, b);
            if (r == 255 && g == 0 && b == 0)
                GL.Color3(cColor);
            else
                GL.Color3(Color.White);

            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
            {
                GL.Color3(cColor);
            }

            GL.Begin(BeginMode.Triangles); //BTW e Grafica2 cambiato da TriangleFan in Triangles così da gestire un poligono concavo
            foreach (DelaunayTriangle t in points.Triangles)
            {
                GL.TexCoord2(0.5, 0);
                GL.Vertex3(t.Points[0].Xf, h, t.Points[0].Yf);
                GL.TexCoord2(1, 1);
                GL.Vertex3(t.Points[1].Xf, h, t.Points[1].Yf);
                GL.TexCoord2(0, 1);
                GL.Vertex3(t.Points[2].Xf, h, t.Points[2].Yf);
            }
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);

            GL.Color3(Color.White);
        }

        //-------------------
        //   disegna i tappi (cerchi chiusi che coprono l'alto e il basso del prisma)
        //-------------------
        internal void DrawCaps(List<Vector3> points, int alpha, int r, int g, int b, uint Texture = 0)
        {
            Color cColor = Color.FromArgb(alpha, r, g, b);
            if (r == 255 && g == 0 && b == 0)
                GL.Color3(cColor);
            else
                GL.Color3(Color.White);

            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
            {
                GL.Color3(cColor);
            }

            if (points.Count == 3)
            {
                GL.Begin(BeginMode.Triangles);
                GL.TexCoord2(0.5, 0);
                GL.Vertex3(points[0]);
                GL.TexCoord2(1, 1);
                GL.Vertex3(points[1]);
                GL.TexCoord2(0, 1);
                GL.Vertex3(points[2]);
                GL.End();
            }
            else if (points.Count == 4)
            {
                GL.Begin(BeginMode.Quads);
                GL.TexCoord2(0, 0);
                GL.Vertex3(points[0]);
                GL.TexCoord2(0, 1);
                GL.Vertex3(points[1]);
                GL.TexCoord2(1, 1);
                GL.Vertex3(points[2]);
                GL.TexCoord2(1, 0);
                GL.Vertex3(points[3]);
                GL.End();
            }
            else if (points.Count == 6)
            {
                GL.Begin(BeginMode.Polygon);
                GL.TexCoord2(0, 0.5);
                GL.Vertex3(points[0]);
                GL.TexCoord2(0.3, 0);
                GL.Vertex3(points[1]);
                GL.TexCoord2(0.6, 0);
                GL.Vertex3(points[2]);
                GL.TexCoord2(1, 0.5);
                GL.Vertex3(points[3]);
                GL.TexCoord2(0.6, 1);
                GL.Vertex3(points[4]);
                GL.TexCoord2(0.3, 1);
                GL.Vertex3(points[5]);
                GL.End();
            }
            else if (points.Count > 6)
            {
                GL.Begin(BeginMode.Triangles);
                for (int s = 2; s < points.Count; s += 3) //BTW e Grafica2 cambiato da TriangleFan in Triangle
                {
                    GL.TexCoord2(0.5, 1);
                    GL.Vertex3(points[s - 2]);
                    GL.TexCoord2(0.75, 1);
                    GL.Vertex3(points[s - 1]);
                    GL.TexCoord2(1, 0.5);
                    GL.Vertex3(points[s]);
                }
                GL.End();
            }
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(Color.White);
        }

        //---------------------
        //metodo per lo sha
        //---------------------
        internal void DrawSha(List<Vector3> points)
        {
            GL.Color3(Color.FromArgb(10, 80, 80, 80));
            GL.Begin(BeginMode.Polygon);
            points.ForEach(point => GL.Vertex3(point));
            GL.End();
            GL.Color3(Color.White);
        }

        //-----------------------------------------------
        // metodo per disegnare la slot nel momento in cui si passa con il mouse 
        //-----------------------------------------------
        internal void DrawSlot(Vector3 center, float rad, int numSample, int flag, int alpha, int r, int g, int b)
        {
            float x;
            float z = 0.0f;
            float theta = 0.0f;
            float delta_theta = (float)(Math.PI * 2) / (numSample);
            float side = rad * 2.0f;

            GL.Color3(Color.White);
            GL.Begin(BeginMode.Triangles);
            {
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(theta) * side;
                    z = center.Z + (float)Math.Sin(theta) * side;
                    if (flag == 2)
                    {
                        x = center.X + (float)Math.Cos(theta) * (side * 1.5f);
                    }
                    if (flag == 1)
                    {
                        z = center.Z + (float)Math.Sin(theta) * (side * 1.5f);
                    }
                    GL.Color3(Color.FromArgb(alpha, r, g, b));
                    GL.Vertex3(x, center.Y, z);
                    GL.Vertex3(center);
                    theta += delta_theta;

                    x = center.X + (float)Math.Cos(theta) * side;
                    z = center.Z + (float)Math.Sin(theta) * side;
                    if (flag == 2)
                    {
                        x = center.X + (float)Math.Cos(theta) * (side * 1.5f);
                    }
                    if (flag == 1)
                    {
                        z = center.Z + (float)Math.Sin(theta) * (side * 1.5f);
                    }
                    GL.Vertex3(x, center.Y, z);
                }
            }
            GL.End();
            GL.Color3(Color.White);
        }

        //--------------------------
        //  Routine per disegnare un cerchio 2D
        //--------------------------
        internal void DrawCircle(Vector3 center, float rad, int numSample, int alpha, int r, int g, int b, uint Texture = 0)
        {
            Vector3 tmpVect;
            tmpVect = new Vector3();
            float theta = 0.0f;
            float delta_theta = (float)(Math.PI * 2) / (numSample);
            GL.Color3(Color.White);

            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
                GL.Color3(Color.FromArgb(alpha, r, g, b));

            tmpVect.Y = center.Y;
            GL.Begin(BeginMode.Polygon);
            {
                float u_coord;
                float v_coord;

                for (int i = 0; i < numSample; i++)
                {
                    tmpVect.X = center.X + (float)Math.Cos(theta) * rad;
                    tmpVect.Z = center.Z + (float)Math.Sin(theta) * rad;

                    u_coord = (float)Math.Cos(theta) * 0.5f + 0.5f;
                    v_coord = (float)Math.Sin(theta) * 0.5f + 0.5f;
                    theta += delta_theta;

                    GL.TexCoord2(u_coord, v_coord);
                    GL.Vertex3(tmpVect);
                }
            }
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);

            GL.Color3(Color.White);
        }

        //--------------------------
        //  Routine per disegnare un cilindro, facile inserimento della texture ad un struttura del genere
        //--------------------------
        internal void DrawCylinder(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b, uint Texture = 0)
        {
            float x, z, y;
            float theta = 0.0f;
            float delta_theta = ((float)Math.PI * 2) / (numSample);

            GL.Color3(Color.White);
            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
                GL.Color3(Color.FromArgb(alpha, r, g, b));

            //preparo il cilindro intera su asse y
            GL.Begin(BeginMode.Quads);
            {
                if (direction == "y")
                {
                    for (int i = 0; i < numSample; i++)
                    {
                        x = center.X + (float)Math.Cos(theta) * rad;
                        z = center.Z + (float)Math.Sin(theta) * rad;
                        GL.TexCoord2(0, 1);
                        GL.Vertex3(x, center.Y, z);
                        GL.TexCoord2(0, 0);
                        GL.Vertex3(x, center.Y - h, z);
                        theta += delta_theta;

                        float x_plus = center.X + (float)Math.Cos(theta) * rad;
                        float z_minus = center.Z + (float)Math.Sin(theta) * rad;
                        GL.TexCoord2(1, 0);
                        GL.Vertex3(x_plus, center.Y - h, z_minus);
                        GL.TexCoord2(1, 1);
                        GL.Vertex3(x_plus, center.Y, z_minus);
                    }
                }
                else if (direction == "x")
                {
                    for (int i = 0; i < numSample; i++)
                    {
                        y = center.Y + (float)Math.Cos(theta) * rad;
                        z = center.Z + (float)Math.Sin(theta) * rad;
                        GL.TexCoord2(0, 1);
                        GL.Vertex3(center.X, y, z);
                        GL.TexCoord2(0, 0);
                        GL.Vertex3(center.X - h, y, z);
                        theta += delta_theta;

                        float y_plus = center.Y + (float)Math.Cos(theta) * rad;
                        float z_minus = center.Z + (float)Math.Sin(theta) * rad;
                        GL.TexCoord2(1, 0);
                        GL.Vertex3(center.X - h, y_plus, z_minus);
                        GL.TexCoord2(1, 1);
                        GL.Vertex3(center.X, y_plus, z_minus);
                    }
                }
                else if (direction == "z")
                {
                    for (int i = 0; i < numSample; i++)
                    {
                        float x_plus = center.X + (float)Math.Cos(theta) * rad;
                        y = center.Y + (float)Math.Sin(theta) * rad;
                        GL.TexCoord2(0, 1);
                        GL.Vertex3(x_plus, y, center.Z);
                        GL.TexCoord2(0, 0);
                        GL.Vertex3(x_plus, y, center.Z - h);
                        theta += delta_theta;

                        x_plus = center.X + (float)Math.Cos(theta) * rad;
                        float y_plus = center.Y + (float)Math.Sin(theta) * rad;
                        GL.TexCoord2(1, 0);
                        GL.Vertex3(x_plus, y_plus, center.Z - h);
                        GL.TexCoord2(1, 1);
                        GL.Vertex3(x_plus, y_plus, center.Z);
                    }
                }
            }
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(Color.White);
        }

        //--------------------------
        //  Routine per disegnare un sector circle, facile inserimento della texture ad un struttura del genere
        //--------------------------
        internal void DrawCircleProfile(Vector3 center, float inrad, float outrad, float h, int numSample, int alpha, int r, int g, int b, uint Texture = 0, uint Texture2 = 0)
        {
            List<Vector3> in_rad_points = new List<Vector3>{};
            List<Vector3> out_rad_points = new List<Vector3>{};
            Color cColor = Color.FromArgb(alpha, r, g, b);
            float x, z;
            float theta = 0.0f;
            float delta_theta = ((float)Math.PI * 2) / (numSample);

            if (r == 255 && g == 0 && b == 0)
                GL.Color3(cColor);
            else
                GL.Color3(Color.White);

            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
                GL.Color3(Color.FromArgb(alpha, r, g, b));

            //preparo il cilindro con intero su asse y
            GL.Begin(BeginMode.Quads);
            {
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(theta) * inrad;
                    z = center.Z + (float)Math.Sin(theta) * inrad;
                    in_rad_points.Add(new Vector3(x, center.Y, z));
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, center.Y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, center.Y - h, z);
                    theta += delta_theta;

                    float x_plus = center.X + (float)Math.Cos(theta) * inrad;
                    float z_minus = center.Z + (float)Math.Sin(theta) * inrad;
                    in_rad_points.Add(new Vector3(x_plus, center.Y, z_minus));
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x_plus, center.Y - h, z_minus);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x_plus, center.Y, z_minus);
                }
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(theta) * outrad;
                    z = center.Z + (float)Math.Sin(theta) * outrad;
                    out_rad_points.Add(new Vector3(x, center.Y, z));
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, center.Y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, center.Y - h, z);
                    theta += delta_theta;

                    float x_plus = center.X + (float)Math.Cos(theta) * outrad;
                    float z_minus = center.Z + (float)Math.Sin(theta) * outrad;
                    out_rad_points.Add(new Vector3(x_plus, center.Y, z_minus));
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x_plus, center.Y - h, z_minus);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x_plus, center.Y, z_minus);
                }
            }
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);

            // Resets the colour for the top ring. Without Texture2 the ring stays white unless the
            // part is pure red.
            if (r == 255 && g == 0 && b == 0)
                GL.Color3(cColor);
            else
                GL.Color3(Color.White);

            if (Texture2 != 0) 
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture2);
            }

            GL.Begin(BeginMode.Quads);
            for (int i = 0; i < in_rad_points.Count - 1; i++)
            {
                GL.TexCoord2(0, 1);
                GL.Vertex3(in_rad_points[i]);
                GL.TexCoord2(0, 0);
                GL.Vertex3(out_rad_points[i]);
                GL.TexCoord2(1, 0);
                GL.Vertex3(out_rad_points[i + 1]);
                GL.TexCoord2(1, 1);
                GL.Vertex3(in_rad_points[i + 1]);
            }
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(Color.White);
        }

        //------------------------------------------------
        //questo algoritmo disegna la Eave, cioè un tronco di piramide
        //------------------------------------------------
        internal void DrawPyramid(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b)
        {
            List<Vector3> points = new List<Vector3>();
            Vector3 point;
            point = new Vector3();
            float theta = 0.0f;
            float delta_theta = ((float)Math.PI * 2) / (numSample);

            GL.Color3(Color.FromArgb(alpha, r, g, b));

            point.X = center.X;
            point.Z = center.Z;
            point.Y = center.Y;

            //preparo il tronco di piramide
            GL.Begin(BeginMode.Triangles);
            if (direction == "y+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    point.X = center.X + (float)Math.Cos(theta) * rad;
                    point.Z = center.Z + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(point.X, center.Y, point.Z);
                    GL.Vertex3(center.X, center.Y + h, center.Z);
                    theta += delta_theta;

                    point.X = center.X + (float)Math.Cos(theta) * rad;
                    point.Z = center.Z + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(point.X, center.Y, point.Z);
                }
            }
            if (direction == "y-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    point.X = center.X + (float)Math.Cos(theta) * rad;
                    point.Z = center.Z + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(point.X, center.Y, point.Z);
                    GL.Vertex3(center.X, center.Y - h, center.Z);
                    theta += delta_theta;

                    point.X = center.X + (float)Math.Cos(theta) * rad;
                    point.Z = center.Z + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(point.X, center.Y, point.Z);
                }
            }
            if (direction == "x+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    point.Y = center.Y + (float)Math.Cos(theta) * rad;
                    point.Z = center.Z + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(center.X, point.Y, point.Z);
                    GL.Vertex3(center.X + h, center.Y, center.Z);
                    theta += delta_theta;

                    point.Y = center.Y + (float)Math.Cos(theta) * rad;
                    point.Z = center.Z + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(center.X, point.Y, point.Z);
                }
            }
            if (direction == "x-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    point.Y = center.Y + (float)Math.Cos(theta) * rad;
                    point.Z = center.Z + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(center.X, point.Y, point.Z);
                    GL.Vertex3(center.X - h, center.Y, center.Z);
                    theta += delta_theta;

                    point.Y = center.Y + (float)Math.Cos(theta) * rad;
                    point.Z = center.Z + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(center.X, point.Y, point.Z);
                }
            }
            if (direction == "z+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    point.X = center.X + (float)Math.Cos(theta) * rad;
                    point.Y = center.Y + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(point.X, point.Y, center.Z);
                    GL.Vertex3(center.X, center.Y, center.Z + h);
                    theta += delta_theta;

                    point.X = center.X + (float)Math.Cos(theta) * rad;
                    point.Y = center.Y + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(point.X, point.Y, center.Z);
                }
            }
            if (direction == "z-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    point.X = center.X + (float)Math.Cos(theta) * rad;
                    point.Y = center.Y + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(point.X, point.Y, center.Z);
                    GL.Vertex3(center.X, center.Y, center.Z - h);
                    theta += delta_theta;

                    point.X = center.X + (float)Math.Cos(theta) * rad;
                    point.Y = center.Y + (float)Math.Sin(theta) * rad;
                    points.Add(point);
                    GL.Vertex3(point.X, point.Y, center.Z);
                }
            }

            GL.End();
            GL.Begin(BeginMode.Polygon);
            for (int i = 0; i < points.Count; i++)
            {
                GL.Vertex3(points[i]);
            }
            GL.End();
            GL.Color3(Color.White);
        }
        #endregion

        #region "Disegno di Algoritmi grafici 3D e 2D Sui poligoni nel corpo degli algoritmi Algebrici e geometrici"
        /// <summary>
        /// Flat moment arrow: a curved band of height h. The half-angle step makes the shaft loop
        /// sweep exactly half a turn, because numSample steps of π/numSample add up to π. Then a
        /// head of numSample/2 steps sweeps a total of π/8 more while the band tapers. For example,
        /// with numSample 20 the shaft turns 180° in steps of 9°, and the head turns 22.5° in steps
        /// of 1.125°. The "y" arrows turn with decreasing theta, the others with increasing theta.
        /// The "-" variants mirror one coordinate of the head, so the head points the other way.
        /// </summary>
        internal void DrawMomentum(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b, uint Texture = 0)
        {
            float x, z, y;
            float theta = 0.0f;
            float delta_theta = ((float)Math.PI * 2) / (numSample);
            delta_theta /= 2;
            // numSample/2 is integer division, so an odd numSample gives the head one step less.
            // For example, 21 behaves like 20.
            float omega = (float)(Math.PI / 8) / (numSample / 2);

            GL.Color3(Color.White);
            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }

            GL.Begin(BeginMode.Quads);
            GL.Color3(Color.FromArgb(alpha, r, g, b));
            if (direction == "y+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(theta) * rad;
                    z = center.Z + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, (center.Y), z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, (center.Y - h), z);
                    theta -= delta_theta;

                    float x_plus = center.X + (float)Math.Cos(theta) * rad;
                    float z_minus = center.Z + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x_plus, (center.Y - h), z_minus);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x_plus, (center.Y), z_minus);
                }
                // The head starts at twice the band height. Its edges run from +h/2 to -h around
                // the shaft axis, so the tip is wider than the shaft.
                h *= 2;
                for (int i = 0; i < numSample / 2; i++)
                {
                    x = center.X + (float)Math.Cos(theta) * rad;
                    z = center.Z + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, (center.Y) + (h / 2), z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, (center.Y - (h * 1)), z);
                    // The height shrinks twice per head segment by a factor of (1 - 2/numSample).
                    // With numSample 20 that is 0.9 per update, about 0.12 of the doubled height
                    // after 10 steps, which draws the point of the arrow.
                    h -= h / (numSample / 2);
                    theta -= omega;

                    float x_plus = center.X + (float)Math.Cos(theta) * rad;
                    float z_minus = center.Z + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x_plus, (center.Y - (h * 1)), z_minus);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x_plus, (center.Y) + (h / 2), z_minus);
                    h -= h / (numSample / 2);
                }

            }
            else if (direction == "y-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(theta) * rad;
                    z = center.Z + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, center.Y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, center.Y - h, z);
                    theta -= delta_theta;

                    float x_plus = center.X + (float)Math.Cos(theta) * rad;
                    float z_minus = center.Z + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x_plus, center.Y - h, z_minus);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x_plus, center.Y, z_minus);
                }
                h *= 2;
                for (int i = 0; i < numSample / 2; i++)
                {
                    x = center.X - (float)Math.Cos(theta) * rad;
                    z = center.Z + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, (center.Y + h / 2), z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, (center.Y - h * 1), z);
                    h -= h / (numSample / 2);
                    theta -= omega;

                    float x_plus = center.X - (float)Math.Cos(theta) * rad;
                    float z_minus = center.Z + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x_plus, center.Y - h * 1, z_minus);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x_plus, (center.Y + h / 2), z_minus);
                    h -= h / (numSample / 2);
                }
            }
            else if (direction == "x+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    y = center.Y + (float)Math.Sin(theta) * rad;
                    z = center.Z - (float)Math.Cos(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(center.X, y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(center.X - h, y, z);
                    theta += delta_theta;

                    float y_plus = center.Y + (float)Math.Sin(theta) * rad;
                    float z_minus = center.Z - (float)Math.Cos(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(center.X - h, y_plus, z_minus);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(center.X, y_plus, z_minus);
                }
                h *= 2;
                for (int i = 0; i < numSample / 2; i++)
                {
                    y = center.Y + (float)Math.Sin(theta) * rad;
                    z = center.Z - (float)Math.Cos(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(center.X + h / 2, y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(center.X - h * 1, y, z);
                    h -= h / (numSample / 2);
                    theta += omega;

                    float y_plus = center.Y + (float)Math.Sin(theta) * rad;
                    float z_minus = center.Z - (float)Math.Cos(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(center.X - h * 1, y_plus, z_minus);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(center.X + h / 2, y_plus, z_minus);
                    h -= h / (numSample / 2);
                }
            }
            else if (direction == "x-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    y = center.Y + (float)Math.Sin(theta) * rad;
                    z = center.Z - (float)Math.Cos(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(center.X, y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(center.X - h, y, z);
                    theta += delta_theta;

                    float y_plus = center.Y + (float)Math.Sin(theta) * rad;
                    float z_minus = center.Z - (float)Math.Cos(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(center.X - h, y_plus, z_minus);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(center.X, y_plus, z_minus);
                }
                h *= 2;
                for (int i = 0; i < numSample / 2; i++)
                {
                    y = center.Y + (float)Math.Sin(theta) * rad;
                    z = center.Z + (float)Math.Cos(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(center.X + h / 2, y, z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(center.X - h * 1, y, z);
                    h -= h / (numSample / 2);
                    theta += omega;

                    float y_plus = center.Y + (float)Math.Sin(theta) * rad;
                    float z_minus = center.Z + (float)Math.Cos(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(center.X - h * 1, y_plus, z_minus);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(center.X + h / 2, y_plus, z_minus);
                    h -= h / (numSample / 2);
                }
            }
            else if (direction == "z+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(theta) * rad;
                    y = center.Y + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, y, center.Z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, y, center.Z - h);
                    theta += delta_theta;

                    float x_plus = center.X + (float)Math.Cos(theta) * rad;
                    float y_plus = center.Y + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x_plus, y_plus, center.Z - h);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x_plus, y_plus, center.Z);
                }
                h *= 2;
                for (int i = 0; i < numSample / 2; i++)
                {
                    x = center.X + (float)Math.Cos(theta) * rad;
                    y = center.Y + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, y, center.Z + h / 2);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, y, center.Z - h * 1);
                    h -= h / (numSample / 2);
                    theta += omega;

                    float x_plus = center.X + (float)Math.Cos(theta) * rad;
                    float y_plus = center.Y + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x_plus, y_plus, center.Z - h * 1);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x_plus, y_plus, center.Z + h / 2);
                    h -= h / (numSample / 2);
                }
            }
            else if (direction == "z-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x = center.X + (float)Math.Cos(theta) * rad;
                    y = center.Y + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, y, center.Z);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, y, center.Z - h);
                    theta += delta_theta;

                    float x_plus = center.X + (float)Math.Cos(theta) * rad;
                    float y_plus = center.Y + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x_plus, y_plus, center.Z - h);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x_plus, y_plus, center.Z);
                }
                h = h * 2;
                for (int i = 0; i < numSample / 2; i++)
                {
                    x = center.X - (float)Math.Cos(theta) * rad;
                    y = center.Y + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(x, y, center.Z + h / 2);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(x, y, center.Z - h * 1);
                    h -= h / (numSample / 2);
                    theta += omega;

                    float x_plus = center.X - (float)Math.Cos(theta) * rad;
                    float y_plus = center.Y + (float)Math.Sin(theta) * rad;
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(x_plus, y_plus, center.Z - h * 1);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(x_plus, y_plus, center.Z + h / 2);
                    h -= h / (numSample / 2);
                }
            }
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(Color.White);
        }

        /// <summary>
        /// 3D moment arrow: half a torus (t from 0 to π), with ring radius rad and tube radius
        /// rad/8, drawn as Precision quad strips. A cone made by DrawPyramid sits at one end as the
        /// arrowhead. The cone is darker by 50 per colour channel (clamped at 0) and uses alpha
        /// 100. Its size is tied to the tube: radius 2.5·rad/8 and length 7·rad/8. For example, rad
        /// 8 gives a tube of 1, a cone radius of 2.5 and a length of 7.
        /// </summary>
        internal void Draw3dMomentum(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b, uint Texture = 0)
        {
            double x = 0;
            double y = 0;
            double z = 0;
            double h_r = rad / 8;
            int csi = 50;

            GL.Color3(Color.White);
            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            GL.Color3(Color.FromArgb(alpha, r, g, b));

            if (direction == "y+" || direction == "y-")
            {
                int Precision = 100;
                int Waves = 100;
                double Pi = 2.0 * Math.PI;
                for (int i = 0; i < Precision; i++)
                {
                    GL.Begin(BeginMode.QuadStrip);
                    for (int j = 0; j <= Waves / 2; j++)
                    {
                        for (int k = 1; k >= 0; k--)
                        {
                            // The half-step offset centres each strip between samples, and the
                            // modulo wraps the last strip back to the first.
                            double s = (i + k) % Precision + 0.5;
                            double t = j % Waves;

                            x = (rad + h_r * Math.Cos(s * Pi / Precision)) * Math.Cos(t * Pi / Waves);
                            z = (rad + h_r * Math.Cos(s * Pi / Precision)) * Math.Sin(t * Pi / Waves);
                            y = h_r * Math.Sin(s * Pi / Precision);

                            GL.Vertex3(center.X + (float)x, center.Y + (float)y, center.Z + (float)z);
                        }
                    }
                    GL.End();
                }
                GL.BindTexture(TextureTarget.Texture2D, 0);
                GL.Color3(Color.White);
                // The arrowhead sits at one end of the half ring. The "y-" head goes at -X. The Z
                // value comes from the last computed vertex, where the ring is at t = π, so it
                // lands close to center.Z.
                Vector3 tmp_center = new Vector3();
                tmp_center.X = center.X - (float)rad;
                tmp_center.Z = center.Z + (float)z;
                tmp_center.Y = center.Y;
                int cplus = r - csi;
                if (cplus < 0) cplus = 0;
                int cplus2 = g - csi;
                if (cplus2 < 0) cplus2 = 0;
                int cplus3 = b - csi;
                if (cplus3 < 0) cplus3 = 0;
                // The "y+" head goes at the other end of the half ring, at +X.
                if (direction == "y+")
                    tmp_center.X = center.X + (float)rad;
                DrawPyramid(tmp_center, (float)h_r * 2.5f, (float)h_r * 7, 50, "z-", 100, cplus, cplus2, cplus3);
            }

            if (direction == "z+" || direction == "z-")
            {

                int Precision = 100;
                int Waves = 100;
                double Pi = 2.0 * Math.PI;
                // Ten extra strips wrap around through the modulo and redraw the start of the
                // tube.
                for (int i = 0; i < Precision + 10; i++)
                {
                    GL.Begin(BeginMode.QuadStrip);
                    for (int j = 0; j <= Waves / 2; j++)
                    {
                        for (int k = 1; k >= 0; k--)
                        {
                            double s = (i + k) % Precision + 0.5;
                            double t = j % Waves;

                            x = (rad + h_r * Math.Cos(s * Pi / Precision)) * Math.Cos(t * Pi / Waves);
                            y = (rad + h_r * Math.Cos(s * Pi / Precision)) * Math.Sin(t * Pi / Waves);
                            z = h_r * Math.Sin(s * Pi / Precision);

                            GL.Vertex3(center.X + (float)x, center.Y + (float)y, center.Z + (float)z);
                        }
                    }
                    GL.End();
                }
                GL.BindTexture(TextureTarget.Texture2D, 0);
                GL.Color3(Color.White);
                Vector3 tmp_center = new Vector3();
                tmp_center.X = center.X - (float)rad;
                tmp_center.Z = center.Z;
                tmp_center.Y = center.Y;
                int cplus = r - csi;
                if (cplus < 0) cplus = 0;
                int cplus2 = g - csi;
                if (cplus2 < 0) cplus2 = 0;
                int cplus3 = b - csi;
                if (cplus3 < 0) cplus3 = 0;
                // The "z-" head goes at +X and the "z+" head at -X, the reverse pairing of the y
                // case.
                if (direction == "z-")
                    tmp_center.X = center.X + (float)rad;
                DrawPyramid(tmp_center, (float)h_r * 2.5f, (float)h_r * 7, 50, "y-", 100, cplus, cplus2, cplus3);
            }

            if (direction == "x+" || direction == "x-")
            {

                int Precision = 100;
                int Waves = 100;
                double Pi = 2.0 * Math.PI;
                for (int i = 0; i < Precision + 10; i++)
                {
                    GL.Begin(BeginMode.QuadStrip);
                    for (int j = 0; j <= Waves / 2; j++)
                    {
                        for (int k = 1; k >= 0; k--)
                        {
                            double s = (i + k) % Precision + 0.5;
                            double t = j % Waves;

                            z = (rad + h_r * Math.Cos(s * Pi / Precision)) * Math.Cos(t * Pi / Waves);
                            y = (rad + h_r * Math.Cos(s * Pi / Precision)) * Math.Sin(t * Pi / Waves);
                            x = h_r * Math.Sin(s * Pi / Precision);

                            GL.Vertex3(center.X + (float)x, center.Y + (float)y, center.Z + (float)z);
                        }
                    }
                    GL.End();
                }
                GL.BindTexture(TextureTarget.Texture2D, 0);
                GL.Color3(Color.White);
                Vector3 tmp_center = new Vector3();
                // The head position comes from the last computed vertex and is shifted back by
                // half the tube radius along X. The "x+" head goes at +Z.
                tmp_center.X = center.X + (float)x - (float)h_r / 2;
                tmp_center.Y = center.Y + (float)y;
                tmp_center.Z = center.Z + (float)rad;
                int cplus = r - csi;
                if (cplus < 0) cplus = 0;
                int cplus2 = g - csi;
                if (cplus2 < 0) cplus2 = 0;
                int cplus3 = b - csi;
                if (cplus3 < 0) cplus3 = 0;
                if (direction == "x-")
                    tmp_center.Z = center.Z - (float)rad;
                DrawPyramid(tmp_center, (float)h_r * 2.5f, (float)h_r * 7, 50, "y-", 100, cplus, cplus2, cplus3);
            }
        }
        #endregion
    }
}
