/*
 * Computes bolt positions for an anchor plate and draws the bolts, their slots and the dimension
 * lines that measure them against the C1 and C2 planes. DrawElement is the entry point. It picks a
 * layout from code: a six-bolt hexagon, a three-bolt triangle, caller-supplied centers, or a 3x3
 * grid masked by config. It then draws a cylinder and cap per bolt and adds the dimensions. The
 * grid path runs CalcPositions, which may rewrite the deltas and then calls SetPosMatrix, and
 * DrawElement later reads PositionMatrix and config again, so the two must agree. The hexagon and
 * triangle calculators draw their own edge distances while computing points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK;

namespace TORNEVAN.Graphics3D
{
    /// <summary>
    /// Methods and attributes related to "A","H", "I", "P" type plates.
    /// </summary>
    class Anchor : Element
    {
        protected const float rad = 0.04f; // bolt radius        
        private const float quoteOffset = 0.35f;
        private const float stdBorderDistance = 1f;

        #region properties

        /// <summary>
        /// Indexed [x][z] like PositionMatrix. Any nonzero entry puts a bolt at that grid point; 2
        /// also adds a slot center to the first slot list and 3 to the second. Only the grid layout
        /// reads it.
        /// </summary>
        internal int[][] config { get; set; }  // number of anchors for each location
        /// <summary>
        /// Chooses the layout in DrawElement: "H" or "I" hexagon, "L" triangle, "Z" caller centers
        /// when any are given, anything else the config grid.
        /// </summary>
        internal string code { get; set; }

        /// <summary>
        /// Grid offsets from Scene.fixed_origin: deltaZ1 toward -Z, deltaZ2 toward +Z, deltaX1
        /// toward +X, deltaX2 toward -X.
        /// </summary>
        protected internal float deltaZ1 { get; set; }
        protected internal float deltaZ2 { get; set; }
        protected internal float deltaX1 { get; set; }
        protected internal float deltaX2 { get; set; }
        /// <summary>
        /// anchor_radius is the hexagon's circle radius; anchor_spacing is the triangle's side
        /// length.
        /// </summary>
        protected internal float anchor_radius { get; set; }
        protected internal float anchor_spacing { get; set; }

        protected internal int nAnchorX { get; set; }
        protected internal int nAnchorZ { get; set; }

        

        protected internal float plateDepth { get; set; }

        /// <summary>
        /// First index picks X (+deltaX1, origin, -deltaX2), second picks Z (-deltaZ1, origin,
        /// +deltaZ2). SetPosMatrix writes only X and Z, so Y keeps its initial zero.
        /// </summary>
        private OpenTK.Vector3[][] PositionMatrix; // [0][0] = (deltaX1;0;-deltaZ1) ; [2][2] = (-deltaX2;0;deltaZ2)
        internal float anchorH = 0.06f;  //height of anchor above the top of the plate. Necessary to draw bolt unbroken.
        
        protected internal int slottedAlpha;
        protected internal int slottedR;
        protected internal int slottedG;
        protected internal int slottedB;

        internal List<Vector3> anchorCenters;

        // ------------------ OPERATIONAL

        internal Vector3 trianglePoint { get; set; }
        /// <summary>
        /// Copies of hexagon points C and E (and trianglePoint of triangle point A), rewritten on
        /// every calculator call.
        /// </summary>
        internal Vector3 hexCirclePoint1 { get; set; }
        internal Vector3 hexCirclePoint2 { get; set; }
        /// <summary>
        /// Cached by CalcPositionsHexCircle and read later by DrawElement for the H/I quote offset,
        /// so the calculator has to run first.
        /// </summary>
        private float apothem_HC;
        private float apothem_T;

        /// <summary>
        /// Distance of the second row of bolts from the C1plus plane
        /// </summary>
        internal float C1p_distance { get; set; }
        /// <summary>
        /// Distance of the second row of bolts from the C1minus plane
        /// </summary>
        internal float C1n_distance { get; set; }
        /// <summary>
        /// Distance of the second column of bolts from the C2plus plane
        /// </summary>
        internal float C2p_distance { get; set; }
        /// <summary>
        /// Distance of the second column of bolts from the C2minus plane
        /// </summary>
        internal float C2n_distance { get; set; }
                

        #endregion properties


        /// <summary>
        /// The 3x3 grids start all zero, so a new plate has no grid bolts until config entries are
        /// set.
        /// </summary>
        internal Anchor()
        {
            code = "A";
            deltaZ1 = deltaZ2 = 0.3f;
            deltaX1 = deltaX2 = 0.3f;
            anchor_radius = 0.3f;
            anchor_spacing = 0.3f;

            //initialize the configuration matrix
            config = new int[3][];
            config[0] = new int[3];
            config[1] = new int[3];
            config[2] = new int[3];

            //initialize positions
            PositionMatrix = new Vector3[3][];
            PositionMatrix[0] = new Vector3[3];
            PositionMatrix[1] = new Vector3[3];
            PositionMatrix[2] = new Vector3[3];

            alpha = 255;
            r = 0;
            g = 100;
            b = 0;

            secondAlpha = 255;
            secondR = 0;
            secondG = 100;
            secondB = 0;

            slottedAlpha = 255;
            slottedR = 0;
            slottedG = 100;
            slottedB = 0;
        }

        /// <summary>
        /// This method draws the anchor plate. NOTE: also slots are designed.
        /// </summary>
        /// <param name="cen"></param>
        /// <param name="slot"></param>
        internal virtual void DrawElement(List<Vector3> cen, List<int> slot)
        {
            anchorCenters = new List<Vector3>();
            Vector3 pos = new Vector3();
            // Computed centers sit at passed height 0; this lift puts each bolt top anchorH
            // higher.
            Vector3 heigthOffset = new Vector3(0, anchorH, 0);
            Vector3 newC = new Vector3(0, 0, 0);
            List<Vector3> slCenters1; List<Vector3> slCenters2;

            // Selection runs for every code, "Z" included. For the grid it may halve the deltas,
            // and the hexagon and triangle calculators draw their edge dimensions here.
            if (code == "H" || code == "I")
            {
                this.anchorCenters = CalcPositionsHexCircle(0, out slCenters1, out slCenters2);
            }

            else if (code == "L")
            {
                anchorCenters = CalcPositionsTri(0, out slCenters1, out slCenters2);
            }

            else
            {
                anchorCenters = CalcPositions(0, out slCenters1, out slCenters2);
            }


            // Caller centers replace the computed ones only for "Z" with a non-empty cen. slot is
            // read with the same index, so it needs at least cen.Count entries. These centers are
            // drawn as given, without the anchorH lift.
            if (code == "Z" && cen.Count != 0)
            {
                this.anchorCenters = cen;
                for (int i = 0; i < this.anchorCenters.Count; i++)
                {
                    generalGeom.DrawCylinder(this.anchorCenters[i], rad, (anchorH + plateDepth), nSample, "y", this.alpha, this.r, this.g, this.b, this.Texture);
                    generalGeom.DrawCircle(this.anchorCenters[i], rad, this.nSample, this.secondAlpha, this.secondR, this.secondG, this.secondB, this.Texture2);
                    // A positive value is passed on as the slot kind; zero or less draws no slot.
                    if (slot[i] > 0)
                    {
                        pos.X = this.anchorCenters[i].X;
                        pos.Z = this.anchorCenters[i].Z;
                        // The slot sits anchorH below the given center, raised by Scene.epsilon.
                        pos.Y = this.anchorCenters[i].Y - anchorH + Scene.epsilon;
                        generalGeom.DrawSlot(pos, rad, this.nSample, slot[i], this.slottedAlpha, this.slottedR, this.slottedG, this.slottedB);
                    }
                }

                //16.02.05 added quotes between anchors
                //preliminary steps: defining new points with mimimum and maximum coordinates for the vertical and horizontal direction

                List<Vector3> temp1 = anchorCenters.OrderByDescending(t => t.Z).ThenBy(t => t.X).ToList();
                // Z descending, then X ascending, picks the bolt with the largest Z and, on a tie,
                // the smallest X. The next three sorts pick the smallest Z, smallest X and largest
                // X in the same way. The non-empty check above keeps index 0 valid, and Y is
                // zeroed so the dimensions lie at Y 0.
                Vector3 pmaxZl = temp1[0];
                pmaxZl.Y = 0;


                List<Vector3> temp2 = anchorCenters.OrderBy(t => t.Z).ThenBy(t => t.X).ToList();
                Vector3 pminZl = temp2[0];
                pminZl.Y = 0;

                List<Vector3> temp3 = anchorCenters.OrderBy(t => t.X).ThenBy(t => t.Z).ToList();
                Vector3 pminXl = temp3[0];
                pminXl.Y = 0;

                List<Vector3> temp4 = anchorCenters.OrderByDescending(t => t.X).ThenBy(t => t.Z).ToList();
                Vector3 pmaxXl = temp4[0];
                pmaxXl.Y = 0;

                //C1 positive
                Vector3 pt11p = new Vector3(pmaxZl.X, 0, this.C1p_distance);
                // Here the C1 distances act as absolute Z targets: the top bolt is measured to Z =
                // C1p_distance and the bottom bolt to Z = -C1n_distance.
                Vector3 pt11n = new Vector3(pminZl.X, 0, -1 * this.C1n_distance);
                // The offset adds the bolt's own X to C2n_distance + quoteDistance, so bolts at
                // different X get offsets differing by exactly that X difference.
                generalGeom.DrawConcrDistance(pmaxZl, pt11p, C2n_distance + pmaxZl.X + quoteDistance, 270);
                generalGeom.DrawConcrDistance(pminZl, pt11n, C2n_distance + pminZl.X + quoteDistance, 270);
                // Each label sits midway between the extreme bolt and its edge. A top bolt at Z
                // 0.2 with C1p_distance 1 gives Z 0.6. The C1n label works out to (pminZl.Z -
                // C1n_distance) / 2, so Z -0.2 with C1n_distance 1 gives -0.6.
                Scene.quotePosC1p = new Vector3(-C2n_distance - quoteDistance - 0.2f, 0, pmaxZl.Z + (C1p_distance - pmaxZl.Z) / 2);
                Scene.quotePosC1n = new Vector3(-C2n_distance - quoteDistance - 0.2f, 0, pminZl.Z - (C1n_distance + pminZl.Z) / 2);


                //C2 positive
                Vector3 pt22p = new Vector3(-C2n_distance, 0, pminXl.Z);
                // Along X the leftmost bolt is measured to X = -C2n_distance and the rightmost to
                // X = C2p_distance.
                Vector3 pt22n = new Vector3(this.C2p_distance, 0, pmaxXl.Z);
                generalGeom.DrawConcrDistance(pminXl, pt22p, C1n_distance + pminXl.Z + quoteDistance, 180);
                generalGeom.DrawConcrDistance(pmaxXl, pt22n, C1n_distance + pmaxXl.Z + quoteDistance, 180);
                // X labels are placed midway between each extreme bolt and its edge, on a shared
                // line at Z = -C1n_distance - quoteDistance - 0.2.
                Scene.quotePosC2p = new Vector3(pmaxXl.X + (C2p_distance - pmaxXl.X) / 2, 0, -C1n_distance - quoteDistance - 0.2f);
                Scene.quotePosC2n = new Vector3(pminXl.X - (C2n_distance + pminXl.X) / 2, 0, -C1n_distance - quoteDistance - 0.2f);
            }

            else
            {
                // Each bolt is a cylinder of height anchorH + plateDepth at the lifted center,
                // with a cap circle.
                for (int i = 0; i < anchorCenters.Count; i++)
                {
                    newC = heigthOffset + anchorCenters[i];
                    generalGeom.DrawCylinder(newC, rad, (anchorH + plateDepth), nSample, "y", alpha, r, g, b, Texture);
                    generalGeom.DrawCircle(newC, rad, this.nSample, this.secondAlpha, this.secondR, this.secondG, this.secondB, this.Texture2);
                    
                  
                    if (code == "H" || code == "I")
                    {
                        // Index 2 is hexagon point C, at the origin X and anchor_radius toward -Z,
                        // so this single quote measures the radius.
                        if (i == 2)
                        {
                            generalGeom.DrawQuote(anchorCenters[i], Scene.fixed_origin, C2n_distance + apothem_HC + quoteDistance, "xz", 270);
                        }
                        
                    }
                    else if (code == "L")
                    {
                        // Indices 1 and 2 are triangle points B and C, which share X, so this
                        // quote gives the spacing along Z. The triangle always has three points,
                        // so i + 1 stays in range.
                        if (i == 1)
                        {
                            generalGeom.DrawQuote(anchorCenters[i], anchorCenters[i + 1], C2n_distance + quoteDistance, "xz", 270);
                        }
                        
                    }
                }

                // Config value 2 becomes slot kind 2 and value 3 slot kind 1. Both lists are empty
                // for the hexagon and triangle.
                slCenters1.ForEach((slCenter) => 
                {
                    generalGeom.DrawSlot(slCenter, rad, this.nSample, 2, this.slottedAlpha, this.slottedR, this.slottedG, this.slottedB);
                });

                slCenters2.ForEach((slCenter) => 
                {
                    generalGeom.DrawSlot(slCenter, rad, this.nSample, 1, this.slottedAlpha, this.slottedR, this.slottedG, this.slottedB);
                });

                // Grid dimensions come from PositionMatrix and config, not from anchorCenters. The
                // Z block uses the -X column if its +Z corner is filled, else the middle column's
                // +Z point, else the center point alone.
                if (code != "H" && code != "I" && code != "L")
                {
                //16.02.05 added quotes between anchors
                if (this.config[2][2] > 0) // -x , +z
                {
                    // Edge distances run from the column's +Z point out by C1p_distance and from
                    // its -Z point out by C1n_distance.
                    Vector3 pt11p = new Vector3(this.PositionMatrix[2][2].X, this.PositionMatrix[2][2].Y, this.PositionMatrix[2][2].Z + this.C1p_distance);
                    Vector3 pt11n = new Vector3(this.PositionMatrix[2][0].X, this.PositionMatrix[2][0].Y, this.PositionMatrix[2][0].Z - this.C1n_distance);
                    generalGeom.DrawConcrDistance(this.PositionMatrix[2][2], pt11p, C2n_distance + quoteDistance, 270);
                    generalGeom.DrawConcrDistance(this.PositionMatrix[2][0], pt11n, C2n_distance + quoteDistance, 270);
                    
                    
                    
                    // A filled middle point splits the column into two quotes. Otherwise a filled
                    // -Z corner gives one quote across the column.
                    if (this.config[2][1] > 0)
                    {
                        generalGeom.DrawQuote(this.PositionMatrix[2][1], this.PositionMatrix[2][2], C2n_distance + quoteDistance, "xz", 270);
                        generalGeom.DrawQuote(this.PositionMatrix[2][0], this.PositionMatrix[2][1], C2n_distance + quoteDistance, "xz", 270);
                    }
                    else if (this.config[2][0] > 0)
                    {
                        generalGeom.DrawQuote(this.PositionMatrix[2][0], this.PositionMatrix[2][2], C2n_distance + quoteDistance, "xz", 270);
                    }
                }
                else if (this.config[1][2] > 0) // 0 x , +z
                {
                    Vector3 pt11p = new Vector3(this.PositionMatrix[1][2].X, this.PositionMatrix[1][2].Y, this.PositionMatrix[1][2].Z + this.C1p_distance);
                    Vector3 pt11n = new Vector3(this.PositionMatrix[1][0].X, this.PositionMatrix[1][0].Y, this.PositionMatrix[1][0].Z - this.C1n_distance);
                    generalGeom.DrawConcrDistance(this.PositionMatrix[1][2], pt11p, C2n_distance + quoteDistance, 270);
                    generalGeom.DrawConcrDistance(this.PositionMatrix[1][0], pt11n, C2n_distance + quoteDistance, 270);


                    
                    if (this.config[1][1] > 0)
                    {
                        generalGeom.DrawQuote(this.PositionMatrix[1][1], this.PositionMatrix[1][2], C2n_distance + quoteDistance, "xz", 270);
                        generalGeom.DrawQuote(this.PositionMatrix[1][0], this.PositionMatrix[1][1], C2n_distance + quoteDistance, "xz", 270);
                    }
                    else if (this.config[1][0] > 0)
                    {
                        generalGeom.DrawQuote(this.PositionMatrix[1][0], this.PositionMatrix[1][2], C2n_distance + quoteDistance, "xz", 270);
                    }
                }
                else if (this.config[1][1] > 0) // 0 x , 0 z
                {
                    // Only the center bolt is used here, so both Z edge distances start from it
                    // and no quotes between bolts are drawn.
                    Vector3 pt11p = new Vector3(this.PositionMatrix[1][1].X, this.PositionMatrix[1][1].Y, this.PositionMatrix[1][1].Z + this.C1p_distance);
                    Vector3 pt11n = new Vector3(this.PositionMatrix[1][1].X, this.PositionMatrix[1][1].Y, this.PositionMatrix[1][1].Z - this.C1n_distance);
                    generalGeom.DrawConcrDistance(this.PositionMatrix[1][1], pt11p, C2n_distance + quoteDistance, 270);
                    generalGeom.DrawConcrDistance(this.PositionMatrix[1][1], pt11n, C2n_distance + quoteDistance, 270);
                }
                

                // X dimensions use the -Z row. With the -X,-Z corner filled, edges are measured
                // from [2][0] and [0][0], and the quotes along the row are split at [1][0] when it
                // is filled.
                if (this.config[2][0] > 0)
                {
                    Vector3 pt22p = new Vector3(this.PositionMatrix[2][0].X - C2n_distance, this.PositionMatrix[2][0].Y, this.PositionMatrix[2][0].Z);
                    Vector3 pt22n = new Vector3(this.PositionMatrix[0][0].X + this.C2p_distance, this.PositionMatrix[0][0].Y, this.PositionMatrix[0][0].Z);
                    generalGeom.DrawConcrDistance(this.PositionMatrix[2][0], pt22p, C1n_distance + quoteDistance, 180);
                    generalGeom.DrawConcrDistance(this.PositionMatrix[0][0], pt22n, C1n_distance + quoteDistance, 180);
                   
                    if (this.config[1][0] > 0)
                    {
                        generalGeom.DrawQuote(this.PositionMatrix[2][0], this.PositionMatrix[1][0], C1n_distance + quoteDistance, "xz", 180);
                        generalGeom.DrawQuote(this.PositionMatrix[1][0], this.PositionMatrix[0][0], C1n_distance + quoteDistance, "xz", 180);
                    }
                    else if (this.config[0][0] > 0)
                    {
                        generalGeom.DrawQuote(this.PositionMatrix[2][0], this.PositionMatrix[0][0], C1n_distance + quoteDistance, "xz", 180);
                    }
                }
                else
                {
                    // Without that corner, the -Z middle point or else the center point carries
                    // both X edge distances.
                    if (this.config[1][0] > 0)
                    {
                        Vector3 pt22p = new Vector3(this.PositionMatrix[1][0].X - C2n_distance, this.PositionMatrix[1][0].Y, this.PositionMatrix[1][0].Z);
                        Vector3 pt22n = new Vector3(this.PositionMatrix[1][0].X + this.C2p_distance, this.PositionMatrix[1][0].Y, this.PositionMatrix[1][0].Z);
                        generalGeom.DrawConcrDistance(this.PositionMatrix[1][0], pt22p, C1n_distance + quoteDistance, 180);
                        generalGeom.DrawConcrDistance(this.PositionMatrix[1][0], pt22n, C1n_distance + quoteDistance, 180);
                    }
                    else
                    {
                        Vector3 pt22p = new Vector3(this.PositionMatrix[1][1].X - C2n_distance, this.PositionMatrix[1][1].Y, this.PositionMatrix[1][1].Z);
                        Vector3 pt22n = new Vector3(this.PositionMatrix[1][1].X + this.C2p_distance, this.PositionMatrix[1][1].Y, this.PositionMatrix[1][1].Z);
                        generalGeom.DrawConcrDistance(this.PositionMatrix[1][1], pt22p, C1n_distance + quoteDistance, 180);
                        generalGeom.DrawConcrDistance(this.PositionMatrix[1][1], pt22n, C1n_distance + quoteDistance, 180);
                    }
                }                
                }
            }
        }

        /// <summary>
        /// Fills X and Z of all nine points from Scene.fixed_origin and the current deltas. For
        /// example, origin 0 with all deltas 0.3 puts [0][0] at X 0.3, Z -0.3 and [2][2] at X -0.3,
        /// Z 0.3.
        /// </summary>
        protected void SetPosMatrix()
        {
            this.PositionMatrix[0][0].X = Scene.fixed_origin.X + this.deltaX1;
            this.PositionMatrix[0][0].Z = Scene.fixed_origin.Z - this.deltaZ1;

            this.PositionMatrix[0][1].X = Scene.fixed_origin.X + this.deltaX1;
            this.PositionMatrix[0][1].Z = Scene.fixed_origin.Z;

            this.PositionMatrix[0][2].X = Scene.fixed_origin.X + this.deltaX1;
            this.PositionMatrix[0][2].Z = Scene.fixed_origin.Z + this.deltaZ2;

            this.PositionMatrix[1][0].X = Scene.fixed_origin.X;
            this.PositionMatrix[1][0].Z = Scene.fixed_origin.Z - this.deltaZ1;

            this.PositionMatrix[1][1].X = Scene.fixed_origin.X;
            this.PositionMatrix[1][1].Z = Scene.fixed_origin.Z;

            this.PositionMatrix[1][2].X = Scene.fixed_origin.X;
            this.PositionMatrix[1][2].Z = Scene.fixed_origin.Z + this.deltaZ2;

            this.PositionMatrix[2][0].X = Scene.fixed_origin.X - this.deltaX2;
            this.PositionMatrix[2][0].Z = Scene.fixed_origin.Z - this.deltaZ1;

            this.PositionMatrix[2][1].X = Scene.fixed_origin.X - this.deltaX2;
            this.PositionMatrix[2][1].Z = Scene.fixed_origin.Z;

            this.PositionMatrix[2][2].X = Scene.fixed_origin.X - this.deltaX2;
            this.PositionMatrix[2][2].Z = Scene.fixed_origin.Z + this.deltaZ2;
        }

        /// <summary>
        /// Calculate "fixed" anchor positions
        /// </summary>
        /// <param name="passed_height"></param>
        /// <returns></returns>
        protected List<Vector3> CalcPositions(float passed_height, out List<Vector3> slCentersX, out List<Vector3> slCentersZ)
        {
            // Centers are returned with the X index outer and the Z index inner, following config
            // from [0][0] to [2][2].
            Vector3 pos = new Vector3(Scene.fixed_origin);
            List<Vector3> anchorCenters = new List<Vector3>();            

            slCentersX = new List<Vector3>();
            slCentersZ = new List<Vector3>();

            pos.Y = passed_height;

            //adjust the position of the anchors relative to the distance
            if (this.config[0][1] + this.config[1][1] + this.config[2][1] == 0)
            {
                // When no bolt sits at the origin Z, both Z offsets become half of deltaZ1, e.g.
                // 0.3 to 0.15. The result is written back to the properties and carries into later
                // calls. The X offsets follow the same rule for an empty origin X.
                deltaZ1 = deltaZ2 = deltaZ1/2;
            }
            if (this.config[1][0] + this.config[1][1] + this.config[1][2] == 0)
            {
                deltaX1 = deltaX2 = deltaX1/2;
            }

            SetPosMatrix();

            // calculate positions for anchors: first x, then z
            int i, j;
            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < 3; j++)
                {
                    if(this.config[i][j] != 0)
                    {
                        // Each filled point is added at passed_height. For slot points, Y is
                        // shifted by -(passed_height - Scene.epsilon), which lands on
                        // Scene.epsilon for any height, and is then restored.
                        pos.X = this.PositionMatrix[i][j].X;
                        pos.Z = this.PositionMatrix[i][j].Z;
                        anchorCenters.Add(pos);

                        //generate centers for slots
                        pos.Y = pos.Y - (passed_height - Scene.epsilon);
                        // Other nonzero values, including 1, give a bolt with no slot.
                        if (this.config[i][j] == 2) { slCentersX.Add(pos); }
                        if (this.config[i][j] == 3) { slCentersZ.Add(pos); }
                        //return to the height level of drawing
                        pos.Y = pos.Y + (passed_height - Scene.epsilon);
                    }
                }
            }
            return anchorCenters;
        }

        /// <summary>
        /// Places six bolts at 60-degree steps on a circle of radius anchor_radius around
        /// Scene.fixed_origin and draws four edge distances. Points are added A to F, not in
        /// angular order, and the indices used below and in DrawElement depend on that order.
        /// </summary>
        protected List<Vector3> CalcPositionsHexCircle(float passed_height, out List<Vector3> slCentersX, out List<Vector3> slCentersZ)
        {
            Vector3 pos = new Vector3(Scene.fixed_origin);
            List<Vector3> anchorCenters = new List<Vector3>();            

            slCentersX = new List<Vector3>();
            slCentersZ = new List<Vector3>();

            // For anchor_radius 0.3 this apothem is about 0.2598. It is the X offset of A, B, E
            // and F, whose Z offset is 0.15, so each lies exactly 0.3 from the center.
            this.apothem_HC = this.anchor_radius * (float)Math.Sqrt(3)/2;

            pos.Y = passed_height;

            // A = C1plus origin
            pos.X = Scene.fixed_origin.X + this.apothem_HC;
            pos.Z = Scene.fixed_origin.Z - this.anchor_radius/2;
            anchorCenters.Add(pos);

            // B
            pos.X = Scene.fixed_origin.X + this.apothem_HC;
            pos.Z = Scene.fixed_origin.Z + this.anchor_radius/2;
            anchorCenters.Add(pos);

            // C
            pos.X = Scene.fixed_origin.X;
            pos.Z  = Scene.fixed_origin.Z - this.anchor_radius;
            anchorCenters.Add(pos);
            this.hexCirclePoint1 = new Vector3(pos);

            // D
            pos.X = Scene.fixed_origin.X;
            pos.Z = Scene.fixed_origin.Z + this.anchor_radius;
            anchorCenters.Add(pos);

            // E
            pos.X = Scene.fixed_origin.X - this.apothem_HC;
            pos.Z = Scene.fixed_origin.Z - this.anchor_radius/2;
            anchorCenters.Add(pos);
            this.hexCirclePoint2 = new Vector3(pos);

            // F 
            pos.X = Scene.fixed_origin.X - this.apothem_HC;
            pos.Z = Scene.fixed_origin.Z + this.anchor_radius/2;
            anchorCenters.Add(pos);

            // C1plus            
            Vector3 pt11p = new Vector3(anchorCenters[3].X, anchorCenters[3].Y, anchorCenters[3].Z + this.C1p_distance);            
            // D (index 3) has the largest Z and C (index 2) the smallest, so they carry the C1plus
            // and C1minus distances.
            generalGeom.DrawConcrDistance(anchorCenters[3], pt11p, C2n_distance + this.apothem_HC + quoteDistance, 270);

            // C1minus
            Vector3 pt11n = new Vector3(anchorCenters[2].X, anchorCenters[2].Y, anchorCenters[2].Z - this.C1n_distance);                        
            generalGeom.DrawConcrDistance(anchorCenters[2], pt11n, C2n_distance + this.apothem_HC + quoteDistance, 270);

            //C2plus origin
            Vector3 pt22p = new Vector3(anchorCenters[0].X + this.C2p_distance, anchorCenters[0].Y, anchorCenters[0].Z);
            // A (index 0) on +X and E (index 4) on -X carry the C2 distances, with apothem_HC / 2
            // added to the offset.
            generalGeom.DrawConcrDistance(anchorCenters[0], pt22p, C1n_distance + quoteDistance + apothem_HC/2, 180);

            // C2minus
            Vector3 pt22n = new Vector3(anchorCenters[4].X - C2n_distance, anchorCenters[4].Y, anchorCenters[4].Z);                        
            generalGeom.DrawConcrDistance(anchorCenters[4], pt22n, C1n_distance + quoteDistance + apothem_HC/2, 180);

            return anchorCenters;
        
        }

        /// <summary>
        /// Places three bolts on an equilateral triangle of side anchor_spacing, with its centroid
        /// at X 0 and vertex A toward +X, and draws four edge distances.
        /// </summary>
        protected List<Vector3> CalcPositionsTri(float passed_height, out List<Vector3> slCentersX, out List<Vector3> slCentersZ)
        {
            Vector3 pos = new Vector3(Scene.fixed_origin);
            List<Vector3> anchorCenters = new List<Vector3>();            

            slCentersX = new List<Vector3>();
            slCentersZ = new List<Vector3>();

            // Triangle height s·√3/2, about 0.2598 for s = 0.3.
            this.apothem_T = this.anchor_spacing * ((float)Math.Sqrt(3) / 2);

            // (s/2)² over the height is the inradius s/(2√3), about 0.0866 for s = 0.3.
            float cicleRad = (this.anchor_spacing / 2) * (this.anchor_spacing / 2) / this.apothem_T;

            // Height minus inradius is the circumradius s/√3, about 0.1732. A lies that far toward
            // +X, and B and C lie at X = -inradius.
            float apo_min = this.apothem_T - cicleRad;


            pos.Y = passed_height;

            // A = C1plus origin
            pos.X = apo_min;
            pos.Z = Scene.fixed_origin.Z;
            anchorCenters.Add(pos);
            this.trianglePoint = new Vector3(pos);

            // B
            pos.X = -cicleRad;
            pos.Z = - this.anchor_spacing / 2;
            anchorCenters.Add(pos);

            // C
            pos.X = -cicleRad;
            pos.Z = +this.anchor_spacing / 2;
            anchorCenters.Add(pos);

            // C1plus
            Vector3 pt11p = new Vector3(anchorCenters[2].X, anchorCenters[2].Y, anchorCenters[2].Z + this.C1p_distance);
            // C (largest Z) and B (smallest Z) carry the C1 distances; B also carries C2minus.
            generalGeom.DrawConcrDistance(anchorCenters[2], pt11p, C2n_distance + quoteDistance, 270);

            // C1minus
            Vector3 pt11n = new Vector3(anchorCenters[1].X, anchorCenters[1].Y, anchorCenters[1].Z - this.C1n_distance);
            generalGeom.DrawConcrDistance(anchorCenters[1], pt11n, C2n_distance + quoteDistance, 270);

            //C2minus origin
            Vector3 pt22p = new Vector3(anchorCenters[1].X - C2n_distance, anchorCenters[1].Y, anchorCenters[1].Z);
            generalGeom.DrawConcrDistance(anchorCenters[1], pt22p, C1n_distance + quoteDistance, 180);

            // C2plus          
            Vector3 pt22n = new Vector3(anchorCenters[0].X + this.C2p_distance, anchorCenters[0].Y, anchorCenters[0].Z);
            // A lies anchor_spacing / 2 above B in Z, and its offset adds that same half spacing.
            generalGeom.DrawConcrDistance(anchorCenters[0], pt22n, C1n_distance + this.anchor_spacing/2 + quoteDistance, 180);

            return anchorCenters;
        
        }

    }
}
