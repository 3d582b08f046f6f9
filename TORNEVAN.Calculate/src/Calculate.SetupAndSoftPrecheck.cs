/*
 * Prepares a calculation model from a plate layout and project data, runs geometric warning checks
 * on it, and drives one calculation cycle per anchor family. The constructor builds a local Base,
 * stores an artificial plate layout on the input layout, then calls Setup. Setup fills the plate
 * polygon and anchor sections and picks the real or the clipped artificial plate through
 * ShouldUseArtificialPlate, then derives concrete and unit data. SoftPreCheck reads plateArm,
 * platePoli and loadsPointOfApplication, so it depends on Setup having run. StartCalc validates,
 * then runs tension, shear, optional method B/C and combined utilisation in that order, and
 * returns -1 when validation or tension fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TORNEVAN.Project;
using TORNEVAN.Data;

namespace TORNEVAN.Calculate
{
    public partial class Calculate : ICloneable
    {
        private readonly int significantDigitssus = 20;
        public string geoTxtPathsus = @"./GeometryLoopCalcsus.txt";

        private readonly int significantDigits = 12;
        public String geoTxtPath = @"./GeometryLoopCalc.txt";

        /// <summary>
        /// Defaults to the current user's desktop folder.
        /// </summary>
        string calcLogPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);


        string introcontent = "";
        string content = "";




        public Calculate(Layout inputLayout, Base projectData)
        {
            // CalculateOverhanging and Setup both run after this line, and later reads of project
            // data in this file go through localTornevanProject, so it must be assigned first.
            localTornevanProject = new Base(projectData);

            // This has to be stored before Setup runs, because Setup reads
            // inputLayout.artificialPlateLayout whenever ShouldUseArtificialPlate is true.
            inputLayout.artificialPlateLayout = CalculateOverhanging(inputLayout, localTornevanProject);

            //apply layout to model
            Setup(inputLayout);
        }

        /// <summary>
        /// Runs no Setup, so the plate, anchor and concrete fields keep whatever values they are
        /// initialised with.
        /// </summary>
        public Calculate()
        {
        }

        /// <summary>
        /// Returns true only when the plate corners form an axis-aligned rectangle, and hands back
        /// the corner found at each extreme. Example: corners (0,0), (200,0), (200,100), (0,100)
        /// give minX 0, maxX 200, minY 0, maxY 100, so each corner fills one out slot. A point with
        /// X strictly between minX and maxX is accepted only if it lies on the top or bottom side.
        /// </summary>
        private bool TryGetVertexOfAxisAlignedRectangle(Layout inputLayout,
                                   out CornerLayout xMinYMax,
                                   out CornerLayout xMinYMin,
                                   out CornerLayout xMaxYMax,
                                   out CornerLayout xMaxYMin)
        {
            xMinYMax = null;
            xMinYMin = null;
            xMaxYMax = null;
            xMaxYMin = null;

            // Rounding to 0.1 before Distinct lets corners that differ only by small noise merge,
            // with CornerLayoutComparer deciding equality.
            var cornerLayouts = inputLayout.plateCorners.Select(pc => new CornerLayout { X = Math.Round(pc.X, 1), Y = Math.Round(pc.Y, 1) }).Distinct(new CornerLayoutComparer()).ToList();

            // A single-point circle layout or a triangle has fewer than four distinct points, so
            // it cannot be a rectangle.
            if (cornerLayouts.Count() < 4)
            {
                return false;
            }

            var maxX = cornerLayouts.Select(pc => pc.X).Max();
            var minX = cornerLayouts.Select(pc => pc.X).Min();

            var maxY = cornerLayouts.Select(pc => pc.Y).Max();
            var minY = cornerLayouts.Select(pc => pc.Y).Min();

            // Zero width or zero height means every point lies on one line.
            if (maxX == minX || maxY == minY)
            {
                return false;
            }

            foreach (var corner in cornerLayouts)
            {
                if (corner.X == minX)
                {
                    if (corner.Y == maxY)
                    {
                        xMinYMax = corner;
                    }
                    else if (corner.Y == minY)
                    {
                        xMinYMin = corner;
                    }
                }
                else if (corner.X == maxX)
                {
                    if (corner.Y == maxY)
                    {
                        xMaxYMax = corner;
                    }
                    else if (corner.Y == minY)
                    {
                        xMaxYMin = corner;
                    }
                }
                else if (corner.Y != minY && corner.Y != maxY)
                {
                    return false;
                }

            }

            // Slots stay null when no point sits exactly at that pair of extremes, so a shape with
            // a slanted side fails here.
            return xMinYMax != null && xMinYMin != null && xMaxYMax != null && xMaxYMin != null;
        }



        /// <summary>
        /// Classifies where the profile centre lies relative to the four edge coordinates. Each
        /// test that finds the centre beyond an edge records how far beyond it is. Example: EdgeC1p
        /// 150 and centerX 170 record 20. With tfix 10 the limit is 40, so the result is
        /// WithinLimitDistance. A centerX of 200 records 50 and gives OverLimitDistance. When no
        /// distance is recorded, the result is InsideConcreteEdge.
        /// </summary>
        private LoadsPOA CalculateLoadsPointOfApplication(ProfileLayout profileLayout, decimal EdgeC1pFromCentroid,
                                           decimal EdgeC1nFromCentroid, decimal EdgeC2pFromCentroid,
                                           decimal EdgeC2nFromCentroid)
        {

            // The classification only matters for the clipped artificial plate, and every other
            // case reports NotApplicable.
            if (!ShouldUseArtificialPlate())
            {
                return LoadsPOA.NotApplicable;
            }

            var distancesFromCentroidToEdges = new List<decimal>();

            if(profileLayout.centerX > EdgeC1pFromCentroid)
            {
                distancesFromCentroidToEdges.Add(profileLayout.centerX - EdgeC1pFromCentroid);
            }
            if(profileLayout.centerX < EdgeC1nFromCentroid)
            {
                distancesFromCentroidToEdges.Add(EdgeC1nFromCentroid - profileLayout.centerX);
            }
            if(profileLayout.centerY > EdgeC2pFromCentroid)
            {
                distancesFromCentroidToEdges.Add(profileLayout.centerY - EdgeC2pFromCentroid);
            }
            if (profileLayout.centerY < EdgeC2nFromCentroid)
            {
                distancesFromCentroidToEdges.Add(EdgeC2nFromCentroid - profileLayout.centerY);
            }
            if(distancesFromCentroidToEdges.Any())
            {
                var maxDistance = distancesFromCentroidToEdges.Max();
                if(maxDistance > GetLimitDistance())
                {
                    return LoadsPOA.OverLimitDistance;
                }
                return LoadsPOA.WithinLimitDistance;
            }

            return LoadsPOA.InsideConcreteEdge;

        }

        /// <summary>
        /// True for the NotApplicable and OverConcreteEdge installations only. Any other
        /// installation value disables the artificial plate and the W.001, W.007 and W.008 checks.
        /// </summary>
        private bool ApplicableLeverArm()
        {
            return (localTornevanProject.Leverarm.Installation == ((int)LeverarmInstallation.NotApplicable) || localTornevanProject.Leverarm.Installation == ((int)LeverarmInstallation.OverConcreteEdge));
        }

        private bool ShouldUseArtificialPlate()
        {
            // plateIsOverEdge and plateIsRectangularAndAlignedWithAxis are fields this method does
            // not set. Setup calls this three times, so they must not change in between, or poli,
            // arm and the centre could come from different plates.
            return plateIsOverEdge && plateIsRectangularAndAlignedWithAxis && ApplicableLeverArm();
        }

        private decimal GetLimitDistance()
        {
            // The limit is four times the plate thickness tfix. For example, tfix 15 gives 60.
            return 4 * Convert.ToDecimal(localTornevanProject.Anchorplate.tfix);
        }



        /// <summary>
        /// Builds the artificial plate by clipping the real corners to the edge lines and computing
        /// the centroid of the clipped shape. It then shifts corners and anchors so that this
        /// centroid becomes the origin, and expresses the profile centre relative to it.
        /// </summary>
        private ArtificialPlateLayout CalculateArtificialPlateLayout(Layout inputLayout, decimal EdgeC1pFromCentroid,
                                           decimal EdgeC1nFromCentroid, decimal EdgeC2pFromCentroid,
                                           decimal EdgeC2nFromCentroid, CornerLayout CornerXMinYMax,
                                           CornerLayout CornerXMinYMin, CornerLayout CornerXMaxYMax,
                                           CornerLayout CornerXMaxYMin)
        {

            var List = CalculateArtificialPlateCorners(EdgeC1pFromCentroid, EdgeC1nFromCentroid, EdgeC2pFromCentroid, EdgeC2nFromCentroid,
                                                        CornerXMinYMax, CornerXMinYMin, CornerXMaxYMax, CornerXMaxYMin);

            // The centroid must be computed before the next line moves the corners, because that
            // shift mutates the same list in place.
            PointF artificialPlateCentroid = inputLayout.calcCentroid(List.Select(apc => new PointF((float)apc.X, (float)apc.Y)).ToList());

            ReCalculateCoordinatesWithNewCentroid(List, artificialPlateCentroid);
            var GetAnchorsWithNewCentroidList = GetAnchorsWithNewCentroid(inputLayout, artificialPlateCentroid);

            // centerX and centerY are the profile centre measured from the artificial centroid,
            // matching the shifted corners and anchors.
            return new ArtificialPlateLayout
            { plateCorners = List, anchorPositions = GetAnchorsWithNewCentroidList,
                centerX = inputLayout.profileLayout.centerX - Convert.ToDecimal(artificialPlateCentroid.X),
                centerY = inputLayout.profileLayout.centerY - Convert.ToDecimal(artificialPlateCentroid.Y) };
        }

        /// <summary>
        /// Pulls each corner inward to the edge lines. Min-X corners take the larger of their X and
        /// C1n, and max-X corners the smaller of their X and C1p; Y is handled the same way with
        /// C2n and C2p. Example: cornerXMaxYMax (200,100) with C1p 150 and C2p 120 becomes
        /// (150,100). Corners are returned in order around the rectangle: XMinYMin, XMinYMax,
        /// XMaxYMax, XMaxYMin.
        /// </summary>
        private List<CornerLayout> CalculateArtificialPlateCorners(decimal localC1p, decimal localC1n, decimal localC2p,
                                                      decimal localC2n, CornerLayout cornerXMinYMax,
                                                      CornerLayout cornerXMinYMin, CornerLayout cornerXMaxYMax,
                                                      CornerLayout cornerXMaxYMin)
        {

           return new List<CornerLayout> {
                new CornerLayout { X = Math.Max(cornerXMinYMin.X, localC1n), Y = Math.Max(cornerXMinYMin.Y, localC2n) },
                new CornerLayout { X = Math.Max(cornerXMinYMax.X, localC1n), Y = Math.Min(cornerXMinYMax.Y, localC2p) },
                new CornerLayout { X = Math.Min(cornerXMaxYMax.X, localC1p), Y = Math.Min(cornerXMaxYMax.Y, localC2p) },
                new CornerLayout { X = Math.Min(cornerXMaxYMin.X, localC1p), Y = Math.Max(cornerXMaxYMin.Y, localC2n) }};
        }

        /// <summary>
        /// Mutates the given corner objects rather than creating new ones.
        /// </summary>
        private static void ReCalculateCoordinatesWithNewCentroid(List<CornerLayout> artificialPlateCorners, PointF plateCentroid)
        {
            foreach (var plateCorner in artificialPlateCorners)
            {
                plateCorner.X = plateCorner.X - Convert.ToDecimal(plateCentroid.X);
                plateCorner.Y = plateCorner.Y - Convert.ToDecimal(plateCentroid.Y);
            }
        }

        /// <summary>
        /// Creates new AnchorLayout objects that keep slotType, so the anchors on inputLayout stay
        /// in the original frame.
        /// </summary>
        private static List<AnchorLayout> GetAnchorsWithNewCentroid(Layout inputLayout, PointF plateCentroid)
        {
            return inputLayout.anchorPositions.Select(ap =>
                                    new AnchorLayout { slotType = ap.slotType,
                                                        X = ap.X - Convert.ToDecimal(plateCentroid.X),
                                                        Y = ap.Y - Convert.ToDecimal(plateCentroid.Y) }).ToList();
        }

        #region GUI prechecks
        /// <summary>
        /// Checks local geometry without calculating
        /// for plastic deformations and stuff on GUI
        /// </summary>
        /// <returns>List with Errors and Warnings.</returns>
        public List<int> SoftPreCheck()
        {

            // The list is replaced on every call, so warning codes do not pile up across repeated
            // checks.
            warningList = new List<int>();
            
            // Reads the real plate sections, not arm and poli, which Setup may point at the
            // artificial plate.
            armor_section arm = plateArm;
            polygon_section poli = platePoli;

            //Calculate.cs warnings

            //W.001: Base Plate Edge is less than 10mm
            //from concrete edge	
            if (ApplicableLeverArm())
            {
                // W.001 fires when a concrete edge line falls at the plate edge or less than 10
                // beyond it.
                if(BasePlateEdgeIsLessThan10mmFromConcreteEdge(arm, poli))
                {
                    warningList.Add(1);
                }
                if (plateIsOverEdge && plateIsRectangularAndAlignedWithAxis)
                {
                    // loadsPointOfApplication is set outside this method. Here W.007 marks a
                    // centre inside the concrete edge and W.008 marks one within the limit
                    // distance.
                    if(loadsPointOfApplication == LoadsPOA.InsideConcreteEdge)
                    {
                        warningList.Add(7);
                    }
                    if(loadsPointOfApplication == LoadsPOA.WithinLimitDistance)
                    {
                        warningList.Add(8);
                    }
                }
            }

            //W.003: Anchor-to-anchor ratio exceeds 3:1
            if (arm.numarm > 1)
            {
                // A spacing ratio needs at least two anchors.
                if (!CheckAnchorsRatio(arm))
                    warningList.Add(3);
            }

            //Calculates XG & YG
            AnchorsCentroid(arm);

            //W.004: Anchor group is eccentrically loaded
            List<PointF> cor = new List<PointF>();
            // The plate centroid is computed from the polygon vertices and compared with the
            // anchor centroid xga/yga produced by AnchorsCentroid.
            for (int i = 0; i < poli.numv; i++)
            {
                cor.Add(new PointF((float)poli.x[i], (float)poli.y[i]));
            }
            PointF cen = localTornevanProject.Layout.calcCentroid(cor);
            double dist = Math.Sqrt(Math.Pow(xga - cen.X, 2) + Math.Pow(yga - cen.Y, 2));
            double maxSide = 0.0;
            
            // A 30-vertex polygon is the circle generated by SetPlatePoligonSection, so its size
            // is taken as the diameter rather than the longest side.
            if(poli.numv == 30)
            {
                double r = 0.0;
                r = localTornevanProject.Anchorgroup.Equals("Z")
                               ? (double)localTornevanProject.Layout.radius
                               : (double)localTornevanProject.Anchorplate.basePlateR;
                maxSide = 2 * r;
            }
            else
                maxSide = MaxSideLength(poli);
            
            // Example: with maxSide 200, a centroid offset of 60 exceeds 50 and adds W.004.
            if (dist > 0.25 * maxSide)
                warningList.Add(4);

            //W.005: Anchors are not positioned symmetrically

            List<PointF> anchors = new List<PointF>();

            // Standard groups A–G, and group "Z" when isCustomGeometryStandard is set, use the row
            // and column spacing test. Other layouts use the gap test in the else branch.
            if (stdGeometry ||
                (localTornevanProject.Anchorgroup.Equals("Z") &&
                 localTornevanProject.isCustomGeometryStandard))
            {
                for (int i = 0; i < arm.numarm; i++)
                {
                    anchors.Add(new PointF((float)arm.x[i], (float)arm.y[i]));
                }


                bool symmetric = true;

                // After sorting, anchors[0] is the anchor with the smallest X and, among those,
                // the largest Y.
                anchors = anchors.OrderBy(x=>x.X).ThenByDescending(x=>x.Y).ToList();

                if (Enumerable.Count(anchors) > 1)
                {
                    // groupBy_y is the row through anchors[0], ordered by X, and groupBy_x is its
                    // column, ordered by Y descending. Both use exact float equality, which is why
                    // coordinates are rounded in SetArmorSection.
                    List<PointF> groupBy_y = anchors.FindAll(x => x.Y == anchors[0].Y).ToList();
                    List<PointF> groupBy_x = anchors.FindAll(x => x.X == anchors[0].X).ToList();

                    // For group "Z" the reference widths come from the polygon's sides. Any other
                    // group uses the plate dimensions bfix1 and bfix2.
                    var bfixX = localTornevanProject.Anchorgroup.Equals("Z")
                                    ? CustomBfixX(poli)
                                    : (double)localTornevanProject.Anchorplate.bfix1;

                    var bfixY = localTornevanProject.Anchorgroup.Equals("Z")
                                    ? CustomBfixY(poli)
                                    : (double)localTornevanProject.Anchorplate.bfix2;

                    // Any gap between neighbours that exceeds 0.8 of the reference width marks the
                    // layout as not symmetric. Example: bfixX 250 gives a limit of 200, so a
                    // spacing of 210 triggers W.005.
                    for (int idx = 0; idx < Enumerable.Count(groupBy_y) - 1; idx++)
                        if (Math.Sqrt(Math.Pow(groupBy_y[idx].X - groupBy_y[idx + 1].X, 2) +
                                     Math.Pow(groupBy_y[idx].Y - groupBy_y[idx + 1].Y, 2)) >
                            0.8 * bfixX)
                            symmetric = false;

                    for (int idx = 0; idx < Enumerable.Count(groupBy_x) - 1; idx++)
                        if (Math.Sqrt(Math.Pow(groupBy_x[idx].X - groupBy_x[idx + 1].X, 2) +
                                     Math.Pow(groupBy_x[idx].Y - groupBy_x[idx + 1].Y, 2)) >
                            0.8 * bfixY)
                            symmetric = false;

                    if (!symmetric)
                    {
                        warningList.Add(5);
                    }
                }
            }
            else // for user defined custom geometry
            {
                // For user-defined geometry, the largest gap between adjacent distinct X values
                // and between adjacent distinct Y values is measured.
                List<double> xList = new List<double>();
                List<double> yList = new List<double>();

                for (int i = 0; i < arm.numarm; i++)
                {
                    xList.Add(arm.x[i]);
                    yList.Add(arm.y[i]);
                }

                var anclosex = FindMaxDistX(xList.Distinct().OrderBy(x => x).ToList());
                var anclosey = FindMaxDistY(yList.Distinct().OrderBy(y => y).ToList());

                if (poli.numv == 30)
                {
                    double r = 0.0;
                    r = localTornevanProject.Anchorgroup.Equals("Z")
                                   ? (double)localTornevanProject.Layout.radius
                                   : (double)localTornevanProject.Anchorplate.basePlateR;
                    maxSide = 2 * r;
                }
                else
                    maxSide = MaxSideLength(poli);

                // Example: maxSide 300 gives a limit of 210, so a gap of 220 in either direction
                // adds W.006.
                if (anclosex > 0.7 * maxSide ||
                   anclosey > 0.7 * maxSide)
                        warningList.Add(6);
            }


            return warningList;
        }


        /// <summary>
        /// On each side, the concrete edge line is the anchor extreme plus or minus the edge
        /// distance. It flags the case where that line is at the plate edge or up to, but not
        /// including, 10 beyond it. Example: arm.x.Max 100 plus C1p 55 gives 155, and with
        /// poli.x.Max 150 the value 155 lies in [150,160), so it returns true.
        /// </summary>
        private bool BasePlateEdgeIsLessThan10mmFromConcreteEdge(armor_section arm, polygon_section poli)
        {


            double r = (Double)(localTornevanProject.Anchorplate.basePlateR);


            // A circular plate uses ±basePlateR as its extremes, measured from the origin rather
            // than from the polygon vertices.
            if (!isCircle(poli))
            {
                if ((arm.x.Max() + localTornevanProject.Edge.C1p) < (poli.x.Max() + 10) &&
                    (arm.x.Max() + localTornevanProject.Edge.C1p) >= poli.x.Max())
                    return true;
                if ((arm.x.Min() - localTornevanProject.Edge.C1n) > (poli.x.Min() - 10) &&
                    (arm.x.Min() - localTornevanProject.Edge.C1n) <= poli.x.Min())
                    return true;
                if ((arm.y.Max() + localTornevanProject.Edge.C2p) < (poli.y.Max() + 10) &&
                    (arm.y.Max() + localTornevanProject.Edge.C2p) >= poli.y.Max())
                    return true;
                if ((arm.y.Min() - (localTornevanProject.Edge.C2n)) > (poli.y.Min() - 10) &&
                    (arm.y.Min() - (localTornevanProject.Edge.C2n)) <= poli.y.Min())
                    return true;
            }
            else
            {
                if ((arm.x.Max() + localTornevanProject.Edge.C1p) < (r + 10) &&
                   (arm.x.Max() + localTornevanProject.Edge.C1p) >= r)
                    return true;
                if ((arm.x.Min() - localTornevanProject.Edge.C1n) > (-r - 10) &&
                    (arm.x.Min() - localTornevanProject.Edge.C1n) <= -r)
                    return true;
                if ((arm.y.Max() + localTornevanProject.Edge.C2p) < (r + 10) &&
                   (arm.y.Max() + localTornevanProject.Edge.C2p) >= r)
                    return true;
                if ((arm.y.Min() - (localTornevanProject.Edge.C2n)) > (-r - 10) &&
                    (arm.y.Min() - (localTornevanProject.Edge.C2n)) <= -r)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Checks whether the polygon is a circle approximation.
        /// </summary>
        /// <param name="poli">The poli.</param>
        /// <returns></returns>
        private bool isCircle(polygon_section poli)
        {
            // Only 30-vertex polygons can pass. The centre is the vertex average, and every vertex
            // must lie within 0.02 of the first vertex's distance from it. The tolerance absorbs
            // the rounding to two decimals applied when the circle points are generated.
            bool circle = true;
            double centrex = 0;
            double centrey = 0;
            double diam = 0;
            if (poli.numv != 30) return false;
            for (int i = 0; i < poli.numv; i++)
            {
                centrex += poli.x[i];
                centrey += poli.y[i];
            }
            centrex /= poli.numv;
            centrey /= poli.numv;
            diam = Math.Sqrt(Math.Pow(poli.x[0] - centrex, 2) + Math.Pow(poli.y[0] - centrey, 2));
            for (int i = 1; i < poli.numv; i++)
            {
                double dist = Math.Sqrt(Math.Pow(poli.x[i] - centrex, 2) + Math.Pow(poli.y[i] - centrey, 2));
                if (Math.Abs(dist - diam) > 0.02)
                {
                    circle = false; break;
                }
            }
            return circle;
        }

        /// <summary>
        /// Checks that the ratio of the largest to the smallest anchor spacing does not exceed 3.
        /// </summary>
        /// <param name="anchors">The anchors.</param>
        /// <returns></returns>
        private bool CheckAnchorsRatio(armor_section anchors)
        {
            // Example: distinct X values 0, 100, 400 give gaps 100 and 300, so p is 3, which
            // passes. Values 0, 100, 450 give 3.5, which fails. A single distinct coordinate
            // yields 0 for that direction.
            double p = 0; // x
            double q = 0; // y
            List<double> x = new List<double>(anchors.x.Distinct().ToList());
            List<double> y = new List<double>(anchors.y.Distinct().ToList());
            x.Sort();
            y.Sort();

            // find ratio of p = s_max / s_min
            if (x.Count > 1)
            {
                // Both the minimum and the maximum start at the first gap. Distinct values make
                // every gap positive, so the division below cannot be by zero.
                double min = p = (x[1] - x[0]);
                for (int i = 0; i < (x.Count - 1); i++)
                {
                    if ((x[i + 1] - x[i]) < min) { min = (x[i + 1] - x[i]); }
                    if ((x[i + 1] - x[i]) > p) { p = (x[i + 1] - x[i]); }
                }
                p /= min;
            }
            else
            {
                p = 0;
            }

            // find ratio of q = s_max / s_min
            if (y.Count > 1)
            {
                double min = q = (y[1] - y[0]);
                for (int i = 0; i < (y.Count - 1); i++)
                {
                    if ((y[i + 1] - y[i]) < min) { min = (y[i + 1] - y[i]); }
                    if ((y[i + 1] - y[i]) > q) { q = (y[i + 1] - y[i]); }
                }
                q /= min;
            }
            else
            {
                q = 0;
            }

            // Check if any ratio exceeds 3
            if (p > 3 || q > 3)
                return false;

            return true;
        }

        

        /// <summary>
        /// Returns the longest edge, including the closing edge from the last vertex back to the
        /// first. Callers handle the 30-vertex circle themselves and call this only for other
        /// polygons.
        /// </summary>
        private double MaxSideLength(polygon_section poli)
        {
            List<double> cor = new List<double>();
            if (poli.numv != 30)
            {
                for (int i = 0; i < poli.numv - 1; i++)
                {
                    cor.Add(Math.Sqrt(Math.Pow(poli.x[i] - poli.x[i + 1], 2) + Math.Pow(poli.y[i] - poli.y[i + 1], 2)));
                }
                cor.Add(Math.Sqrt(Math.Pow(poli.x[poli.numv - 1] - poli.x[0], 2) + Math.Pow(poli.y[poli.numv - 1] - poli.y[0], 2)));
            }
            return cor.Max();
        }
        /// <summary>
        /// Squaring and taking the root gives the absolute gap between neighbours of the sorted
        /// list. The seed 0 makes fewer than two values return 0. Example: [0, 120, 300] returns
        /// 180.
        /// </summary>
        private double FindMaxDistX(List<double> x)
        {
            List<double> dist = new List<double>(){0};
            if (Enumerable.Count(x)>=2)
            {
                for (int i = 0; i < Enumerable.Count(x) - 1; i++)
                {
                    dist.Add(Math.Sqrt(Math.Pow(x[i] - x[i + 1], 2)));
                }
            }
            return dist.Max();
        }
        /// <summary>
        /// Same as FindMaxDistX, applied to Y values.
        /// </summary>
        private double FindMaxDistY(List<double> y)
        {
            List<double> dist = new List<double>(){0};
            if (Enumerable.Count(y) >= 2)
            {
                for (int i = 0; i < Enumerable.Count(y) - 1; i++)
                {
                    dist.Add(Math.Sqrt(Math.Pow(y[i] - y[i + 1], 2)));
                }
            }
            return dist.Max();
        }

        /// <summary>
        /// Returns the length of the side from vertex 0 to vertex 1 for a four-vertex polygon, and
        /// 0 for any other count, in which case the 0.8 limit becomes 0.
        /// </summary>
        private double CustomBfixX(polygon_section poli)
        {
            double dist = 0.0;
            if (poli.numv == 4)
            {
                dist = Math.Sqrt(Math.Pow(poli.x[0] - poli.x[1], 2) + Math.Pow(poli.y[0] - poli.y[1], 2));
            }

            return dist;
        }
        /// <summary>
        /// Returns the length of the side from vertex 0 to vertex 3 for a four-vertex polygon, and
        /// 0 otherwise.
        /// </summary>
        private double CustomBfixY(polygon_section poli)
        {
            double dist = 0.0;
            if (poli.numv == 4)
            {
                dist = Math.Sqrt(Math.Pow(poli.x[0] - poli.x[3], 2) + Math.Pow(poli.y[0] - poli.y[3], 2));
            }

            return dist;
        }
        #endregion

        #region results

        /// <summary>
        /// Does all the calculations.
        /// </summary>
        public int StartCalc(TORNEVAN.Data.Family family)
        {
            // overwrite final data with results provided from concretionals
            // keep the hasCompression relative to forces, and not steel
            finalData = new TORNEVAN.Data.CalcData()
            {
                hasCompression = this.finalData.hasCompression
            };


            // The debug text is restarted for each family, so it only holds the current anchor's
            // trace.
            if (debugGeoMode)
            {
                leoDebug = "";
                leoDebug += "\r\n\r\n***** Anchor: " + family.AnchorName + " - " + family.Type + " - " + family.Anchor.Dim + " ID: " + family.Anchor.ID.ToString() + " *****\r\n";
            }

            //init
            InitVarsForCalcCycle(family);

            // anchors validation
            if (!ValidateAnchor())
            {
                // A return of -1 stops the cycle before any tension or shear results are produced.
                return -1;
            }

            // if tension calculation fails..
            if (!Tension())
            {
                return -1;
            }

            // Shear runs only after tension has succeeded.
            Shear();

            // The extra method B/C step runs only when one of those methods is selected.
            if (methodB || methodC)
                MethodBC();

            // return max utilisation
            int problem = CombinedUtilizationFactors();

            // WriteResults runs only in debug mode and after the combined factors, so it sees the
            // final values.
            if (debugMode)
                WriteResults(family);

            return problem;
        }

        /// <summary>
        /// Sets fire specific data.
        /// </summary>
        public void SetFireRealData(bool concrete, string concreteQuality)
        {
            // Parses the concrete quality string by position: the last two characters give
            // realFckcube and characters 1–2 give realFck. Example: "C30/37" gives 37 and 30.
            realConcrete = concrete;
            realConcreteQuality = concreteQuality;
            realFckcube = Convert.ToDouble(realConcreteQuality.Substring(realConcreteQuality.Length - 2));
            realFck = Convert.ToDouble(realConcreteQuality.Substring(1, 2));
        }
        #endregion

        /// <summary>
        /// Calculation functionality. Setup model.
        /// </summary>
        /// <param name="inputLayout">Anchors geometry, slots info</param>
        private void Setup(Layout inputLayout)
        {
            // ResetVars runs first so that state from an earlier Setup does not reach the sections
            // built below.
            ResetVars();

            // SetPlatePoligonSection appends vertices, so the section it fills must start with
            // empty lists.
            platePoli = poli.Clone();
            SetPlatePoligonSection(ref platePoli, inputLayout.plateCorners, inputLayout.radius);

            if (ShouldUseArtificialPlate())
            {
                artificialPlatePoli = poli.Clone();
                SetPlatePoligonSection(ref artificialPlatePoli, inputLayout.artificialPlateLayout.plateCorners, inputLayout.radius);
                // Later steps read poli, while platePoli keeps the real plate for SoftPreCheck.
                this.poli = this.artificialPlatePoli;
            }
            else
            {
                this.poli = this.platePoli;
            }

            var installationIsOverEdgeOrInConcrete = localTornevanProject.Leverarm.Installation != ((int)LeverarmInstallation.NotApplicable);
            if (installationIsOverEdgeOrInConcrete)
            {
                // Example: a lever-arm Distance of 50 and tfix 20 give e1 = 60; without a
                // lever-arm installation e1 is 0.
                e1 =  localTornevanProject.Leverarm.Distance + (double)localTornevanProject.Anchorplate.tfix / 2.0;
            }
            else
            {
                e1 = 0;
            }

            plateArm = arm.Clone();
            // Anchors follow the same pattern as the polygon: plateArm keeps the real anchors and
            // arm points at whichever set the calculation uses.
            SetArmorSection(ref plateArm, inputLayout.anchorPositions);

            if (ShouldUseArtificialPlate())
            {
                artificialPlateArm = arm.Clone();
                SetArmorSection(ref artificialPlateArm, inputLayout.artificialPlateLayout.anchorPositions);
                this.arm = this.artificialPlateArm;
            }
            else
            {
                this.arm = this.plateArm;
            }


            this.H = localTornevanProject.Concrete.Height;
            this.dia = localTornevanProject.Reinforcement.Diameter;
            this.dist_re = localTornevanProject.Reinforcement.DistanceRebars;
            this.dist_st = localTornevanProject.Reinforcement.DistanceStirrups;

            // Setup only sets stdGeometry to true; this method never clears it.
            if (localTornevanProject.Anchorgroup == "A" || localTornevanProject.Anchorgroup == "B" || localTornevanProject.Anchorgroup == "C" ||
                localTornevanProject.Anchorgroup == "D" || localTornevanProject.Anchorgroup == "E" || localTornevanProject.Anchorgroup == "F" ||
                localTornevanProject.Anchorgroup == "G")
            {
                stdGeometry = true;
            }

            // With fire enabled these fields are not set here. SetFireRealData is the method in
            // this file that sets them.
            if (!localTornevanProject.Fire.enabled)
            {
                realConcrete = localTornevanProject.Concrete.Cracked;
                realConcreteQuality = localTornevanProject.Concrete.Quality;
                realFckcube = Convert.ToDouble(localTornevanProject.Concrete.Quality.Substring(
                                               localTornevanProject.Concrete.Quality.Length - 2));
                realFck = Convert.ToDouble(localTornevanProject.Concrete.Quality.Substring(1, 2));
            }


            // GetConcrete runs after the real concrete values above are set.
            GetConcrete();

            decimal centerX = inputLayout.profileLayout.centerX;
            decimal centerY = inputLayout.profileLayout.centerY;

            // The artificial centre is already measured from the artificial centroid, matching the
            // shifted anchors in arm.
            if (ShouldUseArtificialPlate())
            {
                centerX = inputLayout.artificialPlateLayout.centerX;
                centerY = inputLayout.artificialPlateLayout.centerY;
            }

            UnitsChange(centerX, centerY);

            SetSollec();

            SetEstEcm();
        }

        /// <summary>
        /// Rounds coordinates to 0.1 and appends them. A slot type of X or XY writes 0 into
        /// slottedX, and every other type writes 1; slottedY is built the same way for Y or XY.
        /// numarm ends up equal to the anchor count.
        /// </summary>
        private void SetArmorSection(ref armor_section armor_section, List<AnchorLayout> anchorPositions)
        {
            for (int i = 0; i < anchorPositions.Count; i++)
            {
                armor_section.x.Add(Math.Round((double)anchorPositions[i].X, 1));
                armor_section.y.Add(Math.Round((double)anchorPositions[i].Y, 1));
                if (anchorPositions[i].slotType == ((int)SlotType.X) || 
                    anchorPositions[i].slotType == ((int)SlotType.XY))
                {
                    armor_section.slottedX.Add(0);
                }
                else
                {
                    armor_section.slottedX.Add(1);
                }
                if (anchorPositions[i].slotType == ((int)SlotType.Y) ||
                    anchorPositions[i].slotType == ((int)SlotType.XY))
                {
                    armor_section.slottedY.Add(0);
                }
                else
                {
                    armor_section.slottedY.Add(1);
                }
            }

            armor_section.numarm = anchorPositions.Count;
        }

        /// <summary>
        /// More than two corners are copied as a polygon, and exactly one corner becomes a 30-point
        /// circle of the given radius around it. With zero or two corners the vertex lists and numv
        /// stay as they were.
        /// </summary>
        private void SetPlatePoligonSection(ref polygon_section poligon_section, List<CornerLayout> plateCorners, decimal radius)
        {
            if (plateCorners.Count > 2)
            {
                for (int i = 0; i < plateCorners.Count; i++)
                {
                    poligon_section.x.Add(Math.Round((double)plateCorners[i].X, 1));
                    poligon_section.y.Add(Math.Round((double)plateCorners[i].Y, 1));
                }
                poligon_section.numv = plateCorners.Count;
            }
            else if (plateCorners.Count == 1)
            {
                //Full-circle approximation. 30 points are generated to make a circle out of a single point.

                int circlepoints = 30;
                double x;
                double y;
                double angle = 0;
                double angle_incr = 2 * Math.PI / circlepoints;

                for (int i = 0; i < circlepoints; i++)
                {
                    // Steps are 12 degrees apart. At angle 0 the point is (centre X − radius,
                    // centre Y), and the angle then advances, giving a closed ring of 30 points
                    // rounded to two decimals.
                    x = (double)plateCorners[0].X - Math.Cos(angle) * (double)radius;
                    y = (double)plateCorners[0].Y + Math.Sin(angle) * (double)radius;
                    poligon_section.x.Add(Math.Round(x, 2));
                    poligon_section.y.Add(Math.Round(y, 2));
                    angle += angle_incr;
                }

                poligon_section.numv = circlepoints;
            }

            // omog and traz are set for every corner count.
            poligon_section.omog = 1.0;
            poligon_section.traz = false;
        }
    }
}
