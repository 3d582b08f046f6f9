/*
 * Draws a group of anchors as capped cylinders, with their slot marks and the dimension lines that
 * give spacings and edge distances, all through generalGeom. DrawElement picks the layout from
 * code: six points on a hexagon for "H" or "I", three on an equilateral triangle for "L", and
 * otherwise a 3×3 grid masked by config. For "Z" with a non-empty list it draws the caller's
 * centers instead. The layout methods return the centers and slot lists, and the hexagon and
 * triangle ones also draw their edge-distance lines while computing. Grid dimensions are drawn
 * afterwards from PositionMatrix, which SetPosMatrix fills from Scene.fixed_origin and the four
 * deltas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK;
using OpenTK.Graphics;

namespace TORNEVAN.Graphics3D
{
    class Anchor : Element
    {
        #region PROPERTIES
        /// <summary>
        /// Grid mask. The first index picks the X position (0 at +deltaX1, 1 at the origin, 2 at
        /// -deltaX2) and the second picks the Z position (0 at -deltaZ1, 1 at the origin, 2 at
        /// +deltaZ2). A value of 0 means no anchor, 2 an anchor with a slot of kind 2, 3 an anchor
        /// with a slot of kind 1, and any other nonzero value a plain anchor.
        /// </summary>
        internal int[][] config
        {
            get;
            set;
        }
        /// <summary>
        /// Selects the layout in DrawElement: "H" or "I" the hexagon, "L" the triangle, "Z"
        /// caller-supplied centers, anything else the config grid; the constructor sets "A".
        /// </summary>
        internal string code
        {
            get;
            set;
        }
        /// <summary>
        /// Grid offsets from Scene.fixed_origin along Z: deltaZ1 toward -Z for column 0, deltaZ2
        /// toward +Z for column 2. CalcPositions may overwrite both with half of deltaZ1.
        /// </summary>
        protected internal float deltaZ1
        {
            get;
            set;
        }
        protected internal float deltaZ2
        {
            get;
            set;
        }
        /// <summary>
        /// Grid offsets along X: deltaX1 toward +X for row 0, deltaX2 toward -X for row 2. Both are
        /// halved by CalcPositions when the middle row is empty.
        /// </summary>
        protected internal float deltaX1
        {
            get;
            set;
        }
        protected internal float deltaX2
        {
            get;
            set;
        }
        /// <summary>
        /// Circumradius of the hexagon layout, that is the distance from Scene.fixed_origin to each
        /// of its six anchors.
        /// </summary>
        protected internal float anchor_radius
        {
            get;
            set;
        }
        /// <summary>
        /// Side length of the triangle layout, the distance between any two of its three anchors.
        /// </summary>
        protected internal float anchor_spacing
        {
            get;
            set;
        }
        protected internal int nAnchorX
        {
            get;
            set;
        }
        protected internal int nAnchorZ
        {
            get;
            set;
        }
        /// <summary>
        /// Added to anchorH to give the length of every anchor cylinder.
        /// </summary>
        protected internal float plateDepth
        {
            get;
            set;
        }
        /// <summary>
        /// Base offsets of the Z and X dimension chains drawn for the grid layout (anchorQuoteZ and
        /// anchorQuoteX); quoteDistance is added to each.
        /// </summary>
        protected internal float anchorQuoteZ
        {
            get;
            set;
        }
        protected internal float anchorQuoteX
        {
            get;
            set;
        }
        #endregion

        #region FIELDS
        /// <summary>
        /// Colour of every slot mark drawn by DrawElement, in both the grid and the "Z" branches.
        /// </summary>
        protected internal int slottedAlpha, slottedR, slottedG, slottedB;
        /// <summary>
        /// Nine candidate grid positions. Only X and Z are ever written, by SetPosMatrix, so Y
        /// keeps its initial 0.
        /// </summary>
        private Vector3[][] PositionMatrix;
        /// <summary>
        /// Height by which grid, hexagon and triangle anchors are lifted before drawing, and part
        /// of each cylinder's length. In the "Z" branch, slot marks are placed this far below the
        /// given center instead.
        /// </summary>
        internal float anchorH = 0.06f;
        /// <summary>
        /// Radius of every anchor cylinder, cap circle and slot mark.
        /// </summary>
        protected const float rad = 0.04f;
        private const float quoteOffset = 0.35f;
        private const float stdBorderDistance = 1.0f;
        /// <summary>
        /// Centers drawn by the last DrawElement call. The list is rebuilt on each call, and in the
        /// "Z" branch it is the caller's list itself.
        /// </summary>
        internal List<Vector3> anchorCenters;
        /// <summary>
        /// Apex of the triangle layout, written by CalcPositionsTri.
        /// </summary>
        internal Vector3 trianglePoint
        {
            get;
            set;
        }
        /// <summary>
        /// Hexagon vertices 2 (X 0, Z -anchor_radius) and 4 (X -apothem, Z -anchor_radius/2)
        /// relative to the origin, written by CalcPositionsHexCircle.
        /// </summary>
        internal Vector3 hexCirclePoint1
        {
            get;
            set;
        }
        internal Vector3 hexCirclePoint2
        {
            get;
            set;
        }
        /// <summary>
        /// Concrete edge distances: C1p toward +Z, C1n toward -Z, C2p toward +X, C2n toward -X. The
        /// layout branches add them to the outermost anchor, while the "Z" branch uses them as
        /// absolute edge coordinates, for example the +Z edge at Z = C1p_distance.
        /// </summary>
        internal float C1p_distance
        {
            get;
            set;
        }
        internal float C1n_distance
        {
            get;
            set;
        }
        internal float C2p_distance
        {
            get;
            set;
        }
        internal float C2n_distance
        {
            get;
            set;
        }
        /// <summary>
        /// Written by CalcPositionsHexCircle and read later in DrawElement for the hexagon quote
        /// offset, so it reflects the current anchor_radius only after the positions are computed
        /// in the same call.
        /// </summary>
        private float apothem_HC;
        private float apothem_T;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Defaults: Z and X deltas of 0.3, every config cell 0, code "A", and the same opaque (0,
        /// 100, 0) colour for body, cap and slots.
        /// </summary>
        internal Anchor()
        {
            code = "A";
            deltaZ1 = deltaZ2 = 0.3f;
            deltaX1 = deltaX2 = 0.3f;
            anchor_radius = 0.3f;
            anchor_spacing = 0.3f;
            config = new int[3][];
            config[0] = new int[3];
            config[1] = new int[3];
            config[2] = new int[3];
            PositionMatrix = new Vector3[3][];
            PositionMatrix[0] = new Vector3[3];
            PositionMatrix[1] = new Vector3[3];
            PositionMatrix[2] = new Vector3[3];
            alpha = secondAlpha = 255;
            r = secondR = 0;
            b = secondB = 0;
            g = 100;
            secondG = 100;
            b = 0;
            secondB = 0;
            slottedAlpha = 255;
            slottedR = 0;
            slottedG = 100;
            slottedB = 0;
        }
        #endregion

        #region METHODS
        /// <summary>
        /// cen and slot are read only in the "Z" branch, where slot needs at least as many entries
        /// as cen and slot[i] &gt; 0 gives the slot kind under cen[i]. The layout method runs first
        /// on every call, including "Z", where its result is then replaced. So CalcPositions still
        /// halves deltas and refills PositionMatrix there.
        /// </summary>
        internal virtual void DrawElement(List<Vector3> cen, List<int> slot)
        {
            Vector3 slotCenter = new Vector3();
            anchorCenters = new List<Vector3>();
            List<Vector3> slCentersX, slCentersZ;

            Vector3 translation = new Vector3(0, anchorH, 0);
            Vector3 translatedCenter = new Vector3(0, 0, 0);

            // passed_height is 0 here, so computed centers lie at Y 0 before the anchorH lift
            // below.
            if (code == "H" || code == "I")
                anchorCenters = CalcPositionsHexCircle(0, out slCentersX, out slCentersZ);
            else if(code == "L")
                anchorCenters = CalcPositionsTri(0, out slCentersX, out slCentersZ);
            else
                anchorCenters = CalcPositions(0, out slCentersX, out slCentersZ);
            
            // An empty cen falls through to the computed layout even when code is "Z".
            if (code == "Z" && cen.Count!=0)
            {
                anchorCenters = cen;
                Vector3 zPositiveMaxCenter, zNegativeMaxCenter, xPositiveMaxCenter, xNegativeMaxCenter;
                for(int i=0; i<anchorCenters.Count(); i++)
                {
                    // Unlike the else branch, these centers are drawn without the anchorH lift.
                    generalGeom.DrawCylinder(anchorCenters[i], rad, (anchorH + plateDepth), nSample, "y", alpha, r,g,b, Texture);
                    generalGeom.DrawCircle(anchorCenters[i],rad,nSample,secondAlpha, secondR,secondG, secondB, Texture2);
                    if(slot[i]>0)
                    {
                        slotCenter.X = anchorCenters[i].X;
                        slotCenter.Z = anchorCenters[i].Z;
                        // The slot mark sits anchorH below the center, raised by Scene.epsilon.
                        slotCenter.Y = anchorCenters[i].Y - anchorH + Scene.epsilon;
                        generalGeom.DrawSlot(slotCenter, rad,nSample,slot[i],slottedAlpha, slottedR, slottedG, slottedB);
                    }
                }

                // These are the extreme anchors the edge dimensions start from: largest Z (ties go
                // to smallest X), smallest Z (ties to smallest X), smallest X (ties to smallest Z)
                // and largest X. Y is cleared so the dimension lines lie in the Y = 0 plane.
                zPositiveMaxCenter = anchorCenters.OrderByDescending(t => t.Z).ThenBy(t => t.X).ToList()[0];
                zPositiveMaxCenter.Y = 0;
                zNegativeMaxCenter = anchorCenters.OrderBy(t => t.Z).ThenBy(t => t.X).ToList()[0];
                zNegativeMaxCenter.Y = 0;
                xNegativeMaxCenter = anchorCenters.OrderBy(t => t.X).ThenBy(t => t.Z).ToList()[0];
                xNegativeMaxCenter.Y = 0;
                xPositiveMaxCenter = anchorCenters.OrderByDescending(t=>t.X).ThenBy(t=>t.Z).ToList()[0];            // In case of elements symmetry, take the X+ 
                xPositiveMaxCenter.Y = 0;

                // Edge points lie straight across in Z from the extreme anchors, at the absolute Z
                // coordinates C1p_distance and -C1n_distance.
                Vector3 origin = new Vector3(zPositiveMaxCenter.X, 0, C1p_distance);
                Vector3 target = new Vector3(zNegativeMaxCenter.X, 0, -C1n_distance);

                generalGeom.DrawConcrDistance(zPositiveMaxCenter, origin, C2n_distance + zPositiveMaxCenter.X + quoteDistance, 270);
                generalGeom.DrawConcrDistance(zNegativeMaxCenter, target, C2n_distance + zNegativeMaxCenter.X + quoteDistance, 270);
                // Labels sit 0.2 beyond the dimension offset on the -X side, midway between anchor
                // and edge. With zPositiveMaxCenter.Z 0.2 and C1p_distance 1.0, Z is 0.2 + 0.4 =
                // 0.6. For the -Z edge, Z -0.2 and C1n_distance 1.0 give -0.2 - 0.4 = -0.6.
                Scene.quotePosC1p = new Vector3(-C2n_distance-quoteDistance-0.2f, 0, zPositiveMaxCenter.Z + (C1p_distance-zPositiveMaxCenter.Z)/2);
                Scene.quotePosC1n = new Vector3(-C2n_distance-quoteDistance-0.2f, 0, zNegativeMaxCenter.Z - (C1n_distance+zNegativeMaxCenter.Z)/2);
                
                // Edge points in X lie at the absolute coordinates -C2n_distance and C2p_distance,
                // keeping each anchor's Z.
                origin = new Vector3(-C2n_distance, 0, xNegativeMaxCenter.Z);
                target = new Vector3(C2p_distance, 0 , xPositiveMaxCenter.Z);

                generalGeom.DrawConcrDistance(xNegativeMaxCenter, origin, C1n_distance + xNegativeMaxCenter.Z + quoteDistance, 180);
                generalGeom.DrawConcrDistance(xPositiveMaxCenter, target, C1n_distance + xPositiveMaxCenter.Z + quoteDistance, 180);
                // X-edge labels sit below the -Z edge, again midway between anchor and edge along
                // X.
                Scene.quotePosC2p = new Vector3(xPositiveMaxCenter.X + (C2p_distance - xPositiveMaxCenter.X) / 2, 0, -C1n_distance - quoteDistance-0.2f);
                Scene.quotePosC2n = new Vector3(xNegativeMaxCenter.X - (C2n_distance + xNegativeMaxCenter.X) / 2, 0, -C1n_distance - quoteDistance-0.2f);
            }
            else
            {
                for(int i=0; i<anchorCenters.Count; i++)
                {
                    // Each cylinder starts anchorH above the computed center, while the quotes
                    // below still use the unlifted centers.
                    translatedCenter = translation + anchorCenters[i];
                    generalGeom.DrawCylinder(translatedCenter, rad, (anchorH + plateDepth), nSample, "y", alpha, r,g,b, Texture);
                    generalGeom.DrawCircle(translatedCenter, rad, nSample, secondAlpha, secondR, secondG, secondB, Texture2);

                    if(code == "H" || code == "I")
                    {
                        // Index 2 is the vertex at Z = origin - anchor_radius, so this quote
                        // measures from that anchor to Scene.fixed_origin.
                        if (i == 2)
                            generalGeom.DrawQuote(anchorCenters[i], Scene.fixed_origin, C2n_distance + apothem_HC + quoteDistance, "xz", 270);
                    }
                    if(code == "L")
                    {
                        // Indices 1 and 2 are the triangle's two base vertices, so this quote
                        // spans anchor_spacing. The index i + 1 exists because the triangle always
                        // has three centers.
                        if (i == 1)
                            generalGeom.DrawQuote(anchorCenters[i], anchorCenters[i + 1], C2n_distance + quoteDistance, "xz", 270);
                    }
                }

                // Cells with config value 2 are drawn as slot kind 2 and value 3 as kind 1. Both
                // lists are empty for the hexagon and triangle layouts.
                slCentersX.ForEach(slCenter => {
                    generalGeom.DrawSlot(slCenter, rad,nSample,2,slottedAlpha, slottedR, slottedG, slottedB);
                });

                slCentersZ.ForEach(slCenter => {
                    generalGeom.DrawSlot(slCenter, rad, nSample, 1, slottedAlpha, slottedR, slottedG, slottedB);
                });

                // Along Z, the chain runs on the -X row (index 2) if its +Z cell is filled, else
                // on the middle row if its +Z cell is filled, else from the lone central anchor.
                // Edge distances go from the end cells out by C1p/C1n, and inner quotes join the
                // filled cells.
                if(code != "H" && code != "I" && code != "L")
                {
                    if (config[2][2] > 0)
                    {
                        // Edges run from the +Z cell out by C1p_distance and from the -Z cell of
                        // the same row out by C1n_distance.
                        Vector3 origin = new Vector3(PositionMatrix[2][2].X, PositionMatrix[2][2].Y, PositionMatrix[2][2].Z + C1p_distance);
                        Vector3 target = new Vector3(PositionMatrix[2][0].X, PositionMatrix[2][0].Y, PositionMatrix[2][0].Z - C1n_distance);

                        generalGeom.DrawConcrDistance(PositionMatrix[2][2], origin, anchorQuoteZ + quoteDistance, 270);
                        generalGeom.DrawConcrDistance(PositionMatrix[2][0], target, anchorQuoteZ + quoteDistance, 270);
                        // With a middle anchor the span is split into two quotes; otherwise one
                        // quote covers the row if its -Z cell is filled.
                        if (config[2][1] > 0)
                        {
                            generalGeom.DrawQuote(PositionMatrix[2][1], PositionMatrix[2][2], anchorQuoteZ + quoteDistance, "xz", 270);
                            generalGeom.DrawQuote(PositionMatrix[2][0], PositionMatrix[2][1], anchorQuoteZ + quoteDistance, "xz", 270);
                        }
                        else if(config[2][0] > 0)
                            generalGeom.DrawQuote(PositionMatrix[2][0], PositionMatrix[2][2], anchorQuoteZ + quoteDistance, "xz", 270);
                    }
                    else if (config[1][2] > 0)
                    {
                        // Same chain as above, on the middle row.
                        Vector3 origin = new Vector3(PositionMatrix[1][2].X, PositionMatrix[1][2].Y, PositionMatrix[1][2].Z + C1p_distance);
                        Vector3 target = new Vector3(PositionMatrix[1][0].X, PositionMatrix[1][0].Y, PositionMatrix[1][0].Z - C1n_distance);

                        generalGeom.DrawConcrDistance(PositionMatrix[1][2], origin, anchorQuoteZ + quoteDistance, 270);
                        generalGeom.DrawConcrDistance(PositionMatrix[1][0], target, anchorQuoteZ + quoteDistance, 270);
                       
                        if (config[1][1] > 0)
                        {
                            generalGeom.DrawQuote(PositionMatrix[1][1], PositionMatrix[1][2], anchorQuoteZ + quoteDistance, "xz", 270);
                            generalGeom.DrawQuote(PositionMatrix[1][0], PositionMatrix[1][1], anchorQuoteZ + quoteDistance, "xz", 270);
                        }
                        else if(config[1][0] > 0)
                            generalGeom.DrawQuote(PositionMatrix[1][0], PositionMatrix[1][2], anchorQuoteZ + quoteDistance, "xz", 270);
                    }
                    else if (config[1][1] > 0)
                    {
                        // Only the central anchor is in the Z chain, so both edge distances start
                        // from it.
                        Vector3 origin = new Vector3(PositionMatrix[1][1].X, PositionMatrix[1][1].Y, PositionMatrix[1][1].Z + C1p_distance);
                        Vector3 target = new Vector3(PositionMatrix[1][1].X, PositionMatrix[1][1].Y, PositionMatrix[1][1].Z - C1n_distance);

                        generalGeom.DrawConcrDistance(PositionMatrix[1][1],origin,anchorQuoteZ + quoteDistance, 270);
                        generalGeom.DrawConcrDistance(PositionMatrix[1][1],target, anchorQuoteZ + quoteDistance, 270);
                    }
                    // Along X the chain uses the -Z column (index 0). If its -X cell is filled,
                    // the edges run from it to -C2n_distance and from the +X cell to
                    // +C2p_distance, with inner quotes through the middle cell when it is present.
                    if(config[2][0]>0)
                    {
                        Vector3 origin = new Vector3(PositionMatrix[2][0].X - C2n_distance, PositionMatrix[2][0].Y, PositionMatrix[2][0].Z);
                        Vector3 target = new Vector3(PositionMatrix[0][0].X + C2p_distance, PositionMatrix[0][0].Y, PositionMatrix[0][0].Z);

                        generalGeom.DrawConcrDistance(PositionMatrix[2][0], origin, anchorQuoteX + quoteDistance, 180);
                        generalGeom.DrawConcrDistance(PositionMatrix[0][0], target, anchorQuoteX + quoteDistance, 180);

                        if(config[1][0]>0)
                        {
                            generalGeom.DrawQuote(PositionMatrix[2][0], PositionMatrix[1][0], anchorQuoteX + quoteDistance, "xz", 180);
                            generalGeom.DrawQuote(PositionMatrix[1][0], PositionMatrix[0][0], anchorQuoteX + quoteDistance, "xz", 180);
                        }
                        else if(config[0][0]>0)
                            generalGeom.DrawQuote(PositionMatrix[2][0], PositionMatrix[0][0], anchorQuoteX + quoteDistance, "xz", 180);
                    }
                    else
                    {
                        // Without a -X corner, the X edges are measured both ways from the middle
                        // -Z cell if it is filled, otherwise from the central position.
                        if(config[1][0]>0)
                        {
                            Vector3 origin = new Vector3(PositionMatrix[1][0].X - C2n_distance, PositionMatrix[1][0].Y, PositionMatrix[1][0].Z);
                            Vector3 target = new Vector3(PositionMatrix[1][0].X + C2p_distance, PositionMatrix[1][0].Y, PositionMatrix[1][0].Z);

                            generalGeom.DrawConcrDistance(PositionMatrix[1][0],origin, anchorQuoteX + quoteDistance, 180);
                            generalGeom.DrawConcrDistance(PositionMatrix[1][0],target,anchorQuoteX + quoteDistance, 180);
                        }
                        else
                        {
                            Vector3 origin = new Vector3(PositionMatrix[1][1].X - C2n_distance, PositionMatrix[1][1].Y, PositionMatrix[1][1].Z);
                            Vector3 target = new Vector3(PositionMatrix[1][1].X + C2p_distance, PositionMatrix[1][1].Y, PositionMatrix[1][1].Z);

                            generalGeom.DrawConcrDistance(PositionMatrix[1][1], origin, anchorQuoteX + quoteDistance, 180);
                            generalGeom.DrawConcrDistance(PositionMatrix[1][1], target, anchorQuoteX + quoteDistance, 180);
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Row index moves X (+deltaX1, 0, -deltaX2) and column index moves Z (-deltaZ1, 0,
        /// +deltaZ2) around Scene.fixed_origin. With the default 0.3 deltas and origin 0, cell
        /// [0][2] is X 0.3, Z 0.3 and cell [2][0] is X -0.3, Z -0.3.
        /// </summary>
        protected void SetPosMatrix()
        {
            PositionMatrix[0][0].X = Scene.fixed_origin.X + deltaX1;
            PositionMatrix[0][0].Z = Scene.fixed_origin.Z - deltaZ1;

            PositionMatrix[0][1].X = Scene.fixed_origin.X + deltaX1;
            PositionMatrix[0][1].Z = Scene.fixed_origin.Z;

            PositionMatrix[0][2].X = Scene.fixed_origin.X + deltaX1;
            PositionMatrix[0][2].Z = Scene.fixed_origin.Z + deltaZ2;

            PositionMatrix[1][0].X = Scene.fixed_origin.X;
            PositionMatrix[1][0].Z = Scene.fixed_origin.Z - deltaZ1;

            PositionMatrix[1][1].X = Scene.fixed_origin.X;
            PositionMatrix[1][1].Z = Scene.fixed_origin.Z;

            PositionMatrix[1][2].X = Scene.fixed_origin.X;
            PositionMatrix[1][2].Z = Scene.fixed_origin.Z + deltaZ2;

            PositionMatrix[2][0].X = Scene.fixed_origin.X - deltaX2;
            PositionMatrix[2][0].Z = Scene.fixed_origin.Z - deltaZ1;

            PositionMatrix[2][1].X = Scene.fixed_origin.X - deltaX2;
            PositionMatrix[2][1].Z = Scene.fixed_origin.Z;

            PositionMatrix[2][2].X = Scene.fixed_origin.X - deltaX2;
            PositionMatrix[2][2].Z = Scene.fixed_origin.Z + deltaZ2;
        }

        /// <summary>
        /// Returns the filled grid cells in row-major order, [0][0] first, with Y = passed_height,
        /// and splits out slot centers by config value. It writes the delta properties and
        /// PositionMatrix, so grid dimension drawing in DrawElement has to come after it.
        /// </summary>
        protected List<Vector3> CalcPositions(float passed_height, out List<Vector3> slCentersX, out List<Vector3> slCentersZ)
        {
            Vector3 curVec = new Vector3(Scene.fixed_origin);
            List<Vector3> centers = new List<Vector3>();
            slCentersX = new List<Vector3>();
            slCentersZ = new List<Vector3>();

            curVec.Y = passed_height;

            // An empty middle column collapses the Z spacing: both Z deltas become half of deltaZ1
            // (0.3 gives 0.15 each). The halved values stay in the properties for later calls.
            if (config[0][1] +  config[1][1]  + config[2][1] == 0)
                deltaZ1 = deltaZ2 = deltaZ1/2;
            // Same collapse for X when the middle row is empty.
            if (config[1][0] + config[1][1] + config[1][2] == 0)
                deltaX1 = deltaX2 = deltaX1 / 2;

            SetPosMatrix();

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if(config[i][j] != 0)
                    {
                        curVec.X = PositionMatrix[i][j].X;
                        curVec.Z = PositionMatrix[i][j].Z;
                        centers.Add(curVec);
                        // Slot centers get Y = Scene.epsilon whatever passed_height is, then Y is
                        // restored for the next cell. Vector3 is a struct, so the entry already
                        // added to centers is unaffected.
                        curVec.Y -= (passed_height - Scene.epsilon);
                        if (config[i][j] == 2) slCentersX.Add(curVec);
                        if(config[i][j] == 3) slCentersZ.Add(curVec);
                        curVec.Y += (passed_height - Scene.epsilon);
                    }
                }
            }

            return centers;
        }

        /// <summary>
        /// Places six anchors on a regular hexagon of circumradius anchor_radius around
        /// Scene.fixed_origin, with two vertices on the Z axis, and draws four edge-distance lines
        /// as a side effect. The order is 0 (+a, -r/2), 1 (+a, +r/2), 2 (0, -r), 3 (0, +r), 4 (-a,
        /// -r/2), 5 (-a, +r/2), where a is apothem_HC. Both slot lists stay empty.
        /// </summary>
        protected List<Vector3> CalcPositionsHexCircle(float passed_height, out List<Vector3> slCentersX, out List<Vector3> slCentersZ)
        {
            Vector3 curVect = new Vector3(Scene.fixed_origin);
            List<Vector3> centers = new List<Vector3>();
            slCentersX = new List<Vector3>();
            slCentersZ = new List<Vector3>();

            // For anchor_radius 0.3 the apothem is 0.3·√3/2 ≈ 0.260, so the X offsets are ±0.260
            // and the Z offsets ±0.15 and ±0.3.
            apothem_HC = anchor_radius * (float)Math.Sqrt(3) / 2;

            curVect.Y = passed_height;

            curVect.X = Scene.fixed_origin.X + apothem_HC;
            curVect.Z = Scene.fixed_origin.Z - (anchor_radius / 2);
            centers.Add(curVect);
            curVect.X = Scene.fixed_origin.X + apothem_HC;
            curVect.Z = Scene.fixed_origin.Z + (anchor_radius / 2);
            centers.Add(curVect);
            curVect.X = Scene.fixed_origin.X;
            curVect.Z = Scene.fixed_origin.Z - anchor_radius;
            centers.Add(curVect);
            hexCirclePoint1 = new Vector3(curVect);
            curVect.X = Scene.fixed_origin.X;
            curVect.Z = Scene.fixed_origin.Z + anchor_radius;
            centers.Add(curVect);
            curVect.X = Scene.fixed_origin.X - apothem_HC;
            curVect.Z = Scene.fixed_origin.Z - (anchor_radius /2);
            centers.Add(curVect);
            hexCirclePoint2 = new Vector3(curVect);
            curVect.X = Scene.fixed_origin.X -apothem_HC;
            curVect.Z = Scene.fixed_origin.Z + (anchor_radius / 2);
            centers.Add(curVect);

            // Z edges start from vertices 3 and 2 (the +Z and -Z tips); X edges start from vertex
            // 0 toward +X and vertex 4 toward -X.
            Vector3 origin = new Vector3(centers[3].X, centers[3].Y, centers[3].Z + C1p_distance);
            generalGeom.DrawConcrDistance(centers[3],origin, C2n_distance + apothem_HC + quoteDistance, 270);

            Vector3 target = new Vector3(centers[2].X, centers[2].Y, centers[2].Z - C1n_distance);
            generalGeom.DrawConcrDistance(centers[2],target, C2n_distance + apothem_HC + quoteDistance, 270);

            origin = new Vector3(centers[0].X + C2p_distance, centers[0].Y, centers[0].Z);
            generalGeom.DrawConcrDistance(centers[0],origin, C1n_distance + quoteDistance + apothem_HC/2, 180);

            target = new Vector3(centers[4].X - C2n_distance , centers[4].Y, centers[4].Z);
            generalGeom.DrawConcrDistance(centers[4],target, C1n_distance + quoteDistance + apothem_HC/2, 180);

            return centers;
        }

        /// <summary>
        /// Places three anchors on an equilateral triangle of side anchor_spacing with the apex
        /// toward +X, and draws four edge-distance lines; both slot lists stay empty. The base
        /// vertices are indices 1 (-Z) and 2 (+Z).
        /// </summary>
        protected List<Vector3> CalcPositionsTri(float passed_height, out List<Vector3> slCentersX, out List<Vector3> slCentersZ)
        {
            Vector3 curVect = new Vector3(Scene.fixed_origin);
            List<Vector3> centers = new List<Vector3>();
            slCentersX = new List<Vector3>();
            slCentersZ = new List<Vector3>();

            // apothem_T is the triangle's height, triangleCenter is the distance from centroid to
            // base, and triangleApex is the distance from centroid to apex. With spacing 0.3 the
            // height is ≈ 0.260, 0.0225 / 0.260 ≈ 0.087 and the apex ≈ 0.173. That puts the apex
            // at X 0.173 and the base at X -0.087, Z ±0.15.
            apothem_T = anchor_spacing * (float)(Math.Sqrt(3) / 2);
            float triangleCenter = ((anchor_spacing / 2) * (anchor_spacing / 2))/apothem_T;
            float triangleApex = apothem_T - triangleCenter;

            curVect.Y = passed_height;

            // The X values and the base Z values are set directly, without adding
            // Scene.fixed_origin, while the apex Z takes Scene.fixed_origin.Z.
            curVect.X = triangleApex;
            curVect.Z = Scene.fixed_origin.Z;
            centers.Add(curVect);
            trianglePoint = new Vector3(curVect);
            curVect.X = -triangleCenter;
            curVect.Z = -(anchor_spacing / 2);
            centers.Add(curVect);
            curVect.X = -triangleCenter;
            curVect.Z = (anchor_spacing / 2);
            centers.Add(curVect);

            Vector3 origin = new Vector3(centers[2].X, centers[2].Y, centers[2].Z + C1p_distance);
            generalGeom.DrawConcrDistance(centers[2], origin, C2n_distance + quoteDistance, 270);

            Vector3 target = new Vector3(centers[1].X, centers[1].Y, centers[1].Z - C1n_distance);
            generalGeom.DrawConcrDistance(centers[1], target, C2n_distance + quoteDistance, 270);

            origin = new Vector3(centers[1].X - C2n_distance, centers[1].Y, centers[1].Z);
            generalGeom.DrawConcrDistance(centers[1], origin, C1n_distance + quoteDistance, 180);

            target = new Vector3(centers[0].X + C2p_distance, centers[0].Y, centers[0].Z);
            generalGeom.DrawConcrDistance(centers[0], target, C1n_distance + anchor_spacing/2 + quoteDistance, 180);

            return centers;
        }
        #endregion
    }
}
