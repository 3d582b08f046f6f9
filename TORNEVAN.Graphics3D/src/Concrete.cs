/*
 * Builds and draws a concrete slab as an axis-aligned box hanging below a given level and spanning
 * the supplied border extents, then labels its thickness. Each DrawElement call rebuilds the top
 * and bottom corner lists from scratch, so the two list fields hold only the last drawn geometry.
 */
using System.Collections.Generic;
using OpenTK;

using OpenTK.Graphics.OpenGL;

namespace TORNEVAN.Graphics3D
{
    class Concrete : Element
    {
        /// <summary>
        /// Slab thickness: the bottom face sits this far below the starting_depth passed to
        /// DrawElement, 0.3 by default.
        /// </summary>
        internal float depth { get; set; }

        internal float anchorSpaceX { get; set; }
        internal float anchorSpaceZ { get; set; }

        internal float distBorderC1p { get; set; }
        internal float distBorderC1n { get; set; }

        internal float distBorderC2n { get; set; }
        internal float distBorderC2p { get; set; }

        /// <summary>
        /// These four flags start false and are handed unchanged to DrawParallel along with the
        /// corner lists.
        /// </summary>
        internal bool borderC1n { get; set; }
        internal bool borderC1p { get; set; }

        internal bool borderC2n { get; set; }
        internal bool borderC2p { get; set; }

        List<Vector3> points_top;
        List<Vector3> points_bottom;

        internal Concrete()
        {
            depth = 0.3f;
            anchorSpaceX = 0;
            anchorSpaceZ = 0;

            borderC1n = false;
            borderC2n = false;

            borderC1p = false;
            borderC2p = false;

            alpha = 255;
            r = 255;
            g = 250;
            b = 205;

            secondAlpha = 255;
            secondR = 255;
            secondG = 250;
            secondB = 205;
        }

        /// <summary>
        /// starting_depth is the Y of the top face. X runs from -bordersXn to bordersXp and Z from
        /// -bordersZn to bordersZp, so the border arguments are distances from zero, not
        /// coordinates. Example: bordersXp 1 and bordersXn 2 give X from -2 to 1.
        /// </summary>
        internal void DrawElement(float starting_depth, float bordersXp, float bordersXn, float bordersZp, float bordersZn)
        {

            Vector3 temp_top = new Vector3(), temp_bottom = new Vector3();

            points_top = new List<Vector3>();
            points_bottom = new List<Vector3>();

            /////////front face
            temp_top.Y = starting_depth;
            temp_bottom.Y = (starting_depth - depth);

            //bottom left
            temp_top.X = temp_bottom.X = -bordersXn;
            temp_top.Z = temp_bottom.Z = bordersZp;

            // Vector3 is a value type, so each Add stores the current coordinates and the
            // temporaries can be overwritten for the next corner.
            points_top.Add(temp_top);
            points_bottom.Add(temp_bottom);

            //bottom right
            temp_top.X = temp_bottom.X = bordersXp;
            temp_top.Z = temp_bottom.Z = bordersZp;

            points_top.Add(temp_top);
            points_bottom.Add(temp_bottom);

            //top right
            temp_top.X = temp_bottom.X = bordersXp;
            temp_top.Z = temp_bottom.Z = -bordersZn;

            points_top.Add(temp_top);
            points_bottom.Add(temp_bottom);

            //top left
            temp_top.X = temp_bottom.X = -bordersXn;
            temp_top.Z = temp_bottom.Z = -bordersZn;

            points_top.Add(temp_top);
            points_bottom.Add(temp_bottom);

            generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, borderC1n, borderC1p, borderC2n, borderC2p, Texture, Texture2);
            // Corner index 2 is the (+X, -Z) corner, so the thickness label hangs on that vertical
            // edge.
            generalGeom.DrawQuote(points_top[2], points_bottom[2], quoteDistance, "y-", 0);
        }

    }
}
