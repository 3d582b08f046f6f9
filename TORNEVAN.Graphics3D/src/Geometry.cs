/*
 * Draws CAD-style scene elements in OpenGL immediate mode through OpenTK: dimension lines, wall
 * prisms with optional zig-zag edges and top caps, discs, cylinders, ring profiles, pyramids and
 * curved moment arrows. Most methods follow the same pattern. They pick a color, optionally bind a
 * texture, emit vertices between GL.Begin and GL.End, then unbind the texture and set the current
 * color back to white, so the next call starts from a neutral state. DrawParallel is the main
 * composite path: it draws the side faces, hands ragged faces to DrawFrastagliato inside its own
 * open quad block, collects the top points, and caps them with DrawCaps or with a Poly2Tri
 * triangulation drawn by DrawCustomCap. Draw3dMomentum reuses DrawPyramid for its arrowhead, and
 * every method needs a current GL context on the calling thread.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Security.Cryptography;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using OpenTK.Platform;

using TORNEVAN.Poly2Tri;

namespace TORNEVAN.Graphics3D
{
    /// <summary>
    /// Apart from the index field i and the concreteRoof list, nothing is kept between calls. Each
    /// method writes straight into the current OpenGL context, so calls must come from outside any
    /// other GL.Begin/GL.End block, except DrawFrastagliato, which expects one to be open already.
    /// </summary>
    class Geometry
    {
        //Indice di scorrimento dei punti della parete.
        protected int i;

        //Costruzione delle geometrie.
        internal List<Vector3> concreteRoof = new List<Vector3>();

        internal Geometry()
        {
        }

        /// <summary>
        /// Conversione da angoli espressi in gradi a valori radianti.
        /// </summary>
        /// <param name="angle">Angolo in Gradi.</param>
        /// <returns>Restituisce l'equivalenze valore in radianti.</returns>
        private float DegreeToRadian(float angle)
        {
            // Example: 45 degrees gives π·45/180 ≈ 0.7854 radians; the arithmetic runs in double
            // and is narrowed to float only at the end.
            return (float)((Math.PI * angle) / 180.0f);
        }
        

        /// <summary>
        /// Conversione da angoli espressi in radianti a valori gradi.
        /// </summary>
        /// <param name="angle">Angolo in Radianti.</param>
        /// <returns>Restituisce l'equivalenze valore in gradi.</returns>
        private float RadianToDegree(float angle)
        {
            // Example: π radians gives 180 degrees; the factor 180/π is computed in float, so
            // results carry float rounding.
            return (float)angle * (180.0f / (float)Math.PI);
        }

        /// <summary>
        /// Disegna una quota verticale, orizzontale o obliqua.
        /// </summary>
        /// <param name="start_point">Punto 1 da quotare.</param>
        /// <param name="end_point">Punto 2 da quotare.</param>
        /// <param name="distance">Distanza dalla quota rispetto al Punto 1.</param>
        /// <param name="direction">Piano di riferimento della quota: "xz", "y-" oppure "y+".</param>
        /// <param name="angle">Angolo di rotazione della quota espresso in gradi.</param>
        internal void DrawQuote(Vector3 start_point, Vector3 end_point, float distance, string direction, int angle)
        {
            // Three colors divide the work: ext_line1 for the extension lines leaving each
            // measured point, black for the marker points at the ends of the dimension segment,
            // and ext_line for the dimension segment itself.
            Color ext_line = Color.FromArgb(255, 120, 120, 120); //Colore linee sfondo.
            Color ext_line1 = Color.FromArgb(255, 80, 100, 160); //Colore linee quote.
            Color quote = Color.Black; //Colore sfondo quote.
            // Overshoot that makes the extension lines run a little past the dimension line; it
            // scales with Scene.Zfit, so its world length follows that scene value instead of
            // staying fixed.
            float delta = 0.013f * (float)Scene.Zfit; //Fattore di ingrandimento per le quote.


            GL.Color3(System.Drawing.Color.White);

            //Disegno linea di riferimento.
            GL.LineWidth(1.0f);

            //Disegno un punto all'incrocio delle linee della quota.
            float size = 3.0f;

            // Point size 3 and line width 1 remain set after the method returns; here they size
            // the marker points and all lines below.
            GL.PointSize(size);
            //Eseguo il disegno delle quote in riferimento al piano rispetto al quale sono state vincolate.
            //Segmenti fuori riferimento (Piano XZ).
            if (direction == "xz")
            {
                // xz: the dimension line is shifted from the measured points by distance along
                // (sin angle, 0, cos angle) in the XZ plane, so angle 0 pushes it toward +Z and
                // angle 90 toward +X. Example: start (0,0,0), distance 10, angle 90 starts the
                // dimension segment at (10,0,0), and the extension line ends at (10 + delta, 0,
                // 0).
                GL.Color3(ext_line1);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
                GL.Vertex3(start_point.X + (distance + delta) * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + (distance + delta) * Math.Cos(DegreeToRadian(angle)));
                GL.End();

                // The second extension line applies the same offset to end_point, so the two
                // extension lines are parallel and the dimension segment is the start–end segment
                // shifted by that offset, with the same length.
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
                GL.Vertex3(end_point.X + (distance + delta) * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + (distance + delta) * Math.Cos(DegreeToRadian(angle)));
                GL.End();

                //Testo.
                GL.Color3(quote);
                // The markers sit at exactly distance, without delta, which is where each
                // extension line crosses the dimension segment.
                GL.Begin(BeginMode.Points);
                GL.Vertex3(start_point.X + distance * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
                GL.Vertex3(end_point.X + distance * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
                GL.End();

                //Segmento quota. 
                GL.Color3(ext_line);
                // The gray dimension segment joins the same two offset points the markers use.
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X + distance * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
                GL.Vertex3(end_point.X + distance * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
                GL.End();
            }

            //Segmenti fuori riferimento (Piano XY),
            if (direction == "y-")
            {
                // y-: the offset is fixed at 45° and does not depend on angle. Half of (distance +
                // delta), divided by cos 45° and multiplied by tan 45° (which is 1), gives
                // +0.707·(distance + delta) on X and −0.5·(distance + delta) on Z. Example:
                // distance 10 and delta 0 move the extension end 7.07 toward +X and 5 toward −Z
                // from each point.
                GL.Color3(ext_line1);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
                GL.Vertex3(start_point.X + ((distance / 2) + (delta / 2)) / Math.Cos(DegreeToRadian(45)), start_point.Y, start_point.Z - ((distance / 2) + (delta / 2)) * Math.Tan(DegreeToRadian(45)));
               
                GL.End();


                GL.Begin(BeginMode.Lines);
                GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
                GL.Vertex3(end_point.X + ((distance / 2) + (delta / 2)) / Math.Cos(DegreeToRadian(45)), end_point.Y, end_point.Z - ((distance / 2) + (delta / 2)) * Math.Tan(DegreeToRadian(45)));
                GL.End();

                //Testo.
                GL.Color3(quote);
                GL.Begin(BeginMode.Points);
                // The markers and the segment use the same 45° offset without delta, so the
                // extension lines overshoot them by 0.707·delta along X and 0.5·delta along Z.
                GL.Vertex3(start_point.X + (distance / 2) / Math.Cos(DegreeToRadian(45)), start_point.Y, start_point.Z - (distance / 2) * Math.Tan(DegreeToRadian(45)));
                GL.Vertex3(end_point.X + (distance / 2) / Math.Cos(DegreeToRadian(45)), end_point.Y, end_point.Z - (distance / 2) * Math.Tan(DegreeToRadian(45)));
                GL.End();

                //Segmento quota.
                GL.Color3(ext_line);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X + (distance / 2) / Math.Cos(DegreeToRadian(45)), start_point.Y, start_point.Z - (distance / 2) * Math.Tan(DegreeToRadian(45)));
                GL.Vertex3(end_point.X + (distance / 2) / Math.Cos(DegreeToRadian(45)), end_point.Y, end_point.Z - (distance / 2) * Math.Tan(DegreeToRadian(45)));
                GL.End();
            }


            if (direction == "y+")
            {
                // y+: the offset is −distance·sin 45° on X and +distance/2 on Z, pointing toward
                // −X and +Z. No delta is added here, so the extension lines stop exactly at the
                // marker points. Example: distance 10 gives an offset of (−7.07, 0, +5).
                GL.Color3(ext_line1);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
                GL.Vertex3(start_point.X - (distance) * Math.Sin(DegreeToRadian(45)), start_point.Y, start_point.Z + (distance / 2) * Math.Tan(DegreeToRadian(45)));
                GL.End();
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
                GL.Vertex3(end_point.X - (distance) * Math.Sin(DegreeToRadian(45)), end_point.Y, end_point.Z + (distance / 2) * Math.Tan(DegreeToRadian(45)));
                GL.End();

                //Testo.
                GL.Color3(quote);
                GL.Begin(BeginMode.Points);
                GL.Vertex3(start_point.X - (distance) * Math.Sin(DegreeToRadian(45)), start_point.Y, start_point.Z + (distance / 2) * Math.Tan(DegreeToRadian(45)));
                GL.Vertex3(end_point.X - (distance) * Math.Sin(DegreeToRadian(45)), end_point.Y, end_point.Z + (distance / 2) * Math.Tan(DegreeToRadian(45)));
                GL.End();

                //Segmento quota.
                GL.Color3(ext_line);
                GL.Begin(BeginMode.Lines);
                GL.Vertex3(start_point.X - (distance) * Math.Sin(DegreeToRadian(45)), start_point.Y, start_point.Z + (distance / 2) * Math.Tan(DegreeToRadian(45)));
                GL.Vertex3(end_point.X - (distance) * Math.Sin(DegreeToRadian(45)), end_point.Y, end_point.Z + (distance / 2) * Math.Tan(DegreeToRadian(45)));
                GL.End();
            }

            // The direction comparisons are exact and case-sensitive; any other string skips every
            // branch and draws nothing, and in every case the current color ends as white.
            GL.Color3(System.Drawing.Color.White);
        }

        /// <summary>
        /// Disegna una distanza tra due quete di costruzione.
        /// </summary>
        /// <param name="start_point">Punto 1 da quotare.</param>
        /// <param name="end_point">Punto 2 da quotare.</param>
        /// <param name="distance">Distanza dalla quota rispetto al Punto 1.</param>
        /// <param name="angle">Angolo di rotazione della quota espresso in gradi.</param>
        internal void DrawConcrDistance(Vector3 start_point, Vector3 end_point, float distance, int angle)
        {
            // Uses the same color scheme and delta overshoot as the xz branch of DrawQuote, but
            // draws only one extension line, from start_point; end_point gets just its marker
            // point on the dimension segment.
            Color ext_line = Color.FromArgb(255, 120, 120, 120); //Colore linee sfondo.
            Color ext_line1 = Color.FromArgb(255, 80, 100, 160); //Colore linee quote.
            Color quote = Color.Black; //Colore sfondo quote.
            float delta = 0.013f * (float)Scene.Zfit; //Fattore di ingrandimento per le quote.

            GL.Color3(System.Drawing.Color.White);

            //Disegno linea di riferimento.
            GL.Color3(ext_line1);
            GL.Begin(BeginMode.Lines);
            GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
            GL.Vertex3(start_point.X + (distance + delta) * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + (distance + delta) * Math.Cos(DegreeToRadian(angle)));
            GL.End();

            //Testo.
            GL.Color3(ext_line);
            // The segment is emitted before the markers, so the black end points come after it in
            // draw order.
            GL.Begin(BeginMode.Lines);
            GL.Vertex3(start_point.X + distance * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
            GL.Vertex3(end_point.X + distance * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + distance * Math.Cos(DegreeToRadian(angle)));

            GL.End();

            GL.Color3(quote);
            GL.Begin(BeginMode.Points);
            GL.Vertex3(start_point.X + distance * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
            GL.Vertex3(end_point.X + distance * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
            GL.End();
        }

        /// <summary>
        /// Disegna una superficie parallelepipeda.
        /// </summary>
        /// <param name="points_top">Punti superficie frontale.</param>
        /// <param name="points_btm">Punti superficie posteriore.</param>
        /// <param name="alpha">Valore del canale Alpha per il colore.</param>
        /// <param name="r">Valore del canale Red per il colore.</param>
        /// <param name="g">Valore del canale Green per il colore</param>
        /// <param name="b">Valore del canale Blue per il colore.</param>
        /// <param name="Texture">Valore intero assegnato alla texture.</param>
        internal void DrawParallel(List<Vector3> points_top, List<Vector3> points_btm, int alpha, int r, int g, int b, bool bC1n = true,
                                   bool bC1p = true, bool bC2n = true, bool bC2p = true, uint Texture = 0, uint Texture2 = 0)
        {
            // points_top and points_btm are parallel lists, and face k joins top[k], top[k+1],
            // btm[k+1], btm[k], so points_btm needs at least as many points as points_top. If
            // points_top is empty, the loop is skipped and points_top[0] throws
            // ArgumentOutOfRangeException.
            Color color = Color.FromArgb(alpha, r, g, b); //Definisco la variabile contenente il valore di traslucidità unito allo specifico colore.

            // The first list gathers the tooth points from every ragged face for their own cap.
            // The second gathers the plain outline, one point per top vertex, for the wall's cap.
            List<Vector3> concreteRoofC1 = new List<Vector3>(); //Contiene i punti per poter disegnare i conci di copertura delle facce frastagliate.
            List<Vector3> concreteRoofC2 = new List<Vector3>(); //Contiene i punti superiori per poter disegnare la copertura della parete.

            //Assegno il colore alla superficie. Se la superficie non è di tipo "wall", non possiede una texture.
            if (r == 255 && g == 0 && b == 0)
            {
                // Under a texture, only pure red (255, 0, 0) keeps its own color; any other color
                // switches to white instead of the surface color. With Texture 0 the block below
                // sets the color anyway, so this choice only matters for textured surfaces.
                // GL.Color3 takes only red, green and blue, so alpha does not reach OpenGL here.
                GL.Color3(color);
            }
            else
            {
                GL.Color3(Color.White);
            }

            //Verifico se la superficie da disegnare possiede una texture. In caso contrario, eseguo il disegno unicamente
            //in base ai valori di colore.
            if (Texture != 0)
            {
                // The bind happens before GL.Begin because OpenGL does not accept texture binding
                // between Begin and End.
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else 
            {
                GL.Color3(color);
            }
            
            //Eseguo il disegno della superficie facendo tracciare una linea tra i punti ricevuti dalla funzione. (GL.BeginMode.Quads)
            GL.Begin(BeginMode.Quads);
           
            // Each iteration draws the side face from top[i] to top[i+1]. Indices 0, 1 and 2 are
            // the switchable faces, controlled by bC1p ("x+"), bC2p ("z-") and bC1n ("x-"); a
            // false flag makes that face ragged. Faces from index 3 on are always flat. The loop
            // leaves the field i at Count − 1.
            for (i = 0; i < points_top.Count - 1; i++)
            {
                // Every top point except the last is collected inside the loop; the last one is
                // added right after it.
                concreteRoofC2.Add(points_top[i]);

                //Disegno le altre facce della parete. Se si trata dei punti appartenenti al punto di controllo C2
                //allora devo disegnare la textura corrispondente senza mappatura.
                if (i == 0)
                {
                    if (!bC1p)
                    {                                            //C1
                        // DrawFrastagliato emits its vertices in groups of four into the
                        // GL.Begin(Quads) block already open here, so it must not open a block of
                        // its own.
                        DrawFrastagliato(points_top[i], points_top[i + 1], points_btm[i + 1], points_btm[i], "x+", ref concreteRoofC1);
                    }
                    else
                    {
                        // Flat face: the corners (0,1), (1,1), (1,0), (0,0) map the whole texture
                        // once onto the quad, with its top edge at t = 1.
                        GL.TexCoord2(0, 1);
                        GL.Vertex3(points_top[i + 0]);
                        GL.TexCoord2(1, 1);
                        GL.Vertex3(points_top[i + 1]);
                        GL.TexCoord2(1, 0);
                        GL.Vertex3(points_btm[i + 1]);
                        GL.TexCoord2(0, 0);
                        GL.Vertex3(points_btm[i + 0]);
                    }
                    
                }
                else if (i == 1)
                {
                    if (!bC2p)
                    {                                            //C2
                        DrawFrastagliato(points_top[i], points_top[i + 1], points_btm[i + 1], points_btm[i], "z-", ref concreteRoofC1);
                    }
                    else
                    {
                        GL.TexCoord2(0, 1);
                        GL.Vertex3(points_top[i + 0]);
                        GL.TexCoord2(1, 1);
                        GL.Vertex3(points_top[i + 1]);
                        GL.TexCoord2(1, 0);
                        GL.Vertex3(points_btm[i + 1]);
                        GL.TexCoord2(0, 0);
                        GL.Vertex3(points_btm[i + 0]);
                    }
                    
                }
                else if (i == 2)
                {
                    if (!bC1n)
                    {                                            //C1
                        DrawFrastagliato(points_top[i], points_top[i + 1], points_btm[i + 1], points_btm[i], "x-", ref concreteRoofC1);
                    }
                    else
                    {
                        GL.TexCoord2(0, 1);
                        GL.Vertex3(points_top[i + 0]);
                        GL.TexCoord2(1, 1);
                        GL.Vertex3(points_top[i + 1]);
                        GL.TexCoord2(1, 0);
                        GL.Vertex3(points_btm[i + 1]);
                        GL.TexCoord2(0, 0);
                        GL.Vertex3(points_btm[i + 0]);
                    }
                    
                }
                else if (i > 2)
                {
                    // Faces past the third, for example faces 3 and 4 of a six-point outline, are
                    // always flat and take the same texture mapping.
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(points_top[i + 0]);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(points_top[i + 1]);
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(points_btm[i + 1]);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(points_btm[i + 0]);
                }
            }
            // i now equals points_top.Count − 1, and adding that point completes the outline, so
            // concreteRoofC2 ends with exactly points_top.Count points. Example: 4 top points give
            // faces 0–1, 1–2 and 2–3 in the loop, face 3–0 below, and a 4-point cap.
            concreteRoofC2.Add(points_top[i]);

            // The closing face runs from the last top point back to the first; bC2n decides
            // whether it is flat or drawn ragged as "z+".
            if (!bC2n)
            {                                            //C2
                DrawFrastagliato(points_top[i], points_top[0], points_btm[0], points_btm[i], "z+", ref concreteRoofC1);
            }
            else
            {
                GL.TexCoord2(0, 1);
                GL.Vertex3(points_top[i + 0]);
                GL.TexCoord2(1, 1);
                GL.Vertex3(points_top[0]);
                GL.TexCoord2(1, 0);
                GL.Vertex3(points_btm[0]);
                GL.TexCoord2(0, 0);
                GL.Vertex3(points_btm[i + 0]);
            }
            
            // This End closes the single quad block shared by flat and ragged faces; the texture
            // is then unbound so each cap can bind its own.
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);

            GL.Color3(Color.White);

            //Eseguo il disegno del tetto per ciascuna superficie.
            //Controllo se la mano di punti inviati fosse 4 oppure 6.
            if (concreteRoofC1.Count != 0)
            {
                // Ragged faces leave their tooth points here in a multiple of three, at least
                // fifteen per face, so DrawCaps takes its more-than-six branch and draws one
                // triangle per tooth.
                DrawCaps(concreteRoofC1, alpha, r, g, b, Texture2);
            }
            concreteRoofC1.Clear();

            // Outlines with more than four points are triangulated, because DrawCaps only has
            // fixed shapes for 3, 4 and 6 points. The outline is projected onto XZ, with Z
            // becoming the 2D Y of each PolygonPoint, and the whole cap is drawn at the single
            // height points_top[0].Y.
            if (points_top.Count > 4)
            {
                List<PolygonPoint> newPointList = new List<PolygonPoint>();
                // This loop reuses the field i and overwrites the value the closing face used.
                for (i = 0; i < points_top.Count; i++)
                {
                    newPointList.Add(new PolygonPoint(points_top[i].X, points_top[i].Z));
                }

                Polygon poly = new Polygon(newPointList);
                // Triangulate fills poly.Triangles, which DrawCustomCap then reads.
                P2T.Triangulate(poly);

                float y_height = points_top[0].Y;
                DrawCustomCap(poly, y_height, alpha, r, g, b, Texture2);
            }
            else
            {
                // With four or fewer points, concreteRoofC2 holds the outline in order, so 3
                // points give a triangle and 4 a quad; DrawCaps draws nothing for fewer than 3.
                DrawCaps(concreteRoofC2, alpha, r, g, b, Texture2);
            }
            
        }

        /// <summary>
        /// Funzione per disegnare la parete e la copertura in modalità "frastagliata".
        /// </summary>
        /// <param name="first_top">Punto superiore iniziale della faccia.</param>
        /// <param name="second_top">Punto superiore finale della faccia.</param>
        /// <param name="second_btm">Punto inferiore finale della faccia.</param>
        /// <param name="first_btm">Punto inferiore iniziale della faccia.</param>
        /// <param name="direction">Direzione di sviluppo: "x+", "x-", "z+" oppure "z-".</param>
        /// <param name="concreteRoofFrast">Lista in cui aggiungere i punti per i conci di copertura.</param>
        internal void DrawFrastagliato(Vector3 first_top, Vector3 second_top, Vector3 second_btm, Vector3 first_btm, string direction, ref List<Vector3> concreteRoofFrast)
        {
            // Emits a zig-zag wall face as a run of quads into the caller's open quad block and
            // appends three top points per tooth to concreteRoofFrast. Only the span along the
            // chosen axis is used: X for "x+"/"x-", Z for "z+"/"z-". Since that span is an
            // absolute value, the direction of travel comes from the direction string, not from
            // the order of the points.
            int temp;
            float temp2;

            float distanceTop2Top1 = Math.Abs(second_top.X - first_top.X); //Ricavo la distanza X tra il punto 4 e 5.
            float distanceTop2Top1Z = Math.Abs(second_top.Z - first_top.Z); //Ricavo la distanza Z tra il punto 4 e 5.

            // ciclo is the minimum number of teeth and distance the span that adds one more tooth,
            // so temp = floor(span / 15) + 5.
            int ciclo = 5;
            float distance = 15.0f;

            //Polilinea Positiva
            if (direction == "x+")
            {
                // Worked example, span 100: temp = 6 + 5 = 11 teeth. Each half tooth advances 100
                // / 22 ≈ 4.55 along X and shifts temp2 = 100 / 44 ≈ 2.27 sideways in Z. After 11
                // teeth X has moved 22 · 4.55 = 100 and lands on second_top's X, while Z is back
                // at its start because each tooth goes up by temp2 and back down. A zero span
                // still gives 5 teeth, all of zero size.
                temp = (int)(distanceTop2Top1 / distance) + ciclo;
                temp2 = distanceTop2Top1 / (temp * 4);

                for (int j = 0; j < temp; j++)
                {
                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);

                    // first_top and first_btm are Vector3 structs passed by value, so moving them
                    // changes only these local copies, and each Add stores the point as it is at
                    // that moment.
                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    // Top and bottom move by the same amounts, which keeps every quad upright
                    // between them.
                    first_top.X = first_top.X + (distanceTop2Top1 / (temp * 2));
                    first_btm.X = first_btm.X + (distanceTop2Top1 / (temp * 2));
                    first_top.Z = first_top.Z + temp2;
                    first_btm.Z = first_btm.Z + temp2;

                    // The vertex order top, bottom, then bottom, top at the next position closes
                    // one quad per half tooth, and each quad spans the texture once.
                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);

                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.X = first_top.X + (distanceTop2Top1 / (temp * 2));
                    first_btm.X = first_btm.X + (distanceTop2Top1 / (temp * 2));
                    first_top.Z = first_top.Z - temp2;
                    first_btm.Z = first_btm.Z - temp2;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);

                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);
                }
            }

            //Polilinea Negativa
            if (direction == "x-")
            {
                // x-: mirror of x+. Travel goes toward −X, with the first half tooth moving to −Z
                // and the second back toward +Z.
                temp = (int)(distanceTop2Top1 / distance) + ciclo;
                temp2 = distanceTop2Top1 / (temp * 4);

                for (int j = 0; j < temp; j++)
                {
                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.X = first_top.X - (distanceTop2Top1 / (temp * 2));
                    first_btm.X = first_btm.X - (distanceTop2Top1 / (temp * 2));
                    first_top.Z = first_top.Z - temp2;
                    first_btm.Z = first_btm.Z - temp2;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);

                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.X = first_top.X - (distanceTop2Top1 / (temp * 2));
                    first_btm.X = first_btm.X - (distanceTop2Top1 / (temp * 2));
                    first_top.Z = first_top.Z + temp2;
                    first_btm.Z = first_btm.Z + temp2;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);

                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);
                }
            }

            //Polilinea Positiva
            if (direction == "z-")
            {
                // z-: the span is measured on Z and travel goes toward −Z, with each tooth pushed
                // to +X and then back. Example: a Z span of 30 gives temp = 2 + 5 = 7 teeth, 30/14
                // ≈ 2.14 per half tooth along Z and 30/28 ≈ 1.07 sideways.
                temp = (int)(distanceTop2Top1Z / distance) + ciclo;
                temp2 = distanceTop2Top1Z / (temp * 4);

                for (int j = 0; j < temp; j++)
                {
                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.Z = first_top.Z - (distanceTop2Top1Z / (temp * 2));
                    first_btm.Z = first_btm.Z - (distanceTop2Top1Z / (temp * 2));
                    first_top.X = first_top.X + temp2;
                    first_btm.X = first_btm.X + temp2;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);

                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.Z = first_top.Z - (distanceTop2Top1Z / (temp * 2));
                    first_btm.Z = first_btm.Z - (distanceTop2Top1Z / (temp * 2));
                    first_top.X = first_top.X - temp2;
                    first_btm.X = first_btm.X - temp2;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);

                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);
                }
            }

            //Polilinea Negativa
            if (direction == "z+")
            {
                // z+: travel goes toward +Z, with each tooth pushed to −X first and then back.
                temp = (int)(distanceTop2Top1Z / distance) + ciclo;
                temp2 = distanceTop2Top1Z / (temp * 4);

                for (int j = 0; j < temp; j++)
                {
                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.Z = first_top.Z + (distanceTop2Top1Z / (temp * 2));
                    first_btm.Z = first_btm.Z + (distanceTop2Top1Z / (temp * 2));
                    first_top.X = first_top.X - temp2;
                    first_btm.X = first_btm.X - temp2;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);

                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);

                    GL.TexCoord2(0, 1);
                    GL.Vertex3(first_top);
                    GL.TexCoord2(0, 0);
                    GL.Vertex3(first_btm);

                    first_top.Z = first_top.Z + (distanceTop2Top1Z / (temp * 2));
                    first_btm.Z = first_btm.Z + (distanceTop2Top1Z / (temp * 2));
                    first_top.X = first_top.X + temp2;
                    first_btm.X = first_btm.X + temp2;

                    GL.TexCoord2(1, 0);
                    GL.Vertex3(first_btm);
                    GL.TexCoord2(1, 1);
                    GL.Vertex3(first_top);

                    //Aggiungo il punto alla lista dei punti per poter costruire i conci di copertura.
                    concreteRoofFrast.Add(first_top);
                }
            }
        }

        /// <summary>
        /// Funzione per disegnare i conci di copertura.
        /// </summary>
        /// <param name="points">Esprime la mano di punti ricevuta.</param>
        internal void DrawCustomCap(Polygon points, float h, int alpha, int r, int g, int b, uint Texture = 0)
        {
            // Makes the same color and texture choice as DrawParallel: pure red keeps its color
            // under a texture, any other color goes white, and without a texture the surface color
            // is used.
            Color color = Color.FromArgb(alpha, r, g, b); // Definisco la variabile contenente il valore di traslucidità unito allo specifico colore.

            //Assegno il colore alla superficie.
            if (r == 255 && g == 0 && b == 0)
            {
                GL.Color3(color);
            }
            else
            {
                GL.Color3(Color.White);
            }

            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
            {
                GL.Color3(color);
            }

            //Eseguo il disegno del tetto.
            GL.Begin(BeginMode.Triangles);

            // Each Delaunay triangle is lifted back into 3D: its Yf is the original Z and every
            // vertex gets height h. All triangles share the texture coordinates (0.5,0), (1,1),
            // (0,1), so the texture repeats once per triangle instead of following position across
            // the cap.
            foreach (DelaunayTriangle item in points.Triangles)
            {
                GL.TexCoord2(0.500, 0);
                GL.Vertex3(item.Points[0].Xf, h, item.Points[0].Yf);
                GL.TexCoord2(1.0f, 1);
                GL.Vertex3(item.Points[1].Xf, h, item.Points[1].Yf);
                GL.TexCoord2(0, 1);
                GL.Vertex3(item.Points[2].Xf, h, item.Points[2].Yf);
            }

            GL.End();

            GL.BindTexture(TextureTarget.Texture2D, 0);

            GL.Color3(Color.White);
        }

        /// <summary>
        /// Funzione per disegnare i conci di copertura.
        /// </summary>
        /// <param name="points">Esprime la mano di punti ricevuta.</param>
        internal void DrawCaps(List<Vector3> points, int alpha, int r, int g, int b, uint Texture = 0)
        {
            // The cap shape depends only on the point count: 3 gives a triangle, 4 a quad, 6 one
            // hexagonal polygon, and more than 6 separate triangles. A count of 0, 1, 2 or 5 draws
            // nothing but still binds and unbinds the texture.
            Color color = Color.FromArgb(alpha, r, g, b); // Definisco la variabile contenente il valore di traslucidità unito allo specifico colore.

            //Assegno il colore alla superficie.
            if (r == 255 && g == 0 && b == 0)
            {
                GL.Color3(color);
            }
            else
            {
                GL.Color3(Color.White);
            }

            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
            {
                GL.Color3(color);
            }

            //Eseguo il disegno del tetto facendo tracciare una linea tra i punti ricevuti dalla funzione. (GL.BeginMode.Triangles)
            if (points.Count == 3)
            {
                GL.Begin(BeginMode.Triangles);
                GL.TexCoord2(0.500, 0);
                GL.Vertex3(points[0]);
                GL.TexCoord2(1.0f, 1);
                GL.Vertex3(points[1]);
                GL.TexCoord2(0, 1);
                GL.Vertex3(points[2]);
                GL.End();
            }

            //Eseguo il disegno del tetto facendo tracciare una linea tra i punti ricevuti dalla funzione. (GL.BeginMode.Quads)
            if (points.Count == 4)
            {
                // The four points are used in list order, so they must trace the outline; a
                // crossed order would give a bow-tie quad.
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

            //Superficie esagonale.
            if (points.Count == 6)
            {
                // OpenGL fills GL_POLYGON correctly only for convex outlines, so the six points
                // should form a convex hexagon in order. The texture coordinates place them on a
                // hexagon inside the unit square, running from (0,0.5) round to (0.3,1).
                GL.Begin(BeginMode.Polygon);
                //Poligono per la face rettangolare.
                for (int i = 0; i < points.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            GL.TexCoord2(0.0f, 0.5f);
                            GL.Vertex3(points[i]);
                            break;
                        case 1:
                            GL.TexCoord2(0.3f, 0.0f);
                            GL.Vertex3(points[i]);
                            break;
                        case 2:
                            GL.TexCoord2(0.6f, 0.0f);
                            GL.Vertex3(points[i]);
                            break;
                        case 3:
                            GL.TexCoord2(1.0f, 0.5f);
                            GL.Vertex3(points[i]);
                            break;
                        case 4:
                            GL.TexCoord2(0.6f, 1.0f);
                            GL.Vertex3(points[i]);
                            break;
                        case 5:
                            GL.TexCoord2(0.3f, 1.0f);
                            GL.Vertex3(points[i]);
                            break;
                        default:
                            break;
                    }
                }
                GL.End();
            }

            //Superficie (poligonale, Nx > 6)
            if (points.Count > 6)
            {
                GL.Begin(BeginMode.Triangles);

                // Consecutive triples become separate triangles: j = 2, 5, 8, … takes points j−2
                // to j. With DrawFrastagliato's output each triple is the start, peak and end of
                // one tooth, so each triangle caps one tooth. A count not divisible by 3 leaves
                // the last one or two points undrawn; 15 points give 5 triangles, and 16 still
                // give 5.
                for (int j = 2; j < points.Count; j += 3)
                {
                    for (int i = j - 2; i <= j; i++)
                    {
                        if ((i % 3) == 0)
                        {
                            GL.TexCoord2(0.5f, 1.0f);
                        }
                        if ((i % 3) == 1)
                        {
                            GL.TexCoord2(0.75f, 1.0f);
                        }
                        if ((i % 3) == 2)
                        {
                            GL.TexCoord2(1.0f, 0.5f);
                        }
                        GL.Vertex3(points[i]);
                    }
                }

                GL.End();
            }

            GL.BindTexture(TextureTarget.Texture2D, 0);

            GL.Color3(Color.White);
        }

        /// <summary>
        /// Funzione per disegnare la proiezione a pavimento di un'aarea.
        /// </summary>
        /// <param name="points">Punti da utilizzare.</param>
        internal void DrawSha(List<Vector3> points)
        {
            // GL.Color3 sets alpha to 1, so the alpha of 10 is dropped and the floor projection is
            // a full dark gray. The points form one GL_POLYGON in list order, which OpenGL fills
            // correctly only for convex outlines.
            GL.Color3(Color.FromArgb(10, 80, 80, 80));

            GL.Begin(BeginMode.Polygon);
            points.ForEach((Vector3 point) =>
            {
                GL.Vertex3(point);
            });
               
            GL.End();

            GL.Color3(Color.White);
        }

        /// <summary>
        /// Funzione per disegnare ed evidenziare l'asole di linee a pavimento.
        /// </summary>
        /// <param name="center">Coordinate di partenza.</param>
        /// <param name="rad">Raggio.</param>
        /// <param name="numSample">Numero di segmenti per il disegno.</param>
        /// <param name="flag">Flag asse orientamento.</param>
        /// <param name="alpha">Valore livello di trasparenza.</param>
        /// <param name="r">Valore del canale rosso.</param>
        /// <param name="g">Valore del canale verde.</param>
        /// <param name="b">Valore del canale blu.</param>
        internal void DrawSlot(Vector3 center, float rad, int numSample, int flag, int alpha, int r, int g, int b)
        {
            float posX = 0, posZ = 0;
            float ang = 0;

            // numSample triangles meet at center and together form a disc of radius 2·rad, each
            // spanning 2π / numSample. Example: numSample 36 gives 10° steps.
            float delta = (float)((2.0f * Math.PI) / numSample); //Variazione angolo di rotazione per centro ellisse.
            float height = rad * 2.0f; //Altezza asola.
            GL.Color3(Color.White);
            GL.Begin(BeginMode.Triangles);
            // If numSample is zero or negative the loop does not run, and only the color changes
            // take effect.
            for (int i = 0; i < numSample; i++)
            {
                posX = (float)(center.X + Math.Cos(ang) * height);
                posZ = (float)(center.Z + Math.Sin(ang) * height);

                // flag 2 stretches the X radius by 1.5 and flag 1 stretches the Z radius, turning
                // the disc into an ellipse; any other flag leaves a circle. Example: rad 1 with
                // flag 1 gives semi-axes 2 along X and 3 along Z.
                if (flag == 2) { posX = (float)(center.X + Math.Cos(ang) * height * 1.5f); } //Asse Z
                if (flag == 1) { posZ = (float)(center.Z + Math.Sin(ang) * height * 1.5f); } //Asse X

                // The color is set again for each triangle, so the white set before Begin is
                // overwritten before any vertex is emitted; alpha is dropped by Color3.
                GL.Color3(Color.FromArgb(alpha, r, g, b));
                GL.Vertex3(posX, center.Y, posZ);
                // The vertex order is rim, center, next rim. The next rim point is recomputed
                // after ang advances, so neighbouring triangles share edges up to float rounding
                // of the accumulated angle.
                GL.Vertex3(center);
                
                ang += delta;

                posX = (float)(center.X + Math.Cos(ang) * height);
                posZ = (float)(center.Z + Math.Sin(ang) * height);

                if (flag == 2) { posX = (float)(center.X + Math.Cos(ang) * height * 1.5f); } //Asse Z
                if (flag == 1) { posZ = (float)(center.Z + Math.Sin(ang) * height * 1.5f); } //Asse X

                GL.Vertex3(posX, center.Y, posZ);
            }

            GL.End();

            GL.Color3(Color.White);
        }

        /// <summary>
        /// Disegno una circonferenza.
        /// </summary>
        /// <param name="center">Punto di Inizio disegno circonferenza.</param>
        /// <param name="rad">Raggio della circonferenza.</param>
        /// <param name="numSample">Numero di segmenti con cui disegnare la circonferenza.</param>
        internal void DrawCircle(Vector3 center, float rad, int numSample, int alpha, int r, int g, int b, uint Texture = 0)
        {
            Vector3 vctTemp = new Vector3();
            float ang = 0;

            // The polygon gets numSample vertices at angles 0, delta, …, (numSample−1)·delta.
            // GL_POLYGON closes the outline back to the first vertex, so no repeated end point is
            // needed. Example: numSample 4 gives a square with its corners on the circle.
            float delta = (float)((2.0f * Math.PI) / numSample);

            GL.Color3(Color.White);

            // Unlike DrawParallel there is no pure-red case here: when a texture is bound, the
            // color is always white.
            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
            {
                GL.Color3(Color.FromArgb(alpha, r, g, b));
            }

            // Only Y is fixed once; X and Z are rewritten for every vertex, so the disc lies flat
            // at center.Y.
            vctTemp.Y = center.Y;
            GL.Begin(BeginMode.Polygon);
            
            for (int i = 1; i <= numSample; i++)
            {
                vctTemp.X = center.X + (float)(Math.Cos(ang) * rad);
                vctTemp.Z = center.Z + (float)(Math.Sin(ang) * rad);

                float color_x, color_y;
                // The texture coordinates map the unit circle into the unit square: angle 0 gives
                // (1, 0.5) and angle 90° gives (0.5, 1).
                color_x = ((float)Math.Cos(ang) / 2f) + 0.5f;
                color_y = ((float)Math.Sin(ang) / 2f) + 0.5f;

                ang += delta;

                GL.TexCoord2(color_x, color_y);
                GL.Vertex3(vctTemp);
            }

            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(Color.White);
        }

        /// <summary>
        /// Realizza il disegno di un cilindro.
        /// </summary>
        /// <param name="center">Centro del cilindro.</param>
        /// <param name="rad">Raggio del cilindro.</param>
        /// <param name="h">Altezza del cilindro.</param>
        /// <param name="numSample">Numero di lati per il disegno.</param>
        /// <param name="direction">Orientazione nello spazio.</param>
        internal void DrawCylinder(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b, uint Texture = 0)
        {
            float x1 = 0, z1 = 0, y1 = 0, z1t = 0, x1t = 0, y1t = 0;
            float a = 0;

            // Only the side wall is drawn, with no end caps: numSample quads, each spanning 2π /
            // numSample and one full copy of the texture.
            float delta = (float)((2.0f * Math.PI) / numSample);

            GL.Color3(Color.White);

            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
            {
                GL.Color3(Color.FromArgb(alpha, r, g, b));
            }

            GL.Begin(BeginMode.Quads);
            // y: the circle lies in XZ at center.Y and the wall runs down to center.Y − h. x
            // extends toward −X and z toward −Z, so center marks one end of the cylinder, not its
            // middle.
            if (direction == "y")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x1 = center.X + (float)(Math.Cos(a) * rad); z1 = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(x1, center.Y, z1);
                    GL.TexCoord2(0, 0); GL.Vertex3(x1, center.Y - h, z1);

                    a += delta;

                    x1t = center.X + (float)(Math.Cos(a) * rad); z1t = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(x1t, center.Y - h, z1t);
                    GL.TexCoord2(1, 1); GL.Vertex3(x1t, center.Y, z1t);
                }
            }
            else if (direction == "x")
            {
                for (int i = 0; i < numSample; i++)
                {
                    y1 = center.Y + (float)(Math.Cos(a) * rad);
                    z1 = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(center.X, y1, z1);
                    GL.TexCoord2(0, 0); GL.Vertex3(center.X - h, y1, z1);

                    a += delta;

                    y1t = center.Y + (float)(Math.Cos(a) * rad);
                    z1t = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(center.X - h, y1t, z1t);
                    GL.TexCoord2(1, 1); GL.Vertex3(center.X, y1t, z1t);
                }
            }
            else if (direction == "z")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x1 = center.X + (float)(Math.Cos(a) * rad);
                    y1 = center.Y + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(x1, y1, center.Z);
                    GL.TexCoord2(0, 0); GL.Vertex3(x1, y1, center.Z - h);

                    a += delta;

                    x1t = center.X + (float)(Math.Cos(a) * rad);
                    y1t = center.Y + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(x1t, y1t, center.Z - h);
                    GL.TexCoord2(1, 1); GL.Vertex3(x1t, y1t, center.Z);
                }
            }
            // Any other direction string leaves this Begin/End block empty.
            GL.End();

            GL.BindTexture(TextureTarget.Texture2D, 0);

            GL.Color3(Color.White);
        }

        /// <summary>
        /// Realizza il disegno di un profilo a circonferenza.
        /// </summary>
        /// <param name="center">Punto centrale.</param>
        /// <param name="inrad">Raggio interno.</param>
        /// <param name="outrad">Raggio esterno.</param>
        /// <param name="h">Altezza del profilo.</param>
        /// <param name="numSample">Numero di risoluzione.</param>
        /// <param name="alpha">Valore alpha.</param>
        /// <param name="r">Canale red.</param>
        /// <param name="g">Canale green.</param>
        /// <param name="b">Canale blue.</param>
        internal void DrawCircleProfile(Vector3 center, float inrad, float outrad, float h, int numSample, int alpha, int r, int g, int b, uint Texture = 0, uint Texture2 = 0)
        {
            // Draws a hollow ring: an inner wall at inrad and an outer wall at outrad, both
            // running from center.Y down to center.Y − h, then a flat ring on top joining them.
            // Each wall loop stores two top points per segment, so both lists end with 2·numSample
            // points.
            List<Vector3> concreteRoofInnerProfile = new List<Vector3>(); //Contiene i punti superiori del profilo interno per disegnare la copertura.
            List<Vector3> concreteRoofOuterProfile = new List<Vector3>(); //Contiene i punti superiori del profilo esterno per disegnare la copertura.

            float x1, z1;
            float x1_O;

            float ang_O = 0;

            float delta = (float)((2 * Math.PI) / numSample);

            Color color = Color.FromArgb(alpha, r, g, b); //Definisco la variabile contenente il valore di traslucidità unito allo specifico colore.

            //Verifico il tipo di componente M_Wall per Assegnargli il colore corretto
            if (r == 255 && g == 0 && b == 0)
            {
                GL.Color3(color);
            }
            else
            {
                GL.Color3(Color.White);
            }

            //Texture Inner Profile
            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }
            else
            {
                // As in DrawParallel, pure red keeps its color under a texture, other colors go
                // white, and without Texture the walls use the color.
                GL.Color3(Color.FromArgb(alpha, r, g, b));
            }

            //Creo il disegno del profilo: Inner Profile.
            GL.Begin(BeginMode.Quads);

            for (int i = 0; i < numSample; i++)
            {
                // Each segment emits top and bottom at the current angle, then bottom and top at
                // the next angle. The end of one segment and the start of the next are therefore
                // stored twice in the list.
                x1 = center.X + (float)(Math.Cos(ang_O) * inrad);               z1 = center.Z + (float)(Math.Sin(ang_O) * inrad);
               
                concreteRoofInnerProfile.Add(new Vector3(x1, center.Y, z1));

                GL.TexCoord2(0, 1); GL.Vertex3(x1, center.Y, z1);
                GL.TexCoord2(0, 0); GL.Vertex3(x1, center.Y - h, z1);

                ang_O += delta;

                x1_O = center.X + (float)(Math.Cos(ang_O) * inrad);             z1 = center.Z + (float)(Math.Sin(ang_O) * inrad);
                
                concreteRoofInnerProfile.Add(new Vector3(x1_O, center.Y, z1));

                GL.TexCoord2(1, 0); GL.Vertex3(x1_O, center.Y - h, z1);
                GL.TexCoord2(1, 1); GL.Vertex3(x1_O, center.Y, z1);
            }

            //Creo il disegno del profilo: Outer Profile.
            for (int i = 0; i < numSample; i++)
            {
                // ang_O is not reset, so the outer loop starts at about 2π instead of 0. Up to
                // float rounding the positions are the same, which keeps inner and outer points
                // aligned index by index for the top ring.
                x1 = center.X + (float)(Math.Cos(ang_O) * outrad);              z1 = center.Z + (float)(Math.Sin(ang_O) * outrad);
                
                concreteRoofOuterProfile.Add(new Vector3(x1, center.Y, z1));

                GL.TexCoord2(0, 1); GL.Vertex3(x1, center.Y, z1);
                GL.TexCoord2(0, 0); GL.Vertex3(x1, center.Y - h, z1);

                ang_O += delta;

                x1_O = center.X + (float)(Math.Cos(ang_O) * outrad);             z1 = center.Z + (float)(Math.Sin(ang_O) * outrad);
                
                concreteRoofOuterProfile.Add(new Vector3(x1_O, center.Y, z1));

                GL.TexCoord2(1, 0); GL.Vertex3(x1_O, center.Y - h, z1);
                GL.TexCoord2(1, 1); GL.Vertex3(x1_O, center.Y, z1);
            }
            
            GL.End();

            //Eseguo il disegno della copertura tra profilo interno ed esterno.
            GL.BindTexture(TextureTarget.Texture2D, 0);

            //Verifico il tipo di componente M_Wall per Assegnargli il colore corretto
            if (r == 255 && g == 0 && b == 0)
            {
                // Here there is no else branch. With Texture2 equal to 0 the ring is drawn in the
                // color chosen just above, which is white unless the color is pure red.
                GL.Color3(color);
            }
            else
            {
                GL.Color3(Color.White);
            }

            //Texture copertura
            if (Texture2 != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture2);
            }

            GL.Begin(BeginMode.Quads);

            // Top quads join inner[i], outer[i], outer[i+1], inner[i+1] over 2·numSample − 1
            // pairs. Even i spans one real segment, while odd i joins a point to its own duplicate
            // and gives a zero-area quad. Example: numSample 3 gives lists of 6 points and 5
            // quads, 3 of them visible.
            for (int i = 0; i < concreteRoofInnerProfile.Count - 1; i++)
            {
                GL.TexCoord2(0, 1); GL.Vertex3(concreteRoofInnerProfile[i + 0]);
                GL.TexCoord2(0, 0); GL.Vertex3(concreteRoofOuterProfile[i + 0]);
                GL.TexCoord2(1, 0); GL.Vertex3(concreteRoofOuterProfile[i + 1]);
                GL.TexCoord2(1, 1); GL.Vertex3(concreteRoofInnerProfile[i + 1]);
            }

            GL.End();

            GL.BindTexture(TextureTarget.Texture2D, 0);

            GL.Color3(Color.White);
        }

        /// <summary>
        /// Realizza il disegno di una piramide.
        /// </summary>
        /// <param name="center">Punto Centrale.</param>
        /// <param name="rad">Raggio.</param>
        /// <param name="h">Altezza.</param>
        /// <param name="numSample">Sempio di segmenti.</param>
        /// <param name="direction">Direzione della piramide rispetto al piano di costruzione.</param>
        internal void DrawPyramid(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b)
        {
            // Draws numSample side triangles from a base circle of radius rad to an apex h away
            // from center, then fills the base. The direction string picks the apex axis and sign:
            // y± has the base in XZ, x± has it in YZ, and z± has it in XY.
            List<Vector3> temp = new List<Vector3>();
            Vector3 top = new Vector3();

            float a = 0;
            float delta = (float)((2 * Math.PI) / numSample);

            // Color3 drops alpha, so the pyramid uses only r, g and b.
            GL.Color3(Color.FromArgb(alpha, r, g, b));

            // top starts as a copy of center, so the coordinate a branch does not overwrite keeps
            // the center value: Y for y±, X for x±, Z for z±. Vector3 is a struct, so each
            // temp.Add stores the current value.
            top.X = center.X;
            top.Z = center.Z;
            top.Y = center.Y;

            GL.Begin(BeginMode.Triangles);
            if (direction == "y+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    top.X = center.X + (float)(Math.Cos(a) * rad);
                    top.Z = center.Z + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    // The vertex order is rim, apex, next rim, and no texture coordinates are
                    // given.
                    GL.Vertex3(top.X, center.Y, top.Z);
                    GL.Vertex3(center.X, center.Y + h, center.Z);
                    a += delta;
                    top.X = center.X + (float)(Math.Cos(a) * rad);
                    top.Z = center.Z + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(top.X, center.Y, top.Z);
                }
            }
            if (direction == "y-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    top.X = center.X + (float)(Math.Cos(a) * rad);
                    top.Z = center.Z + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(top.X, center.Y, top.Z);
                    GL.Vertex3(center.X, center.Y - h, center.Z);
                    a += delta;
                    top.X = center.X + (float)(Math.Cos(a) * rad);
                    top.Z = center.Z + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(top.X, center.Y, top.Z);
                }
            }
            if (direction == "x+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    top.Y = center.Y + (float)(Math.Cos(a) * rad);
                    top.Z = center.Z + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(center.X, top.Y, top.Z);
                    GL.Vertex3(center.X + h, center.Y, center.Z);
                    a += delta;
                    top.Y = center.Y + (float)(Math.Cos(a) * rad);
                    top.Z = center.Z + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(center.X, top.Y, top.Z);
                }
            }
            if (direction == "x-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    top.Y = center.Y + (float)(Math.Cos(a) * rad);
                    top.Z = center.Z + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(center.X, top.Y, top.Z);
                    GL.Vertex3(center.X - h, center.Y, center.Z);
                    a += delta;
                    top.Y = center.Y + (float)(Math.Cos(a) * rad);
                    top.Z = center.Z + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(center.X, top.Y, top.Z);
                }
            }
            if (direction == "z+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    top.X = center.X + (float)(Math.Cos(a) * rad);
                    top.Y = center.Y + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(top.X, top.Y, center.Z);
                    GL.Vertex3(center.X, center.Y, center.Z + h);
                    a += delta;
                    top.X = center.X + (float)(Math.Cos(a) * rad);
                    top.Y = center.Y + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(top.X, top.Y, center.Z);
                }
            }
            if (direction == "z-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    top.X = center.X + (float)(Math.Cos(a) * rad);
                    top.Y = center.Y + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(top.X, top.Y, center.Z);
                    GL.Vertex3(center.X, center.Y, center.Z - h);
                    a += delta;
                    top.X = center.X + (float)(Math.Cos(a) * rad);
                    top.Y = center.Y + (float)(Math.Sin(a) * rad);
                    temp.Add(top);
                    GL.Vertex3(top.X, top.Y, center.Z);
                }
            }


            GL.End();

            // The base is drawn from the collected rim points, two per segment with each shared
            // point repeated; the repeats add no area to the polygon. An unknown direction leaves
            // temp empty, and both blocks draw nothing.
            GL.Begin(BeginMode.Polygon);
            for (int i = 0; i < temp.Count; i++)
            {
                GL.Vertex3(temp[i]);
            }
            GL.End();

            GL.Color3(Color.White);
        }

        /// <summary>
        /// Realizza il disegno del profilo del momento d'inerzia di un profilo circolare.
        /// </summary>
        /// <param name="center">Punto centrale.</param>
        /// <param name="rad">Raggio.</param>
        /// <param name="h">Spessore del profilo.</param>
        /// <param name="numSample">Numero di sampling.</param>
        /// <param name="direction">Orientamento.</param>
        /// <param name="alpha">Valore del canale Alpha.</param>
        /// <param name="r">Canale red.</param>
        /// <param name="g">Canale green.</param>
        /// <param name="b">Canale blue.</param>
        internal void DrawMomentum(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b, uint Texture = 0)
        {
            float x1 = 0, z1 = 0, y1 = 0, x1_O, y1_O, z1_O;
            float a = 0;
            float h_t = 0, h_cd = 0;

            // The arc body covers half a circle: numSample quads of π / numSample each. The
            // arrowhead then covers 45°: numSample / 2 quads (integer division) of (π / 4) /
            // (numSample / 2) each. Example: numSample 20 gives 9° body steps and ten 4.5° head
            // steps.
            float delta = (float)((Math.PI) / numSample);
            float delta_h = (float)((2.0f * Math.PI) / 8 / (numSample / 2));

            GL.Color3(Color.White);

            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }

            GL.Begin(BeginMode.Quads);

            // The color is set just after GL.Begin, which OpenGL allows. It applies whether or not
            // a texture is bound, so the white set earlier never reaches a vertex.
            GL.Color3(Color.FromArgb(alpha, r, g, b));
            if (direction == "y+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    // y+: the body band runs from center.Y down to center.Y − h on a circle of
                    // radius rad in XZ. The angle decreases from 0 to −π, so the body sits on the
                    // −Z side.
                    x1 = center.X + (float)(Math.Cos(a) * rad); z1 = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(x1, center.Y, z1);
                    GL.TexCoord2(0, 0); GL.Vertex3(x1, center.Y - h, z1);

                    a -= delta;

                    x1_O = center.X + (float)(Math.Cos(a) * rad); z1_O = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(x1_O, center.Y - h, z1_O);
                    GL.TexCoord2(1, 1); GL.Vertex3(x1_O, center.Y, z1_O);
                }
                // Doubling h makes the arrowhead wider than the body: each head edge spans from
                // +h/2 to −h, and h shrinks by a factor of (1 − 1/(numSample/2)) twice per quad.
                // Example: numSample 20, starting h 1: h becomes 2, the first edge spans +1 to −2,
                // the next +0.9 to −1.8, and after ten quads h ≈ 2·0.9^20 ≈ 0.24, so the head
                // tapers toward its tip.
                h = h * 2;
                for (int i = 0; i < (numSample / 2); i++)
                {
                    x1 = center.X + (float)(Math.Cos(a) * rad); z1 = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(x1, center.Y + (h / 2), z1);
                    GL.TexCoord2(0, 0); GL.Vertex3(x1, center.Y - (h * 1), z1);

                    h = h - (h / (numSample / 2));
                    a -= delta_h;

                    x1_O = center.X + (float)(Math.Cos(a) * rad); z1_O = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(x1_O, center.Y - (h * 1), z1_O);
                    GL.TexCoord2(1, 1); GL.Vertex3(x1_O, center.Y + (h / 2), z1_O);

                    h = h - (h / (numSample / 2));
                }
            }
            else if (direction == "y-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x1 = center.X + (float)(Math.Cos(a) * rad); z1 = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(x1, center.Y, z1);
                    GL.TexCoord2(0, 0); GL.Vertex3(x1, center.Y - h, z1);

                    a -= delta;

                    x1_O = center.X + (float)(Math.Cos(a) * rad); z1_O = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(x1_O, center.Y - h, z1_O);
                    GL.TexCoord2(1, 1); GL.Vertex3(x1_O, center.Y, z1_O);
                }
                h = h * 2;
                for (int i = 0; i < (numSample / 2); i++)
                {
                    // y-: the head mirrors X through center.X − cos, so it hangs off the +X end of
                    // the arc (angle 0) instead of the −X end reached at angle −π.
                    x1 = center.X - (float)(Math.Cos(a) * rad); z1 = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(x1, center.Y + (h / 2), z1);
                    GL.TexCoord2(0, 0); GL.Vertex3(x1, center.Y - (h * 1), z1);

                    h = h - (h / (numSample / 2));
                    a -= delta_h;

                    x1_O = center.X - (float)(Math.Cos(a) * rad); z1_O = center.Z + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(x1_O, center.Y - (h * 1), z1_O);
                    GL.TexCoord2(1, 1); GL.Vertex3(x1_O, center.Y + (h / 2), z1_O);

                    h = h - (h / (numSample / 2));
                }
            }
            else if (direction == "x+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    // x+ and x−: the arc lies in YZ with Y = sin and Z = −cos, and the band runs
                    // along X from center.X to center.X − h; both directions draw the same body.
                    h_cd = center.Y + (float)(Math.Sin(a) * rad);
                    z1 = center.Z - (float)(Math.Cos(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(center.X, h_cd, z1);
                    GL.TexCoord2(0, 0); GL.Vertex3(center.X - h, h_cd, z1);

                    a += delta;

                    h_t = center.Y + (float)(Math.Sin(a) * rad);
                    z1_O = center.Z - (float)(Math.Cos(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(center.X - h, h_t, z1_O);
                    GL.TexCoord2(1, 1); GL.Vertex3(center.X, h_t, z1_O);
                }

                h = h * 2;
                for (int i = 0; i < (numSample / 2); i++)
                {
                    h_cd = center.Y + (float)(Math.Sin(a) * rad);
                    z1 = center.Z - (float)(Math.Cos(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(center.X + (h / 2), h_cd, z1);
                    GL.TexCoord2(0, 0); GL.Vertex3(center.X - (h * 1), h_cd, z1);

                    h = h - (h / (numSample / 2));
                    a += delta_h;

                    h_t = center.Y + (float)(Math.Sin(a) * rad);
                    z1_O = center.Z - (float)(Math.Cos(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(center.X - (h * 1), h_t, z1_O);
                    GL.TexCoord2(1, 1); GL.Vertex3(center.X + (h / 2), h_t, z1_O);

                    h = h - (h / (numSample / 2));
                }
            }
            else if (direction == "x-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    h_cd = center.Y + (float)(Math.Sin(a) * rad);
                    z1 = center.Z - (float)(Math.Cos(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(center.X, h_cd, z1);
                    GL.TexCoord2(0, 0); GL.Vertex3(center.X - h, h_cd, z1);

                    a += delta;

                    h_t = center.Y + (float)(Math.Sin(a) * rad);
                    z1_O = center.Z - (float)(Math.Cos(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(center.X - h, h_t, z1_O);
                    GL.TexCoord2(1, 1); GL.Vertex3(center.X, h_t, z1_O);
                }

                h = h * 2;
                for (int i = 0; i < (numSample / 2); i++)
                {
                    h_cd = center.Y + (float)(Math.Sin(a) * rad);
                    // x−: here Z uses +cos, which mirrors the head in Z onto the other end of the
                    // arc.
                    z1 = center.Z + (float)(Math.Cos(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(center.X + (h / 2), h_cd, z1);
                    GL.TexCoord2(0, 0); GL.Vertex3(center.X - (h * 1), h_cd, z1);

                    h = h - (h / (numSample / 2));
                    a += delta_h;

                    h_t = center.Y + (float)(Math.Sin(a) * rad);
                    z1_O = center.Z + (float)(Math.Cos(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(center.X - (h * 1), h_t, z1_O);
                    GL.TexCoord2(1, 1); GL.Vertex3(center.X + (h / 2), h_t, z1_O);

                    h = h - (h / (numSample / 2));
                }
            }
            else if (direction == "z+")
            {
                for (int i = 0; i < numSample; i++)
                {
                    // z+ and z−: the arc lies in XY at center.Z and the band runs toward −Z; in
                    // its head, z− mirrors X in the same way that y− does.
                    x1 = center.X + (float)(Math.Cos(a) * rad);
                    y1 = center.Y + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(x1, y1, center.Z);
                    GL.TexCoord2(0, 0); GL.Vertex3(x1, y1, center.Z - h);

                    a += delta;

                    x1_O = center.X + (float)(Math.Cos(a) * rad);
                    y1_O = center.Y + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(x1_O, y1_O, center.Z - h);
                    GL.TexCoord2(1, 1); GL.Vertex3(x1_O, y1_O, center.Z);
                }
                h = h * 2;
                for (int i = 0; i < (numSample / 2); i++)
                {
                    x1 = center.X + (float)(Math.Cos(a) * rad);
                    y1 = center.Y + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(x1, y1, center.Z + (h / 2));
                    GL.TexCoord2(0, 0); GL.Vertex3(x1, y1, center.Z - (h * 1));

                    h = h - (h / (numSample / 2));
                    a += delta_h;

                    x1_O = center.X + (float)(Math.Cos(a) * rad);
                    y1_O = center.Y + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(x1_O, y1_O, center.Z - (h * 1));
                    GL.TexCoord2(1, 1); GL.Vertex3(x1_O, y1_O, center.Z + (h / 2));

                    h = h - (h / (numSample / 2));
                }
            }
            else if (direction == "z-")
            {
                for (int i = 0; i < numSample; i++)
                {
                    x1 = center.X + (float)(Math.Cos(a) * rad);
                    y1 = center.Y + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(x1, y1, center.Z);
                    GL.TexCoord2(0, 0); GL.Vertex3(x1, y1, center.Z - h);

                    a += delta;

                    x1_O = center.X + (float)(Math.Cos(a) * rad);
                    y1_O = center.Y + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(x1_O, y1_O, center.Z - h);
                    GL.TexCoord2(1, 1); GL.Vertex3(x1_O, y1_O, center.Z);
                }
                h = h * 2;
                for (int i = 0; i < (numSample / 2); i++)
                {
                    x1 = center.X - (float)(Math.Cos(a) * rad);
                    y1 = center.Y + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(0, 1); GL.Vertex3(x1, y1, center.Z + (h / 2));
                    GL.TexCoord2(0, 0); GL.Vertex3(x1, y1, center.Z - (h * 1));

                    h = h - (h / (numSample / 2));
                    a += delta_h;

                    x1_O = center.X - (float)(Math.Cos(a) * rad);
                    y1_O = center.Y + (float)(Math.Sin(a) * rad);

                    GL.TexCoord2(1, 0); GL.Vertex3(x1_O, y1_O, center.Z - (h * 1));
                    GL.TexCoord2(1, 1); GL.Vertex3(x1_O, y1_O, center.Z + (h / 2));

                    h = h - (h / (numSample / 2));
                }
            }
            GL.End();
            GL.BindTexture(TextureTarget.Texture2D, 0);
            GL.Color3(Color.White);
        }

        /// <summary>
        /// Draws a half torus around center in the plane picked by direction, then a darkened
        /// pyramid arrowhead near one end of it.
        /// </summary>
        internal void Draw3dMomentum(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b, uint Texture = 0)
        {
            double x = 0, y = 0, z = 0;
            // The tube radius is one eighth of the ring radius. Example: rad 8 gives a tube of
            // radius 1 and an arrowhead with base radius 2.5 and height 7.
            double a = (double)(rad / 8);
            // delta darkens the arrowhead: each channel is lowered by 50 and clamped at 0, so
            // (120, 30, 200) becomes (70, 0, 150).
            int delta = 50;

            GL.Color3(Color.White);

            if (Texture != 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, Texture);
            }


            // The texture stays bound while the torus is drawn, but no texture coordinates are
            // sent, so every vertex uses whatever texture coordinate is current.
            GL.Color3(Color.FromArgb(alpha, r, g, b));
            if ((direction == "y+") || (direction == "y-"))
            {


                // s walks around the tube cross-section and t around the ring. j stops at
                // stacks/2, so t reaches only 50 of 100 steps (angle π) and the ring is a half
                // torus. Each slice is one QuadStrip that alternates k = 1 and k = 0, joining
                // cross-section positions i + 1 and i, and the + 0.5 shifts the samples off whole
                // steps.
                int slices = 100;   // Circonferenza del corpo
                int stacks = 100;   // Circonferenza del Toro
                double twoPi = 2 * Math.PI;
                int i;
                int j;
                int k;
                double s;
                double t;

                for (i = 0; i < slices; i++)
                {
                    GL.Begin(BeginMode.QuadStrip);
                    for (j = 0; j <= stacks / 2; j++)
                    {
                        for (k = 1; k >= 0; k--)
                        {
                            s = (i + k) % slices + 0.5;
                            t = j % stacks;

                            // y±: the ring lies in XZ. x and z come from the ring angle t scaled
                            // by rad + a·cos s, and y comes from the tube angle alone.
                            x = (rad + a * Math.Cos(s * twoPi / slices)) * Math.Cos(t * twoPi / stacks);
                            z = (rad + a * Math.Cos(s * twoPi / slices)) * Math.Sin(t * twoPi / stacks);
                            y = a * Math.Sin(s * twoPi / slices);
                            GL.Vertex3(center.X + x, center.Y + y, center.Z + z);

                        }
                    }
                    GL.End();
                }

                GL.BindTexture(TextureTarget.Texture2D, 0);
                GL.Color3(Color.White);
                // x, y and z still hold the last vertex emitted: i = 99, j = 50, k = 0, so t is π,
                // x ≈ −(rad + a), y ≈ 0 and z ≈ 0, the −X end of the half ring. Adding a to X
                // pulls the arrowhead back to about center.X − rad.
                Vector3 current1;
                current1 = new Vector3();
                current1.X = center.X + (float)x + (float)a;
                current1.Y = center.Y + (float)y - (float)a / 2;
                current1.Z = center.Z + (float)z;

                int r1 = r - delta;
                int g1 = g - delta;
                int b1 = b - delta;
                if (r1 < 0)
                {
                    r1 = 0;
                }
                if (g1 < 0)
                {
                    g1 = 0;
                }
                if (b1 < 0)
                {
                    b1 = 0;
                }
                // y− reflects the arrowhead across center in X, which puts it at the +X end.
                if (direction == "y-")
                {
                    current1.X = 2 * center.X - current1.X;
                }
                // The pyramid points along −Z with 50 sides. The texture was unbound just above,
                // so the pyramid is drawn in the darkened color only.
                DrawPyramid(current1, (float)a * 2.5f, (float)a * 7, 50, "z-", 100, r1, g1, b1);
            }

            if ((direction == "z+") || (direction == "z-"))
            {


                int slices = 100;
                int stacks = 100;
                double twoPi = 2 * Math.PI;
                int i;
                int j;
                int k;
                double s;
                double t;

                // i runs up to slices + 10, and the modulo wraps i = 100 to 109 back to positions
                // 0 to 9, so those strips are drawn a second time.
                for (i = 0; i < slices + 10; i += 1)
                {
                    GL.Begin(BeginMode.QuadStrip);
                    for (j = 0; j <= stacks / 2; j++)
                    {
                        for (k = 1; k >= 0; k--)
                        {
                            s = (i + k) % slices + 0.5;
                            t = j % stacks;

                            // z±: the ring lies in XY and the tube offset goes to Z.
                            x = (rad + a * Math.Cos(s * twoPi / slices)) * Math.Cos(t * twoPi / stacks);
                            y = (rad + a * Math.Cos(s * twoPi / slices)) * Math.Sin(t * twoPi / stacks);
                            z = a * Math.Sin(s * twoPi / slices);

                            GL.Vertex3(center.X + x, center.Y + y, center.Z + z);

                        }
                    }
                    GL.End();
                }

                GL.BindTexture(TextureTarget.Texture2D, 0);
                GL.Color3(Color.White);
                Vector3 current2;
                current2 = new Vector3();
                // The last vertex comes from i = 109 and k = 0, so s = 9.5 and t = π, giving x ≈
                // −(rad + a·cos s) and y ≈ 0. The a/2 offsets then nudge the arrowhead, which
                // points along −Y.
                current2.X = center.X + (float)x + (float)a / 2;
                current2.Y = center.Y + (float)y - (float)a / 2;
                current2.Z = center.Z + (float)z - (float)a / 2;


                int r1 = r - delta;
                int g1 = g - delta;
                int b1 = b - delta;
                if (r1 < 0)
                {
                    r1 = 0;
                }
                if (g1 < 0)
                {
                    g1 = 0;
                }
                if (b1 < 0)
                {
                    b1 = 0;
                }
                if (direction == "z-")
                {
                    // z− mirrors the arrowhead in X onto the other end of the ring.
                    current2.X = 2 * center.X - current2.X;
                }
                DrawPyramid(current2, (float)a * 2.5f, (float)a * 7, 50, "y-", 100, r1, g1, b1);
            }



            if ((direction == "x+") || (direction == "x-"))
            {


                int slices = 100;
                int stacks = 100;
                double twoPi = 2 * Math.PI;
                int i;
                int j;
                int k;
                double s;
                double t;

                for (i = 0; i < slices + 10; i += 1)
                {
                    GL.Begin(BeginMode.QuadStrip);
                    for (j = 0; j <= stacks / 2; j++)
                    {
                        for (k = 1; k >= 0; k--)
                        {
                            s = (i + k) % slices + 0.5;
                            t = j % stacks;

                            // x±: the ring lies in YZ and the tube offset goes to X.
                            z = (rad + a * Math.Cos(s * twoPi / slices)) * Math.Cos(t * twoPi / stacks);
                            y = (rad + a * Math.Cos(s * twoPi / slices)) * Math.Sin(t * twoPi / stacks);
                            x = a * Math.Sin(s * twoPi / slices);
                            GL.Vertex3(center.X + x, center.Y + y, center.Z + z);

                        }
                    }
                    GL.End();
                }


                GL.BindTexture(TextureTarget.Texture2D, 0);
                GL.Color3(Color.White);
                Vector3 current3;
                current3 = new Vector3();
                current3.X = center.X + (float)x - (float)a / 2;
                current3.Y = center.Y + (float)y - (float)a / 2;
                // The offsets place the arrowhead near the last vertex at t = π, which is the −Z
                // end of the ring; x− then mirrors it in Z.
                current3.Z = center.Z + (float)z + (float)a / 2;

                int r1 = r - delta;
                int g1 = g - delta;
                int b1 = b - delta;
                if (r1 < 0)
                {
                    r1 = 0;
                }
                if (g1 < 0)
                {
                    g1 = 0;
                }
                if (b1 < 0)
                {
                    b1 = 0;
                }
                if (direction == "x-")
                {
                    current3.Z = 2 * center.Z - current3.Z;
                }
                // As in the z case, the pyramid points along −Y in the darkened color.
                DrawPyramid(current3, (float)a * 2.5f, (float)a * 7, 50, "y-", 100, r1, g1, b1);
            }
        }
    }
}
