/*
 * Builds and draws one frame of a 3D view of a concrete element, with its supports, axes and
 * dimension labels, using OpenGL, and lets the caller hit-test those labels with the mouse.
 * DrawScene runs a fixed sequence of steps. It loads textures and converts the input lengths in
 * designData into scene units on the Concrete object. It then derives a zoom value from those
 * sizes, draws the concrete, supports and axes, builds labels positioned from the same sizes,
 * draws the labels sorted by camera distance and finally deletes the textures. Each step reads
 * values written by earlier ones, so the order matters. The labels built in a frame stay in
 * pickingLabels for clickOnLabel until the next frame replaces them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonData;
using ZALDETIX.Project;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace ZALDETIX.Graphics3D
{
    /// <summary>
    /// Classe di gestione della scena 3D
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Divisor for input lengths. Most lengths are divided by 4 and then by this value, so an
        /// input of 400 becomes 1 scene unit. ribDistance and the case 2 rib distances skip the
        /// division by 4.
        /// </summary>
        private const float inputedScaledBy = 100;  //viene utilizzato nel caso di valori compresi tra 0 e 10
        private const float stdBorderDistance = 1;  //viene utilizzato nel caso di distanza dal bordo non valorizzata
        private const float axisOffset = 0.18f; //spessore degli assi
        /// <summary>
        /// ManageConcrete recomputes this on every frame as the design case enum value plus 1.
        /// Because it is static, it is shared by every Scene instance and can be read elsewhere in
        /// the assembly.
        /// </summary>
        internal static int designCase = 0;     //1=Design Inglese; 2=Design spinto a rottura
        internal static Vector3 fixed_origin = new Vector3(0, 0, 0);    //posizione centro scena
        internal static float epsilon = 0.0001f;    //variabile di controllo numerico
        /// <summary>
        /// SetZoomFit sets this on every frame to eight times the largest concrete border distance,
        /// and ManageAxis scales the arrow sizes by it.
        /// </summary>
        internal static double Zfit   //ingrandimento di ambientazione
        {
            get;
            set;
        }

        /// <summary>
        /// Texture support flag stored by loadtexture and passed to every label's DrawLabel call.
        /// </summary>
        private bool NPOT;

        private Concrete cemento;
        private Support support;
        private Axis axis;
        private Label lblX, lblY, lblZ;
        private Label lblConcreteDepth, lblConcreteBorderXp, lblConcreteBorderXn, lblConcreteBorderYp, lblConcreteBorderYn, lblS1, lblS2;
        /// <summary>
        /// ManageLabels rebuilds both lists on every frame. orderedLabels holds every label to
        /// draw, including the axis letters, while pickingLabels holds only the dimension labels
        /// that clickOnLabel may return.
        /// </summary>
        private List<Label> orderedLabels, pickingLabels;
        /// <summary>
        /// Spacing step, in scene units, used to push labels away from the geometry; positions use
        /// it once or three times over.
        /// </summary>
        private float labelDistance = 0.5f;

        private List<Vector3> anchorCenters = new List<Vector3>();
        private List<int> anchorSlots = new List<int>();
        private List<Vector3> plateCorners3D = new List<Vector3>();

        /// <summary>
        /// Costruttore
        /// </summary>
        public Scene()
        {
            // The three drawable parts are created once and reused; each frame overwrites their
            // sizes instead of creating new objects.
            cemento = new Concrete();
            support = new Support();
            axis = new Axis();
        }

        /// <summary>
        /// Disegno della scena
        /// </summary>
        /// <param name="data"></param>
        internal void DrawScene(Base data, ref Camera camera)
        {
            // Pulisco lo schermo
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            // Passing the stored NPOT field back in leaves the flag unchanged. This call sets the
            // texture names and runs the concrete texture calls, and CleanAll deletes those
            // textures at the end of the frame.
            loadtexture(NPOT);

            //Gestisco la scena
            ManageConcrete(data);
            // Must follow ManageConcrete, which fills in the border distances read here;
            // ManageAxis later depends on the Zfit produced.
            Zfit = SetZoomFit();
            // Besides the colour, this sets anchorSpaceX and anchorSpaceZ, which the concrete draw
            // call, the support draw call and the label positions all read.
            SetConcreteColor(data);

            cemento.DrawElement(0, cemento.distBorderC1p, cemento.distBorderC1n, cemento.distBorderC2p, cemento.distBorderC2n, data);

            // Must run before ManageAxis, which sizes the X and Z axes from support.beamsSpaceX
            // and beamsSpaceZ.
            ManageSupports(data);

            support.DrawElement(cemento.distBorderC2p, cemento.distBorderC1n, cemento.anchorSpaceX, cemento.anchorSpaceZ, cemento.depth);
            ManageAxis(data);

            axis.DrawElement((decimal)data.designData.weight, 0, 0, cemento.depth + 0.5f);

            //Gestisco le etichette delle misure e degli assi
            ManageLabels(camera, data);

            //Elenco delle etichette e ordinamento
            orderedLabels.Sort((x, y) => x.distFromCamera.CompareTo(y.distFromCamera));
            // After the sort just above, labels are drawn in ascending distFromCamera order, so
            // the nearest label is drawn first and the farthest last.
            for (int i = 0; i < orderedLabels.Count; i++)
            {
                orderedLabels[i].DrawLabel(NPOT);
            }

            //Pulizia delle texture
            CleanAll();
        }

        /// <summary>
        /// Gestione appoggi
        /// </summary>
        /// <param name="data"></param>
        private void ManageSupports(Base data)
        {
            // The support type copies the concrete type, so ManageConcrete must already have run
            // in this frame.
            support.type = cemento.type;
            // Any value other than n3 gives four anchorage points.
            if (data.designData.anchoragePoints == AnchoragePoints.n3)
            {
                support.anchorage_points = 3;
            }
            else
            {
                support.anchorage_points = 4;
            }

            // Uses the same scaling as SetConcreteColor uses for the anchor spacing: s1 = 400
            // gives 400 / 4 / 100 = 1.0.
            support.beamsSpaceX = (float)data.designData.s1 / 4 / inputedScaledBy;
            support.beamsSpaceZ = (float)data.designData.s2 / 4 / inputedScaledBy;

            support.startingPointY = 0;
        }

        /// <summary>
        /// Impostazione colore e interassi del calcestruzzo
        /// </summary>
        /// <param name="data"></param>
        private void SetConcreteColor(Base data)
        {
            // The concrete gets RGB 211, 211, 211 in every design case.
            cemento.r = 211;
            cemento.g = 211;
            cemento.b = 211;

            cemento.anchorSpaceX = (float)data.designData.s1 / 4 / inputedScaledBy;
            cemento.anchorSpaceZ = (float)data.designData.s2 / 4 / inputedScaledBy;
        }

        /// <summary>
        /// Funzione che imposta la distanza dell'operatore in base ai dati di input
        /// </summary>
        /// <returns></returns>
        private double SetZoomFit()
        {
            // Takes the largest of the four border distances and multiplies it by 8. For example,
            // borders of 0.5, 2.5, 0.75 and 0.5 give 2.5 * 8 = 20.
            double borderBeamNegative = Math.Max(cemento.distBorderC1n, cemento.distBorderC1p);
            double borderBeamPositive = Math.Max(cemento.distBorderC2n, cemento.distBorderC2p);
            return Math.Max(borderBeamNegative, borderBeamPositive) * 8;
        }

        private float DegreeToRadian(float angle)
        {
            // 180 degrees gives PI radians.
            return (float)Math.PI * angle / 180.0f;
        }

        private float RadianToDegree(float angle)
        {
            // PI radians gives 180 degrees.
            return angle * (180.0f / (float)Math.PI);
        }

        /// <summary>
        /// Imposta gli ingombri del cemento
        /// </summary>
        /// <param name="data"></param>
        internal void ManageConcrete(Base data)
        {

            // Shifting the enum value by one yields type 1, 2 or 3, which selects among the three
            // branches below. Any type other than 1 or 2 falls into the last branch.
            designCase = (int)data.designData.designCase + 1;
            cemento.type = designCase;          //type = 1 Ing; 2 vincolato; 3 appoggiato;
            // Divided by 100 only, not 400, so s1 = 400 gives a rib distance of 4.0.
            cemento.ribDistance = (float)data.designData.s1 / inputedScaledBy;

            // Depth is H / 400 below 500 and fixed at 1.25 from 500 up, which equals the formula's
            // value at H = 500. H = 300 gives 0.75, and H = 0 is given 0.01, keeping the depth
            // non-zero.
            if (data.designData.H == 0)
            {
                cemento.depth = 0.01f;    //Profondità di trave
            }
            else if (data.designData.H < 500)
            {
                cemento.depth = (float)data.designData.H / 4 / inputedScaledBy;    //Profondità di trave
            }
            else
            {
                cemento.depth = 1.25f;
            }

            // In each branch, an edge of 6000 or more, or a negative edge, means no concrete edge
            // on that side: the border flag becomes false and a default distance is used. Case 1
            // scales edges in [0, 1000) by 1/400, so edgeXn = 200 gives 0.5, and uses 2.5 for
            // edges from 1000 up to 6000.
            if (cemento.type == 1) //MtrInglese
            {
                if (data.designData.edgeXn >= 6000 || data.designData.edgeXn < 0)    //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    cemento.borderC1n = false;    //filo conc sx
                    cemento.distBorderC1n = 2.5f;
                }
                else
                {
                    cemento.borderC1n = true;    //filo conc sx
                    try
                    {
                        // The negative check repeats the one above, so only the 1000 upper bound
                        // decides between the scaled value and 2.5.
                        if ((data.designData.edgeXn < 1000) && (data.designData.edgeXn >= 0))
                        {
                            cemento.distBorderC1n = (float)data.designData.edgeXn / 4 / inputedScaledBy;
                        }
                        else
                        {
                            cemento.distBorderC1n = 2.5f;
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
                if (data.designData.edgeXp >= 6000 || data.designData.edgeXp < 0)   //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    cemento.borderC1p = false;    //filo conc sx
                    cemento.distBorderC1p = 2.5f;
                }
                else
                {
                    cemento.borderC1p = true;    //filo conc sx
                    try
                    {
                        if ((data.designData.edgeXp < 1000) && (data.designData.edgeXp >= 0))
                        {
                            cemento.distBorderC1p = (float)data.designData.edgeXp / 4 / inputedScaledBy;
                        }
                        else
                        {
                            cemento.distBorderC1p = 2.5f;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                if (data.designData.edgeYn >= 6000 || data.designData.edgeYn < 0)   //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    cemento.borderC2n = false;    //filo conc sx
                    cemento.distBorderC2n = 2.5f;
                }
                else
                {
                    cemento.borderC2n = true;    //filo conc sx
                    try
                    {
                        if ((data.designData.edgeYn < 1000) && (data.designData.edgeYn >= 0))
                        {
                            cemento.distBorderC2n = (float)data.designData.edgeYn / 4 / inputedScaledBy;
                        }
                        else
                        {
                            cemento.distBorderC2n = 2.5f;
                        }
                    }
                    catch (Exception)
                    {
                    }

                }

                if (data.designData.edgeYp >= 6000 || data.designData.edgeYp < 0)   //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    cemento.borderC2p = false;    //filo conc sx
                    cemento.distBorderC2p = 2.5f;
                }
                else
                {
                    cemento.borderC2p = true;    //filo conc sx
                    try
                    {
                        if ((data.designData.edgeYp < 1000) && (data.designData.edgeYp >= 0))
                        {
                            cemento.distBorderC2p = (float)data.designData.edgeYp / 4 / inputedScaledBy;
                        }
                        else
                        {
                            cemento.distBorderC2p = 2.5f;
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
            }

            else if (cemento.type == 2) //MtrCaratt
            {

                // Case 2 first forces both X borders off at 2.5. Only edgeXn can switch borderC1n
                // back on, while borderC1p stays false and the X edges only feed the rib
                // distances.
                cemento.borderC1n = false;    //filo conc sx
                cemento.distBorderC1n = 2.5f;

                cemento.borderC1p = false;    //filo conc sx
                cemento.distBorderC1p = 2.5f;

                if (data.designData.edgeXn >= 6000 || data.designData.edgeXn < 0)   //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    // With no negative X edge, only the negative-side rib distance is set, to the
                    // 2.5 default; distBorderC1pRib keeps the value it already had.
                    cemento.distBorderC1nRib = cemento.distBorderC1n;
                }
                else
                {
                    cemento.borderC1n = true;    //filo conc sx
                    try
                    {
                        // When edgeXn is in [0, 1000), both rib distances come from the raw edges
                        // divided by 100 only, so edgeXn = 200 gives 2.0. Otherwise they copy the
                        // 2.5 defaults set above.
                        if ((data.designData.edgeXn < 1000) && (data.designData.edgeXn >= 0))
                        {
                            cemento.distBorderC1nRib = (float)data.designData.edgeXn / inputedScaledBy;
                            cemento.distBorderC1pRib = (float)data.designData.edgeXp / inputedScaledBy;
                        }
                        else
                        {
                            cemento.distBorderC1nRib = cemento.distBorderC1n;
                            cemento.distBorderC1pRib = cemento.distBorderC1p;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // In case 2, Y edges in range are scaled by 1/400 with no cap below 6000, unlike
                // case 1: edgeYn = 5000 gives 12.5.
                if (data.designData.edgeYn >= 6000 || data.designData.edgeYn < 0)   //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    cemento.borderC2n = false;    //filo conc sx
                    cemento.distBorderC2n = 2.5f;
                }
                else
                {
                    cemento.borderC2n = true;    //filo conc sx
                    cemento.distBorderC2n = (float)data.designData.edgeYn / 4 / inputedScaledBy;
                }

                if (data.designData.edgeYp >= 6000 || data.designData.edgeYp < 0)   //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    cemento.borderC2p = false;    //filo conc sx
                    cemento.distBorderC2p = 2.5f;
                }
                else
                {
                    cemento.borderC2p = true;    //filo conc sx
                    cemento.distBorderC2p = (float)data.designData.edgeYp / 4 / inputedScaledBy;
                }
            }

            else    //MtrAppoggiata
            {

                // Case 3 caps the X edges at 1500 instead of 1000, so edgeXn = 1200 gives 3.0 here
                // but 2.5 in case 1.
                if (data.designData.edgeXn >= 6000 || data.designData.edgeXn < 0)   //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    cemento.borderC1n = false;    //filo conc sx
                    cemento.distBorderC1n = 2.5f;
                }
                else
                {
                    cemento.borderC1n = true;    //filo conc sx
                    try
                    {
                        if ((data.designData.edgeXn < 1500) && (data.designData.edgeXn >= 0))
                        {
                            cemento.distBorderC1n = (float)data.designData.edgeXn / 4 / inputedScaledBy;
                        }
                        else
                        {
                            cemento.distBorderC1n = 2.5f;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                if (data.designData.edgeXp >= 6000 || data.designData.edgeXp < 0)   //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    cemento.borderC1p = false;    //filo conc sx
                    cemento.distBorderC1p = 2.5f;
                }
                else
                {
                    cemento.borderC1p = true;    //filo conc sx
                    try
                    {
                        if ((data.designData.edgeXp < 1500) && (data.designData.edgeXp >= 0))
                        {
                            cemento.distBorderC1p = (float)data.designData.edgeXp / 4 / inputedScaledBy;
                        }
                        else
                        {
                            cemento.distBorderC1p = 2.5f;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // In case 3 a missing Y edge defaults to 3.7 rather than the 2.5 used elsewhere.
                if (data.designData.edgeYn >= 6000 || data.designData.edgeYn < 0)   //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    cemento.borderC2n = false;    //filo conc sx
                    cemento.distBorderC2n = 3.7f;
                }
                else
                {
                    cemento.borderC2n = true;    //filo conc sx
                    try
                    {
                        // The Y distance also includes the anchor spacing: s2 for three points,
                        // 1.5 * s2 for four. With edgeYn = 200 and s2 = 400, that is 600 / 400 =
                        // 1.5 or 800 / 400 = 2.0.
                        if (data.designData.anchoragePoints == AnchoragePoints.n3)
                        {
                            cemento.distBorderC2n = ((float)data.designData.edgeYn + (float)data.designData.s2) / 4 / inputedScaledBy;
                        }
                        else
                        {
                            cemento.distBorderC2n = ((float)data.designData.edgeYn + (float)data.designData.s2 * 1.5f) / 4 / inputedScaledBy;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                if (data.designData.edgeYp >= 6000 || data.designData.edgeYp < 0)   //se vale 2.147e^9 allora quel valore è + infinito; se < 0 neppure valore editabile per trave cant dx
                {
                    cemento.borderC2p = false;    //filo conc sx
                    cemento.distBorderC2p = 3.7f;
                }
                else
                {
                    cemento.borderC2p = true;    //filo conc sx
                    try
                    {
                        if (data.designData.anchoragePoints == AnchoragePoints.n3)
                        {
                            cemento.distBorderC2p = ((float)data.designData.edgeYp + (float)data.designData.s2) / 4 / inputedScaledBy;
                        }
                        else
                        {
                            cemento.distBorderC2p = ((float)data.designData.edgeYp + (float)data.designData.s2 * 1.5f) / 4 / inputedScaledBy;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Imposta gli ingombri degli assi
        /// </summary>
        /// <param name="data"></param>
        internal void ManageAxis(Base data)
        {
            axis.axisThick = 0.005f;
            // The vertical axis is three times the concrete depth, so H = 300 (depth 0.75) gives
            // 2.25.
            axis.axisLenghtY = cemento.depth * 3;
            // For DesigWithRot the X axis has a fixed length of 5. Otherwise it reaches the
            // positive X border: beamsSpaceX 1.0 plus distBorderC1p 0.5 gives 1.5.
            if (data.designData.designCase != DesignCase.DesigWithRot)
            {
                axis.axisLenghtX = support.beamsSpaceX + cemento.distBorderC1p;
            }
            else
            {
                axis.axisLenghtX = 5;
            }
            // The Z axis extends one unit past the positive Z border, in every design case.
            axis.axisLenghtZ = support.beamsSpaceZ + cemento.distBorderC2p + 1;

            axis.forceArrowThick = 0.08f;
            axis.forceArrowHeight = 0.220f;

            axis.forceThick = 0.018f;
            axis.forceLenght = 0.6f;
            axis.forceDist = 0.4f;


            // Arrow sizes scale with Zfit, which grows with the largest border distance. Zfit = 20
            // gives a thickness of 0.08 and a height of 0.22.
            axis.arrowThick = 0.004f * (float)Zfit;
            axis.arrowHeight = 0.011f * (float)Zfit;
        }

        /// <summary>
        /// Loads all textures and stores the NPOT support flag
        /// </summary>
        protected internal void loadtexture(bool NPOT)
        {
            // Sets the two concrete texture names before the two concrete texture calls that
            // follow.
            SetAesthetics();
            cemento.SetTexture();
            cemento.SetSecondTexture();
            this.NPOT = NPOT;
        }

        /// <summary>
        /// Disegna le quote
        /// </summary>
        /// <param name="camera"></param>
        /// <param name="data"></param>
        private void ManageLabels(Camera camera, Base data)
        {
            // Both lists are replaced on every call, so labels from the previous frame are dropped
            // and clickOnLabel only sees the current ones.
            orderedLabels = new List<Label>();
            pickingLabels = new List<Label>();

            // The depth label exists only when the material category is not Null or the material
            // ID is negative. Otherwise no depth label is added to either list this frame.
            if (data.material.category != Category.Null || data.material.ID < 0)
            {
                lblConcreteDepth = new Label((decimal)data.designData.H, "concreteheight");

                if (data.designData.designCase != DesignCase.DesigWithRot)
                {
                    // The depth label is placed past the positive X border and the negative Z
                    // border, at half the depth. The DesigWithRot branch below uses one
                    // labelDistance in X instead of three.
                    lblConcreteDepth.SetLabelParameters(cemento.distBorderC1p + cemento.quoteDistance + labelDistance * 3, -cemento.depth / 2, -cemento.distBorderC2n - labelDistance * 3, 1, camera.GetRadius(), 180, camera.GetTheta(), camera.GetPhi());
                }
                else
                {
                    lblConcreteDepth.SetLabelParameters(cemento.distBorderC1p + cemento.quoteDistance + labelDistance * 1, -cemento.depth / 2, -cemento.distBorderC2n - labelDistance * 3, 1, camera.GetRadius(), 180, camera.GetTheta(), camera.GetPhi());
                }

                // Label type 1 is set only for depths strictly above 500, so H = 500 keeps the
                // default type.
                if (data.designData.H > 500)
                {
                    lblConcreteDepth.type = 1;
                }
                orderedLabels.Add(lblConcreteDepth);
                pickingLabels.Add(lblConcreteDepth);
            }

            //Quote Lordo

            if (data.designData.edgeXp < 6000)
            {
                // Edges below 6000 show their numeric value, with type 1 above 1000. Edges of 6000
                // or more show the infinity sign with type 2. Negative edges still get a numeric
                // label here, although the geometry treats them as having no edge.
                lblConcreteBorderXp = new Label((decimal)data.designData.edgeXp, "concreteXP");
                if (data.designData.edgeXp > 1000)
                {
                    lblConcreteBorderXp.type = 1;
                }
            }
            else
            {
                lblConcreteBorderXp = new Label("∞", 2, "concreteXP");
            }

            // For type 2 the X border labels are offset by half the rib width instead of half the
            // border distance.
            if (cemento.type != 2)
            {
                // The X position is midway between the anchor half-spacing and the border. With
                // anchorSpaceX 1.0 and distBorderC1p 0.5, it is 0.5 + 0.25 = 0.75.
                lblConcreteBorderXp.SetLabelParameters(cemento.anchorSpaceX / 2 + cemento.distBorderC1p / 2, -cemento.depth, cemento.distBorderC2p + cemento.anchorSpaceZ / 2 + labelDistance, 1, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            else
            {
                lblConcreteBorderXp.SetLabelParameters(cemento.anchorSpaceX / 2 + cemento.ribWidth / 2, -cemento.depth, cemento.distBorderC2p + cemento.anchorSpaceZ / 2 + labelDistance, 1, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            orderedLabels.Add(lblConcreteBorderXp);
            pickingLabels.Add(lblConcreteBorderXp);

            if (data.designData.edgeXn < 6000)
            {
                lblConcreteBorderXn = new Label((decimal)data.designData.edgeXn, "concreteXN");
                if (data.designData.edgeXn > 1000)
                {
                    lblConcreteBorderXn.type = 1;
                }
            }
            else
            {
                lblConcreteBorderXn = new Label("∞", 2, "concreteXN");
            }

            if (cemento.type != 2)
            {
                // Mirrors the positive X label onto the negative X side, using distBorderC1n.
                lblConcreteBorderXn.SetLabelParameters(-cemento.anchorSpaceX / 2 - cemento.distBorderC1n / 2, -cemento.depth, cemento.distBorderC2p + cemento.anchorSpaceZ / 2 + labelDistance, 1, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            else
            {
                lblConcreteBorderXn.SetLabelParameters(-cemento.anchorSpaceX / 2 - cemento.ribWidth / 2, -cemento.depth, cemento.distBorderC2p + cemento.anchorSpaceZ / 2 + labelDistance, 1, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            orderedLabels.Add(lblConcreteBorderXn);
            pickingLabels.Add(lblConcreteBorderXn);

            if (data.designData.edgeYp < 6000)
            {
                lblConcreteBorderYp = new Label((decimal)data.designData.edgeYp, "concreteYP");
                if (data.designData.edgeYp > 1000)
                {
                    lblConcreteBorderYp.type = 1;
                }
            }
            else
            {
                lblConcreteBorderYp = new Label("∞", 2, "concreteYP");
            }
            // Y border labels sit past the negative X border, one labelDistance plus one unit out.
            // Outside DesigWithRot their Z position is midway between the anchor half-spacing and
            // the border.
            if (data.designData.designCase != DesignCase.DesigWithRot)
            {
                lblConcreteBorderYp.SetLabelParameters(-cemento.distBorderC1n - cemento.anchorSpaceX / 2 - labelDistance - 1, -cemento.depth, cemento.anchorSpaceZ / 2 + cemento.distBorderC2p / 2, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            else
            {
                // In DesigWithRot the Z position follows the anchor spacing: anchorSpaceZ 1.0
                // gives sz 2.0 for three points and 2.5 for four.
                float sz = 0;
                if (data.designData.anchoragePoints == AnchoragePoints.n3)
                    sz = cemento.anchorSpaceZ + 1;
                else
                    sz = cemento.anchorSpaceZ * 1.5f + 1;
                lblConcreteBorderYp.SetLabelParameters(-cemento.distBorderC1n - cemento.anchorSpaceX / 2 - labelDistance - 1, -cemento.depth, sz, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            orderedLabels.Add(lblConcreteBorderYp);
            pickingLabels.Add(lblConcreteBorderYp);

            if (data.designData.edgeYn < 6000)
            {
                lblConcreteBorderYn = new Label((decimal)data.designData.edgeYn, "concreteYN");
                if (data.designData.edgeYn > 1000)
                {
                    lblConcreteBorderYn.type = 1;
                }
            }
            else
            {
                lblConcreteBorderYn = new Label("∞", 2, "concreteYN");
            }

            if (data.designData.designCase != DesignCase.DesigWithRot)
            {
                lblConcreteBorderYn.SetLabelParameters(-cemento.distBorderC1n - cemento.anchorSpaceX / 2 - labelDistance - 1, -cemento.depth, -cemento.anchorSpaceZ / 2 - cemento.distBorderC2n / 2, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            else
            {
                // Mirror of the positive case: anchorSpaceZ 1.0 gives -2.0 for three points and
                // -2.5 for four.
                float sz = 0;
                if (data.designData.anchoragePoints == AnchoragePoints.n3)
                    sz = -cemento.anchorSpaceZ - 1;
                else
                    sz = -cemento.anchorSpaceZ * 1.5f - 1;
                lblConcreteBorderYn.SetLabelParameters(-cemento.distBorderC1n - cemento.anchorSpaceX / 2 - labelDistance - 1, -cemento.depth, sz, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            }
            orderedLabels.Add(lblConcreteBorderYn);
            pickingLabels.Add(lblConcreteBorderYn);

            //Quote Assi
            lblX = new Label("X", 2, "");
            lblY = new Label("Y", 2, "");
            lblZ = new Label("Z", 2, "");

            //Quote Assi
            lblX.SetLabelParameters(axis.axisLenghtX + axis.arrowHeight, -cemento.depth - 0.5f, 0, labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            // The "Y" letter is placed past the end of the scene Z axis, and the "Z" letter below
            // the scene, past the end of the vertical axis.
            lblY.SetLabelParameters(0, -cemento.depth - 0.5f, axis.axisLenghtZ + axis.arrowHeight + labelDistance, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());
            lblZ.SetLabelParameters(0, -axis.axisLenghtY - axis.arrowHeight - labelDistance * 3, 0, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());

            // The axis letters go only into orderedLabels, so they are drawn but can never be
            // picked.
            orderedLabels.Add(lblX);
            orderedLabels.Add(lblY);
            orderedLabels.Add(lblZ);

            //quote di riferimento
            //Geometria asse
            lblS1 = new Label((decimal)data.designData.s1, "s1");
            lblS2 = new Label((decimal)data.designData.s2, "s2");
            // lblS1 is created on every frame but only positioned and listed outside DesigWithRot,
            // whereas lblS2 is always listed.
            if (data.designData.designCase != DesignCase.DesigWithRot)
            {
                lblS1.SetLabelParameters(0, -cemento.depth, cemento.distBorderC2p + cemento.quoteDistance + cemento.anchorSpaceZ / 2 + labelDistance, 0, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                orderedLabels.Add(lblS1);
                pickingLabels.Add(lblS1);
            }
            if (data.designData.designCase != DesignCase.DesigWithRot)
            {
                lblS2.SetLabelParameters(-cemento.distBorderC1n - cemento.quoteDistance - cemento.anchorSpaceX / 2 - labelDistance, -cemento.depth, 0, 0, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            }
            else
            {
                // With three points in DesigWithRot, the s2 label is shifted toward negative Z by
                // s2 / 6 / 100, so s2 = 600 gives -1.0. With four points it stays at Z = 0.
                if (data.designData.anchoragePoints == AnchoragePoints.n4)
                    lblS2.SetLabelParameters(-cemento.distBorderC1n - cemento.anchorSpaceX / 2 - labelDistance - 1, -cemento.depth, 0, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
                else
                    lblS2.SetLabelParameters(-cemento.distBorderC1n - cemento.anchorSpaceX / 2 - labelDistance - 1, -cemento.depth, -(float)(data.designData.s2 / 6) / inputedScaledBy, -labelDistance, camera.GetRadius(), 90, camera.GetTheta(), camera.GetPhi());
            }

            orderedLabels.Add(lblS2);
            pickingLabels.Add(lblS2);
        }

        /// <summary>
        /// imposta le risorse grafiche da associare gli ingombri
        /// </summary>
        private void SetAesthetics()
        {
            // Reassigned on every frame, just before the concrete texture calls in loadtexture.
            cemento.textureName = "concrete";
            cemento.secondTextureName = "concretecap";
        }

        /// <summary>
        /// Pulizia texture
        /// </summary>
        private void CleanAll()
        {
            // Runs at the end of every frame. It deletes the texture of each label field that is
            // not null, then the concrete and support textures, so the next DrawScene starts by
            // setting them up again.
            if (lblConcreteDepth != null)
            {
                GL.DeleteTexture(lblConcreteDepth.id);
            }
            if (lblX != null)
            {
                GL.DeleteTexture(lblX.id);
            }
            if (lblY != null)
            {
                GL.DeleteTexture(lblY.id);
            }
            if (lblZ != null)
            {
                GL.DeleteTexture(lblZ.id);
            }
            if (lblConcreteDepth != null)
            {
                GL.DeleteTexture(lblConcreteDepth.id);
            }
            if (lblConcreteBorderXp != null)
            {
                GL.DeleteTexture(lblConcreteBorderXp.id);
            }
            if (lblConcreteBorderXn != null)
            {
                GL.DeleteTexture(lblConcreteBorderXn.id);
            }
            if (lblConcreteBorderYp != null)
            {
                GL.DeleteTexture(lblConcreteBorderYp.id);
            }
            if (lblConcreteBorderYn != null)
            {
                GL.DeleteTexture(lblConcreteBorderYn.id);
            }
            if (lblS1 != null)
            {
                GL.DeleteTexture(lblS1.id);
            }
            if (lblS2 != null)
            {
                GL.DeleteTexture(lblS2.id);
            }
            GL.DeleteTexture(cemento.id);
            GL.DeleteTexture(cemento.id2);
            GL.DeleteTexture(support.id);
            GL.DeleteTexture(support.id2);

            // Forces a garbage collection after every frame.
            GC.Collect();
        }

        /// <summary>
        /// Update scene
        /// </summary>
        /// <param name="data"></param>
        public void Updatescene(Base data, ref Camera camera)
        {
            // Public entry point that only forwards to DrawScene, so each update clears the screen
            // and redraws everything.
            DrawScene(data, ref camera);
        }

        /// <summary>
        /// Functione per la selezione di un'etichetta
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
            // Before the first frame the list is null, so null is returned for any click.
            if (pickingLabels != null)
            {
                Vector2 lt;
                Vector2 br;
                float border, height;

                for (int i = 0; i < pickingLabels.Count; i++)
                {
                    // Both corners of each label box are projected to screen coordinates with the
                    // matrices and screen size passed in.
                    lt = pickingLabels[i].Convert(pickingLabels[i].topLeftPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);
                    br = pickingLabels[i].Convert(pickingLabels[i].btmRightPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);

                    // The box is shifted horizontally by one 64th of the distance from its left
                    // corner to the screen width, and vertically by a quarter of its height. With
                    // screenWidth 800 and lt.X 200, border = 600 / 64 = 9.375. With lt.Y 300 and
                    // br.Y 260, both Y values rise by 10 to 310 and 270.
                    border = (float)Math.Abs(((lt.X - screenWidth) / 64));
                    height = (float)(lt.Y - br.Y) / 4;
                    lt.Y = lt.Y + height;
                    br.Y = br.Y + height;
                    // Boxes lying wholly in the left half of the screen move right; all others
                    // move left.
                    if ((lt.X < screenWidth / 2f) && (br.X < screenWidth / 2f))
                    {
                        lt.X = lt.X + border;
                        br.X = br.X + border;
                    }
                    else
                    {
                        lt.X = lt.X - border;
                        br.X = br.X - border;
                    }

                    // The hit test is strict on all four sides and needs lt.Y to be above br.Y.
                    // pickingLabels is kept in insertion order, not sorted, so the first matching
                    // label in that order is returned.
                    if ((mouseX < br.X) && (mouseX > lt.X) && (mouseY < lt.Y) && (mouseY > br.Y))
                    {
                        return pickingLabels[i];
                    }
                }

            }
            return null;
        }


    }
}
