/*
 * Builds and draws a 3D OpenTK scene of a plate, a profile, anchors, a lever arm, a concrete block
 * and load axes, together with dimension and load labels, from a Base data object and a Layout.
 * Updatescene drives every pass. ConvertLayout turns layout centimetres into scene units by
 * dividing by 100 and swaps layout X and Y onto scene Z and X. The Manage methods then fill the
 * component objects in a fixed order, because each reads fields an earlier one wrote. DrawScene
 * draws the components, places and depth-sorts the labels, draws them and then deletes their
 * textures. The static Zfit scale is written only at the end of DrawScene, so every size derived
 * from it during an update uses the previous draw's scale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;
using OpenTK.Input;
using System.Drawing;
using TORNEVAN.Project;



namespace TORNEVAN.Graphics3D
{
    /// <summary>
    /// Owns one instance of each 3D component and every label. It keeps the converted layout
    /// geometry between calls, so each DrawScene works from the data the last Updatescene
    /// conversion produced.
    /// </summary>
    public class Scene{

        /// <summary>
        /// Reference height for the plate. ConvertLayout puts plate corners at this Y minus the
        /// plate thickness, so the plate's bottom face sits below the origin plane.
        /// </summary>
        internal static Vector3 fixed_origin = new Vector3(0f, 0f, 0f);
        
        internal static float epsilon = 0.0001f;

        //general settings
        const float inputedScaledBy=100;        //input units in PlatePoint, Markers, ecc. are cm, so create a 3d model with measures scaled down that value    
        /// <summary>
        /// In scene units, so 0.5 stands for 50 cm of input. ManageConcrete adds it to the default
        /// distance of any border that has no real edge value.
        /// </summary>
        const float stdBorderDistance=0.5f;     //distance between a border of the concrete without a fixed distance and the plate
        /// <summary>
        /// Scaled by Zfit in ManageConcrete. With Zfit 4, each axis extends 0.72 beyond its
        /// positive concrete border.
        /// </summary>
        const float axisOffset = 0.18f;         //definied offset between the concrete and the edge of the axis
        /// <summary>
        /// DrawScene overwrites this with 2% of Zfit before any label reads it, so the initial
        /// value is not the one labels are placed with.
        /// </summary>
        float labelDistance = 0.2f;
        /// <summary>
        /// Stored by loadtexture and handed to every DrawLabel call in DrawScene.
        /// </summary>
        bool NPOT;
        /// <summary>
        /// Written by ManageProfile with the result of profileInsidePlate on each update. It also
        /// decides whether the profile is coloured black or red.
        /// </summary>
        public bool profileInside=true;

        //general objects
        Axis axis;
        /// <summary>
        /// The plate's shape field is set by ManagePlate from the anchor group code. Most later
        /// branches pick geometry and labels by that number, with 99 taking its outline from the
        /// converted layout corners.
        /// </summary>
        Plate piastra;
        Profile profilo;
        Anchor ancora;
        Concrete cemento;
        LeverArm lever;
        /// <summary>
        /// The label letters follow the swap made in ConvertLayout. The scene X axis carries layout
        /// Y, the scene Z axis carries layout X, and the vertical axis is labelled "Z".
        /// </summary>
        Label lblX, lblY, lblZ;
        /// <summary>
        /// Created in ManagePlate from the first combination flagged for display. The three moment
        /// labels exist only when the anchor group code is not "W".
        /// </summary>
        Label lblVsd1, lblVsd2, lblNsd, lblM1, lblM2, lblMN;
        Label lblRectPlateX, lblRectPlateZ, lblTriPlate, lblHexCircPlate;
        Label lblPlateDepth;
        Label lblLever;
        Label lblConcreteDepth;
        /// <summary>
        /// Recreated in every DrawScene call, and only for plate shapes 0 and 1. They are only
        /// positioned for layouts of up to three columns and three rows.
        /// </summary>
        Label lblS1, lblS1_2, lblS2, lblS2_2;    
        Label lblTriSpacing, lblHexCircSpacing;     
        /// <summary>
        /// Recreated in every ManageConcrete call. Each shows the edge value in cm, or "∞" when
        /// that border is treated as absent.
        /// </summary>
        Label lblC1p, lblC1n, lblC2p, lblC2n;
        
        /// <summary>
        /// One numbered label per anchor, rebuilt in each DrawScene from the anchor object's own
        /// centre list.
        /// </summary>
        List<Label> anchorLabels;
        /// <summary>
        /// Every label drawn in the current DrawScene call. It is sorted so the label farthest from
        /// the camera comes first.
        /// </summary>
        List<Label> orderedLabels;
        /// <summary>
        /// The subset of drawn labels that clickOnLabel tests. It leaves out anchor numbers, the
        /// axis letters and the circular-plate radius of shape 99, so those can't be picked. It
        /// stays null until the first DrawScene.
        /// </summary>
        List<Label> pickingLabels;

        /// <summary>
        /// Read by DrawScene only for plate shape 99. The four edge labels always take these
        /// positions there, and the plate depth and lever labels take them when plateRadius is 0;
        /// this class reads them but never sets them.
        /// </summary>
        static internal Vector3 quotePosC1p { get; set; }
        static internal Vector3 quotePosC1n { get; set; }
        static internal Vector3 quotePosC2p { get; set; }
        static internal Vector3 quotePosC2n { get; set; }
        static internal Vector3 quotePosPlateDepth { get; set; }
        static internal Vector3 quotePosPlateMortar { get; set; }

        /// <summary>
        /// Anchor centres in scene units, rebuilt by every ConvertLayout. anchorSlots is kept
        /// index-aligned with it, so entry i of each belongs to the same anchor.
        /// </summary>
        List<OpenTK.Vector3> anchorCenters = new List<OpenTK.Vector3>();
        List<Int32> anchorSlots = new List<Int32>();
        /// <summary>
        /// Plate outline in scene units. It holds a 30-point circle when the layout has a single
        /// corner; otherwise it holds the layout corners in order.
        /// </summary>
        List<OpenTK.Vector3> plateCorners3D = new List<OpenTK.Vector3>();
        /// <summary>
        /// The profile centre in scene units. X comes from layout centerX and Y from centerY, which
        /// is why the labels pass offset.Y as scene X and offset.X as scene Z.
        /// </summary>
        Vector2 profileOffset;
        
        /// <summary>
        /// Layout radius in scene units. A non-zero value makes shape 99 use the circular plate
        /// test and circular label positions.
        /// </summary>
        float plateRadius;  

        /// <summary>
        /// Determin the plot dimension with the given A~X, A~Z to fit on desplay window
        /// </summary>
         static internal double Zfit { get; set; }
        
        /*-- Main component creation--*/
        public Scene()
        {
            // The components are built once and reused for the life of the scene. Labels are built
            // only by the Manage methods, so Updatescene must run before anything reads them.
            axis = new Axis();
            piastra = new Plate();
            profilo=new Profile();
            ancora = new Anchor();
            cemento = new Concrete();
            lever = new LeverArm();            
        }

        /// <summary>
        /// convert angle measure from degree to radian
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        private float DegreeToRadian(float angle)
        {
            // Example: 45 gives about 0.785 radians. DrawScene uses it for the 45-degree label
            // placements, and ManageProfile uses it for the profile angle.
            return (float)(Math.PI * angle) / 180.0f;
        }

        private float RadianToDegree(float angle)
        {
            return angle * (180.0f / (float)Math.PI);
        }

        /// <summary>
        /// Project the world coordinate to screen coordinate
        /// Check if mouse click is with in lables area
        /// </summary>
        /// <param name="mouseX"></param>
        /// <param name="mouseY"></param>
        /// <param name="viewMatrix"></param>
        /// <param name="projectionMatrix"></param>
        /// <param name="screenWidth"></param>
        /// <param name="screenHeight"></param>
        /// <returns></returns>
        public Label clickOnLabel(int mouseX, int mouseY, Matrix4 viewMatrix, Matrix4 projectionMatrix, int screenWidth, int screenHeight)
        {            
            // Scans the pickable labels in the order DrawScene added them and returns the first
            // whose adjusted screen box contains the mouse point. Each label's top-left and
            // bottom-right world points are projected to the screen first.
            Vector2 topLeftCorner, butRightCorner;
            for (int i = 0; i < pickingLabels.Count; i++)
            {
                topLeftCorner = pickingLabels[i].Convert(pickingLabels[i].topLeftPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);
                butRightCorner = pickingLabels[i].Convert(pickingLabels[i].btmRightPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);

                // Nudges the box horizontally by 1/64 of its left edge's distance from the right
                // screen edge. Example: width 800 and left X 200 give a shift of 9.375 pixels.
                float exScreenWidthCenter = Math.Abs((topLeftCorner.X - screenWidth) / 64);
                // Shifts the box by a quarter of its height. Example: top Y 300 and bottom Y 280
                // give 5, moving both edges to 305 and 285.
                float adjustment = (topLeftCorner.Y - butRightCorner.Y) / 4;
                topLeftCorner.Y += adjustment;
                butRightCorner.Y += adjustment;

                // The nudge goes right only when both corners are left of the screen's middle. Any
                // box touching or crossing the middle is nudged left instead, so the box moves
                // toward the centre.
                if (topLeftCorner.X < screenWidth / 2f && butRightCorner.X < screenWidth / 2f)
                {
                    topLeftCorner.X += exScreenWidthCenter;
                    butRightCorner.X += exScreenWidthCenter;
                }
                else
                {
                    topLeftCorner.X -= exScreenWidthCenter;
                    butRightCorner.X -= exScreenWidthCenter;
                }

                // A hit needs the top-left Y to be above the bottom-right Y in the projected
                // coordinates. The inequalities are strict, so a click exactly on an edge misses.
                if (mouseX < butRightCorner.X && mouseX > topLeftCorner.X && mouseY < topLeftCorner.Y && mouseY > butRightCorner.Y)
                {                   
                    return pickingLabels[i];
                }
            }
            // Null means no pickable label contains the point, including when pickingLabels is
            // empty.
            return null;
        }
  
        /*-- Scene scaling functions --*/
        internal void ConvertLayout(Base data,Layout layout)
        {
            // One vector is reused for every anchor. OpenTK's Vector3 is a struct, so each Add
            // stores a separate copy.
            OpenTK.Vector3 ctr = new OpenTK.Vector3();

            anchorCenters.Clear();
            anchorSlots.Clear();
            for (int i = 0; i < layout.anchorPositions.Count; i++)
            {
                // Layout Y becomes scene X and layout X becomes scene Z. Example: layout (X 10, Y
                // -20) cm becomes scene X -0.2 and Z 0.1, at the anchor height held by ancora.
                ctr.X =(float) (float)layout.anchorPositions[i].Y/inputedScaledBy;
                ctr.Z = (float) (float)layout.anchorPositions[i].X/inputedScaledBy;
                ctr.Y = ancora.anchorH;
                anchorCenters.Add(ctr);
                // Added at the same index as the centre, so the draw calls can pair each anchor
                // with its slot type.
                anchorSlots.Add(layout.anchorPositions[i].slotType);
            }
            // Example: a layout radius of 25 cm becomes 0.25.
            plateRadius = (float)layout.radius / inputedScaledBy;
            plateCorners3D.Clear();
            // A single corner means the layout describes a circle. That corner is the centre, and
            // the outline is approximated by a 30-sided polygon.
            if (layout.plateCorners.Count == 1) {
                const int numberOfEdges = 30;

                double angle = 0;
                // 2π/30, about 0.2094 radians or 12 degrees per step.
                double da = (2 * Math.PI) / numberOfEdges;
                
                for (int i = 0; i < numberOfEdges; i++){
                    OpenTK.Vector3 plateCorner = new OpenTK.Vector3();
                    // Example: centre (0,0) and radius 25 at angle 0 give X -0.25 and Z 0. The
                    // cosine runs along scene X, measured against layout Y.
                    plateCorner.X = (float) ((double)layout.plateCorners[0].Y - Math.Cos(angle) * (double)layout.radius) / inputedScaledBy;
                    plateCorner.Z = (float) ((double)layout.plateCorners[0].X + Math.Sin(angle) * (double)layout.radius) / inputedScaledBy;
                    // Every corner lies at the plate's lower face. Example: tfix 2 cm gives Y
                    // -0.02.
                    plateCorner.Y = fixed_origin.Y -(float) (float)data.Anchorplate.tfix/inputedScaledBy;
                    plateCorners3D.Add(plateCorner);
                    angle += da;
                }
            }
            else for (int i = 0; i < layout.plateCorners.Count; i++){
                    OpenTK.Vector3 plateCorner = new OpenTK.Vector3();
                    plateCorner.X = (float)layout.plateCorners[i].Y / inputedScaledBy;
                    plateCorner.Z = (float)layout.plateCorners[i].X / inputedScaledBy;
                    plateCorner.Y = fixed_origin.Y - (float)data.Anchorplate.tfix / inputedScaledBy;
                    plateCorners3D.Add(plateCorner);
                }
            // Stored for ManageProfile, profileInsidePlate, the axis drawing and the label
            // positions.
            profileOffset = new Vector2((float)layout.profileLayout.centerX/inputedScaledBy, (float)layout.profileLayout.centerY/inputedScaledBy);
        }

        /*-- Optimize components size and put them in the right position--*/
        internal void ManagePlate(Base data)
        {
            // Zfit is written at the end of DrawScene, so this dimension offset uses the scale of
            // the previous draw.
            piastra.quoteDistance = 0.025f * (float)Zfit;
            lblX = new Label("Y",2); lblY = new Label("Z",2); lblZ = new Label("X",2);
            // FindIndex returns -1 when no combination has show set, and the indexing below then
            // throws. At least one visible combination is required.
            int ac = data.Combinations.FindIndex(x => x.show == true);
            // Each load label gets both the magnitude and the signed value of the load.
            lblVsd1 = new Label(Math.Abs(data.Combinations[ac].loads.Vsd1), "vsd1",data.Combinations[ac].loads.Vsd1);
            lblVsd2 = new Label(Math.Abs(data.Combinations[ac].loads.Vsd2), "vsd2",data.Combinations[ac].loads.Vsd2);
            lblNsd = new Label(Math.Abs(data.Combinations[ac].loads.Nsd), "nsd",data.Combinations[ac].loads.Nsd, "nsdsus", data.Combinations[ac].sustainedLoads.Nsd);
            // The moment labels follow the anchor group code of this update, read from
            // data.Anchorgroup before ancora.code is assigned below.
            if(data.Anchorgroup!="W"){
                lblM1=new Label(Math.Abs(data.Combinations[ac].loads.Msd1), "msd1",data.Combinations[ac].loads.Msd1,"msd1sus",data.Combinations[ac].sustainedLoads.Msd1);
                lblM2 = new Label(Math.Abs(data.Combinations[ac].loads.Msd2), "msd2",data.Combinations[ac].loads.Msd2, "msd2sus", data.Combinations[ac].sustainedLoads.Msd2);
                lblMN=new Label(Math.Abs(data.Combinations[ac].loads.Mtsd), "mtsd",data.Combinations[ac].loads.Mtsd);
            }
            
            lblNsd.type = 3; 
            
            // Width takes bfix2 and height takes bfix1, matching the size fields set a few lines
            // below.
            lblRectPlateX = new Label(data.Anchorplate.bfix2, "bfix2"); lblRectPlateZ = new Label(data.Anchorplate.bfix1, "bfix1");
            lblTriPlate = new Label(data.Anchorplate.le, "le");
            // piastra.shape is still the previous update's value here, so the current code is read;
            // code Z (shape 99) takes the radius from the converted layout radius, scaled back to
            // cm (e.g. plateRadius 0.25 * 100 = 25).
            if (data.Anchorgroup != "Z")
                lblHexCircPlate = new Label(data.Anchorplate.basePlateR, "plateR");
            else
                lblHexCircPlate = new Label((decimal)(plateRadius * inputedScaledBy), "plateR");   
            // As above: the plate depth label is created or skipped according to the
            // code of this update, and DrawScene then uses lblPlateDepth whenever the
            // current code is not "W".
            if(data.Anchorgroup!="W")
                lblPlateDepth = new Label(data.Anchorplate.tfix, "tfix");
            

            // Zero means the size was not given, so fixed defaults are used. Otherwise the cm
            // value is divided by 100; for example, bfix2 30 gives width 0.3 and bfix2 0 gives
            // 0.7.
            if (data.Anchorplate.bfix2 == 0) piastra.width = 0.7f; else { piastra.width = (float)data.Anchorplate.bfix2 / inputedScaledBy; }
            if (data.Anchorplate.bfix1 == 0) piastra.height = 0.7f; else piastra.height = (float)data.Anchorplate.bfix1 / inputedScaledBy;
            if (data.Anchorplate.tfix == 0) piastra.depth = 0.05f; else piastra.depth = (float)data.Anchorplate.tfix / inputedScaledBy;
            if (data.Anchorplate.le == 0) piastra.side_lenght = 1.2f; else piastra.side_lenght = (float)data.Anchorplate.le / inputedScaledBy;
            if (data.Anchorplate.basePlateR == 0) piastra.radius = 0.5f; else piastra.radius = (float)data.Anchorplate.basePlateR / inputedScaledBy;

            // The code is stored here, and ManageLeverArm, ManageAxis and DrawScene read it back
            // from ancora.
            ancora.code = data.Anchorgroup;
            ancora.config = data.Matrix.AnchorgroupConfiguration;
            // Must run after ancora.config is set, because it counts rows and columns from that
            // matrix.
            findRowColMatrix();
            // Maps the anchor group code to a plate shape number: H→4, I→2, L→3, Z→99, W→0, any
            // other code→1. The offset comes from lever.offset, which ManageLeverArm writes later
            // in Updatescene, so it holds the previous update's value.
            if (ancora.code == "H") { piastra.shape = 4; piastra.offset = lever.offset; }
            else if (ancora.code == "I") { piastra.shape = 2; piastra.offset = lever.offset; }
            else if (ancora.code == "L") { piastra.shape = 3; piastra.offset = lever.offset; }
            else if (ancora.code == "Z") { piastra.shape = 99; piastra.offset = lever.offset; }
            else if (ancora.code == "W") { piastra.shape = 0; piastra.offset = lever.offset; }
            else piastra.shape = 1; //rect
            piastra.offset = lever.offset;
            // Keeps the lever arm's copy of the plate thickness in step with the value just
            // computed.
            lever.plateDepth = piastra.depth;
        }

        internal void ManageProfile(Base data,Layout layout)
        {            
            // Maps profile IDs to drawing shapes. An ID outside 0 to 12 matches no branch and
            // leaves profilo.shape at its previous value.
            if (data.Profile.Prof_ID == 0) { profilo.shape = 0; }                         //profile undefined
            else if (data.Profile.Prof_ID == 1 || data.Profile.Prof_ID == 2) { profilo.shape = 1; } //profile rectangular
            else if (data.Profile.Prof_ID == 3) { profilo.shape = 2; } //profile circular
            else if (data.Profile.Prof_ID >= 4 && data.Profile.Prof_ID <= 8) { profilo.shape = 3; } //profile HEB
            else if (data.Profile.Prof_ID == 9) { profilo.shape = 4; } //profile C
            else if (data.Profile.Prof_ID == 10) { profilo.shape = 5; } //profile T
            else if (data.Profile.Prof_ID == 11) { profilo.shape = 6; } //profile L
            else if (data.Profile.Prof_ID == 12) { profilo.shape = 7; } //profile E
            

            // Every profile dimension is converted from cm; for example, h 20 gives 0.2.
            profilo.height = (float)data.Profile.h/inputedScaledBy;
            profilo.width = (float)data.Profile.b / inputedScaledBy;
            profilo.thickness = (float)data.Profile.tw / inputedScaledBy;
            profilo.secondThickness = (float)data.Profile.tf / inputedScaledBy;
            profilo.angle = DegreeToRadian(data.Profile.Angle);
            profilo.mirror = data.Profile.mirrored;
            profilo.profileEccentricity = new Vector2((float)data.Profile.Ys / inputedScaledBy, (float)data.Profile.Zs / inputedScaledBy);//uso le eccentricità perchè il profilo è definito rispetto al baricentro
            System.Drawing.PointF centroid= new System.Drawing.PointF();            
            // Custom profiles get a centroid computed here instead of the given eccentricities. It
            // is done only for C, T and L shapes with non-zero height, width and web thickness;
            // other custom profiles keep a zero offset.
            if(data.Profile.custom){
                profilo.profileEccentricity = new Vector2(0f,0f);
                if (profilo.height != 0 && profilo.width != 0 && profilo.thickness != 0)
                {
                    if (profilo.shape == 4 || profilo.shape == 5 || profilo.shape == 6)
                    {
                        // The outline is built in cm by multiplying back by 100, passed through
                        // the layout's centroid routine, and the result is scaled down again.
                        centroid = layout.calcCentroid(CustomProfilePoints(profilo.height*inputedScaledBy, profilo.width * inputedScaledBy, profilo.thickness * inputedScaledBy, profilo.shape));
                        profilo.profileEccentricity = new Vector2(centroid.X / inputedScaledBy, centroid.Y / inputedScaledBy); ;
                    }
                }
                // Writes the centroid back into the input data. A custom profile that skipped the
                // centroid step therefore gets Ys and Zs of 0.
                data.Profile.Ys = (decimal)centroid.X;
                data.Profile.Zs = (decimal)centroid.Y;
            }
            profilo.profileCenter = profileOffset;
            // The assignment both stores the containment result in profileInside and picks the
            // colour: black when every part is inside the plate, pure red otherwise.
            if (profileInside = profileInsidePlate(layout))
            {
                profilo.r = 0; profilo.g = 0; profilo.b = 0; profilo.secondR = 0; profilo.secondG = 0; profilo.secondB = 0;
            }else
            {
                profilo.r = 255; profilo.g = 0; profilo.b = 0; profilo.secondR = 255; profilo.secondG = 0; profilo.secondB = 0;
            }
        }
        
        internal bool profileInsidePlate(Layout layout)
        {
            // Tests in layout-plane coordinates in scene units. Circular profiles (shape 2) become
            // one circle of radius h/2 at the profile centre. Every other profile becomes one
            // polygon per piece returned by GetParallelepipeds, with each vertex's components
            // swapped before use.
            System.Drawing.PointF plateCenter;
            List<Shape> profile = new List<Shape>();
            plateCenter = new System.Drawing.PointF(profileOffset.X,profileOffset.Y);
            if (profilo.shape == 2){
                profile.Add(new CircleShape(plateCenter,profilo.height/2));
            }
            else
                foreach(List<OpenTK.Vector2> parallelepiped in profilo.GetParallelepipeds()){
                    List<System.Drawing.PointF> converted = new List<System.Drawing.PointF>();
                    foreach (OpenTK.Vector2 p in parallelepiped)
                    {
                        converted.Add(new System.Drawing.PointF(p.Y,p.X));
                    }
                    profile.Add(new PolygonShape(plateCenter,converted));
                }
            // The plate itself is centred at the origin.
            plateCenter = new System.Drawing.PointF(0,0);
            Shape plate=null;
            // Plate shape 4 is tested as a circle of piastra.radius. Shape 99 is tested as a
            // circle of plateRadius only when a radius exists. All other cases use the layout
            // corner polygon.
            if (piastra.shape == 4 || (piastra.shape == 99 && plateRadius!=0))
            {

                if (piastra.shape == 99)
                {
                    plate = new CircleShape(plateCenter, plateRadius);
                }
                else
                {
                    plate = new CircleShape(plateCenter, piastra.radius);
                }
            }
            else
            {                
                List<System.Drawing.PointF> plateVertices = new List<System.Drawing.PointF>();
                // Layout corners are scaled here without the X/Y swap, because this test stays in
                // layout orientation.
                for (int i = 0; i < layout.plateCorners.Count; i++)
                {
                    System.Drawing.PointF vertex = new System.Drawing.PointF();
                    vertex.Y= (float)layout.plateCorners[i].Y / inputedScaledBy;
                    vertex.X = (float)layout.plateCorners[i].X / inputedScaledBy;
                    plateVertices.Add(vertex);
                }
                plate = new PolygonShape(plateCenter,plateVertices);
            }
            // Returns false at the first profile piece not inside the plate. An empty profile list
            // yields true.
            foreach(Shape element in profile){
                if (!element.IsInside(plate))
                    return false;
            }
            return true;
        }

        //funzione per rotazione
        internal System.Drawing.PointF Rotate(System.Drawing.PointF point,System.Drawing.PointF pivot,double angle)
        {
            // Standard counter-clockwise rotation by angle radians about the pivot. Example: point
            // (1,0) about (0,0) by π/2 gives about (0,1).
            double ang= Math.Cos(angle);
            double ang2= Math.Sin(angle);
            double dx = (point.X - pivot.X);
            double dy = (point.Y - pivot.Y);
            
            double xx = ((ang) * dx) - ((ang2) * dy) + pivot.X;
            double yy = ((ang2) * dx) + ((ang) * dy) + pivot.Y;
            return new System.Drawing.PointF((float)xx, (float)yy);
        }

        private bool IsPointInPolygon(List<System.Drawing.PointF> polygon, System.Drawing.PointF p)
        {
            double totalAngle = 0;

            for (int i = 0; i < polygon.Count - 1; i++)
            {
                System.Drawing.PointF v1 = new System.Drawing.PointF(polygon[i].X - p.X, polygon[i].Y - p.Y);
                System.Drawing.PointF v2 = new System.Drawing.PointF(polygon[i + 1].X - p.X, polygon[i + 1].Y - p.Y);
                totalAngle += Angle2D(v1.X, v1.Y, v2.X, v2.Y);
            }
            if (Math.Abs(totalAngle) < Math.PI)
            {
                return false;
            }
            return true;
        }

        private double Angle2D(float x1, float y1, float x2, float y2)
        {
            double theta1 = Math.Atan2(y1, x1);
            double theta2 = Math.Atan2(y2, x2);
            double dtheta = theta2 - theta1;
            
            while (dtheta > Math.PI)
                dtheta -= Math.PI*2;
            while (dtheta < -Math.PI)
                dtheta += Math.PI*2;

            return dtheta;
        }

        internal void findRowColMatrix(){
            // Counts the configuration matrix. nAnchorX becomes the number of rows with at least
            // one non-zero entry, and nAnchorZ the largest count of non-zero entries in any single
            // row. Example: [[1,0,1],[0,0,0],[1,1,1]] gives nAnchorX 2 and nAnchorZ 3.
            ancora.nAnchorX = 0;
            ancora.nAnchorZ = 0;
            bool nAnchorX_on=false;
            int rowCount = 0;
            for(int i=0;i<ancora.config.Length;i++){
                for(int j=0;j<ancora.config[i].Length;j++){
                    if (ancora.config[i][j] != 0){
                        rowCount++;
                        nAnchorX_on = true;
                    }
                }
                if(nAnchorX_on)
                {
                    ancora.nAnchorX++;
                    if (rowCount > ancora.nAnchorZ)
                        ancora.nAnchorZ = rowCount;
                    // Reset only after a row that had anchors; an empty row leaves rowCount at 0
                    // anyway.
                    nAnchorX_on = false;
                    rowCount = 0;
                }
            }
        }

        internal void ManageAnchors(Base data)
        {
            // Starts from the anchor-to-edge distances ManageConcrete stored on the previous
            // update. These are replaced when half the plate reaches past the previous border.
            // Example: height 0.4, distBorderC1n 0.15 and anchorSpaceZ 0.2 give anchorQx 0.2 − 0.1
            // = 0.1.
            float anchorQz = ancora.C2n_distance;
            float anchorQx = ancora.C1n_distance;
            float quoteZmin = piastra.height / 2;
            float quoteXmin = piastra.width / 2;
            if (quoteZmin > cemento.distBorderC1n)
                anchorQx = quoteZmin - cemento.anchorSpaceZ / 2;
            if (quoteXmin > cemento.distBorderC2n)
                anchorQz = quoteXmin - cemento.anchorSpaceX / 2;

            // Proportional to the previous draw's Zfit; with Zfit 4 it is 0.2.
            ancora.quoteDistance = 0.05f *(float)Zfit;
            ancora.plateDepth = piastra.depth;
            ancora.anchorQuoteZ = anchorQz;
            ancora.anchorQuoteX = anchorQx;
            // Missing spacings default to 0.3, which is 30 cm; otherwise cm are scaled down, so S1
            // 15 gives 0.15.
            if (data.Anchorplate.S1 == 0) ancora.deltaZ1 = 0.3f; else { ancora.deltaZ1 = (float)data.Anchorplate.S1 / inputedScaledBy; }
            if (data.Anchorplate.S2 == 0) ancora.deltaX1 = 0.3f; else ancora.deltaX1 = (float)data.Anchorplate.S2 / inputedScaledBy;            
            if (data.Anchorplate.li == 0) ancora.anchor_spacing = 0.3f; else ancora.anchor_spacing = (float)data.Anchorplate.li / inputedScaledBy;            
            if (data.Anchorplate.anchorLayoutR == 0) ancora.anchor_radius = 0.3f; else ancora.anchor_radius = (float)data.Anchorplate.anchorLayoutR / inputedScaledBy;
            // Both sides of each direction use the same spacing.
            ancora.deltaZ2 = ancora.deltaZ1;
            ancora.deltaX2 = ancora.deltaX1;

            // For rectangular layouts the anchor span is the distance between the outer anchors.
            // It is 0 for one anchor, twice the spacing for three, and one spacing for any other
            // count. Example: three columns with S2 15 give 0.3. Shape 99 matches no branch and
            // keeps the spans from an earlier update.
            if (piastra.shape == 1 || piastra.shape == 0)
            {
                if (ancora.nAnchorX == 1)
                    cemento.anchorSpaceX = 0;
                else if (ancora.nAnchorX == 3)
                    cemento.anchorSpaceX = ancora.deltaX1 * 2;
                else
                    cemento.anchorSpaceX = ancora.deltaX1;


                if (ancora.nAnchorZ == 1)
                    cemento.anchorSpaceZ = 0;
                else if (ancora.nAnchorZ == 3)
                    cemento.anchorSpaceZ = ancora.deltaZ1 * 2;
                else
                    cemento.anchorSpaceZ = ancora.deltaZ1;
            }
            else if (piastra.shape == 2 || piastra.shape == 4)
            {
                // Example: layout radius 0.1 gives an X span of 0.1 × √3 ≈ 0.1732 and a Z span of
                // 0.2.
                cemento.anchorSpaceX = ancora.anchor_radius * ((float)Math.Sqrt(3) / 2) * 2; //offset della circonferenza
                cemento.anchorSpaceZ = ancora.anchor_radius * 2;                                 //espansione x dovuta alla circonferenza
            }
            else if (piastra.shape == 3)
            {
                // The X span is the height of an equilateral triangle whose side is the spacing.
                // Example: spacing 0.2 gives about 0.1732, with a Z span of 0.2.
                cemento.anchorSpaceX = ancora.anchor_spacing * ((float)Math.Sqrt(3) / 2);
                cemento.anchorSpaceZ = ancora.anchor_spacing;
            }
        }

        internal void ManageLeverArm(Base data)
        {
            // Proportional to the previous draw's Zfit. The lever starts at the plate's lower
            // face, below the origin by the plate depth.
            lever.quoteDistance = 0.2f * (float)Zfit;
            lever.StartingPoint = -piastra.depth;
            // Installations 1 to 3 all take the distance in cm. Only 2 adds the lock nut and only
            // 3 adds mortar. Any other installation value sets both the lever and plate offsets to
            // zero.
            if (data.Leverarm.Installation==1)
            {
                lever.offset=(float)data.Leverarm.Distance/inputedScaledBy;
                piastra.mortar = false;
                lever.lockNut = false;
            }
            else if (data.Leverarm.Installation == 2)
            {
                lever.offset = (float)data.Leverarm.Distance / inputedScaledBy;
                piastra.mortar = false;
                lever.lockNut = true;
            }
            else if (data.Leverarm.Installation == 3)
            {
                lever.offset = (float)data.Leverarm.Distance / inputedScaledBy;
                piastra.mortar = true;
                lever.lockNut = false;
            }
            else { piastra.offset = lever.offset = 0; piastra.mortar = false; lever.lockNut = false; }

            // A lever label is built only when there is a positive offset. Otherwise lblLever
            // keeps an earlier instance, which DrawScene does not use while the offset is 0.
            if (lever.offset > 0)
            {
                if (data.Leverarm.Installation == 1)
                {
                    lblLever = new Label((decimal)data.Leverarm.Distance, "No clamping");
                }
                else if (data.Leverarm.Installation == 2)
                {
                    lblLever = new Label((decimal)data.Leverarm.Distance, "Clamping");
                }
                else if (data.Leverarm.Installation == 3)
                {
                    lblLever = new Label((decimal)data.Leverarm.Distance, "Grouting");
                }
                // The drawn offset is capped at 1, which is 100 cm of input, and the label is
                // marked with type 1. Example: a distance of 150 cm gives 1.5, drawn as 1, while
                // the label keeps showing 150.
                if (lever.offset > 1)
                {
                    lever.offset = 1;
                    lblLever.type = 1;
                }
            }
            // The lever draws the anchors too, so it copies the anchor layout. ManageAnchors must
            // therefore run before this method.
            lever.code = ancora.code;//to draw anchor
            lever.config = ancora.config;
            lever.deltaZ1 = ancora.deltaZ1;lever.deltaZ2 = ancora.deltaZ2;lever.deltaX1 = ancora.deltaX1;lever.deltaX2 = ancora.deltaX2;
            lever.anchor_radius=ancora.anchor_radius;lever.anchor_spacing = ancora.anchor_spacing;
        }

        internal void ManageConcrete(Base data)
        {
            // Proportional to the previous draw's Zfit.
            cemento.quoteDistance = 0.05f * (float)Zfit;
            // The label keeps the entered height even when the drawn depth is capped further down.
            lblConcreteDepth = new Label((decimal)data.Concrete.Height,"concreteheight");
            if (data.Concrete.Height == 0) cemento.depth = 0.1f; else {cemento.depth = (float)data.Concrete.Height/inputedScaledBy ;}
            
            
            // The larger plate side feeds the default border distances of rectangular shapes.
            float plateDiameter2D = Math.Max(piastra.height, piastra.width);
            // An edge value of 6000 or more, or a negative one, is treated as no border. The
            // distance then comes from the plate size. Example for a rectangle of height 0.4 and
            // width 0.6: 0.2 + 0.5 + 0.06 = 0.76.
            if (data.Edge.C1n >= 6000 || data.Edge.C1n < 0)
            {
                cemento.borderC1n = false;                
                if (piastra.shape == 1 || piastra.shape == 0) { cemento.distBorderC1n = piastra.height / 2 + stdBorderDistance + plateDiameter2D * 0.1f; }
                if (piastra.shape == 3) { cemento.distBorderC1n = piastra.side_lenght / 2 + stdBorderDistance + piastra.side_lenght * 0.1f; }
                if (piastra.shape == 2 || piastra.shape == 4) { cemento.distBorderC1n = piastra.radius + stdBorderDistance + piastra.radius * 0.1f; }
                // Shape 99 uses the farthest corner on this side plus 0.5 and 0.3. Min throws on
                // an empty sequence, so the layout needs at least one plate corner.
                if (piastra.shape == 99) { cemento.distBorderC1n = Math.Abs(plateCorners3D.Min(t => t.Z)) + stdBorderDistance + 0.3f; }
            }
            else
            {
                cemento.borderC1n = true;
                // A real edge for shape 99 is measured from the outermost anchor on that side.
                // Example: C1n 20 cm and lowest anchor Z -0.15 give 0.2 + 0.15 = 0.35. Other
                // shapes add half the anchor span from ManageAnchors.
                if (piastra.shape == 99 && anchorCenters.Count!=0) { cemento.distBorderC1n = data.Edge.C1n/inputedScaledBy - anchorCenters.Min(t => t.Z); }
                else { cemento.distBorderC1n = data.Edge.C1n/inputedScaledBy + (cemento.anchorSpaceZ / 2); }
                    
            }            
            // Same rules as C1n, but on the positive Z side, so the largest corner or anchor Z is
            // used.
            if (data.Edge.C1p >= 6000 || data.Edge.C1p < 0)
            {
                cemento.borderC1p = false;
                if (piastra.shape == 1 || piastra.shape == 0) cemento.distBorderC1p = piastra.height / 2 + stdBorderDistance + plateDiameter2D * 0.1f;
                if (piastra.shape == 3) { cemento.distBorderC1p = piastra.side_lenght / 2 + stdBorderDistance + piastra.side_lenght * 0.1f; }
                if (piastra.shape == 2 || piastra.shape == 4) { cemento.distBorderC1p = piastra.radius + stdBorderDistance + piastra.radius * 0.1f; }
                if (piastra.shape == 99) { cemento.distBorderC1p = Math.Abs(plateCorners3D.Max(t => t.Z)) + stdBorderDistance + 0.3f; }
            }
            else
            {
                cemento.borderC1p = true;
                if (piastra.shape == 99 && anchorCenters.Count != 0) { cemento.distBorderC1p = data.Edge.C1p / inputedScaledBy + anchorCenters.Max(t => t.Z); }
                else { cemento.distBorderC1p = data.Edge.C1p/inputedScaledBy + (cemento.anchorSpaceZ / 2); }
            }            
            // The C2 borders follow the same rules along scene X, using width instead of height
            // and anchorSpaceX for the span.
            if (data.Edge.C2n >= 6000 || data.Edge.C2n < 0)
            {
                cemento.borderC2n = false;
                if (piastra.shape == 1 || piastra.shape == 0) cemento.distBorderC2n = piastra.width / 2 + stdBorderDistance + plateDiameter2D * 0.1f;
                if (piastra.shape == 3) { cemento.distBorderC2n = piastra.side_lenght / 2 + stdBorderDistance + piastra.side_lenght * 0.1f; }
                if (piastra.shape == 2 || piastra.shape == 4) { cemento.distBorderC2n = piastra.radius + stdBorderDistance + piastra.radius * 0.1f; }
                if (piastra.shape == 99) { cemento.distBorderC2n = Math.Abs(plateCorners3D.Min(t => t.X)) + stdBorderDistance + 0.3f; }
            }
            else
            {
                cemento.borderC2n = true;
                if (piastra.shape == 99 && anchorCenters.Count != 0) { cemento.distBorderC2n = data.Edge.C2n / inputedScaledBy - anchorCenters.Min(t => t.X); }
                else { cemento.distBorderC2n = data.Edge.C2n/inputedScaledBy +(cemento.anchorSpaceX / 2);}
            }            
            if (data.Edge.C2p >= 6000 || data.Edge.C2p < 0)
            {   
                cemento.borderC2p = false;
                if (piastra.shape == 1 || piastra.shape == 0) cemento.distBorderC2p = piastra.width / 2 + stdBorderDistance + plateDiameter2D * 0.1f;
                if (piastra.shape == 3) { cemento.distBorderC2p = piastra.side_lenght / 2 + stdBorderDistance + piastra.side_lenght * 0.1f; }
                if (piastra.shape == 2 || piastra.shape == 4) { cemento.distBorderC2p = piastra.radius + stdBorderDistance + piastra.radius * 0.1f; }
                if (piastra.shape == 99) { cemento.distBorderC2p = Math.Abs(plateCorners3D.Max(t => t.X)) + stdBorderDistance + 0.3f; }
            }
            else
            {
                cemento.borderC2p = true;
                if (piastra.shape == 99 && anchorCenters.Count != 0) { cemento.distBorderC2p = data.Edge.C2p / inputedScaledBy + anchorCenters.Max(t => t.X); }
                else { cemento.distBorderC2p = data.Edge.C2p / inputedScaledBy + (cemento.anchorSpaceX / 2); }
            }

            // Every edge label is rebuilt here. A missing border shows "∞", and a real one shows
            // its cm value.
            if (cemento.borderC1n == false)
            {
                lblC1n = new Label("∞", 2, "c1n");
            }
            else
                lblC1n = new Label((decimal)data.Edge.C1n, "c1n");
            if (cemento.borderC1p == false)
            {
                lblC1p = new Label("∞", 2, "c1p");
            }
            else
                lblC1p = new Label((decimal)data.Edge.C1p, "c1p");
            if (cemento.borderC2p == false)
            {
                lblC2p = new Label("∞", 2, "c2p");
            }
            else
                lblC2p = new Label((decimal)data.Edge.C2p, "c2p");
            if (cemento.borderC2n == false)
            {
                lblC2n = new Label("∞", 2, "c2n");
            }
            else
                lblC2n = new Label((decimal)data.Edge.C2n, "c2n");
            
            //AREA CONTROLLO CONSISTENZA DATI
            float tmp; 
            // The concrete depth is capped by plate size: half the larger side for rectangles,
            // half the side for shape 3, and the radius otherwise. Example: larger side 0.6 caps
            // depth 0.5 to 0.3 and marks the label with type 1.
            if (piastra.shape == 1 || piastra.shape == 0)
            {
                tmp = plateDiameter2D / 2;                
                if(cemento.depth>tmp){
                    cemento.depth=tmp;
                    lblConcreteDepth.type=1;
                }
            }
            else if (piastra.shape == 3)
            {
                tmp = piastra.side_lenght / 2;
                if (cemento.depth > tmp)
                {
                    cemento.depth = tmp;
                    lblConcreteDepth.type = 1;
                }
            }
            else
            {
                tmp = piastra.radius;
                if (cemento.depth > tmp)
                {
                    cemento.depth = tmp;
                    lblConcreteDepth.type = 1;
                }
            }
            // furtherPoint is 1.7 times the largest absolute corner coordinate on either axis.
            // Example: corners within ±0.3 in X and ±0.2 in Z give 0.51. Real borders beyond this
            // are pulled in, and their labels get type 1; absent borders are left alone.
            float plateWidthUnionHeight = Math.Max(Math.Abs(plateCorners3D.Max(t => t.X)), Math.Abs(plateCorners3D.Min(t => t.X)));
            float furtherPoint = Math.Max(Math.Max(Math.Abs(plateCorners3D.Max(t => t.Z)), Math.Abs(plateCorners3D.Min(t => t.Z))), plateWidthUnionHeight)*1.7f;
            
            if (cemento.borderC2n == true && cemento.distBorderC2n > furtherPoint)
            {
                cemento.distBorderC2n = furtherPoint;
                lblC2n.type = 1;
            }
            if (cemento.borderC2p == true && cemento.distBorderC2p > furtherPoint)
            {
                cemento.distBorderC2p = furtherPoint;
                lblC2p.type = 1;
            }
            
            if (cemento.borderC1n == true && cemento.distBorderC1n > furtherPoint)
            {
                cemento.distBorderC1n = furtherPoint;
                lblC1n.type = 1;              
            }
            if (cemento.borderC1p == true && cemento.distBorderC1p > furtherPoint)
            {
                cemento.distBorderC1p = furtherPoint;
                lblC1p.type = 1;
            }           
            // Distances from the anchors to each border are the border distance minus half the
            // anchor span.
            ancora.C1p_distance = cemento.distBorderC1p -(cemento.anchorSpaceZ/2);
            ancora.C1n_distance =cemento.distBorderC1n - (cemento.anchorSpaceZ / 2);
            if (piastra.shape != 3)
            {
                ancora.C2p_distance = cemento.distBorderC2p - (cemento.anchorSpaceX / 2);
                ancora.C2n_distance = cemento.distBorderC2n - (cemento.anchorSpaceX / 2);
            }
            else
            {
                // For the triangle, (s/2)²/h is s/(2√3), and h minus it is s/√3. Example: spacing
                // 0.2 and h 0.1732 give 0.0577, so C2n is the border minus 0.0577 and C2p is the
                // border minus 0.1155.
                ancora.C2p_distance = cemento.distBorderC2p - cemento.anchorSpaceX + ((ancora.anchor_spacing / 2) * (ancora.anchor_spacing / 2) / cemento.anchorSpaceX);
                ancora.C2n_distance = cemento.distBorderC2n - (ancora.anchor_spacing / 2) * (ancora.anchor_spacing / 2) / cemento.anchorSpaceX;
            }

            // Shape 99 borders were measured from the outermost anchors already, so they are used
            // unchanged.
            if (piastra.shape == 99)
            {
                ancora.C1p_distance = cemento.distBorderC1p;
                ancora.C1n_distance = cemento.distBorderC1n;
                ancora.C2p_distance = cemento.distBorderC2p;
                ancora.C2n_distance = cemento.distBorderC2n;                
            }
            // The positive axes reach past the positive borders by axisOffset × Zfit.
            axis.axisLenghtX = cemento.distBorderC2p + axisOffset * (float)Zfit;
            axis.axisLenghtZ = cemento.distBorderC1p + axisOffset * (float)Zfit;
            axis.axisLenghtY = 0.26f * (float)Zfit;
        }
        /// <summary>
        /// Setup the params for axis, tail and headers
        /// </summary>
        internal void ManageAxis()
        {
            // Every axis and arrow size scales with the previous draw's Zfit. Example: Zfit 4
            // gives a force arrow length of 0.2.
            axis.axisThick=0.0004f * (float)Zfit;
            // This replaces the Y length ManageConcrete set, because Updatescene calls ManageAxis
            // after it.
            axis.axisLenghtY = 0.3f *(float)Zfit;
            axis.forceArrowThick = 0.008f * (float)Zfit;
            axis.forceArrowHeight = 0.022f * (float)Zfit;
            axis.forceThick = 0.0025f * (float)Zfit;
            axis.forceLenght = 0.05f * (float)Zfit;
            axis.forceDist = 0.04f * (float)Zfit;
            axis.momentumRadius = 0.025f * (float)Zfit;
            axis.momentumThick = 0.008f * (float)Zfit;
            axis.momentumDist = 0.09f * (float)Zfit;
            axis.arrowThick = 0.004f * (float)Zfit;
            axis.arrowHeight = 0.011f * (float)Zfit;
            // Code "W" draws no moment arrows, matching the missing moment labels for that code.
            if (ancora.code == "W")
            {
                axis.drawMomentum = false;
            }
            else axis.drawMomentum = true;
        }

        /*-- Material texturing --*/
        /// <summary>
        /// load textures and set each part of the 3D model's texture and color
        /// </summary>
        protected internal void loadtexture(bool NPOT)
        {
            // SetAesthetics runs first, so the texture name fields are assigned before every
            // SetTexture call. The anchors and the axis receive only colours here.
            SetAesthetics();            
            profilo.SetTexture();
            profilo.SetSecondTexture();
            //----
            piastra.SetTexture();
            piastra.SetSecondTexture();
            piastra.SetMortarTexture();
            //----
            lever.SetTexture();
            lever.SetSecondTexture();            
            //---
            cemento.SetTexture();
            cemento.SetSecondTexture();
            this.NPOT = NPOT;
        }

        internal void DrawScene(Base data, ref Camera camera)
        {
            // Components are drawn before any label. Labels are positioned from
            // ancora.anchorCenters after this call.
            ancora.DrawElement(anchorCenters, anchorSlots);
            if (data.Profile.Prof_ID!=0) { profilo.DrawElement(); }
            piastra.DrawElement(plateCorners3D, plateRadius, cemento.distBorderC2p, cemento.distBorderC2n, cemento.distBorderC1p, cemento.distBorderC1n);
            lever.DrawElement(anchorCenters, anchorSlots);
            // The concrete's top sits below the plate and the lever gap. Example: depth 0.02 and
            // offset 0.1 give -0.12.
            cemento.DrawElement(-piastra.depth - lever.offset, cemento.distBorderC2p, cemento.distBorderC2n, cemento.distBorderC1p, cemento.distBorderC1n);            
            // The axis arrows use the DesignLoads values, while the load labels show the displayed
            // combination chosen in ManagePlate.
            axis.DrawElement(data.DesignLoads.Vsd1, data.DesignLoads.Vsd2, data.DesignLoads.Nsd, data.DesignLoads.Msd1, data.DesignLoads.Msd2, data.DesignLoads.Mtsd, profileOffset.X, profileOffset.Y);
            
            // The new scale is four times the largest border distance. Example: borders 0.76,
            // 0.76, 0.86 and 0.86 give Zfit 3.44 and labelDistance about 0.069. Only the labels of
            // this draw and the next update's Manage calls see it.
            double temp1=Math.Max(cemento.distBorderC1n, cemento.distBorderC1p);
            double temp2=Math.Max(cemento.distBorderC2n, cemento.distBorderC2p);
            Zfit = Math.Max(temp1, temp2)*4;
            labelDistance = 0.02f * (float)Zfit;
            /////////////////////
            /// Label setting ///
            /////////////////////
            orderedLabels = new List<Label>();
            pickingLabels = new List<Label>();
            anchorLabels = new List<Label>();

            // Anchor labels are numbered from 1 in the order of the anchor object's list.
            for (int i = 1; i < ancora.anchorCenters.Count + 1; i++)
            {
                Label anchorLabel = new Label(i,"");
                anchorLabels.Add(anchorLabel);
            }
            for (int i = 0; i < ancora.anchorCenters.Count; i++)
            {
                anchorLabels[i].SetLabelParameters(ancora.anchorCenters[i].X, ancora.anchorCenters[i].Y + labelDistance, ancora.anchorCenters[i].Z,0f, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            // Sorted by descending distance from the camera, so farther labels come first and
            // nearer ones are drawn after them.
            anchorLabels.Sort(delegate(Label x, Label y)//ordinamento per distanza dalla camera
            {
                return -1 * x.distFromCamera.CompareTo(y.distFromCamera);
            });
            for (int i = 0; i < ancora.anchorCenters.Count; i++)
            {
                orderedLabels.Add(anchorLabels[i]);
            }
            // Plate size labels depend on shape; shape 0 gets none. The shape 99 radius label is
            // drawn but not added to pickingLabels.
            if (piastra.shape == 1)
            {
                lblRectPlateX.SetLabelParameters(0.0f, labelDistance, piastra.height / 2 + piastra.quoteDistance, labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblRectPlateX);pickingLabels.Add(lblRectPlateX);
                lblRectPlateZ.SetLabelParameters(piastra.width / 2 + piastra.quoteDistance, labelDistance, 0.0f, labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblRectPlateZ);pickingLabels.Add(lblRectPlateZ);
            }
            else if (piastra.shape == 2)
            {
                // 0.866 is about √3/2, the same ratio used for the hexagonal anchor span.
                lblHexCircPlate.SetLabelParameters(piastra.radius + piastra.quoteDistance, labelDistance, (piastra.radius / 0.866f) / 2, labelDistance, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblHexCircPlate); pickingLabels.Add(lblHexCircPlate);
            }
            else if (piastra.shape == 3)
            {
                lblTriPlate.SetLabelParameters((piastra.CO + piastra.OH) / 4, labelDistance, (piastra.side_lenght / 4) + 0.4f, 0.0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblTriPlate); pickingLabels.Add(lblTriPlate);
            }
            else if (piastra.shape == 4)
            {
                lblHexCircPlate.SetLabelParameters(piastra.radius + piastra.quoteDistance, labelDistance, piastra.radius / 2, labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblHexCircPlate); pickingLabels.Add(lblHexCircPlate);
            }
            else if (piastra.shape == 99 && plateRadius != 0)
            {
                lblHexCircPlate.SetLabelParameters(plateRadius + piastra.quoteDistance, labelDistance, plateRadius / 2, labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblHexCircPlate); 
            }
            // The lever label's offset uses the smaller of half the plate width and the C2n
            // border.
            float leverLabelDistance=Math.Min(piastra.width / 2,cemento.distBorderC2n);//calculate some distance to dodge eccess, but im to lazy to calculate the real distance
            
            // Code "W" has no plate depth label, since ManagePlate doesn't create one. Every other
            // code maps to a shape handled below, so lblPlateDepth is positioned before it is
            // added.
            if (ancora.code != "W")
            {
                if (piastra.shape == 1)
                {
                    lblPlateDepth.SetLabelParameters(piastra.width / 2 + piastra.quoteDistance / 2, -piastra.depth / 2 + labelDistance, -piastra.height / 2 - piastra.quoteDistance / 2, labelDistance / 2, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());

                    if (lever.offset > 0) { lblLever.SetLabelParameters(-(leverLabelDistance)-piastra.quoteDistance/2-labelDistance, -piastra.depth/2, piastra.height/2, labelDistance / 2, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi()); orderedLabels.Add(lblLever); pickingLabels.Add(lblLever); }
                }
                else if (piastra.shape == 2)
                {
                    lblPlateDepth.SetLabelParameters(piastra.radius + piastra.quoteDistance / 2 + labelDistance, -piastra.depth / 2, -((piastra.radius + piastra.quoteDistance / 2) / ((float)Math.Sqrt(3) / 2) / 2) - labelDistance, 0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());

                    if (lever.offset > 0) { lblLever.SetLabelParameters(-piastra.radius + piastra.quoteDistance/2, -piastra.depth-lever.offset/2, (piastra.radius + piastra.quoteDistance / 2) / ((float)Math.Sqrt(3) / 2) / 2, labelDistance / 2, camera.GetRadius(), 315, camera.GetTheta(), camera.GetPhi()); orderedLabels.Add(lblLever); pickingLabels.Add(lblLever);}
                }
                else if (piastra.shape == 3)
                {
                    lblPlateDepth.SetLabelParameters((piastra.CO + piastra.quoteDistance / 2 + labelDistance), -piastra.depth / 2, -labelDistance, 0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());

                    if (lever.offset > 0) { lblLever.SetLabelParameters(-piastra.CO/2-piastra.quoteDistance/2, -piastra.depth-lever.offset/2, (piastra.CO- piastra.quoteDistance/2), labelDistance, camera.GetRadius(), 315, camera.GetTheta(), camera.GetPhi()); orderedLabels.Add(lblLever); pickingLabels.Add(lblLever); }
                }
                else if (piastra.shape == 4)
                {
                    lblPlateDepth.SetLabelParameters((piastra.radius + piastra.quoteDistance / 2) * (float)Math.Cos(DegreeToRadian(45)) + labelDistance, -piastra.depth / 2, -(piastra.radius + piastra.quoteDistance / 2) * (float)Math.Sin(DegreeToRadian(45)) - labelDistance,0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());

                    if (lever.offset > 0) { lblLever.SetLabelParameters(-piastra.radius+ piastra.quoteDistance/2, -piastra.depth - lever.offset / 2, piastra.radius - piastra.quoteDistance / 2, labelDistance, camera.GetRadius(), 220, camera.GetTheta(), camera.GetPhi()); orderedLabels.Add(lblLever); pickingLabels.Add(lblLever); }
                }
                else if (piastra.shape == 99 && plateRadius != 0)
                {
                    lblPlateDepth.SetLabelParameters((plateRadius + piastra.quoteDistance / 2) * (float)Math.Cos(DegreeToRadian(45)) + labelDistance,-piastra.depth / 2, -(plateRadius + piastra.quoteDistance / 2) * (float)Math.Sin(DegreeToRadian(45)) - labelDistance, 0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());

                    if (lever.offset > 0) { lblLever.SetLabelParameters(-plateRadius + piastra.quoteDistance / 1.8f, -piastra.depth - lever.offset / 2, plateRadius - piastra.quoteDistance / 1.8f, labelDistance, camera.GetRadius(), 220, camera.GetTheta(), camera.GetPhi()); orderedLabels.Add(lblLever); pickingLabels.Add(lblLever); }                    
                }
                else if (piastra.shape == 99 && plateRadius == 0) {
                    // A shape 99 plate with no radius takes its depth and lever label positions
                    // from the static quote fields.
                    lblPlateDepth.SetLabelParameters(quotePosPlateDepth.X, quotePosPlateDepth.Y, quotePosPlateDepth.Z, 0f, camera.GetRadius(), 30, camera.GetTheta(), camera.GetPhi());

                    if (lever.offset > 0) { lblLever.SetLabelParameters(quotePosPlateMortar.X, quotePosPlateMortar.Y, quotePosPlateMortar.Z, -0.3f, camera.GetRadius(), 280, camera.GetTheta(), camera.GetPhi()); orderedLabels.Add(lblLever); pickingLabels.Add(lblLever); }
                }
                orderedLabels.Add(lblPlateDepth); pickingLabels.Add(lblPlateDepth);
            }
            // Placed beyond the positive X border, halfway down the concrete block, and in front
            // of the negative Z border.
            lblConcreteDepth.SetLabelParameters(cemento.distBorderC2p + cemento.quoteDistance + labelDistance, -piastra.depth - lever.offset - cemento.depth / 2, -cemento.distBorderC1n - labelDistance * 2, 0, camera.GetRadius(), 45, camera.GetTheta(), camera.GetPhi());
            orderedLabels.Add(lblConcreteDepth); pickingLabels.Add(lblConcreteDepth);

            // The load labels sit at the profile centre with the swapped axes. Each is pulled back
            // from its axis end by forceDist and a Zfit-scaled margin.
            lblVsd1.SetLabelParameters(0 + profileOffset.Y, 0.013f * (float)Zfit, 0 + profileOffset.X, axis.axisLenghtZ-axis.forceDist-0.012f * (float)Zfit, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            lblVsd2.SetLabelParameters(0+ profileOffset.Y, 0.013f * (float)Zfit, 0+ profileOffset.X, axis.axisLenghtX - axis.forceDist-0.012f * (float)Zfit, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            lblNsd.SetLabelParameters(0.021f * (float)Zfit + profileOffset.Y, axis.axisLenghtY - axis.forceDist + 0.025f * (float)Zfit, 0 + profileOffset.X, -0.012f * (float)Zfit, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            orderedLabels.Add(lblVsd1); pickingLabels.Add(lblVsd1);
            orderedLabels.Add(lblVsd2); pickingLabels.Add(lblVsd2);
            orderedLabels.Add(lblNsd); pickingLabels.Add(lblNsd);

            // The moment labels exist only for codes other than "W".
            if (ancora.code != "W")
            {
                lblM1.SetLabelParameters(0 + profileOffset.Y,axis.momentumRadius + 0.012f * (float)Zfit, 0 + profileOffset.X, axis.axisLenghtZ - axis.momentumDist, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                lblM2.SetLabelParameters( 0 + profileOffset.Y,axis.momentumRadius + 0.012f * (float)Zfit, 0 + profileOffset.X, axis.axisLenghtX - axis.momentumDist, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblMN.SetLabelParameters(0.04f * (float)Zfit + profileOffset.Y, axis.axisLenghtY - axis.momentumDist - 0 * (float)Zfit, 0 + profileOffset.X, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblM1); pickingLabels.Add(lblM1);
                orderedLabels.Add(lblM2); pickingLabels.Add(lblM2);
                orderedLabels.Add(lblMN); pickingLabels.Add(lblMN);
            }  
            
            // The axis letters sit 0.2 past each axis end and are never pickable.
            lblX.SetLabelParameters(0 + profileOffset.Y,0, 0 + profileOffset.X, axis.axisLenghtX + 0.2f , camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            lblY.SetLabelParameters(0 + profileOffset.Y, axis.axisLenghtY + 0.2f,0 + profileOffset.X, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            lblZ.SetLabelParameters(0 + profileOffset.Y,0, 0 + profileOffset.X, axis.axisLenghtZ + 0.2f, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            orderedLabels.Add(lblX); orderedLabels.Add(lblY); orderedLabels.Add(lblZ);

            if (piastra.shape == 99)
            {
                lblC1p.SetLabelParameters(quotePosC1p.X, quotePosC1p.Y, quotePosC1p.Z, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC1n.SetLabelParameters(quotePosC1n.X, quotePosC1n.Y, quotePosC1n.Z, 0f, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC2p.SetLabelParameters(quotePosC2p.X, quotePosC2p.Y, quotePosC2p.Z, 0f, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                lblC2n.SetLabelParameters(quotePosC2n.X, quotePosC2n.Y, quotePosC2n.Z, 0f, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());

            }

            // The spacing labels are recreated each draw. Their positions use fixed indexes into
            // the anchor object's list, where i is the last anchor. A layout with fewer anchors
            // than an index used throws ArgumentOutOfRangeException.
            if (piastra.shape == 1 || piastra.shape == 0)
            {
                lblS1 = new Label(data.Anchorplate.S1, "s1"); lblS1_2 = new Label(data.Anchorplate.S1, "s1");
                lblS2 = new Label(data.Anchorplate.S2, "s2"); lblS2_2 = new Label(data.Anchorplate.S2, "s2");
                int i = ancora.anchorCenters.Count-1;
                if (ancora.nAnchorZ == 1)
                {
                    lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance,
                    camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    lblC2n.SetLabelParameters(ancora.anchorCenters[0].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance,
                    camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    lblC1p.SetLabelParameters(ancora.anchorCenters[0].X - ancora.anchorQuoteZ - ancora.quoteDistance, 0f, ancora.anchorCenters[0].Z + ancora.C1p_distance / 2, -labelDistance,
                    camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    lblC1n.SetLabelParameters(ancora.anchorCenters[0].X - ancora.anchorQuoteZ - ancora.quoteDistance, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance / 2, -labelDistance,
                    camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                }
                else if (ancora.nAnchorZ == 2)
                {
                    // Type 2 is set when the plate is no longer than the spacing. Example: bfix1
                    // 20 and S1 20 give type 2.
                    if (data.Anchorplate.bfix1 <= data.Anchorplate.S1)
                        lblS1.type = 2;
                    lblS1.SetLabelParameters(ancora.anchorCenters[i].X - ancora.anchorQuoteZ - ancora.quoteDistance, 0f, ancora.anchorCenters[i].Z - ancora.deltaZ1, -labelDistance,
                    camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    orderedLabels.Add(lblS1); pickingLabels.Add(lblS1);
                    lblC1p.SetLabelParameters(ancora.anchorCenters[i].X - ancora.anchorQuoteZ - ancora.quoteDistance, 0f, ancora.anchorCenters[i].Z + ancora.C1p_distance / 2, -labelDistance,
                    camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    lblC1n.SetLabelParameters(ancora.anchorCenters[i - 1].X - ancora.anchorQuoteZ - ancora.quoteDistance, 0f, ancora.anchorCenters[i - 1].Z - ancora.C1n_distance / 2, -labelDistance,
                    camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    if (ancora.nAnchorX == 1)
                    {
                        lblC2p.SetLabelParameters(ancora.anchorCenters[i - 1].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[i - 1].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance,
                        camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblC2n.SetLabelParameters(ancora.anchorCenters[i - 1].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[i - 1].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    }
                    else if (ancora.nAnchorX == 2)
                    {
                        if (data.Anchorplate.bfix2 <= data.Anchorplate.S2)
                            lblS2.type = 2;
                        lblS2.SetLabelParameters(ancora.anchorCenters[i - 1].X + ancora.deltaX1, 0f, ancora.anchorCenters[i - 1].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        orderedLabels.Add(lblS2); pickingLabels.Add(lblS2);
                        lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblC2n.SetLabelParameters(ancora.anchorCenters[i - 1].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[i - 1].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    }
                    else if (ancora.nAnchorX == 3)
                    {
                        // With three columns the check doubles the spacing. Example: bfix2 30 and
                        // S2 15 give type 2 on both labels.
                        if (data.Anchorplate.bfix2 <= (data.Anchorplate.S2 * 2))
                        {
                            lblS2.type = 2;
                            lblS2_2.type = 2;
                        }
                        lblS2.SetLabelParameters(ancora.anchorCenters[i - 1].X + ancora.deltaX1 / 2, 0f, ancora.anchorCenters[i - 1].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblS2_2.SetLabelParameters(ancora.anchorCenters[2].X + ancora.deltaX1 / 2, 0f, ancora.anchorCenters[2].Z - ancora.anchorQuoteZ - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        orderedLabels.Add(lblS2); orderedLabels.Add(lblS2_2); pickingLabels.Add(lblS2); pickingLabels.Add(lblS2_2);
                        lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.anchorQuoteZ - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblC2n.SetLabelParameters(ancora.anchorCenters[4].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[4].Z - ancora.anchorQuoteZ - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    }

                }
                else if (ancora.nAnchorZ == 3)
                {
                    // With three rows, the two S1 labels sit between the last anchor and the one
                    // before it, each half a spacing back. The check uses twice S1.
                    if (data.Anchorplate.bfix1 <= (data.Anchorplate.S1 * 2))
                    {
                        lblS1.type = 2;
                        lblS1_2.type = 2;
                    }
                    lblS1.SetLabelParameters(ancora.anchorCenters[i].X - ancora.anchorQuoteZ - ancora.quoteDistance, 0f, ancora.anchorCenters[i].Z - ancora.deltaZ1 / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    lblS1_2.SetLabelParameters(ancora.anchorCenters[i - 1].X - ancora.anchorQuoteZ - ancora.quoteDistance, 0f, ancora.anchorCenters[i - 1].Z - ancora.deltaZ1 / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    orderedLabels.Add(lblS1); orderedLabels.Add(lblS1_2); pickingLabels.Add(lblS1); pickingLabels.Add(lblS1_2);
                    lblC1p.SetLabelParameters(ancora.anchorCenters[i].X - ancora.anchorQuoteZ - ancora.quoteDistance, 0f, ancora.anchorCenters[i].Z + ancora.C1p_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    lblC1n.SetLabelParameters(ancora.anchorCenters[i - 2].X - ancora.anchorQuoteZ - ancora.quoteDistance, 0f, ancora.anchorCenters[i - 2].Z - ancora.C1n_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                    if (ancora.nAnchorX == 1)
                    {
                        lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblC2n.SetLabelParameters(ancora.anchorCenters[0].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    }
                    else if (ancora.nAnchorX == 2)
                    {
                        if (data.Anchorplate.bfix2 <= data.Anchorplate.S2)
                            lblS2.type = 2;
                        lblS2.SetLabelParameters(ancora.anchorCenters[3].X + ancora.deltaX1, 0f, ancora.anchorCenters[3].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        orderedLabels.Add(lblS2); pickingLabels.Add(lblS2);
                        lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        lblC2n.SetLabelParameters(ancora.anchorCenters[3].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[3].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                    }
                    else if (ancora.nAnchorX == 3)
                    {
                        if (data.Anchorplate.bfix2 <= (data.Anchorplate.S2 * 2))
                        {
                            lblS2.type = 2;
                            lblS2_2.type = 2;
                        }
                        lblS2.SetLabelParameters(ancora.anchorCenters[i - 2].X + ancora.deltaX1 / 2, 0f, ancora.anchorCenters[i - 2].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        orderedLabels.Add(lblS2); pickingLabels.Add(lblS2);
                        if (ancora.code == "F")
                        {
                            lblS2_2.SetLabelParameters(ancora.anchorCenters[3].X + ancora.deltaX1 / 2, 0f, ancora.anchorCenters[3].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                            orderedLabels.Add(lblS2_2); pickingLabels.Add(lblS2_2);
                            lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                            lblC2n.SetLabelParameters(ancora.anchorCenters[i - 2].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[i - 2].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        }
                        else
                        {
                            lblS2_2.SetLabelParameters(ancora.anchorCenters[3].X + ancora.deltaX1 / 2, 0f, ancora.anchorCenters[3].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                            orderedLabels.Add(lblS2_2); pickingLabels.Add(lblS2_2);
                            lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                            lblC2n.SetLabelParameters(ancora.anchorCenters[i - 2].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[i - 2].Z - ancora.anchorQuoteX - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                        }


                    }
                }
            }
            else if (piastra.shape == 2 || piastra.shape == 4)
            {
                // Half the hexagon's flat-to-flat extent. Example: layout radius 0.1 gives about
                // 0.0866, and it pushes the labels outside the anchors.
                float segmentHmin = ancora.anchor_radius * (float)Math.Sqrt(3) / 2;
                lblHexCircSpacing = new Label(data.Anchorplate.anchorLayoutR, "layoutR");
                // Type 2 is set when the plate radius does not exceed the anchor layout radius.
                if (data.Anchorplate.basePlateR <= data.Anchorplate.anchorLayoutR)
                    lblHexCircSpacing.type = 2;
                lblHexCircSpacing.SetLabelParameters(ancora.anchorCenters[2].X - ancora.C2n_distance - segmentHmin - ancora.quoteDistance, 0f, ancora.anchorCenters[2].Z / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblHexCircSpacing); pickingLabels.Add(lblHexCircSpacing);

                lblC1n.SetLabelParameters(ancora.anchorCenters[2].X - ancora.C2n_distance - segmentHmin - ancora.quoteDistance, 0f, ancora.anchorCenters[2].Z - ancora.C1n_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC1p.SetLabelParameters(ancora.anchorCenters[3].X - ancora.C2n_distance - segmentHmin - ancora.quoteDistance, 0f, ancora.anchorCenters[3].Z + ancora.C1p_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC2n.SetLabelParameters(ancora.anchorCenters[4].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[4].Z - ancora.C1n_distance - segmentHmin / 2 - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - segmentHmin / 2 - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            else if (piastra.shape == 3)
            {
                // Type 2 is set when the triangle side does not exceed the anchor spacing.
                lblTriSpacing = new Label(data.Anchorplate.li, "li");
                if (data.Anchorplate.le <= data.Anchorplate.li)
                    lblTriSpacing.type = 2;
                lblTriSpacing.SetLabelParameters(ancora.anchorCenters[2].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[2].Z - ancora.anchor_spacing / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblTriSpacing); pickingLabels.Add(lblTriSpacing);

                lblC1n.SetLabelParameters(ancora.anchorCenters[1].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[1].Z - ancora.C1n_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC1p.SetLabelParameters(ancora.anchorCenters[2].X - ancora.C2n_distance - ancora.quoteDistance, 0f, ancora.anchorCenters[2].Z + ancora.C1p_distance / 2, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                lblC2n.SetLabelParameters(ancora.anchorCenters[1].X - ancora.C2n_distance / 2, 0f, ancora.anchorCenters[1].Z - ancora.C1n_distance - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
                lblC2p.SetLabelParameters(ancora.anchorCenters[0].X + ancora.C2p_distance / 2, 0f, ancora.anchorCenters[0].Z - ancora.C1n_distance - ancora.anchor_spacing / 2 - ancora.quoteDistance, -labelDistance, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }

            // The four edge labels are drawn and pickable for every shape.
            orderedLabels.Add(lblC2p); pickingLabels.Add(lblC2p); orderedLabels.Add(lblC2n); pickingLabels.Add(lblC2n); orderedLabels.Add(lblC1p); pickingLabels.Add(lblC1p); orderedLabels.Add(lblC1n); pickingLabels.Add(lblC1n);

            // Final painter's order: farthest label first. CleanAll runs right after drawing, so
            // every texture id held by a label field is deleted within the same call.
            orderedLabels.Sort(delegate(Label x, Label y)//SORT BY DISTANCE FOR CLOSER LABELS TO ME
            {
                return -1 * x.distFromCamera.CompareTo(y.distFromCamera);
            });
            for (int i = 0; i < orderedLabels.Count; i++)
            {
                orderedLabels[i].DrawLabel(NPOT);
            }CleanAll();
        }
        /// <summary>
        /// Only names and RGB values from 0 to 255 are set here. The textures themselves load in
        /// loadtexture.
        /// </summary>
        private void SetAesthetics()
        {
            profilo.textureName = "profile";profilo.secondTextureName = "profilecap";
            piastra.textureName = "plate";piastra.secondTextureName = "platecap";piastra.mortarTextureName="mortar";
            cemento.textureName = "concrete"; cemento.secondTextureName = "concretecap";
            lever.textureName = "lever"; lever.secondTextureName = "lever1";




            // The anchors get a dark red and a bright red; the lever uses full alpha and the same
            // reds.
            ancora.r = 200; ancora.g = 0; ancora.b = 0; ancora.secondR = 255; ancora.secondG = 0; ancora.secondB = 0;
            axis.r = 000; axis.g = 50; axis.b = 0; axis.secondR = 181; axis.secondG = 222; axis.secondB = 181;axis.forceR=158;axis.forceG=233;axis.forceB=158;//alpha
            axis.momentR = 255; axis.momentG = 201; axis.momentB = 153;
            lever.alpha = 255; lever.r = 255; lever.g = 000; lever.b = 000; lever.secondAlpha = 255; lever.secondR = 255; lever.secondG = 000; lever.secondB = 000; lever.leverAlpha = 255; lever.leverR = 200; lever.leverG = 000; lever.leverB = 000;
        }
        /// <summary>
        /// Deletes the GL texture of every label field that is not null. This includes labels left
        /// over from earlier updates that this draw did not use, and then each anchor number label.
        /// </summary>
        private void CleanAll()//PER RIMOZIONE LABELS EX BUG
        {
            if (lblRectPlateX != null)
                GL.DeleteTexture(lblRectPlateX.id);
            if (lblRectPlateZ != null)
                GL.DeleteTexture(lblRectPlateZ.id);
            if (lblTriPlate != null)
                GL.DeleteTexture(lblTriPlate.id);
            if (lblPlateDepth != null)
                GL.DeleteTexture(lblPlateDepth.id);
            if (lblLever != null)
                GL.DeleteTexture(lblLever.id);
            if (lblConcreteDepth != null)
                GL.DeleteTexture(lblConcreteDepth.id);
            if (lblX != null)
                GL.DeleteTexture(lblX.id);
            if (lblY != null)
                GL.DeleteTexture(lblY.id);
            if (lblZ != null)
                GL.DeleteTexture(lblZ.id);
            if (lblVsd1 != null)
                GL.DeleteTexture(lblVsd1.id);
            if (lblVsd2 != null)
                GL.DeleteTexture(lblVsd2.id);
            if (lblNsd != null)
                GL.DeleteTexture(lblNsd.id);
            if (lblM1 != null)
                GL.DeleteTexture(lblM1.id);
            if (lblM2 != null)
                GL.DeleteTexture(lblM2.id);
            if (lblMN != null)
                GL.DeleteTexture(lblMN.id);
            if (lblTriSpacing != null)
                GL.DeleteTexture(lblTriSpacing.id);
            if (lblC1p != null)
                GL.DeleteTexture(lblC1p.id);
            if (lblC1n != null)
                GL.DeleteTexture(lblC1n.id);
            if (lblC2p != null)
                GL.DeleteTexture(lblC2p.id);
            if (lblC2n != null)
                GL.DeleteTexture(lblC2n.id);
            if (lblHexCircPlate != null)
                GL.DeleteTexture(lblHexCircPlate.id);
            if (lblS1 != null)
                GL.DeleteTexture(lblS1.id);
            if (lblS1_2 != null)
                GL.DeleteTexture(lblS1_2.id);
            if (lblS2 != null)
                GL.DeleteTexture(lblS2.id);
            if (lblS2_2 != null)
                GL.DeleteTexture(lblS2_2.id);
            if (lblHexCircSpacing != null)
                GL.DeleteTexture(lblHexCircSpacing.id);
            // The bound is the anchor object's list count, which is the same count DrawScene used
            // to create anchorLabels.
            for (int i = 0; i < ancora.anchorCenters.Count; ++i)
                if (anchorLabels != null)
                    GL.DeleteTexture(anchorLabels[i].id);
        // Forces a garbage collection after each draw.
        GC.Collect();
        }

        /// <summary>
        /// update every element which composes the scene
        /// </summary>
        public void Updatescene(Base data, Layout layout, ref Camera camera)
        {            
            // The order is required. ConvertLayout supplies profileOffset, plate corners and
            // anchor centres. ManagePlate sets shape, depth and counts for ManageAnchors.
            // ManageAnchors fills the spacings ManageLeverArm copies and the spans ManageConcrete
            // uses. ManageAxis must follow ManageConcrete, and DrawScene runs last to refresh
            // Zfit.
            ConvertLayout(data, layout);
            ManagePlate(data); ManageProfile(data,layout); ManageAnchors(data);ManageLeverArm(data); ManageConcrete(data); ManageAxis();            
            DrawScene(data, ref camera);            
        }

        /// <summary>
        /// to erase al the texture when the form is closed
        /// </summary>
        public void disposeTexture()
        {
            // Frees the component textures; it is meant for when the rendering surface goes away.
            GL.DeleteTexture(profilo.id); GL.DeleteTexture(profilo.id2);
            GL.DeleteTexture(piastra.id); GL.DeleteTexture(piastra.id2);GL.DeleteTexture(piastra.mortar_id);
            GL.DeleteTexture(ancora.id);  GL.DeleteTexture(ancora.id2);
            GL.DeleteTexture(lever.id); GL.DeleteTexture(lever.id2);
            GL.DeleteTexture(cemento.id); GL.DeleteTexture(cemento.id2);
        }

        /// <summary>
        /// Builds the outline, in cm, that ManageProfile's centroid step uses. Example: a C shape
        /// with h 10, w 5 and t 1 gives (0,10), (1,10), (1,1), (5,1), (5,0), (0,0). Any shape other
        /// than 4, 5 or 6 returns an empty list.
        /// </summary>
        private List<System.Drawing.PointF> CustomProfilePoints(float h, float w, float t, int shape)
        {
            List<System.Drawing.PointF> points = new List<System.Drawing.PointF>();
            switch (shape)
            {
                case 4: // C custom
                    points.Add(new System.Drawing.PointF(0, h));
                    points.Add(new System.Drawing.PointF(t, h));
                    points.Add(new System.Drawing.PointF(t, t));
                    points.Add(new System.Drawing.PointF(w, t));
                    points.Add(new System.Drawing.PointF(w, 0));
                    points.Add(new System.Drawing.PointF(0, 0));
                    break;
                // The T outline is centred on X from -h/2 to h/2. It runs in Y from -t/2 up to w,
                // with a notch of width h − 2t between the two legs.
                case 5: // T
                    points.Add(new System.Drawing.PointF(-(h /2), -(t /2)));
                    points.Add(new System.Drawing.PointF(-(h / 2), w));
                    points.Add(new System.Drawing.PointF(-(h / 2) + t, w));
                    points.Add(new System.Drawing.PointF(-(h / 2) + t, t / 2));
                    points.Add(new System.Drawing.PointF((h / 2) - t, t / 2));
                    points.Add(new System.Drawing.PointF((h / 2) - t, w));
                    points.Add(new System.Drawing.PointF((h / 2), w));
                    points.Add(new System.Drawing.PointF((h / 2), -(t / 2)));
                    break;
                // The L outline is centred on X across the width. It has a base of thickness t and
                // an upright of width t rising to h.
                case 6: // L
                    points.Add(new System.Drawing.PointF(-(w /2), 0));
                    points.Add(new System.Drawing.PointF(-(w / 2), t));
                    points.Add(new System.Drawing.PointF(-(t / 2), t));
                    points.Add(new System.Drawing.PointF(-(t / 2), h));
                    points.Add(new System.Drawing.PointF(t / 2, h));
                    points.Add(new System.Drawing.PointF(t / 2, t));
                    points.Add(new System.Drawing.PointF(w / 2, t));
                    points.Add(new System.Drawing.PointF(w / 2, 0));
                    break;
            }
            return points;
        }
  }
}
