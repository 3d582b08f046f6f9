/*
 * Builds the 2D geometry of an anchor plate from a Base input, with everything centred on the
 * origin: the plate outline as corner points, the anchor hole positions, and the profile
 * placement. Populate is the entry point. It calls three private builders, and each reads only the
 * input and writes its own field, clearing any earlier result first, so a second call replaces
 * rather than appends. The input's Anchorgroup code picks both the plate shape and the anchor
 * pattern, and Matrix.slottedgroup either marks slotted holes or selects a sub-pattern.
 * calcCentroid is a separate helper that returns the area centroid of any closed polygon given as
 * PointF vertices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TORNEVAN.Project
{
    public class Layout
    {
        /// <summary>
        /// Plate outline vertices in drawing order, with the last vertex joining back to the first.
        /// A round plate stores only its centre point here and keeps its size in radius.
        /// </summary>
        public List<CornerLayout> plateCorners;
        /// <summary>
        /// One entry per anchor hole, each an offset from the plate centre, with slotType set for
        /// some Matrix.slottedgroup values.
        /// </summary>
        public List<AnchorLayout> anchorPositions;
        public ProfileLayout profileLayout;
        /// <summary>
        /// Not assigned anywhere in this class, so it stays null unless a caller sets it.
        /// </summary>
        public ArtificialPlateLayout artificialPlateLayout;

        /// <summary>
        /// Nonzero only after a group "H" plate is built; every other plate group resets it to 0.
        /// </summary>
        public decimal radius { get; set; }

        /// <summary>
        /// Every corner and anchor is built as an offset from this origin, so with both values at
        /// zero each plate and pattern is centred on (0, 0).
        /// </summary>
        private const decimal originX = 0.0M;
        private const decimal originY = 0.0M;

        /// <summary>
        /// Starts with an empty outline, no anchors, and a profile at the origin with zero
        /// rotation.
        /// </summary>
        public Layout()
        {
            this.radius = 0.0M;

            this.plateCorners = new List<CornerLayout>();
            this.anchorPositions = new List<AnchorLayout>();
            this.profileLayout = new ProfileLayout();
        }

        /// <summary>
        /// Rebuilds all layout data from inputdata. Passing 1 as the second argument swaps X and Y
        /// of every anchor but not of the plate corners; any other value keeps the anchors as
        /// built. The three steps read only inputdata and write separate fields, so their order
        /// does not change the result.
        /// </summary>
        public void Populate(Base inputdata, int alingnAnchorOnY = 0)
        {
            this.setPlateCorners(inputdata);
            this.setAnchorsPosition(inputdata, alingnAnchorOnY);
            this.setProfile(inputdata);
        }

        private void setPlateCorners(Base inputdata)
        {
            // Reset so that a plate which is not round never keeps the radius of an earlier round
            // one.
            this.radius = 0.0M;

            // Cleared first so that repeated calls replace the outline instead of adding to it.
            this.plateCorners.Clear();

            switch (inputdata.Anchorgroup)
            {
                case "H":
                    this.setCircPlate(inputdata);
                    break;
                case "I":
                    this.setHexPlate(inputdata);
                    break;
                case "L":
                    this.setTriPlate(inputdata);
                    break;
                case "Z":
                    break;

                default:
                    this.setRectPlate(inputdata);
                    break;
            }
        }

        /// <summary>
        /// A round plate is stored as a single centre point, with its radius taken from basePlateR.
        /// </summary>
        private void setCircPlate(Base inputdata)
        {
            this.radius = inputdata.Anchorplate.basePlateR;

            CornerLayout corner = new CornerLayout();
            corner.X = originX;
            corner.Y = originY;
            this.plateCorners.Add(corner);
        }

        /// <summary>
        /// Regular hexagon with circumradius R = basePlateR. The vertices start at (-R, 0) and go
        /// clockwise over the top, each at distance R from the centre. Example with R = 100: yDif6
        /// = 100·√3/2 ≈ 86.6, giving (-100,0), (-50,86.6), (50,86.6), (100,0), (50,-86.6),
        /// (-50,-86.6).
        /// </summary>
        private void setHexPlate(Base inputdata)
        {
            CornerLayout corner = new CornerLayout();
            // Half the hexagon's height. √3 is computed in double and converted to decimal, so
            // this value has only double precision.
            decimal yDif6 = inputdata.Anchorplate.basePlateR * (decimal)Math.Sqrt(3) / 2;

            corner.X = originX - inputdata.Anchorplate.basePlateR;
            corner.Y = originY;
            this.plateCorners.Add(corner);
            corner = new CornerLayout();
            corner.X = originX - inputdata.Anchorplate.basePlateR / 2.0M;
            corner.Y = originY + yDif6;
            this.plateCorners.Add(corner);
            corner = new CornerLayout();
            corner.X = originX + inputdata.Anchorplate.basePlateR / 2.0M;
            corner.Y = originY + yDif6;
            this.plateCorners.Add(corner);
            corner = new CornerLayout();
            corner.X = originX + inputdata.Anchorplate.basePlateR;
            corner.Y = originY;
            this.plateCorners.Add(corner);
            corner = new CornerLayout();
            corner.X = originX + inputdata.Anchorplate.basePlateR / 2.0M;
            corner.Y = originY - yDif6;
            this.plateCorners.Add(corner);
            corner = new CornerLayout();
            corner.X = originX - inputdata.Anchorplate.basePlateR / 2.0M;
            corner.Y = originY - yDif6;
            this.plateCorners.Add(corner);
        }

        /// <summary>
        /// Equilateral triangle of side le, point up, placed so its centroid sits at the origin.
        /// heightR = (le/2)²/height works out to height/3, the distance from centroid to base, and
        /// heightG = 2·height/3 is the distance from centroid to apex. Example with le = 60: height
        /// ≈ 51.96, heightR ≈ 17.32, heightG ≈ 34.64, so the corners are (-30,-17.32), (0,34.64),
        /// (30,-17.32).
        /// </summary>
        private void setTriPlate(Base inputdata)
        {
            CornerLayout corner = new CornerLayout();

            decimal height = inputdata.Anchorplate.le * (decimal)(Math.Sqrt(3) / 2);
            // If le is 0 then height is 0, and this decimal division throws DivideByZeroException.
            decimal heightR = inputdata.Anchorplate.le / 2.0M * (inputdata.Anchorplate.le / 2.0M) / height;
            decimal heightG = height - heightR;

            corner.X = originX - inputdata.Anchorplate.le / 2.0M;
            corner.Y = originY - heightR;
            this.plateCorners.Add(corner);
            corner = new CornerLayout();
            corner.X = originX;
            corner.Y = originY + heightG;
            this.plateCorners.Add(corner);
            corner = new CornerLayout();
            corner.X = originX + inputdata.Anchorplate.le / 2.0M;
            corner.Y = originY - heightR;
            this.plateCorners.Add(corner);
        }

        /// <summary>
        /// Rectangle bfix1 wide along X and bfix2 tall along Y, centred on the origin, with corners
        /// listed clockwise from bottom-left. Example with bfix1 = 200 and bfix2 = 300:
        /// (-100,-150), (-100,150), (100,150), (100,-150).
        /// </summary>
        private void setRectPlate(Base inputdata)
        {
            CornerLayout corner = new CornerLayout();

            corner.X = originX - inputdata.Anchorplate.bfix1 / 2.0M;
            corner.Y = originY - inputdata.Anchorplate.bfix2 / 2.0M;
            this.plateCorners.Add(corner);
            corner = new CornerLayout();
            corner.X = originX - inputdata.Anchorplate.bfix1 / 2.0M;
            corner.Y = originY + inputdata.Anchorplate.bfix2 / 2.0M;
            this.plateCorners.Add(corner);
            corner = new CornerLayout();
            corner.X = originX + inputdata.Anchorplate.bfix1 / 2.0M;
            corner.Y = originY + inputdata.Anchorplate.bfix2 / 2.0M;
            this.plateCorners.Add(corner);
            corner = new CornerLayout();
            corner.X = originX + inputdata.Anchorplate.bfix1 / 2.0M;
            corner.Y = originY - inputdata.Anchorplate.bfix2 / 2.0M;
            this.plateCorners.Add(corner);
        }

        /// <summary>
        /// Fills anchorPositions with the hole pattern for inputdata.Anchorgroup. Grids use S1 as
        /// the X spacing and S2 as the Y spacing, ring patterns use anchorLayoutR, and the triangle
        /// uses li. Groups M to R, T to V, Z and any unlisted code add no anchors, so the list
        /// stays empty.
        /// </summary>
        private void setAnchorsPosition(Base inputdata, int alignAnchorOnY)
        {
            // Only group W adds this instance; every other case creates its own objects.
            AnchorLayout anchorLayout = new AnchorLayout();

            // Cleared first so that repeated calls replace the anchors instead of adding to them.
            this.anchorPositions.Clear();

            decimal height;
            decimal heightR;
            decimal heightG;

            switch (inputdata.Anchorgroup)
            {
                // A single anchor at the centre.
                case "A":
                    {
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        break;
                    }
                // Two anchors on the X axis, S1 apart. slottedgroup B1 gives the left one slotType
                // 1, and B2 gives the right one slotType 1.
                case "B":
                    {
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY;
                        if (inputdata.Matrix.slottedgroup == "B1")
                            anchorLayout.slotType = 1;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY;
                        if (inputdata.Matrix.slottedgroup == "B2")
                            anchorLayout.slotType = 1;
                        this.anchorPositions.Add(anchorLayout);
                        break;
                    }
                // Four anchors at (±S1/2, ±S2/2), added top-left, top-right, bottom-left,
                // bottom-right. C1 gives slotType 1 to the left column and C3 to the right column.
                // C2 gives slotType 2 to the top row and C4 to the bottom row. All matches are
                // exact string comparisons.
                case "C":
                    {
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2 / 2.0M;
                        if (inputdata.Matrix.slottedgroup == "C1")
                            anchorLayout.slotType = 1;
                        else if (inputdata.Matrix.slottedgroup == "C2")
                            anchorLayout.slotType = 2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2 / 2.0M;
                        if (inputdata.Matrix.slottedgroup == "C3")
                            anchorLayout.slotType = 1;
                        else if (inputdata.Matrix.slottedgroup == "C2")
                            anchorLayout.slotType = 2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2 / 2.0M;
                        if (inputdata.Matrix.slottedgroup == "C1")
                            anchorLayout.slotType = 1;
                        else if (inputdata.Matrix.slottedgroup == "C4")
                            anchorLayout.slotType = 2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2 / 2.0M;
                        if (inputdata.Matrix.slottedgroup == "C3")
                            anchorLayout.slotType = 1;
                        else if (inputdata.Matrix.slottedgroup == "C4")
                            anchorLayout.slotType = 2;
                        this.anchorPositions.Add(anchorLayout);
                        break;
                    }
                // Three anchors in a row along X, at -S1, 0 and +S1.
                case "D":
                    {
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        break;
                    }
                // Six anchors: three columns at X = -S1, 0, +S1 on two rows at Y = ±S2/2, with the
                // top row first.
                case "E":
                    {
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2 / 2.0M;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2 / 2.0M;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2 / 2.0M;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2 / 2.0M;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2 / 2.0M;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2 / 2.0M;
                        this.anchorPositions.Add(anchorLayout);
                        break;
                    }
                // Eight anchors: a 3×3 grid with spacings S1 and S2 but no centre anchor, listed
                // as the top row, the middle pair, then the bottom row.
                case "F":
                    {
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        break;
                    }
                // The full 3×3 grid of nine anchors, with the same spacing as F, listed row by row
                // from the top.
                case "G":
                    {
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        break;
                    }
                // Six anchors on a circle of radius anchorLayoutR at 60° steps, shared by round
                // and hexagonal plates, in the order top pair, side pair, bottom pair. Example
                // with anchorLayoutR = 80: height ≈ 69.28, giving anchors at (±40, 69.28), (±80,
                // 0) and (±40, -69.28).
                case "H":
                case "I":
                    {
                        height = inputdata.Anchorplate.anchorLayoutR * (decimal)(Math.Sqrt(3) / 2);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.anchorLayoutR / 2.0M;
                        anchorLayout.Y = originY + height;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.anchorLayoutR / 2.0M;
                        anchorLayout.Y = originY + height;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.anchorLayoutR;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.anchorLayoutR;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.anchorLayoutR / 2.0M;
                        anchorLayout.Y = originY - height;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.anchorLayoutR / 2.0M;
                        anchorLayout.Y = originY - height;
                        this.anchorPositions.Add(anchorLayout);
                        break;
                    }
                // Three anchors at the corners of an equilateral triangle of side li, with its
                // centroid at the origin, using the same heightR/heightG split as setTriPlate.
                // They are listed apex first, then bottom-left and bottom-right. If li is zero,
                // height is zero and the division throws.
                case "L":
                    {
                        height = inputdata.Anchorplate.li * (decimal)(Math.Sqrt(3) / 2);
                        heightR = inputdata.Anchorplate.li / 2.0M * (inputdata.Anchorplate.li / 2.0M) / height;
                        heightG = height - heightR;
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY + heightG;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.li / 2.0M;
                        anchorLayout.Y = originY - heightR;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.li / 2.0M;
                        anchorLayout.Y = originY - heightR;
                        this.anchorPositions.Add(anchorLayout);
                        break;
                    }
                case "M":
                    break;
                case "N":
                    break;
                case "O":
                    break;
                case "P":
                    break;
                case "Q":
                    break;
                case "R":
                    break;
                // slottedgroup picks the pattern. s1 gives a 2×3 grid, with X at ±S1/2 and Y at
                // -S2, 0 and +S2. s2 gives the eight-anchor ring of group F. s3 gives the
                // nine-anchor grid of group G with slotType 2 on the top row. Any other value adds
                // nothing.
                case "S":
                    if (inputdata.Matrix.slottedgroup == "s1")
                    {
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1 / 2.0M;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                    }
                    else if (inputdata.Matrix.slottedgroup == "s2")
                    {
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                    }
                    else if (inputdata.Matrix.slottedgroup == "s3")
                    {
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        anchorLayout.slotType = 2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        anchorLayout.slotType = 2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY + inputdata.Anchorplate.S2;
                        anchorLayout.slotType = 2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX - inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                        anchorLayout = new AnchorLayout();
                        anchorLayout.X = originX + inputdata.Anchorplate.S1;
                        anchorLayout.Y = originY - inputdata.Anchorplate.S2;
                        this.anchorPositions.Add(anchorLayout);
                    }
                    break;
                case "T":
                    break;
                case "U":
                    break;
                case "V":
                    break;
                // A single anchor at the centre, reusing the object created at the top of the
                // method.
                case "W":
                    {
                        anchorLayout.X = originX;
                        anchorLayout.Y = originY;
                        this.anchorPositions.Add(anchorLayout);
                        break;
                    }
                case "Z":
                    break;
                default:
                    break;
            }

            // Swaps X and Y of each anchor, which mirrors the pattern across the line y = x. For
            // example, group B's (-S1/2, 0) and (S1/2, 0) become (0, -S1/2) and (0, S1/2), turning
            // the row into a column. Both values are read into temporaries before either is
            // written.
            if (alignAnchorOnY == 1)
            {
                for (int i = 0; i < this.anchorPositions.Count; i++)
                {
                    decimal newY = this.anchorPositions[i].X;
                    decimal newX = this.anchorPositions[i].Y;
                    this.anchorPositions[i].X = newX;
                    this.anchorPositions[i].Y = newY;
                }
            }
        }

        /// <summary>
        /// Copies the profile centre from the input's own layout, and takes the rotation and
        /// profile id from inputdata.Profile.
        /// </summary>
        private void setProfile(Base inputdata)
        {
            this.profileLayout.centerX = inputdata.Layout.profileLayout.centerX;
            this.profileLayout.centerY = inputdata.Layout.profileLayout.centerY;
            // Angle is converted to decimal to match the rotation property.
            this.profileLayout.rotation = (decimal) inputdata.Profile.Angle;
            this.profileLayout.profileID = inputdata.Profile.Prof_ID;
        }

        /// <summary>
        /// Area centroid of a closed polygon whose vertices are given in order, with the last
        /// joining the first. By Green's theorem, the edge sums of ∫y dx, ∫y²/2 dx and -∫x²/2 dy
        /// give -A, -A·Cy and -A·Cx. Dividing by the first sum therefore yields the centroid for
        /// either winding direction. Example, unit square (0,0),(1,0),(1,1),(0,1): localArea = -1,
        /// globalArea = -0.5, cx = -0.5, result (0.5, 0.5).
        /// </summary>
        public PointF calcCentroid(List<PointF> points)
        {
            // A single point returns the origin without reading its coordinates; for
            // setCircPlate's lone centre point this equals the point itself.
            if(points.Count == 1)
            {
                return new PointF(0, 0);
            }

            // Despite their names, localArea collects the signed area term, globalArea the Y
            // moment and cx the X moment; all three start at zero.
            double calcArea = 0.0D;

            double cx = calcArea;
            double localArea = calcArea;
            double globalArea = calcArea;

            for (int a = 0; a <= points.Count - 1; a++)
            {
                int b;

                // Wraps the last vertex back to the first so that the closing edge is included.
                if (a == points.Count - 1)
                    b = 0;
                else
                    b = a + 1;

                double dx = points[b].X - points[a].X;
                double dy = points[b].Y - points[a].Y;
                double ay = points[a].Y;
                double ax = points[a].X;

                // Exact integral of y along a straight edge, the trapezoid dx·(ay + by)/2.
                localArea += 1.0d * dx * (ay + dy / 2.0d);
                // Integral of y²/2 dx along the edge. With y = ay + t·dy for t from 0 to 1, the
                // square integrates to ay² + ay·dy + dy²/3.
                globalArea += (1.0d * dx / 2.0d) * (ay * ay + dy * dy / 3.0d + dy * ay);
                // The same integral for x against dy, subtracted so that its sign follows
                // localArea's.
                cx -= (1.0d * dy / 2.0d) * (ax * ax + dx * dx / 3.0d + dx * ax);
            }

            // The area is zero for an empty list, for two points, or for collinear vertices; these
            // cases throw instead of dividing by zero.
            if (localArea != 0.0d)
            {
                double realCx = cx / localArea;
                double realCy = globalArea / localArea;

                // Narrowed to float for PointF, so any precision beyond about seven significant
                // digits is lost.
                return new PointF((float) realCx, (float) realCy);

            }else
            {
                throw new Exception("Impossible to calculate centroid of the plate");
            }
        }
    }
}
