/*
 * Builds and draws a 3D model of a plate on concrete with OpenGL: a plate, an optional profile,
 * anchors, a lever arm, a concrete block, load axes and floating dimension labels. Updatescene is
 * the entry point. ConvertLayout turns the layout into scene-space anchor centres and plate
 * corners. The Manage methods then copy the Base input onto the Plate, Profile, Anchor, LeverArm,
 * Concrete and Axis objects in a fixed order, and DrawScene draws them and the labels. Input
 * lengths are divided by 100 to get scene units, and most zero sizes fall back to defaults. The
 * static Zfit is set at the end of DrawScene from the concrete extents and scales quote distances
 * and axis sizes on the next update; clickOnLabel hit-tests the labels kept from the last draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OpenTK.Graphics.OpenGL;
using OpenTK;
using OpenTK.Graphics;
using TORNEVAN.Project;
using System.Drawing;

namespace TORNEVAN.Graphics3D
{
    /// <summary>
    /// Holds one instance of each scene element plus the Label objects. The Manage methods and
    /// DrawScene create the labels anew on each update, and CleanAll deletes their textures at the
    /// end of every DrawScene.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Shared reference point whose Y is read here as the level below which the plate outline
        /// is placed, tfix/100 lower.
        /// </summary>
        internal static Vector3 fixed_origin = new Vector3(0, 0, 0);
        /// <summary>
        /// Tolerance added around plate contours in profileInsidePlate so that a profile point
        /// lying exactly on the plate edge still counts as inside; a 2.0 wide rectangular plate is
        /// tested as 2.0002 wide.
        /// </summary>
        internal static float epsilon = 0.0001f;

        #region Variables
        /// <summary>
        /// Divisor from input units to scene units: every length read from Base or Layout is
        /// divided by it, so an input of 250 becomes 2.5 in the scene.
        /// </summary>
        private const float inputedScaledBy = 100.0f;
        /// <summary>
        /// Margin added to the plate's half-size when an edge distance is treated as having no
        /// edge, so the concrete block still reaches past the plate.
        /// </summary>
        private const float stdBorderDistance = 0.5f;
        /// <summary>
        /// Extra axis length beyond the positive concrete borders, multiplied by Zfit in
        /// ManageConcrete.
        /// </summary>
        private const float axisOffset = 0.18f;
        
        /// <summary>
        /// Stored by loadtexture and passed to every Label.DrawLabel call in DrawScene.
        /// </summary>
        private bool NPOT;
        private Axis axis;
        private Plate piastra;
        private Profile profilo;
        private Anchor ancora;
        private Concrete cemento;
        private LeverArm lever;

        /// <summary>
        /// Vertical lift of labels above their reference point; DrawScene resets it to 0.02 × Zfit
        /// before it positions any label.
        /// </summary>
        private float labelDistance = 0.2f;
        private Label lblX;
        private Label lblY;
        private Label lblZ;
        private Label lblVsd1;
        private Label lblVsd2;
        private Label lblNsd;
        private Label lblM1;
        private Label lblM2;
        private Label lblMN;
        private Label lblRectPlateX;
        private Label lblRectPlateZ;
        private Label lblTriPlate;
        private Label lblHexCircPlate;
        private Label lblPlateDepth;
        private Label lblLever;
        private Label lblConcreteDepth;

        private Label lblS1;
        private Label lblS1_2;
        private Label lblS2;
        private Label lblS2_2;
        private Label lblTriSpacing;
        private Label lblHexCircSpacing;

        private Label lblC1p;
        private Label lblC1n;
        private Label lblC2p;
        private Label lblC2n;

        /// <summary>
        /// Rebuilt in each DrawScene: anchorLabels holds the numbered anchor labels, orderedLabels
        /// every label to draw, sorted far to near, and pickingLabels the subset clickOnLabel
        /// searches. Axis letters and anchor numbers are drawn but never added to pickingLabels.
        /// </summary>
        private List<Label> anchorLabels;
        private List<Label> orderedLabels;
        private List<Label> pickingLabels;

        /// <summary>
        /// Result of the last profileInsidePlate check made by ManageProfile; false also switches
        /// the profile colours to red.
        /// </summary>
        public bool profileInside = true;

        /// <summary>
        /// Parallel lists refilled by ConvertLayout: anchorCenters[i] is the scene position of
        /// layout anchor i and anchorSlots[i] its slotType. Both lists go to the anchor and
        /// lever-arm DrawElement calls, and ManageConcrete reads the centres for shape-99 edge
        /// distances.
        /// </summary>
        private List<Vector3> anchorCenters = new List<Vector3>();
        private List<int> anchorSlots = new List<int>();
        /// <summary>
        /// Plate outline in scene space from ConvertLayout: either the layout corners or, for a
        /// single-corner layout, 30 points on a circle. ManageConcrete takes Min and Max over it,
        /// which needs at least one point.
        /// </summary>
        private List<Vector3> plateCorners3D = new List<Vector3>();
        /// <summary>
        /// Layout profile centre in scene units, X from centerX and Y from centerY; it positions
        /// the profile and shifts the load axis and its labels.
        /// </summary>
        private Vector2 profileOffset = new Vector2();
        /// <summary>
        /// Layout radius divided by 100; for shape-99 plates a value of zero makes DrawScene place
        /// the depth label at quotePosPlateDepth instead of on the circle.
        /// </summary>
        private float plateRadius;
        /// <summary>
        /// Label anchor points for the edge distances and plate depth of shape-99 plates; DrawScene
        /// reads them when it positions those labels.
        /// </summary>
        internal static Vector3 quotePosC1p { get; set; }
        internal static Vector3 quotePosC1n { get; set; }
        internal static Vector3 quotePosC2p { get; set; }
        internal static Vector3 quotePosC2n { get; set; }
        internal static Vector3 quotePosPlateDepth { get; set; }
        /// <summary>
        /// Fit size of the scene, 4 × the largest concrete border distance, set at the end of
        /// DrawScene. The Manage methods read it before DrawScene rewrites it, so each update sizes
        /// quotes and axes from the previous draw; on the first update it is still 0.
        /// </summary>
        internal static double Zfit { get; set; }
        #endregion



        /// <summary>
        /// Creates one of each scene element; the label fields stay null until ManagePlate,
        /// ManageConcrete and DrawScene create them.
        /// </summary>
        public Scene()
        {
            axis = new Axis();
            piastra = new Plate();
            profilo = new Profile();
            ancora = new Anchor();
            cemento = new Concrete();
            lever = new LeverArm();
        }

        #region Math functions
        /// <summary>
        /// Converts degrees to radians for the profile angle and the 45° label offsets, e.g. 90
        /// gives π/2.
        /// </summary>
        private float DegreeToRadian(float angle)
        {
            return (float)Math.PI * angle / 180.0f;
        }

        private float RadianToDegree(float angle)
        {
            return angle * (180.0f / (float)Math.PI);
        }
        #endregion

        /// <summary>
        /// Returns the first label in pickingLabels whose on-screen box contains the mouse point,
        /// or null if none does. Each label's top-left and bottom-right points are projected with
        /// the given matrices, then the box is nudged before the test. Only labels listed by the
        /// last DrawScene are candidates, so at least one DrawScene must run first.
        /// </summary>
        public Label clickOnLabel(int mouseX, int mouseY, Matrix4 viewMatrix, Matrix4 projectionMatrix, int screenWidth, int screenHeight)
        {           
            for (int i = 0; i < pickingLabels.Count; i++)
            {
                Vector2 A = pickingLabels[i].Convert(pickingLabels[i].topLeftPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);
                Vector2 B = pickingLabels[i].Convert(pickingLabels[i].btmRightPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);
                // Horizontal nudge grows with the distance of the box's left edge from the right
                // screen border; for an 800 px wide view and A.X = 100 it is 700 / 64 ≈ 10.9 px.
                float coeff1 = Math.Abs((A.X - screenWidth) / 64.0f);
                // Quarter of the box height; adding it to both corners shifts the box by that
                // amount while keeping its size.
                float coeff2 = (A.Y - B.Y) / 4.0f;
                A.Y += coeff2;
                B.Y += coeff2;
                // A box lying wholly in the left half of the screen moves right; any other box
                // moves left.
                if (A.X < (screenWidth / 2f) && B.X < (screenWidth / 2f))
                {
                    A.X += coeff1;
                    B.X += coeff1;
                }
                else
                {
                    A.X -= coeff1;
                    B.X -= coeff1;
                }                      
                // A.Y is the top and B.Y the bottom here, so the test needs A.Y > mouseY > B.Y.
                // All bounds are strict, so a click exactly on an edge misses.
                if (mouseX < B.X && mouseX > A.X && mouseY < A.Y && mouseY > B.Y)
                {
                    return pickingLabels[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Turns the layout into scene geometry: anchors and plate corners are divided by 100, with
        /// the layout's X going to scene Z and its Y to scene X. An anchor at layout (X 150, Y -50)
        /// lands at scene (X -0.5, Z 1.5) at height anchorH. Must run before ManageConcrete and
        /// DrawScene, which read the lists it refills.
        /// </summary>
        internal void ConvertLayout(Base data, Project.Layout layout)
        {
            Vector3 temp = new Vector3();
            //Ancore
            anchorCenters.Clear();
            anchorSlots.Clear();
            for (int i = 0; i < layout.anchorPositions.Count; i++)
            {
                temp.X = (float)layout.anchorPositions[i].Y / inputedScaledBy;
                temp.Z = (float)layout.anchorPositions[i].X / inputedScaledBy;
                temp.Y = ancora.anchorH;
                anchorCenters.Add(temp);
                anchorSlots.Add(layout.anchorPositions[i].slotType);
            }
            plateRadius = (float)layout.radius / inputedScaledBy;
            //Piastra
            plateCorners3D.Clear();
            // A single corner stands for a round plate: 30 points are sampled 12° apart on a
            // circle of layout.radius around that corner. With the corner at (0, 0) and radius 100
            // the first point is scene X -1, Z 0, and each next point is turned a further 12°.
            if (layout.plateCorners.Count == 1)
            {
                int iter = 30;
                double addingAngle = 0;
                double deltaAngle = 2.0 * Math.PI / iter;
                for (int i = 0; i < iter; i++)
                {
                    Vector3 temp_point_plate = new Vector3();
                    temp_point_plate.X = (float)((double)layout.plateCorners[0].Y - Math.Cos(addingAngle) * (double)layout.radius) / inputedScaledBy;
                    temp_point_plate.Z = (float)((double)layout.plateCorners[0].X + Math.Sin(addingAngle) * (double)layout.radius) / inputedScaledBy;
                    // Every plate point gets the same height, tfix/100 below fixed_origin.
                    temp_point_plate.Y = Scene.fixed_origin.Y - (float)data.Anchorplate.tfix / inputedScaledBy;
                    plateCorners3D.Add(temp_point_plate);
                    addingAngle += deltaAngle;
                }
            }
            else
            {
                // Other layouts use their corners as given, in order, with the same axis swap and
                // scaling as the anchors.
                for (int i = 0; i < layout.plateCorners.Count; i++)
                {
                    Vector3 temp_point_plate = new Vector3();
                    temp_point_plate.X = (float)layout.plateCorners[i].Y / inputedScaledBy;
                    temp_point_plate.Z = (float)layout.plateCorners[i].X / inputedScaledBy;
                    temp_point_plate.Y = Scene.fixed_origin.Y - (float)data.Anchorplate.tfix / inputedScaledBy;
                    plateCorners3D.Add(temp_point_plate);
                }
            }
            //Profilo
            profileOffset = new Vector2((float)layout.profileLayout.centerX / inputedScaledBy, (float)layout.profileLayout.centerY / inputedScaledBy);
        }

        /// <summary>
        /// Creates the axis, load and plate-dimension labels and sets the plate sizes from Base,
        /// each falling back to a default when the input is zero (bfix2 = 250 gives width 2.5,
        /// bfix2 = 0 gives 0.7). It then counts the anchor rows and columns and picks the plate
        /// shape from the anchor group code. The shape chosen here drives the branches of every
        /// later Manage method and of DrawScene.
        /// </summary>
        internal void ManagePlate(Base data)
        {
            //setting plate dimensions            
            piastra.quoteDistance = 0.025f * (float)Zfit;
            //
            lblX = new Label("Y", 2, "");
            // These letters differ from the field names because scene X carries the input Y (see
            // the swap in ConvertLayout); likewise lblY shows "Z" and lblZ shows "X".
            lblY = new Label("Z", 2, "");
            lblZ = new Label("X", 2, "");
            //
            lblVsd1 = new Label(Math.Abs(data.DesignLoads.Vsd1), "vsd1", data.DesignLoads.Vsd1);
            // Each load label receives the absolute value for display and, separately, the signed
            // value.
            lblVsd2 = new Label(Math.Abs(data.DesignLoads.Vsd2), "vsd2", data.DesignLoads.Vsd2);
            lblNsd  = new Label(Math.Abs(data.DesignLoads.Nsd),  "nsd", data.DesignLoads.Nsd);

            lblM1   = new Label(Math.Abs(data.DesignLoads.Msd1), "msd1", data.DesignLoads.Msd1);
            lblM2   = new Label(Math.Abs(data.DesignLoads.Msd2), "msd2", data.DesignLoads.Msd2);
            lblMN   = new Label(Math.Abs(data.DesignLoads.Mtsd), "mtsd", data.DesignLoads.Mtsd);
            
            lblNsd.type = 3;
            //
            lblRectPlateX = new Label(data.Anchorplate.bfix2, "bfix2");
            lblRectPlateZ = new Label(data.Anchorplate.bfix1, "bfix1");
            lblTriPlate = new Label(data.Anchorplate.le, "le");
            lblHexCircPlate = new Label(data.Anchorplate.basePlateR, "plateR");
            lblPlateDepth = new Label(data.Anchorplate.tfix, "tfix");
            //                                                   
            if (data.Anchorplate.bfix2 == 0) piastra.width = 0.7f;
            else piastra.width = (float)data.Anchorplate.bfix2 / inputedScaledBy;
            if (data.Anchorplate.bfix1 == 0) piastra.height = 0.7f;
            else piastra.height = (float)data.Anchorplate.bfix1 / inputedScaledBy;
            if (data.Anchorplate.tfix == 0) piastra.depth = 0.05f;
            else piastra.depth = (float)data.Anchorplate.tfix / inputedScaledBy;
            if (data.Anchorplate.le == 0) piastra.side_lenght = 1.2f;
            else piastra.side_lenght = (float)data.Anchorplate.le / inputedScaledBy;
            if (data.Anchorplate.basePlateR == 0) piastra.radius = 0.5f;
            else piastra.radius = (float)data.Anchorplate.basePlateR / inputedScaledBy;

            //setting anchor displacements
            ancora.code = data.Anchorgroup;
            // The configuration matrix must be stored before findRowColMatrix runs, since that
            // method counts rows and columns from it.
            ancora.config = data.Matrix.AnchorgroupConfiguration;

            findRowColMatrix();
            // Codes H, I, L and Z select plate shapes 4, 2, 3 and 99 and zero the lever offset;
            // any other code gives shape 1 and keeps the lever offset left by the previous update.
            if (ancora.code == "H")
            {
                piastra.shape = 4;
                lever.offset = 0.0f;
            }
            else if (ancora.code == "I")
            {
                piastra.shape = 2;
                lever.offset = 0.0f;
            }
            else if (ancora.code == "L")
            {
                piastra.shape = 3;
                lever.offset = 0.0f;
            }
            else if (ancora.code == "Z")
            {
                piastra.shape = 99;
                lever.offset = 0.0f;
            }
            else
            {
                piastra.shape = 1;
            }
            // piastra.offset copies the lever offset as it stands now; ManageLeverArm later
            // recomputes lever.offset and resets piastra.offset only in its fallback branch.
            piastra.offset = lever.offset;
            lever.plateDepth = piastra.depth;

        }

        /// <summary>
        /// Maps Prof_ID to a drawing shape: IDs 1 and 2 share shape 1, and IDs 4 to 8 share shape
        /// 3. An ID outside 0 to 12 leaves the shape from the previous update. Sizes are scaled by
        /// 100 and the angle turned to radians, then the profile is coloured black when
        /// profileInsidePlate holds and red otherwise. Must run after ManagePlate, whose plate
        /// sizes and shape the check reads.
        /// </summary>
        internal void ManageProfile(Base data)
        {
            //setting profile dimensions
            if (data.Profile.Prof_ID == 0) profilo.shape = 0;
            else if (data.Profile.Prof_ID == 1 || data.Profile.Prof_ID == 2) profilo.shape = 1;
            else if (data.Profile.Prof_ID == 3) profilo.shape = 2;
            else if (data.Profile.Prof_ID >= 4 && data.Profile.Prof_ID <= 8) profilo.shape = 3;
            else if (data.Profile.Prof_ID == 9) profilo.shape = 4;
            else if (data.Profile.Prof_ID == 10) profilo.shape = 5;
            else if (data.Profile.Prof_ID == 11) profilo.shape = 6;
            else if (data.Profile.Prof_ID == 12) profilo.shape = 7;
            
            // h, b, tw and tf give height, width and the two thicknesses; unlike the plate sizes,
            // a zero here is not replaced by a default.
            profilo.height = (float)data.Profile.h / inputedScaledBy;
            profilo.width = (float)data.Profile.b / (float)inputedScaledBy;
            profilo.thickness = (float)data.Profile.tw / inputedScaledBy;
            profilo.secondThickness = (float)data.Profile.tf / inputedScaledBy;
            profilo.angle = DegreeToRadian(data.Profile.Angle);
            profilo.mirror = data.Profile.mirrored;
            profilo.profileEccentricity = new Vector2((float)data.Profile.Ys / inputedScaledBy, (float)data.Profile.Zs / inputedScaledBy);
            profilo.profileCenter = profileOffset;
            //Setting color profile and profile inside the plate
            if ((profileInside = profileInsidePlate()) != false) 
            {
                profilo.r = 0; profilo.g = 0; profilo.b = 0;
                profilo.secondR = 0; profilo.secondG = 0; profilo.secondB = 0;
            }
            else 
            {
                profilo.r = 255; profilo.g = 0; profilo.b = 0;
                profilo.secondR = 255; profilo.secondG = 0; profilo.secondB = 0;
            }   
        }

        /// <summary>
        /// Checks four boundary points of the profile against the plate outline and returns true
        /// only if all four are inside. The points are built around the origin and rotated by the
        /// profile angle; profileCenter and profileEccentricity are not applied here. A shape-4
        /// plate is tested by distance from the origin, and other shapes by winding angle against a
        /// contour widened by epsilon.
        /// </summary>
        internal bool profileInsidePlate()
        {
            List<PointF> plate_contour = new List<PointF>();
            PointF profileP1;
            PointF profileP2;
            PointF profileP3;
            PointF profileP4;
            PointF zero = new PointF(0, 0);
            //Setting the profile boundary points
            if (profilo.shape == 2)
            {
                // For profile shape 2 the four points form a diamond whose tips lie one full
                // height from the origin on both axes.
                profileP1 = new PointF(zero.X, profilo.height);
                profileP2 = new PointF(profilo.height, zero.Y);
                profileP3 = new PointF(-profilo.height, zero.Y);
                profileP4 = new PointF(zero.X, -profilo.height);
            }
            else
            {
                // Otherwise the points are the corners of a width × height box centred on the
                // origin; 0.2 × 0.3 gives (±0.1, ±0.15).
                profileP1 = new PointF(-profilo.width / 2, profilo.height / 2);
                profileP2 = new PointF(profilo.width / 2, profilo.height / 2);
                profileP3 = new PointF(-profilo.width / 2, -profilo.height / 2);
                profileP4 = new PointF(profilo.width / 2, -profilo.height / 2);
            }

            //Rotating the profile points
            if (profilo.angle != 0)
            {
                // The rotation about the origin is skipped when the angle is zero.
                profileP1 = Rotate(profileP1, zero, profilo.angle);
                profileP2 = Rotate(profileP2, zero, profilo.angle);
                profileP3 = Rotate(profileP3, zero, profilo.angle);
                profileP4 = Rotate(profileP4, zero, profilo.angle);
            }

            //Setting the plate boundary points and the plate contour
            if (piastra.shape == 2)
            {
                // Six points around the origin form the shape-2 contour, reaching radius on the
                // vertical axis and hex_side on the horizontal one, each pushed out by epsilon.
                PointF plateP1 = new PointF(zero.X, -piastra.radius - epsilon);
                PointF plateP2 = new PointF(piastra.hex_side + epsilon, -piastra.radius / 2 - epsilon);
                PointF plateP3 = new PointF(piastra.hex_side + epsilon, piastra.radius / 2 + epsilon);
                PointF plateP4 = new PointF(zero.X, piastra.radius + epsilon);
                PointF plateP5 = new PointF(-piastra.hex_side - epsilon, piastra.radius / 2 + epsilon);
                PointF plateP6 = new PointF(-piastra.hex_side - epsilon, -piastra.radius / 2 - epsilon);

                plate_contour.Add(plateP1);
                plate_contour.Add(plateP2);
                plate_contour.Add(plateP3);
                plate_contour.Add(plateP4);
                plate_contour.Add(plateP5);
                plate_contour.Add(plateP6);
            }
            else if (piastra.shape == 3)
            {
                // Shape 3 uses a three-point contour: two corners at -OH, side_lenght apart, and a
                // tip at CO on the horizontal axis.
                PointF plateP1 = new PointF(-piastra.OH - epsilon, piastra.side_lenght / 2);
                PointF plateP2 = new PointF(-piastra.OH - epsilon, -piastra.side_lenght / 2);
                PointF plateP3 = new PointF(piastra.CO  + epsilon, 0);

                // Points are added P1, P3, P2 so that the contour is walked around the triangle.
                plate_contour.Add(plateP1);
                plate_contour.Add(plateP3);
                plate_contour.Add(plateP2);
            }
            else if (piastra.shape == 4)
            {
                // For shape 4 each point's squared distance is compared with the squared radius,
                // with no epsilon. With radius 0.5, a point at (0.3, 0.3) passes (0.18 against
                // 0.25) and one at (0.4, 0.4) fails (0.32).
                if ((Math.Pow((profileP1.X - zero.X), 2) + Math.Pow((profileP1.Y - zero.Y), 2)) > Math.Pow(piastra.radius, 2))
                { return false; }
                if ((Math.Pow((profileP2.X - zero.X), 2) + Math.Pow((profileP2.Y - zero.Y), 2)) > Math.Pow(piastra.radius, 2))
                { return false; }
                if ((Math.Pow((profileP4.X - zero.X), 2) + Math.Pow((profileP4.Y - zero.Y), 2)) > Math.Pow(piastra.radius, 2))
                { return false; }
                if ((Math.Pow((profileP3.X - zero.X), 2) + Math.Pow((profileP3.Y - zero.Y), 2)) > Math.Pow(piastra.radius, 2))
                { return false; }
                return true;
            }
            else
            {
                // Every other plate shape, including 1 and 99, uses the width × height rectangle
                // centred on the origin, widened by epsilon.
                PointF plateP1 = new PointF(-piastra.width / 2 - epsilon, piastra.height / 2 + epsilon);
                PointF plateP2 = new PointF(piastra.width / 2 + epsilon, piastra.height / 2 + epsilon);
                PointF plateP3 = new PointF(-piastra.width / 2 - epsilon, -piastra.height / 2 - epsilon);
                PointF plateP4 = new PointF(piastra.width / 2 + epsilon, -piastra.height / 2 - epsilon);
                
                // The order P1, P2, P4, P3 walks the rectangle's perimeter; adding P3 before P4
                // would give a crossed outline.
                plate_contour.Add(plateP1);
                plate_contour.Add(plateP2);                
                plate_contour.Add(plateP4);
                plate_contour.Add(plateP3);
            }
            //Profile inside plate verification
            if (IsPointInPolygon(plate_contour, profileP1) == true && IsPointInPolygon(plate_contour, profileP2) == true && IsPointInPolygon(plate_contour, profileP3) == true && IsPointInPolygon(plate_contour, profileP4) == true)
            { return true; }
            else { return false; }
        }

        /// <summary>
        /// Counterclockwise rotation about a pivot point. Angle is in radians.
        /// </summary>
        /// <param name="point"></param><param name="pivot"></param><param name="angle"></param>
        /// <returns></returns>
        internal PointF Rotate(PointF point, PointF pivot, double angle)
        {
            var cosTheta = Math.Cos(angle);
            var sinTheta = Math.Sin(angle);
            float dx = (point.X - pivot.X);
            float dy = (point.Y - pivot.Y);
            // Standard 2D rotation of the offset (dx, dy); with the pivot at the origin, an angle
            // of π/2 turns (1, 0) into approximately (0, 1).
            var rotatedX = ((cosTheta * dx) - (sinTheta * dy) + pivot.X);
            var rotatedY = ((sinTheta * dx) + (cosTheta * dy) + pivot.X);
            PointF r_point = new PointF((float)rotatedX, (float)rotatedY);
            return r_point;
        }

        /// <summary>
        /// Determines if the given point is inside the polygon
        /// </summary>
        /// <param name="polygon">the vertices of polygon</param>
        /// <param name="p">the given point</param>
        /// <returns>true if the point is inside the polygon; otherwise, false</returns>
        private bool IsPointInPolygon(List<PointF> polygon, PointF p)
        {
            // Sums the signed angle that each consecutive pair of vertices spans as seen from p.
            // Around an inside point the turns add up to about ±2π, while for an outside point
            // they cancel toward 0; π is the cut-off between the two.
            double angle = 0;
            for (int i = 0; i < polygon.Count - 1; i++) //iterate each side of the polygon
            {
                PointF p1 = new PointF(polygon[i].X - p.X, polygon[i].Y - p.Y);
                PointF p2 = new PointF(polygon[i + 1].X - p.X, polygon[i + 1].Y - p.Y);
                angle += Angle2D(p1.X, p1.Y, p2.X, p2.Y);
            }

            if (Math.Abs(angle) < Math.PI)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calculate the signed angle between two 2D vectors
        /// </summary>
        /// <param name="x1">x of first vetor</param>
        /// <param name="y1">y of first vetor</param>
        /// <param name="x2">x of second vector</param>
        /// <param name="y2">y of second vector</param>
        /// <returns>the signed angle between two 2D vectors</returns>
        private double Angle2D(float x1, float y1, float x2, float y2)
        {
            // Takes the difference of the two vectors' polar angles and wraps it into [-π, π],
            // giving the shorter signed turn from the first vector to the second. For vectors at
            // 170° and -170° the raw difference is -340°, which wraps to +20°.
            double theta1 = Math.Atan2(y1, x1);
            double theta2 = Math.Atan2(y2, x2);
            double dtheta = theta2 - theta1;
            while (dtheta > Math.PI)
            {
                dtheta -= 2.0 * Math.PI;
            }
            while (dtheta < -Math.PI)
            {
                dtheta += 2.0 * Math.PI;
            }
            return dtheta;
        }

        /// <summary>
        /// Counts the anchor grid from ancora.config. nAnchorX becomes the number of rows holding
        /// at least one non-zero entry, and nAnchorZ the largest count of non-zero entries in any
        /// one row. For {{1,0,1},{0,0,0},{1,1,1}} that gives nAnchorX 2 and nAnchorZ 3.
        /// </summary>
        internal void findRowColMatrix()
        {
            ancora.nAnchorX = 0;
            ancora.nAnchorZ = 0;
            
            bool check = false;
            int colCounter = 0;
            for (int i = 0; i < ancora.config.Length; i++) //number of rows, each matrix
            {
                for (int j = 0; j < ancora.config[i].Length; j++)
                {
                    if (ancora.config[i][j] != 0)
                    {
                        colCounter++;
                        check = true;
                    }
                }

                // check and colCounter are reset only here, but an all-zero row leaves both at
                // their starting values, so each row still starts counting from zero.
                if (check)
                {
                    ancora.nAnchorX++;
                    if (colCounter > ancora.nAnchorZ)
                    {
                        ancora.nAnchorZ = colCounter;
                    }
                    check = false;
                    colCounter = 0;
                }
            }
        }

        /// <summary>
        /// Sets the anchor spacings from Base, using 0.3 when an input is zero, then derives the
        /// span of the anchor group along X and Z into cemento.anchorSpaceX and anchorSpaceZ.
        /// ManageConcrete uses these spans to turn edge distances into border positions, so this
        /// must run after ManagePlate, which sets the shape and grid counts, and before
        /// ManageConcrete.
        /// </summary>
        internal void ManageAnchors(Base data)
        {
            //setting anchors                       
            ancora.quoteDistance = 0.05f * (float)Zfit;
            ancora.plateDepth = piastra.depth;

            if (data.Anchorplate.S1 == 0) ancora.deltaZ1 = 0.3f;
            else ancora.deltaZ1 = (float)data.Anchorplate.S1 / inputedScaledBy;
            if (data.Anchorplate.S2 == 0) ancora.deltaX1 = 0.3f;
            else ancora.deltaX1 = (float)data.Anchorplate.S2 / inputedScaledBy;
            if (data.Anchorplate.li == 0) ancora.anchor_spacing = 0.3f;
            else ancora.anchor_spacing = (float)data.Anchorplate.li / inputedScaledBy;
            if (data.Anchorplate.anchorLayoutR == 0) ancora.anchor_radius = 0.3f;
            else ancora.anchor_radius = (float)data.Anchorplate.anchorLayoutR / inputedScaledBy;

            // The second spacings copy the first, so both sides use the same values.
            ancora.deltaZ2 = ancora.deltaZ1;
            ancora.deltaX2 = ancora.deltaX1;
            ///////////////////////////////////////////////////////////////
            if (piastra.shape == 1) /*setting rectangular anchor quotes*/
            {
                // Span of a rectangular group: one anchor in a direction gives 0, three give twice
                // the spacing, and any other count gives one spacing. With S2 = 40, three rows
                // span 0.8.
                if (ancora.nAnchorX == 1)
                    cemento.anchorSpaceX = 0f;
                else if (ancora.nAnchorX == 3)
                    cemento.anchorSpaceX = ancora.deltaX1 * 2;
                else 
                    cemento.anchorSpaceX = ancora.deltaX1;
                if (ancora.nAnchorZ == 1)
                    cemento.anchorSpaceZ = 0f;
                else if (ancora.nAnchorZ == 3)
                    cemento.anchorSpaceZ = ancora.deltaZ1 * 2;
                else 
                    cemento.anchorSpaceZ = ancora.deltaZ1;
            }
            else if (piastra.shape == 2 || piastra.shape == 4)/*setting hexagonal and circular anchor quotes*/
            {
                // For shapes 2 and 4 the X span is the anchor radius × √3 and the Z span twice the
                // radius, so radius 0.5 gives 0.866 by 1.0.
                cemento.anchorSpaceX = ancora.anchor_radius * ((float)Math.Sqrt(3) / 2) * 2;
                cemento.anchorSpaceZ = ancora.anchor_radius * 2;
            }
            else if (piastra.shape == 3)/*setting triangular anchor quotes*/
            {
                // For shape 3 the X span is spacing × √3/2 and the Z span the spacing itself;
                // spacing 1.0 gives 0.866 by 1.0.
                cemento.anchorSpaceX = ancora.anchor_spacing * ((float)Math.Sqrt(3) / 2);
                cemento.anchorSpaceZ = ancora.anchor_spacing;
            }
            ///////////////////////////////////////////////////////////////
        }

        /// <summary>
        /// Sets the gap between plate and concrete (lever.offset) and the mortar and lock-nut flags
        /// from the installation type, then creates the lever label and copies the anchor spacings
        /// into the LeverArm. Installation 1, 2 and 3 all use Distance/100 and differ only in the
        /// flags. Any other value zeroes the gap for both plate and lever.
        /// </summary>
        internal void ManageLeverArm(Base data)
        {
            //setting lever arm                       
            lever.quoteDistance = 0.2f * (float)Zfit;
            // The lever starts at -depth, the level of the plate's lower face.
            lever.StartingPoint = -piastra.depth;

            if (data.Leverarm.Installation == 1) //no clamping
            {
                lever.offset = (float)data.Leverarm.Distance / inputedScaledBy;
                piastra.mortar = false;
                lever.lockNut = false;
            }
            else if (data.Leverarm.Installation == 2) //clamping
            {
                lever.offset = (float)data.Leverarm.Distance / inputedScaledBy;
                piastra.mortar = false;
                lever.lockNut = true;
            }
            else if (data.Leverarm.Installation == 3) //grouting
            {
                lever.offset = (float)data.Leverarm.Distance / inputedScaledBy;
                piastra.mortar = true;
                lever.lockNut = false;
            }
            else
            {
                piastra.offset = lever.offset = 0.0f;
                piastra.mortar = false;
                lever.lockNut = false;
            }

            if (ancora.code == "H" || ancora.code == "I" || ancora.code == "L")
            {
                lever.offset = 0.0f;
            }

            // The label exists only when there is a gap, and DrawScene guards its use with the
            // same offset test. An offset above 1.0 is drawn as 1.0 and the label gets type 1;
            // Distance 150 gives 1.5, which is clamped to 1.0, while the label keeps 150.
            if (lever.offset > 0)
            {
                if (data.Leverarm.Installation == 1) //no clamping
                {
                    lblLever = new Label((decimal)data.Leverarm.Distance, "No clamping");
                }
                else if (data.Leverarm.Installation == 2) //clamping
                {
                    lblLever = new Label((decimal)data.Leverarm.Distance, "Clamping");
                }
                else if (data.Leverarm.Installation == 3) //grouting
                {
                    lblLever = new Label((decimal)data.Leverarm.Distance, "Grouting");
                }
                if (lever.offset > 1.0f)
                {
                    lever.offset = 1.0f; lblLever.type = 1;
                }
            }

            // Must follow ManageAnchors, which sets the spacing values copied here.
            lever.codeAnchors = ancora.code;
            lever.config = ancora.config;
            lever.deltaZ1 = ancora.deltaZ1;
            lever.deltaZ2 = ancora.deltaZ2;
            lever.deltaX1 = ancora.deltaX1;
            lever.deltaX2 = ancora.deltaX2;
            lever.anchor_radius = ancora.anchor_radius;
            lever.anchor_spacing = ancora.anchor_spacing;
        }

        /// <summary>
        /// Computes the concrete block: its depth, the distance from the origin to each of the four
        /// borders (C1n and C1p along Z, C2n and C2p along X), the edge labels, the anchor-to-edge
        /// distances and the axis lengths. It relies on ConvertLayout, ManagePlate and
        /// ManageAnchors having run, because it reads plateCorners3D, anchorCenters, the plate
        /// shape and anchorSpaceX/Z.
        /// </summary>
        internal void ManageConcrete(Base data)
        {
            //setting concrete parameters                       
            cemento.quoteDistance = 0.05f * (float)Zfit;

            lblConcreteDepth = new Label(data.Concrete.Height, "concreteheight");

            if (data.Concrete.Height == 0) cemento.depth = 0.1f;
            else cemento.depth = (float)data.Concrete.Height / inputedScaledBy;

            float max;
            float maxRectPlateDim;
            maxRectPlateDim = Math.Max(piastra.height, piastra.width);

            // An edge value of 6000 or more, or below 0, means there is no edge on that side. The
            // border is then drawn at the plate's half-size plus 0.5 plus 10% of a plate
            // dimension: a rectangular plate 3.0 wide and 2.0 high gets 1.0 + 0.5 + 0.3 = 1.8.
            // Shape 99 uses the farthest plate corner plus 0.8.
            if (data.Edge.C1n >= 6000 || data.Edge.C1n < 0)
            {
                cemento.borderC1n = false;
                if (piastra.shape == 1) { cemento.distBorderC1n = piastra.height / 2 + stdBorderDistance + maxRectPlateDim * 0.1f; }
                if (piastra.shape == 3) { cemento.distBorderC1n = piastra.side_lenght / 2 + stdBorderDistance + piastra.side_lenght * 0.1f; }
                if (piastra.shape == 2 || piastra.shape == 4) { cemento.distBorderC1n = piastra.radius + stdBorderDistance + piastra.radius * 0.1f; }
                if (piastra.shape == 99) { cemento.distBorderC1n = Math.Abs(plateCorners3D.Min(t => t.Z)) + stdBorderDistance + 0.3f; }
            }
            else
            { 
                // With a real edge the border is placed at the edge distance beyond the outermost
                // anchors. That is C1n/100 plus half the group span, or for shape 99 with anchors,
                // C1n/100 past the lowest anchor Z; C1n = 200 with the lowest anchor at Z -0.4
                // gives 2.4.
                cemento.borderC1n = true;
                if(piastra.shape == 99 && anchorCenters.Count != 0) {cemento.distBorderC1n = data.Edge.C1n / inputedScaledBy - anchorCenters.Min(t => t.Z);}
                else {cemento.distBorderC1n = data.Edge.C1n / inputedScaledBy + cemento.anchorSpaceZ / 2; }           
            }

            if (data.Edge.C1p >= 6000 || data.Edge.C1p < 0)
            { 
                cemento.borderC1p = false;
                if (piastra.shape == 1) { cemento.distBorderC1p = piastra.height / 2 + stdBorderDistance + maxRectPlateDim * 0.1f; }
                if (piastra.shape == 3) { cemento.distBorderC1p = piastra.side_lenght / 2 + stdBorderDistance + piastra.side_lenght * 0.1f; }
                if (piastra.shape == 2 || piastra.shape == 4) { cemento.distBorderC1p = piastra.radius + stdBorderDistance + piastra.radius * 0.1f; }
                if (piastra.shape == 99) { cemento.distBorderC1p = Math.Abs(plateCorners3D.Max(t => t.Z)) + stdBorderDistance + 0.3f; }
            }
            else
            {
                cemento.borderC1p = true;
                // The positive sides add the largest anchor coordinate where the negative sides
                // subtract the smallest.
                if (piastra.shape == 99 && anchorCenters.Count != 0) { cemento.distBorderC1p = data.Edge.C1p / inputedScaledBy + anchorCenters.Max(t => t.Z); }
                else { cemento.distBorderC1p = data.Edge.C1p / inputedScaledBy + cemento.anchorSpaceZ / 2; }
                
            }

            if (data.Edge.C2n >= 6000 || data.Edge.C2n < 0)
            { 
                cemento.borderC2n = false;
                if (piastra.shape == 1) { cemento.distBorderC2n = piastra.width / 2 + stdBorderDistance + maxRectPlateDim * 0.1f; }
                if (piastra.shape == 3) { cemento.distBorderC2n = piastra.side_lenght / 2 + stdBorderDistance + piastra.side_lenght * 0.1f; }
                if (piastra.shape == 2 || piastra.shape == 4) { cemento.distBorderC2n = piastra.radius + stdBorderDistance + piastra.radius * 0.1f; }
                if (piastra.shape == 99){ cemento.distBorderC2n = Math.Abs(plateCorners3D.Min(t=>t.X)) + stdBorderDistance + 0.3f;}
            }
            else
            {
                cemento.borderC2n = true;
                if (piastra.shape == 99 && anchorCenters.Count != 0) { cemento.distBorderC2n = data.Edge.C2n / inputedScaledBy - anchorCenters.Min(t => t.X); }
                else { cemento.distBorderC2n = data.Edge.C2n / inputedScaledBy + cemento.anchorSpaceX / 2; }
                
            }

            if (data.Edge.C2p >= 6000 || data.Edge.C2p < 0)
            { 
                cemento.borderC2p = false;
                if (piastra.shape == 1) { cemento.distBorderC2p = piastra.width / 2 + stdBorderDistance + maxRectPlateDim * 0.1f; }
                if (piastra.shape == 3) { cemento.distBorderC2p = piastra.side_lenght / 2 + stdBorderDistance + piastra.side_lenght * 0.1f; }
                if (piastra.shape == 2 || piastra.shape == 4) { cemento.distBorderC2p = piastra.radius + stdBorderDistance + piastra.radius * 0.1f; }
                if (piastra.shape == 99) { cemento.distBorderC2p = Math.Abs(plateCorners3D.Max(t => t.X)) + stdBorderDistance + 0.3f; }
            }
            else
            { 
                cemento.borderC2p = true;
                if (piastra.shape == 99 && anchorCenters.Count != 0)
                { cemento.distBorderC2p = data.Edge.C2p / inputedScaledBy + anchorCenters.Max(t => t.X); }
                else { cemento.distBorderC2p = data.Edge.C2p / inputedScaledBy + cemento.anchorSpaceX / 2; }
                
            }

            /////////////////////////////
            //setting concrete bounds
            if (!cemento.borderC1n) { lblC1n = new Label("∞", 2, "c1n"); }
            else { lblC1n = new Label(data.Edge.C1n, "c1n"); }
            // Sides with no edge show "∞"; real edges show the input value in input units.
            if (!cemento.borderC1p) { lblC1p = new Label("∞", 2, "c1p"); }
            else { lblC1p = new Label(data.Edge.C1p, "c1p"); }
            if (!cemento.borderC2p) { lblC2p = new Label("∞", 2, "c2p"); }
            else { lblC2p = new Label(data.Edge.C2p, "c2p"); }
            if (!cemento.borderC2n) { lblC2n = new Label("∞", 2, "c2n"); }
            else { lblC2n = new Label(data.Edge.C2n, "c2n"); }

            // Concrete depth is capped at half the larger plate side for shape 1, half the side
            // length for shape 3, and the radius otherwise. A capped depth marks its label type 1,
            // while the label still shows the input value.
            if (piastra.shape == 1)
            {
                max = maxRectPlateDim / 2;
                if (cemento.depth > max) { cemento.depth = max; lblConcreteDepth.type = 1; }
            }
            else if (piastra.shape == 3)
            {
                max = piastra.side_lenght / 2;
                if (cemento.depth > max) { cemento.depth = max; lblConcreteDepth.type = 1; }
            }
            else
            {
                max = piastra.radius;
                if (cemento.depth > max) { cemento.depth = max; lblConcreteDepth.type = 1; }
            }

            // fixSpace is 1.7 × the largest absolute plate-corner coordinate on either axis;
            // corners reaching 1.5 give 2.55. Only sides with a real edge are capped at it, which
            // marks their label type 1; sides with no edge keep their computed distance.
            float fixZMax = Math.Abs(plateCorners3D.Max(t => t.X));
            float fixZMin = Math.Abs(plateCorners3D.Min(t => t.X));
            float fixZ = Math.Max(fixZMax, fixZMin);
            float fixXMax = Math.Abs(plateCorners3D.Max(t=>t.Z));
            float fixXMin = Math.Abs(plateCorners3D.Min(t=>t.Z));
            float fixX = Math.Max(fixXMax, fixXMin);
            float fixSpace = Math.Max(fixX, fixZ) * 1.7f;
            if (cemento.borderC2n && cemento.distBorderC2n > fixSpace)
            { 
                cemento.distBorderC2n = fixSpace;  lblC2n.type = 1;
            }
            if (cemento.borderC2p && cemento.distBorderC2p > fixSpace)
            { 
                cemento.distBorderC2p = fixSpace; lblC2p.type = 1;
            }
            if (cemento.borderC1n && cemento.distBorderC1n > fixSpace)
            {
                cemento.distBorderC1n = fixSpace; lblC1n.type = 1;
            }
            if (cemento.borderC1p && cemento.distBorderC1p > fixSpace)
            { 
                cemento.distBorderC1p = fixSpace; lblC1p.type = 1;
            }

            ////////////////////////////
            //setting anchor distances
            ancora.C1p_distance = cemento.distBorderC1p - (cemento.anchorSpaceZ / 2);
            // The anchor-to-edge distances are the border distances minus half the group span on
            // that axis, so they are measured from the outermost anchors, not from the origin.
            ancora.C1n_distance = cemento.distBorderC1n - (cemento.anchorSpaceZ / 2);
            if (piastra.shape != 3)
            {
                ancora.C2p_distance = cemento.distBorderC2p - (cemento.anchorSpaceX / 2);
                ancora.C2n_distance = cemento.distBorderC2n - (cemento.anchorSpaceX / 2);
            }
            else
            {
                // For shape 3 the X distances subtract unequal parts of the X span. With spacing
                // 1.0 (span 0.866), C2p loses 0.866 - 0.289 = 0.577 and C2n loses 0.289, that is
                // two thirds and one third of the span.
                ancora.C2p_distance = cemento.distBorderC2p - (cemento.anchorSpaceX) + ((ancora.anchor_spacing / 2) / (cemento.anchorSpaceX)) * ((ancora.anchor_spacing/2));
                ancora.C2n_distance = cemento.distBorderC2n - (ancora.anchor_spacing / 2) * ((ancora.anchor_spacing / 2) / (cemento.anchorSpaceX));            
            }

            // Shape 99 uses the border distances unchanged, replacing the values set above.
            if (piastra.shape == 99)
            {
                ancora.C1p_distance = cemento.distBorderC1p;
                ancora.C1n_distance = cemento.distBorderC1n;
                ancora.C2p_distance = cemento.distBorderC2p;
                ancora.C2n_distance = cemento.distBorderC2n;

            }

            ////////////////////////////////////////////////
            //setting axis Lenght
            axis.axisLenghtX = cemento.distBorderC2p + axisOffset * (float)Zfit;
            // The X and Z axes reach 0.18 × Zfit past the positive borders; the Y length set next
            // is replaced by ManageAxis, which runs after this method.
            axis.axisLenghtZ = cemento.distBorderC1p + axisOffset * (float)Zfit;
            axis.axisLenghtY = 0.26f * (float)Zfit;
        }

        /// <summary>
        /// Sizes the axis, force arrows and moment symbols as fixed fractions of Zfit, so they grow
        /// and shrink with the scene; with Zfit 8, forceLenght is 0.4 and momentumRadius 0.2.
        /// </summary>
        internal void ManageAxis()
        {
            //setting axis parameters                      
            axis.axisThick       = 0.0004f * (float)Zfit;
            axis.axisLenghtY     = 0.3f * (float)Zfit;
            axis.forceArrowThick = 0.008f * (float)Zfit;
            axis.forceArrowHeight= 0.022f * (float)Zfit;
            axis.forceThick      = 0.0025f * (float)Zfit;
            axis.forceLenght    = 0.05f * (float)Zfit;
            axis.forceDist       = 0.04f * (float)Zfit;
            axis.momentumRadius  = 0.025f * (float)Zfit;
            axis.momentumThick   = 0.008f * (float)Zfit;
            axis.momentumDist    = 0.09f * (float)Zfit;
            axis.arrowThick      = 0.004f * (float)Zfit;
            axis.arrowHeight     = 0.011f * (float)Zfit;

        }

        /// <summary>
        /// Runs SetAesthetics first, which assigns texture names and colours on the same objects,
        /// then creates the element textures and records NPOT for label drawing. The anchor and
        /// axis objects get colours only and no texture call here.
        /// </summary>
        protected internal void loadtexture(bool NPOT)
        {
            SetAesthetics();
            profilo.SetTexture();
            profilo.SetSecondTexture();
            piastra.SetTexture();
            piastra.SetSecondTexture();
            piastra.SetMortarTexture();
            lever.SetTexture();
            lever.SetSecondTexture();
            cemento.SetTexture();
            cemento.SetSecondTexture();
            this.NPOT = NPOT;
        }

        /// <summary>
        /// Draws the scene elements, then recomputes Zfit, builds, positions, sorts and draws all
        /// labels, and finally deletes the label textures through CleanAll. Label positions depend
        /// on the plate shape and the anchor grid counts, and they index ancora.anchorCenters
        /// directly, so that list must have as many entries as those indices reach.
        /// </summary>
        internal void DrawScene(Base data, ref Camera camera)
        {
            ancora.DrawElement(anchorCenters, anchorSlots);
            // Prof_ID 0 means no profile, so none is drawn.
            if (data.Profile.Prof_ID != 0)
                profilo.DrawElement();
            piastra.DrawElement(plateCorners3D, plateRadius);
            lever.DrawElement(anchorCenters, anchorSlots);
            // The concrete top is placed below both the plate and the lever gap, at -depth -
            // offset.
            cemento.DrawElement(-piastra.depth - lever.offset, cemento.distBorderC2p, cemento.distBorderC2n, cemento.distBorderC1p, cemento.distBorderC1n);
            
            axis.DrawElement(data.DesignLoads.Vsd1, data.DesignLoads.Vsd2, data.DesignLoads.Nsd, data.DesignLoads.Msd1, data.DesignLoads.Msd2, data.DesignLoads.Mtsd, profileOffset.X, profileOffset.Y);
            //Setting text style                                    
            double max1 = Math.Max(cemento.distBorderC1n, cemento.distBorderC1p);
            double max2 = Math.Max(cemento.distBorderC2n, cemento.distBorderC2p);
            double max3 = Math.Max(max1,max2);
            // Zfit becomes 4 × the largest border distance; borders of 1.8 and 2.4 give 9.6. The
            // labels below use this new value, while everything scaled by Zfit earlier in this
            // update used the previous one.
            Zfit = max3 * 4;
            labelDistance = 0.02f * (float)Zfit;
            orderedLabels = new List<Label>();
            pickingLabels = new List<Label>();

            anchorLabels = new List<Label>();
            // Anchor numbers run from 1 and sit labelDistance above each centre in
            // ancora.anchorCenters. They are sorted far to near and go first into orderedLabels.
            for (int i = 1; i < (ancora.anchorCenters.Count + 1); i++)
            {
                Label tmp = new Label(i, "");
                anchorLabels.Add(tmp);
            }
            for (int i = 0; i < ancora.anchorCenters.Count; i++)
            {
                anchorLabels[i].SetLabelParameters(ancora.anchorCenters[i].X, (ancora.anchorCenters[i].Y + labelDistance), ancora.anchorCenters[i].Z, 0.0f, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            // The negated comparison sorts by descending distFromCamera, so the farthest label
            // comes first.
            anchorLabels.Sort(new Comparison<Label>((x, y) => -1 * x.distFromCamera.CompareTo(y.distFromCamera)));
            for (int i = 0; i < ancora.anchorCenters.Count; i++)
            {
                orderedLabels.Add(anchorLabels[i]);
            }
            //
            if (piastra.shape == 1)
            {
                // Plate size labels sit quoteDistance beyond the plate edge; each shape uses its
                // own label and rotation angle.
                lblRectPlateX.SetLabelParameters(0.0f, labelDistance, piastra.height / 2 + piastra.quoteDistance, labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblRectPlateX);
                pickingLabels.Add(lblRectPlateX);
                lblRectPlateZ.SetLabelParameters(piastra.width / 2 + piastra.quoteDistance, labelDistance, 0.0f, labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblRectPlateZ);
                pickingLabels.Add(lblRectPlateZ);
            }
            else if (piastra.shape == 2)
            {
                lblHexCircPlate.SetLabelParameters(((piastra.radius + piastra.quoteDistance)), labelDistance,  (piastra.radius/0.866f)/2, labelDistance, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblHexCircPlate);
                pickingLabels.Add(lblHexCircPlate);
            }
            else if (piastra.shape == 3)
            {
                lblTriPlate.SetLabelParameters((piastra.CO + piastra.OH) / 4, labelDistance, piastra.side_lenght / 4 + 0.4f, 0.0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblTriPlate);
                pickingLabels.Add(lblTriPlate);
            }
            else if (piastra.shape == 4)
            {
                lblHexCircPlate.SetLabelParameters(piastra.radius + piastra.quoteDistance, labelDistance, piastra.radius / 2, labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblHexCircPlate);
                pickingLabels.Add(lblHexCircPlate);
            }
            //
            if (piastra.shape == 1)
            {
                // The lever label is positioned and listed only for shape 1 and only with a
                // positive offset, the same condition under which ManageLeverArm creates it.
                lblPlateDepth.SetLabelParameters(piastra.width / 2 + piastra.quoteDistance / 2, -piastra.depth / 2 + labelDistance, -piastra.height / 2 - piastra.quoteDistance / 2, labelDistance / 2, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
                if (lever.offset > 0)
                {
                    lblLever.SetLabelParameters(-piastra.width / 2 - piastra.quoteDistance / 2 - labelDistance, -piastra.depth / 2, piastra.height / 2, labelDistance / 2, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
                    orderedLabels.Add(lblLever);
                    pickingLabels.Add(lblLever);
                }
            }
            else if (piastra.shape == 2)
            {
                lblPlateDepth.SetLabelParameters(piastra.radius + piastra.quoteDistance / 2 + labelDistance, -piastra.depth / 2, -((piastra.radius + piastra.quoteDistance / 2) / ((float)Math.Sqrt(3) / 2)) / 2 - labelDistance, 0.0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
            }
            else if (piastra.shape == 3)
            {
                lblPlateDepth.SetLabelParameters(piastra.CO + piastra.quoteDistance / 2 + labelDistance, -piastra.depth / 2, -labelDistance, 0.0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
            }
            else if (piastra.shape == 4)
            {
                lblPlateDepth.SetLabelParameters((piastra.radius + piastra.quoteDistance / 2) * (float)Math.Cos(DegreeToRadian(45)) + labelDistance, -piastra.depth / 2, -(piastra.radius + piastra.quoteDistance / 2) * (float)Math.Sin(DegreeToRadian(45)) - labelDistance, 0.0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
            }
            else if (piastra.shape == 99 && plateRadius != 0)
            {
                lblPlateDepth.SetLabelParameters(((plateRadius + piastra.quoteDistance / 2) * (float)Math.Cos(DegreeToRadian(45)) + labelDistance), -piastra.depth / 2, (-(plateRadius + piastra.quoteDistance / 2) * (float)Math.Sin(DegreeToRadian(45)) - labelDistance), 0.0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
            }
            else if (piastra.shape == 99 && plateRadius == 0)
            {
                // A shape-99 plate with a radius puts its depth label on the circle at 45°;
                // without one, the position comes from quotePosPlateDepth.
                lblPlateDepth.SetLabelParameters(quotePosPlateDepth.X, quotePosPlateDepth.Y, quotePosPlateDepth.Z, 0.0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
            }
            orderedLabels.Add(lblPlateDepth);
            pickingLabels.Add(lblPlateDepth);
            //
            lblConcreteDepth.SetLabelParameters(cemento.distBorderC2p + cemento.quoteDistance + labelDistance, -piastra.depth - lever.offset - cemento.depth / 2, -cemento.distBorderC1n - labelDistance * 2, 0.0f, camera.GetRadius(), 45, camera.GetTheta(), camera.GetPhi());
            orderedLabels.Add(lblConcreteDepth);
            pickingLabels.Add(lblConcreteDepth);
            ////
            lblVsd1.SetLabelParameters((0.0f + profileOffset.Y), ((0.013f * (float)Zfit)), 0.0f + profileOffset.X, axis.axisLenghtZ - axis.forceDist - 0.012f * (float)Zfit, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            // The load labels use the profile offset with its components swapped, Y to scene X and
            // X to scene Z, matching the swap in ConvertLayout.
            lblVsd2.SetLabelParameters((0.0f + profileOffset.Y), ((0.013f * (float)Zfit)), (0.0f + profileOffset.X), axis.axisLenghtX - axis.forceDist - 0.012f * (float)Zfit, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            lblNsd.SetLabelParameters((0.021f*(float)Zfit) + profileOffset.Y, axis.axisLenghtY - axis.forceDist + 0.025f * (float)Zfit, (0.0f + profileOffset.X), -0.012f * (float)Zfit, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            orderedLabels.Add(lblVsd1);
            pickingLabels.Add(lblVsd1);
            orderedLabels.Add(lblVsd2);
            pickingLabels.Add(lblVsd2);
            orderedLabels.Add(lblNsd);
            pickingLabels.Add(lblNsd);

            lblM1.SetLabelParameters(0.0f + profileOffset.Y, axis.momentumRadius + 0.012f * (float)Zfit, (0.0f + profileOffset.X), axis.axisLenghtZ - axis.momentumDist, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            lblM2.SetLabelParameters(0.0f + profileOffset.Y, axis.momentumRadius + 0.012f * (float)Zfit, (0.0f + profileOffset.X), axis.axisLenghtX - axis.momentumDist, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            lblMN.SetLabelParameters((0.04f * (float)Zfit) + profileOffset.Y, axis.axisLenghtY - axis.momentumDist - 0.0f * (float)Zfit, (0.0f + profileOffset.X), 0.0f, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            orderedLabels.Add(lblM1);
            pickingLabels.Add(lblM1);
            orderedLabels.Add(lblM2);
            pickingLabels.Add(lblM2);
            orderedLabels.Add(lblMN);
            pickingLabels.Add(lblMN);
            // Axis letters sit 0.2 past the end of each axis and are not added to pickingLabels,
            // so they cannot be clicked.
            lblX.SetLabelParameters(0.0f + profileOffset.Y, 0.0f, 0.0f + profileOffset.X, axis.axisLenghtX + (0.2f), camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            lblY.SetLabelParameters(0.0f + profileOffset.Y, axis.axisLenghtY + (0.2f), 0.0f + profileOffset.X, 0.0f, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            lblZ.SetLabelParameters(0.0f + profileOffset.Y, 0.0f, 0.0f + profileOffset.X, axis.axisLenghtZ + (0.2f), camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            orderedLabels.Add(lblX);
            orderedLabels.Add(lblY);
            orderedLabels.Add(lblZ);
            // Shape-99 edge labels use the static quotePos positions; the shape 1 to 4 branches
            // below set their own positions.
            if (piastra.shape == 99)
            {
                lblC1p.SetLabelParameters(quotePosC1p.X, quotePosC1p.Y, quotePosC1p.Z, 0.0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC1n.SetLabelParameters(quotePosC1n.X, quotePosC1n.Y, quotePosC1n.Z, 0.0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC2p.SetLabelParameters(quotePosC2p.X, quotePosC2p.Y, quotePosC2p.Z, 0.0f, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                lblC2n.SetLabelParameters(quotePosC2n.X, quotePosC2n.Y, quotePosC2n.Z, 0.0f, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            // For shape 1, new spacing labels are made on each draw, and the edge and spacing
            // labels are placed next to specific anchors chosen by index from N, the last anchor,
            // according to the grid counts. A spacing label gets type 2 when the plate side is no
            // larger than the spacing it covers, e.g. bfix1 200 with S1 200.
            if (piastra.shape == 1)
            {
                lblS1   = new Label(data.Anchorplate.S1, "s1");
                lblS1_2 = new Label(data.Anchorplate.S1, "s1");
                lblS2   = new Label(data.Anchorplate.S2, "s2");
                lblS2_2 = new Label(data.Anchorplate.S2, "s2");
                int N = ancora.anchorCenters.Count-1;

                if (ancora.nAnchorZ == 1)
                {
                    lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    lblC2n.SetLabelParameters(ancora.anchorCenters[0].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    lblC1p.SetLabelParameters(ancora.anchorCenters[0].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[0].Z + ancora.C1p_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    lblC1n.SetLabelParameters(ancora.anchorCenters[0].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                }
                else if (ancora.nAnchorZ == 2)
                {
                    if (data.Anchorplate.bfix1 <= data.Anchorplate.S1)
                        lblS1.type = 2;
                    lblS1.SetLabelParameters(ancora.anchorCenters[N].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[N].Z - ancora.deltaZ1, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    orderedLabels.Add(lblS1);
                    pickingLabels.Add(lblS1);
                    lblC1p.SetLabelParameters(ancora.anchorCenters[N].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[N].Z + ancora.C1p_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    lblC1n.SetLabelParameters(ancora.anchorCenters[N - 1].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[N - 1].Z - ancora.C1n_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    if (ancora.nAnchorX == 1)
                    {
                        lblC2p.SetLabelParameters(ancora.anchorCenters[N - 1].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[N - 1].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblC2n.SetLabelParameters(ancora.anchorCenters[N - 1].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[N - 1].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    }
                    else if (ancora.nAnchorX == 2)
                    {
                        if (data.Anchorplate.bfix2 <= data.Anchorplate.S2)
                            lblS2.type = 2;
                        lblS2.SetLabelParameters(ancora.anchorCenters[N - 1].X + ancora.deltaX1, 0f, ancora.anchorCenters[N - 1].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        orderedLabels.Add(lblS2);
                        pickingLabels.Add(lblS2);
                        lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblC2n.SetLabelParameters(ancora.anchorCenters[N - 1].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[N - 1].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    }
                    else if (ancora.nAnchorX == 3)
                    {
                        // With three columns the plate is compared with twice S2, the full span.
                        // This 2-row, 3-column case reads anchorCenters[4], so it needs at least
                        // five anchors.
                        if (data.Anchorplate.bfix2 <= data.Anchorplate.S2 * 2)
                        {
                            lblS2.type = 2; lblS2_2.type = 2;
                        }
                        lblS2.SetLabelParameters(ancora.anchorCenters[N-1].X + ancora.deltaX1 / 2, 0f, ancora.anchorCenters[N-1].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblS2_2.SetLabelParameters(ancora.anchorCenters[2].X + ancora.deltaX1 / 2, 0f, ancora.anchorCenters[2].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        orderedLabels.Add(lblS2);
                        pickingLabels.Add(lblS2);
                        orderedLabels.Add(lblS2_2);
                        pickingLabels.Add(lblS2_2);
                        lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblC2n.SetLabelParameters(ancora.anchorCenters[4].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[4].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    }
                }
                else if (ancora.nAnchorZ == 3)
                {
                    if (data.Anchorplate.bfix1 <= data.Anchorplate.S1 * 2)
                    {
                        lblS1.type = 2; lblS1_2.type = 2;
                    }
                    lblS1.SetLabelParameters(ancora.anchorCenters[N].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[N].Z - ancora.deltaZ1 / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    lblS1_2.SetLabelParameters(ancora.anchorCenters[N-1].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[N-1].Z - ancora.deltaZ1 / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    orderedLabels.Add(lblS1);
                    pickingLabels.Add(lblS1);
                    orderedLabels.Add(lblS1_2);
                    pickingLabels.Add(lblS1_2);
                    lblC1p.SetLabelParameters(ancora.anchorCenters[N].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[N].Z + ancora.C1p_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    lblC1n.SetLabelParameters(ancora.anchorCenters[N-2].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[N-2].Z - ancora.C1n_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    if (ancora.nAnchorX == 1)
                    {
                        lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblC2n.SetLabelParameters(ancora.anchorCenters[0].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    }
                    else if (ancora.nAnchorX == 2)
                    {
                        if (data.Anchorplate.bfix2 <= data.Anchorplate.S2)
                            lblS2.type = 2;
                        lblS2.SetLabelParameters(ancora.anchorCenters[3].X + ancora.deltaX1, 0f, ancora.anchorCenters[3].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        orderedLabels.Add(lblS2);
                        pickingLabels.Add(lblS2);
                        lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblC2n.SetLabelParameters(ancora.anchorCenters[3].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[3].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    }
                    else if (ancora.nAnchorX == 3)
                    {
                        if (data.Anchorplate.bfix2 <= data.Anchorplate.S2 * 2)
                        {
                            lblS2.type = 2; lblS2_2.type = 2;
                        }
                        lblS2.SetLabelParameters(ancora.anchorCenters[N-2].X + ancora.deltaX1 / 2, 0f, ancora.anchorCenters[N-2].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        orderedLabels.Add(lblS2);
                        pickingLabels.Add(lblS2);
                        if (ancora.code == "F")
                        {
                            lblS2_2.SetLabelParameters(ancora.anchorCenters[3].X + ancora.deltaX1 / 2, 0f, ancora.anchorCenters[3].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                            orderedLabels.Add(lblS2_2);
                            pickingLabels.Add(lblS2_2);
                            lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                            lblC2n.SetLabelParameters(ancora.anchorCenters[N-2].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[N-2].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        }
                        else
                        { 
                            lblS2_2.SetLabelParameters(ancora.anchorCenters[3].X + ancora.deltaX1 / 2, 0f, ancora.anchorCenters[3].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                            orderedLabels.Add(lblS2_2);
                            pickingLabels.Add(lblS2_2);
                            lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                            lblC2n.SetLabelParameters(ancora.anchorCenters[N - 2].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[N - 2].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        }
                    }

                }
            }
            else if (piastra.shape == 2 || piastra.shape == 4)
            {
                // Shapes 2 and 4: hexCircHFixYDim is anchor_radius × √3/2, which is 0.433 for
                // radius 0.5, and shifts the vertical quotes sideways. These labels read
                // anchorCenters[0] to [4], so at least five anchors are needed.
                float hexCircHFixYDim = ancora.anchor_radius * (float)Math.Sqrt(3) / 2; //horizontal height of scheme hyp*sin60 := anchor_radius*(sqrt(3)/2)
                lblHexCircSpacing = new Label(data.Anchorplate.anchorLayoutR, "layoutR");
                // Type 2 marks the spacing label when the plate radius is no larger than the
                // anchor layout radius.
                if (data.Anchorplate.basePlateR <= data.Anchorplate.anchorLayoutR)
                    lblHexCircSpacing.type = 2;
                lblHexCircSpacing.SetLabelParameters(ancora.anchorCenters[2].X - ancora.C2n_distance - hexCircHFixYDim - ancora.quoteDistance, 0f, ancora.anchorCenters[2].Z / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblHexCircSpacing);
                pickingLabels.Add(lblHexCircSpacing);
                lblC1n.SetLabelParameters(ancora.anchorCenters[2].X - ancora.C2n_distance - hexCircHFixYDim - ancora.quoteDistance, 0f, ancora.anchorCenters[2].Z - ancora.C1n_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC1p.SetLabelParameters(ancora.anchorCenters[3].X - ancora.C2n_distance - hexCircHFixYDim - ancora.quoteDistance, 0f, ancora.anchorCenters[3].Z + ancora.C1p_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC2n.SetLabelParameters(ancora.anchorCenters[4].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[4].Z - ancora.C1n_distance - hexCircHFixYDim / 2 - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - hexCircHFixYDim / 2 - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            else if (piastra.shape == 3)
            {
                lblTriSpacing = new Label(data.Anchorplate.li, "li");
                // Shape 3: type 2 when the side length le is no larger than the spacing li; these
                // labels read anchorCenters[0] to [2].
                if (data.Anchorplate.le <= data.Anchorplate.li)
                    lblTriSpacing.type = 2;
                lblTriSpacing.SetLabelParameters(ancora.anchorCenters[2].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[2].Z - ancora.anchor_spacing / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblTriSpacing);
                pickingLabels.Add(lblTriSpacing);
                lblC1n.SetLabelParameters(ancora.anchorCenters[1].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[1].Z - ancora.C1n_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC1p.SetLabelParameters(ancora.anchorCenters[2].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[2].Z + ancora.C1p_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC2n.SetLabelParameters(ancora.anchorCenters[1].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[1].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.anchor_spacing / 2 - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            // The four edge labels are always drawn and pickable, whichever branch placed them.
            orderedLabels.Add(lblC2p);
            pickingLabels.Add(lblC2p);
            orderedLabels.Add(lblC2n);
            pickingLabels.Add(lblC2n);
            orderedLabels.Add(lblC1p);
            pickingLabels.Add(lblC1p);
            orderedLabels.Add(lblC1n);
            pickingLabels.Add(lblC1n);
            //
            orderedLabels.Sort(new Comparison<Label>((x, y) => -1 * x.distFromCamera.CompareTo(y.distFromCamera)));
            // Drawing farthest first lets nearer labels cover farther ones.
            for (int i = 0; i < orderedLabels.Count; i++)
                orderedLabels[i].DrawLabel(NPOT);
            // Label textures are deleted right after drawing, so none are kept beyond this call.
            CleanAll();
        }

        /// <summary>
        /// Fixes texture names and RGB colours (0 to 255) for every element; loadtexture calls it
        /// before any texture is set.
        /// </summary>
        private void SetAesthetics()
        {
            profilo.textureName = "plate";
            profilo.secondTextureName = "profilecap";
            piastra.textureName = "plate";
            piastra.secondTextureName = "platecap";
            piastra.mortarTextureName = "mortar";
            cemento.textureName = "concrete";
            cemento.secondTextureName = "concretecap";
            lever.textureName = "lever";
            lever.secondTextureName = "lever1";
            ancora.r = 200; ancora.g = 0; ancora.b = 0;
            ancora.secondR = 255; ancora.secondG = 0; ancora.secondB = 0;
            axis.r = 0; axis.g = 50; axis.b = 0;
            axis.secondR = 181; axis.secondG = 222; axis.secondB = 181;
            axis.forceR = 158; axis.forceG = 233; axis.forceB = 158;
            axis.momentR = 255; axis.momentG = 201; axis.momentB = 153;
            lever.alpha = 255; lever.r = 255; lever.g = 0; lever.b = 0;
            lever.secondAlpha = 255; lever.secondR = 255; lever.secondG = 0; lever.secondB = 0;
            lever.leverAlpha = 255; lever.leverR = 200; lever.leverG = 0; lever.leverB = 0;
        }

        /// <summary>
        /// Deletes the GL texture of every label field that has been created, then those of the
        /// numbered anchor labels, and forces a garbage collection. Fields still null because no
        /// update has created them are skipped.
        /// </summary>
        private void CleanAll()
        {
            if (lblRectPlateX != null) { GL.DeleteTexture(lblRectPlateX.id); }
            if (lblRectPlateZ != null) { GL.DeleteTexture(lblRectPlateZ.id); }
            if (lblTriPlate != null) { GL.DeleteTexture(lblTriPlate.id); }
            if (lblPlateDepth != null) { GL.DeleteTexture(lblPlateDepth.id); }
            if (lblLever != null) { GL.DeleteTexture(lblLever.id); }
            if (lblConcreteDepth != null) { GL.DeleteTexture(lblConcreteDepth.id); }
            if (lblX != null) { GL.DeleteTexture(lblX.id); }
            if (lblY != null) { GL.DeleteTexture(lblY.id); }
            if (lblZ != null) { GL.DeleteTexture(lblZ.id); }
            if (lblVsd1 != null) { GL.DeleteTexture(lblVsd1.id); }
            if (lblVsd2 != null) { GL.DeleteTexture(lblVsd2.id); }
            if (lblNsd != null) { GL.DeleteTexture(lblNsd.id); }
            if (lblM1 != null) { GL.DeleteTexture(lblM1.id); }
            if (lblM2 != null) { GL.DeleteTexture(lblM2.id); }
            if (lblMN != null) { GL.DeleteTexture(lblMN.id); }
            if (lblTriSpacing != null) { GL.DeleteTexture(lblTriSpacing.id); }
            if (lblC1p != null) { GL.DeleteTexture(lblC1p.id); }
            if (lblC1n != null) { GL.DeleteTexture(lblC1n.id); }
            if (lblC2p != null) { GL.DeleteTexture(lblC2p.id); }
            if (lblC2n != null) { GL.DeleteTexture(lblC2n.id); }
            if (lblHexCircPlate != null) { GL.DeleteTexture(lblHexCircPlate.id); }
            if (lblS1 != null) { GL.DeleteTexture(lblS1.id); }
            if (lblS1_2 != null) { GL.DeleteTexture(lblS1_2.id); }
            if (lblS2 != null) { GL.DeleteTexture(lblS2.id); }
            if (lblS2_2 != null) { GL.DeleteTexture(lblS2_2.id); }
            if (lblHexCircSpacing != null) { GL.DeleteTexture(lblHexCircSpacing.id); }
            // Loops over ancora.anchorCenters, the same count DrawScene used to build
            // anchorLabels.
            for (int i = 0; i < ancora.anchorCenters.Count; i++) { if (anchorLabels != null) { GL.DeleteTexture(anchorLabels[i].id); } }
            GC.Collect();
        }

        /// <summary>
        /// The order of calls matters: layout conversion first, then plate (shape and grid counts),
        /// profile, anchors (group span), lever arm, concrete (borders), axis sizes, and drawing
        /// last. A current OpenGL context is needed, because drawing and CleanAll make GL calls.
        /// </summary>
        public void Updatescene(Base data, Project.Layout layout, ref Camera camera)
        {
            ConvertLayout(data, layout);
            ManagePlate(data);
            ManageProfile(data);
            ManageAnchors(data);
            ManageLeverArm(data);
            ManageConcrete(data);
            ManageAxis();
            DrawScene(data,ref camera);
        }

        /// <summary>
        /// Deletes the element textures once the scene is no longer drawn; label textures are
        /// deleted by CleanAll after each draw instead.
        /// </summary>
        public void disposeTexture()
        {
            GL.DeleteTexture(profilo.id);
            GL.DeleteTexture(profilo.id2);
            GL.DeleteTexture(piastra.id);
            GL.DeleteTexture(piastra.id2);
            GL.DeleteTexture(piastra.mortar_id);
            GL.DeleteTexture(ancora.id);
            GL.DeleteTexture(ancora.id2);
            GL.DeleteTexture(lever.id);
            GL.DeleteTexture(lever.id2);
            GL.DeleteTexture(cemento.id);
            GL.DeleteTexture(cemento.id2);
        }
    }

}
