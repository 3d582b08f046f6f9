/*
 * Draws a rectangular slab of thickness depth with its top at starting_depth. Its X and Z extents
 * come from the border distances passed in, plus half the anchor spacing on each side. It then
 * adds dimension lines ("quotes"). When type is 2, the C1 border flags are passed to the slab as
 * false, and two rib boxes are drawn under the slab. All other types give the same four corners
 * and pass the border flags unchanged. The corner lists are rebuilt on every call and then read by
 * index, so their order matters: (X-,Z+), (X+,Z+), (X+,Z-), (X-,Z-). Drawing goes through the
 * inherited Geometry helper, using the primary colour and the two textures loaded by Element.
 */
namespace ZALDETIX.Graphics3D
{
    #region Using Directives

    using System.Collections.Generic;
    using OpenTK.Graphics.OpenGL;
    using OpenTK;
    using ZALDETIX.Project;

    #endregion Using Directives

    /// <summary>
    /// Gets its colours, textures, quoteDistance and Geometry helper from Element.
    /// </summary>
    class Concrete : Element
    {


        #region private members
        private List<Vector3> points_top;
        private List<Vector3> points_bottom;
        private List<Vector3> rib_points_top;
        private List<Vector3> rib_points_bottom;
        #endregion
        #region internal members
        internal int type { get; set; }
        internal float ribDepth { get; set; }
        internal float ribDistance { get; set; }
        internal float ribWidth { get; set; }
        internal float depth { get; set; }
        internal float anchorSpaceX { get; set; }
        internal float anchorSpaceZ { get; set; }
        internal float distBorderC1p { get; set; }
        internal float distBorderC1n { get; set; }
        internal float distBorderC2n { get; set; }
        internal float distBorderC2p { get; set; }
        internal float distBorderC1nRib { get; set; }
        internal float distBorderC1pRib { get; set; }
        internal bool borderC1n { get; set; }
        internal bool borderC1p { get; set; }
        internal bool borderC2n { get; set; }
        internal bool borderC2p { get; set; }
        #endregion
        /// <summary>
        /// class constructor 
        /// </summary>
        internal Concrete():base ()
        {
            // The defaults give a 0.3 thick slab and 0.5 deep ribs, with both colours set to the
            // same pale yellow (255, 250, 205).
            type = 1;
            depth = 0.3f;
            ribDepth = 0.5f;
            anchorSpaceX = 0f;
            anchorSpaceZ = 0f;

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

            return;
        }
        /// <summary>
        ///  draws concrete shape
        /// </summary>
        internal void DrawElement(float starting_depth, float bordersXp, float bordersXn, float bordersZp, float bordersZn, ZALDETIX.Project.Base data)
        {
            points_top = new List<Vector3>();
            points_bottom = new List<Vector3>();
            rib_points_top = new List<Vector3>();
            rib_points_bottom = new List<Vector3>();

            // Vector3 is a struct, so each Add stores a copy. That makes it possible to reuse
            // these four variables for every corner.
            Vector3 p_top = new Vector3();
            Vector3 p_bottom = new Vector3();
            Vector3 rp_top = new Vector3();
            Vector3 rp_bottom = new Vector3();

            //start the contour of the cube (top and bottom)
            p_top.Y = starting_depth;
            // The slab runs from starting_depth down by depth, and the ribs start at the slab's
            // bottom and go ribDepth lower. With starting_depth 0 and the defaults, the slab spans
            // 0 to -0.3 and the ribs span -0.3 to -0.8.
            p_bottom.Y = starting_depth - depth;
            rp_top.Y = p_bottom.Y;
            rp_bottom.Y = rp_top.Y - ribDepth;
            // This type 3 branch computes the same four corners, in the same order, as the else
            // branch.
            if (type == 3)
            {

                #region X-,Z+             
                // The negative X edge is pushed out by half the anchor spacing. For example,
                // bordersXn 1 with anchorSpaceX 0.4 gives X = -1.2.
                p_bottom.X = -bordersXn - (anchorSpaceX / 2);
                p_top.X = -bordersXn - (anchorSpaceX / 2);
                p_bottom.Z = bordersZp + (anchorSpaceZ / 2);
                p_top.Z = bordersZp + (anchorSpaceZ / 2);
                points_top.Add(p_top);
                points_bottom.Add(p_bottom);
                #endregion

                #region X+,Z+
                p_bottom.X = bordersXp + (anchorSpaceX / 2);
                p_top.X = bordersXp + (anchorSpaceX / 2);
                p_bottom.Z = bordersZp + (anchorSpaceZ / 2);
                p_top.Z = bordersZp + (anchorSpaceZ / 2);
                points_top.Add(p_top);
                points_bottom.Add(p_bottom);
                #endregion

                #region X+,Z-
                p_bottom.X = bordersXp + (anchorSpaceX / 2);
                p_top.X = bordersXp + (anchorSpaceX / 2);
                p_bottom.Z = -bordersZn - (anchorSpaceZ / 2);
                p_top.Z = -bordersZn - (anchorSpaceZ / 2);
                points_top.Add(p_top);
                points_bottom.Add(p_bottom);
                #endregion

                #region X-,Z-
                p_bottom.X = -bordersXn - (anchorSpaceX / 2);
                p_top.X = -bordersXn - (anchorSpaceX / 2);
                p_bottom.Z = -bordersZn - (anchorSpaceZ / 2);
                p_top.Z = -bordersZn - (anchorSpaceZ / 2);
                points_top.Add(p_top);
                points_bottom.Add(p_bottom);
                #endregion
            
            }
            else
            {
                #region X-,Z+             
                p_bottom.X = -bordersXn - (anchorSpaceX / 2);
                p_top.X = -bordersXn - (anchorSpaceX / 2);
                p_bottom.Z = bordersZp + (anchorSpaceZ / 2);
                p_top.Z = bordersZp + (anchorSpaceZ / 2);
                points_top.Add(p_top);
                points_bottom.Add(p_bottom);
                #endregion

                #region X+,Z+
                p_bottom.X = bordersXp + (anchorSpaceX / 2);
                p_top.X = bordersXp + (anchorSpaceX / 2);
                p_bottom.Z = bordersZp + (anchorSpaceZ / 2);
                p_top.Z = bordersZp + (anchorSpaceZ / 2);
                points_top.Add(p_top);
                points_bottom.Add(p_bottom);
                #endregion

                #region X+,Z-
                p_bottom.X = bordersXp + (anchorSpaceX / 2);
                p_top.X = bordersXp + (anchorSpaceX / 2);
                p_bottom.Z = -bordersZn - (anchorSpaceZ / 2);
                p_top.Z = -bordersZn - (anchorSpaceZ / 2);
                points_top.Add(p_top);
                points_bottom.Add(p_bottom);
                #endregion

                #region X-,Z-
                p_bottom.X = -bordersXn - (anchorSpaceX / 2);
                p_top.X = -bordersXn - (anchorSpaceX / 2);
                p_bottom.Z = -bordersZn - (anchorSpaceZ / 2);
                p_top.Z = -bordersZn - (anchorSpaceZ / 2);
                points_top.Add(p_top);
                points_bottom.Add(p_bottom);
                #endregion
            }
            // For type 2 the C1 border flags are passed as false.
            if (type != 2)
            {
                generalGeom.DrawConcrete(points_top, points_bottom, alpha, r, g, b, borderC2n, borderC2p, borderC1n, borderC1p, Texture, Texture2, depth);
            }
            else
            {
                generalGeom.DrawConcrete(points_top, points_bottom, alpha, r, g, b, borderC2n, borderC2p, false, false, Texture, Texture2, depth);
            }
            //start the contour of the ribs (top and bottom)
            if (type == 2)
            {
                // Draws two ribs. Each spans X from (-distBorderC1nRib - anchorSpaceX/2)/5 to
                // (distBorderC1pRib + anchorSpaceX/2)/5. The first is shifted by -ribDistance/8
                // and the second by +ribDistance/8. With both rib distances at 1, anchorSpaceX 0
                // and ribDistance 0.8, the ribs span -0.3 to 0.1 and -0.1 to 0.3.
                for (int i = 0; i < 2; i++)
                {
                    // The lists are cleared so each rib gets only its own four corners. After the
                    // loop they hold the second rib's corners, and the rib quotes below read
                    // those.
                    rib_points_top.Clear();
                    rib_points_bottom.Clear();
                    #region X-,Z+
                    if (i < 1)
                    {
                        rp_bottom.X = (-distBorderC1nRib - anchorSpaceX / 2) / 5 - ribDistance / 8;
                        rp_top.X = (-distBorderC1nRib - anchorSpaceX / 2) / 5 - ribDistance / 8;
                    }
                    else
                    {

                        rp_bottom.X = (-distBorderC1nRib - anchorSpaceX / 2) / 5 + ribDistance / 8;
                        rp_top.X = (-distBorderC1nRib - anchorSpaceX / 2) / 5 + ribDistance / 8;
                    }
                    // Each rib takes its Z from the slab corners, so it runs the full Z depth of
                    // the slab.
                    rp_top.Z = rp_bottom.Z = points_bottom[0].Z;
                    rib_points_bottom.Add(rp_bottom);
                    rib_points_top.Add(rp_top);
                    #endregion

                    #region X+,Z+
                    if (i < 1)
                    {
                        rp_bottom.X = (distBorderC1pRib + anchorSpaceX / 2) / 5 - ribDistance / 8;
                        rp_top.X = (distBorderC1pRib + anchorSpaceX / 2) / 5 - ribDistance / 8;
                    }
                    else
                    {
                        rp_bottom.X = (distBorderC1pRib + anchorSpaceX / 2) / 5 + ribDistance / 8;
                        rp_top.X = (distBorderC1pRib + anchorSpaceX / 2) / 5 + ribDistance / 8;
                    }
                    rp_top.Z = rp_bottom.Z = points_bottom[1].Z;
                    rib_points_bottom.Add(rp_bottom);
                    rib_points_top.Add(rp_top);
                    // Set to the rib's X span on each pass, 0.4 in the example above. Both ribs
                    // have the same width, since only their offset differs.
                    ribWidth = rib_points_bottom[1].X - rib_points_bottom[0].X;
                    #endregion

                    #region X+,Z-
                    if (i < 1)
                    {
                        rp_bottom.X = (distBorderC1pRib + anchorSpaceX / 2) / 5 - ribDistance / 8;
                        rp_top.X = (distBorderC1pRib + anchorSpaceX / 2) / 5 - ribDistance / 8;
                    }
                    else
                    {
                        rp_bottom.X = (distBorderC1pRib + anchorSpaceX / 2) / 5 + ribDistance / 8;
                        rp_top.X = (distBorderC1pRib + anchorSpaceX / 2) / 5 + ribDistance / 8;
                    }
                    rp_top.Z = rp_bottom.Z = points_bottom[2].Z;
                    rib_points_bottom.Add(rp_bottom);
                    rib_points_top.Add(rp_top);
                    #endregion

                    #region X-,Z-
                    if (i < 1)
                    {
                        rp_bottom.X = (-distBorderC1nRib - anchorSpaceX / 2) / 5 - ribDistance / 8;
                        rp_top.X = (-distBorderC1nRib - anchorSpaceX / 2) / 5 - ribDistance / 8;
                    }
                    else
                    {
                        rp_bottom.X = (-distBorderC1nRib - anchorSpaceX / 2) / 5 + ribDistance / 8;
                        rp_top.X = (-distBorderC1nRib - anchorSpaceX / 2) / 5 + ribDistance / 8;
                    }
                    rp_top.Z = rp_bottom.Z = points_bottom[3].Z;
                    rib_points_bottom.Add(rp_bottom);
                    rib_points_top.Add(rp_top);
                    #endregion
                    // Ribs are drawn with both C1 flags true and a depth argument of 0. Their Y
                    // runs from the slab's bottom down by ribDepth.
                    generalGeom.DrawConcrete(rib_points_top, rib_points_bottom, alpha, r, g, b,borderC2n,borderC2p,true,true, Texture, Texture2, 0.0f);
                }
            }
            // The vertical quote on corner 2 is skipped only when the material is poplar and its
            // ID is zero or more.
            if (data.material.category != Category.wood_poplar || data.material.ID<0)
            {
                 generalGeom.DrawQuote(points_top[2], points_bottom[2], quoteDistance, "xz", 135);
            }
            if (type == 2)
            {
                #region quote
                // Measures from the second rib's centre to its X+ edge at slab-bottom height. With
                // that rib spanning -0.1 to 0.3, this runs from 0.1 to 0.3. The next line mirrors
                // it across X = 0, to -0.1 to -0.3.
                generalGeom.DrawQuote(new Vector3(rib_points_bottom[1].X - (rib_points_bottom[1].X - rib_points_bottom[0].X )/2, points_bottom[0].Y, rib_points_bottom[0].Z), new Vector3(rib_points_bottom[1].X, points_bottom[0].Y, rib_points_bottom[1].Z), quoteDistance, "xz", 0);
                generalGeom.DrawQuote(new Vector3(- (rib_points_bottom[1].X - (rib_points_bottom[1].X - rib_points_bottom[0].X) / 2), points_bottom[0].Y, rib_points_bottom[0].Z), new Vector3(- rib_points_bottom[1].X, points_bottom[0].Y, rib_points_bottom[1].Z), quoteDistance, "xz", 0);
                #endregion
            }
            else
            {
                #region quote
                // The X width of the slab, measured along the Z+ bottom edge from corner 0 to
                // corner 1.
                generalGeom.DrawQuote(points_bottom[0], points_bottom[1], quoteDistance, "xz", 0);
                #endregion
            }
            #region quote
            // The Z width of the slab, measured along the X- bottom edge from corner 0 to corner
            // 3.
            generalGeom.DrawQuote(points_bottom[0], points_bottom[3], quoteDistance, "xz", 270);
            #endregion
        
            return;
        }
    }
}
