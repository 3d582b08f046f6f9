/*
 * Handles the OpenGL view's events and keeps the form, the project data and the product catalogue
 * in step. The paint, resize and mouse handlers make the GL context current and rebuild the
 * viewport. They feed projectData and the latest evaluation data into the scene, and ask for
 * repaints by invalidating the control. The mouse handlers share the drag start point and the
 * mouseup flag stored on graphics, so a press must record the start before a move can measure from
 * it. Clicking a scene label opens an edit popup whose value goes into the matching text box and
 * then through UpdateProjectData. The Populate methods copy catalogue values for the selected
 * family, drilling method and rebar diameter into projectData and the combo boxes, and the Update
 * methods write projectData back into the text boxes when a project is opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Newtonsoft.Json;
using REB.Data;
using PaintEventArgs = System.Windows.Forms.PaintEventArgs;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using MouseButtons = System.Windows.Forms.MouseButtons;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using Point = System.Drawing.Point;

namespace REB
{
    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region GLcontrol Functions

        /// <summary>
        /// Runs when the control is created: graphics.load needs this control's context to be
        /// current, and the first viewport is sized from the WPF host rather than from the control.
        /// </summary>
        private void glControl_Load(object sender, EventArgs e)
        {
            glControl.MakeCurrent();
            graphics.load();
            Console.WriteLine(winFormHost.Width + " " + winFormHost.Height);
            graphics.SetupViewport((float)winFormHost.Width, (float)winFormHost.Height);
            glControl.Invalidate();
        }

        /// <summary>
        /// The scene is rebuilt from projectData and the evaluation data on every paint, so any
        /// project change appears as soon as the control is invalidated.
        /// </summary>
        private void glControl_Paint(object sender, PaintEventArgs e)
        {
            glControl.MakeCurrent();
            graphics.clear();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            // The camera is passed by ref, so UpdateScene may change it before the toFit check
            // below reads it.
            graphics.scene.UpdateScene(projectData, ref graphics.camera, DoCalc.calculate.evaluationData, calculationDone);

            // When a fit is requested, the zoom is adjusted and another paint is queued. As long
            // as toFit stays set, every paint queues another one.
            if (graphics.camera.toFit)
            {
                graphics.camera.ZoomTofitCamera();
                glControl.Invalidate();
            }

            // The frame is drawn into the back buffer and only becomes visible once SwapBuffers
            // presents it.
            graphics.paint();
            glControl.SwapBuffers();
        }

        /// <summary>
        /// Setting mouseup makes the next press take a fresh drag start point, and makes MouseMove
        /// ignore left-drag motion until then.
        /// </summary>
        private void glControl_MouseUp(object sender, MouseEventArgs e)
        {
            graphics.mouseup = true;
            glControl.Invalidate();
        }

        private void glControl_MouseDown(object sender, MouseEventArgs e)
        {
            // A right press calls MoveCamera with code 7, separately from the left-button label
            // picking below.
            if (e.Button == MouseButtons.Right)
                graphics.camera.MoveCamera(7, 1);

            // Only the first press after a release records the start point. The flag is then
            // cleared so that later moves measure from this point.
            if (graphics.mouseup)
            {
                graphics._mouseStartX = e.X;
                graphics._mouseStartY = e.Y;
            }
            graphics.mouseup = false;

            if (e.Button == MouseButtons.Left)
            {
                // OpenGL window coordinates start at the bottom-left, while WinForms mouse Y grows
                // downward, so Y is flipped by subtracting it from the control height.
                pickingLabel = graphics.scene.clickOnLabel(e.X, glControl.Size.Height - e.Y, graphics.camera.cameraMatrix, graphics.projection, glControl.Size.Width, glControl.Size.Height);
                if (pickingLabel != null)
                {
                    // The popup is placed in screen coordinates, so the cursor's screen position
                    // is read instead of the control-relative e.X and e.Y.
                    Point p = System.Windows.Forms.Control.MousePosition;
                    pickingPopup = new WinLabel(this, p.X, p.Y, pickingLabel.value.ToString(), pickingLabel.name, false);
                    pickingPopup.ShowDialog();
                    // The popup is modal, so its value is read only after it closes. An empty
                    // value leaves both the form and the project data as they were.
                    if (pickingPopup.value.Length > 0)
                        UpdateDataFromLabel(pickingLabel.name, pickingPopup.value);
                }
            }
        }

        /// <summary>
        /// Maps a scene label name to its text box, then calls UpdateProjectData so the new text
        /// reaches projectData. A name not listed changes no box but still triggers
        /// UpdateProjectData. The depth labels feed the thickness boxes.
        /// </summary>
        void UpdateDataFromLabel(string name, string value)
        {
            switch (name)
            {
                case "ESwidth":
                    txtOSwidth.Text = value;
                    break;
                case "ESlength":
                    txtOSlength.Text = value;
                    break;
                case "ESdepth":
                    txtOSthickness.Text = value;
                    break;
                case "NSwidth":
                    txtNSwidth.Text = value;
                    break;
                case "NSdepth":
                    txtNSthickness.Text = value;
                    break;
                case "supportHeight":
                    txtOSsupportH.Text = value;
                    break;
                case "supportWidth":
                    txtOSsupportW.Text = value;
                    break;
                case "normalForce":
                    txtNormalForce.Text = value;
                    break;
                case "shearForce":
                    txtShearForce.Text = value;
                    break;
                case "moment":
                    txtMoment.Text = value;
                    break;
            }
            UpdateProjectData();
        }

        /// <summary>
        /// Only the sign of Delta matters. Positive and negative deltas call MoveCamera with codes
        /// 5 and 6 at step 1, so a large delta moves no further than a small one, and a zero delta
        /// does nothing.
        /// </summary>
        private void glControl_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
                graphics.camera.MoveCamera(5, 1);

            if (e.Delta < 0)
                graphics.camera.MoveCamera(6, 1);

            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }

        /// <summary>
        /// The context is made current first, as in Load and Paint, so the viewport change applies
        /// to this control's context.
        /// </summary>
        private void glControl_Resize(object sender, EventArgs e)
        {
            glControl.MakeCurrent();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }

        private void glControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Picking runs on every move, even with no button held, so the cursor becomes a hand
            // over a label. The Y coordinate is flipped as in MouseDown.
            pickingLabel = graphics.scene.clickOnLabel(e.X, glControl.Size.Height - e.Y, graphics.camera.cameraMatrix, graphics.projection, glControl.Size.Width, glControl.Size.Height);

            if (pickingLabel != null)
                Mouse.OverrideCursor = Cursors.Hand;
            else
                Mouse.OverrideCursor = Cursors.Arrow;

            if (e.Button == MouseButtons.Left)
            {
                // The initial 2 is always overwritten before it is used, because the early return
                // below comes first.
                int dist = 2;

                // Nothing moves if the pointer is still at the stored point, or if the button was
                // released, in which case mouseup is true.
                if (e.X == graphics._mouseStartX && e.Y == graphics._mouseStartY || graphics.mouseup)
                    return;

                // The horizontal step is the pixel distance, capped at 8. For example, moving from
                // X 100 to 112 gives 12, clamped to 8, while 100 to 103 gives 3. Vertical moves
                // always use step 2, whatever the distance.
                dist = Math.Abs(e.X - graphics._mouseStartX);
                if (dist > 8)
                    dist = 8;

                // Rightward and leftward motion choose codes 3 and 4, and upward and downward
                // choose 2 and 1. A diagonal move applies both a horizontal and a vertical call.
                if (e.X > graphics._mouseStartX)
                {
                    graphics.camera.MoveCamera(3, dist);
                }
                if (e.X < graphics._mouseStartX)
                {
                    graphics.camera.MoveCamera(4, dist);
                }
                if (e.Y < graphics._mouseStartY)
                {
                    graphics.camera.MoveCamera(2, 2);
                }
                if (e.Y > graphics._mouseStartY)
                {
                    graphics.camera.MoveCamera(1, 2);
                }
            }

            // The stored point is updated on every move, so the next step measures motion since
            // the last event rather than since the press.
            graphics._mouseStartX = e.X;
            graphics._mouseStartY = e.Y;

            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }
        #endregion

        #region Populate Lists
        /// <summary>
        /// Copies the drill diameter and the minimum values from the drilling method into the
        /// selected product. drillingAid chooses the "with" or "without" columns, with the dmin
        /// columns going to a1/b1/c1 and the dmaj columns to a2/b2/c2. Nothing happens when
        /// projectData is null.
        /// </summary>
        private void PopulateDrillingMethod(bool drillingAid, Drilling_method drill)
        {
            if (projectData != null)
            {
                projectData.newStructure.drillingMethod.method = drill.Method;

                if (drillingAid)
                {
                    projectData.selectedProduct.dinter = drill.diam_with;
                    projectData.selectedProduct.a1 = (double)drill.cmin_a_with_dmin;
                    projectData.selectedProduct.a2 = (double)drill.cmin_a_with_dmaj;
                    projectData.selectedProduct.b1 = (double)drill.cmin_b_with_dmin;
                    projectData.selectedProduct.b2 = (double)drill.cmin_b_with_dmaj;
                    projectData.selectedProduct.c1 = (double)drill.cmin_c_with_dmin;
                    projectData.selectedProduct.c2 = (double)drill.cmin_c_with_dmaj;
                }
                else
                {
                    projectData.selectedProduct.dinter = drill.diam_without;
                    projectData.selectedProduct.a1 = (double)drill.cmin_a_without_dmin;
                    projectData.selectedProduct.a2 = (double)drill.cmin_a_without_dmaj;
                    projectData.selectedProduct.b1 = (double)drill.cmin_b_without_dmin;
                    projectData.selectedProduct.b2 = (double)drill.cmin_b_without_dmaj;
                    projectData.selectedProduct.c1 = (double)drill.cmin_c_without_dmin;
                    projectData.selectedProduct.c2 = (double)drill.cmin_c_without_dmaj;
                }
            }
        }

        /// <summary>
        /// Appends installation rows for the given family and drilling method to
        /// selectedProduct.instData without clearing it first, so calling it twice adds the rows
        /// twice. FindAll keeps only the rows whose Fam_Drilling_ID points back to this pairing.
        /// </summary>
        private void PopulateInstallationData(int famID, int drillID)
        {
            Family fam = REBdata.families.Find(x => x.ID == famID);
            Family_drilling_method famDrill = fam.family_drilling_methods.Find(x => x.Drilling_method_ID == drillID);
            foreach (Installation_data item in famDrill.installation_data.FindAll(x => x.Fam_Drilling_ID == famDrill.ID))
            {
                projectData.selectedProduct.instData.Add(new Project.InstallationData()
                {
                    Rebar_diam = item.Rebar_diam,
                    Max_embed_depth = item.Max_embed_depth,
                    Brush_diameter = item.Brush_diameter,
                    Drill_bit_diam = item.Drill_bit_diam
                }
                    );
            }
        }

        /// <summary>
        /// Fills both diameter combos with the catalogue diameters for the family selected in
        /// cmbSelectedProduct and the given method. It keeps each previous choice where it can.
        /// </summary>
        private void PopulateDiametersList(Drilling_method drill)
        {
            Drilling_method_diam oldUdiam = null;
            Drilling_method_diam oldBdiam = null;
            Family fam = (Family)cmbSelectedProduct.SelectedItem;
            Family_drilling_method fdm = fam.family_drilling_methods.Find(x => x.Drilling_method_ID == drill.ID);
            List<Drilling_method_diam> ddm = fdm.drilling_method_diam.FindAll(x => x.Fam_drilling_ID == fdm.ID);

            // The old selections are captured before ItemsSource is replaced, because replacing
            // the source loses them.
            if (cmbNSULdiameter.SelectedItem != null)
                oldUdiam = (Drilling_method_diam)cmbNSULdiameter.SelectedItem;
            if (cmbNSBLdiameter.SelectedItem != null)
                oldBdiam = (Drilling_method_diam)cmbNSBLdiameter.SelectedItem;

            // The ascending sort is what lets SearchSmallerDiameter's backward scan return the
            // largest smaller diameter. Both combos are bound to this same list.
            ddm.Sort((x, y) => x.diameter.CompareTo(y.diameter));

            cmbNSULdiameter.ItemsSource = ddm;
            cmbNSBLdiameter.ItemsSource = ddm;
            cmbNSULdiameter.Items.Refresh();
            cmbNSBLdiameter.Items.Refresh();
            // Going through -1 before 0 makes index 0 a real change, so selection-changed handling
            // runs even if the index was already 0.
            cmbNSULdiameter.SelectedIndex = -1;
            cmbNSBLdiameter.SelectedIndex = -1;
            cmbNSULdiameter.SelectedIndex = 0;
            cmbNSBLdiameter.SelectedIndex = 0;

            // The same diameter is kept if it exists in the new list, otherwise the largest
            // smaller one is chosen. For example, an old 20 against a new list of 8, 12, 16, 25
            // selects index 2 (16). While loading, the index is reset to -1 first so that the
            // assignment always counts as a change.
            if (oldUdiam != null)
            {
                if (ddm.FindIndex(x => x.diameter == oldUdiam.diameter) > -1)
                {
                    if (loading)
                        cmbNSULdiameter.SelectedIndex = -1;
                    cmbNSULdiameter.SelectedIndex = ddm.FindIndex(x => x.diameter == oldUdiam.diameter);
                }
                else
                {
                    if (loading)
                        cmbNSULdiameter.SelectedIndex = -1;
                    cmbNSULdiameter.SelectedIndex = SearchSmallerDiameter(cmbNSULdiameter, oldUdiam);
                }
            }
            else
            {
                if (loading)
                    cmbNSULdiameter.SelectedIndex = -1;
                cmbNSULdiameter.SelectedIndex = 0;
            }
            // The bottom-layer combo follows the same rules as the upper one above.
            if (oldBdiam != null)
            {
                if (ddm.FindIndex(x => x.diameter == oldBdiam.diameter) > -1)
                {
                    if (loading)
                        cmbNSBLdiameter.SelectedIndex = -1;
                    cmbNSBLdiameter.SelectedIndex = ddm.FindIndex(x => x.diameter == oldBdiam.diameter);
                }
                else
                {
                    if (loading)
                        cmbNSBLdiameter.SelectedIndex = -1;
                    cmbNSBLdiameter.SelectedIndex = SearchSmallerDiameter(cmbNSBLdiameter, oldBdiam);
                }
            }
            else
            {
                if (loading)
                    cmbNSBLdiameter.SelectedIndex = -1;
                cmbNSBLdiameter.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Scans cmb.Items from the end and returns the first diameter strictly below oldDiam's.
        /// Because the list is sorted ascending, that is the largest smaller one. If none is
        /// smaller, it returns 0, the smallest; for example, an old 6 against 8, 12 gives 0.
        /// </summary>
        private int SearchSmallerDiameter(ComboBox cmb, Drilling_method_diam oldDiam)
        {
            for (int i = cmb.Items.Count - 1; i >= 0; i--)
            {
                if (((Drilling_method_diam)cmb.Items[i]).diameter < oldDiam.diameter)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// A null family is ignored. The -1 then 0 sequence makes the first method a real selection
        /// change.
        /// </summary>
        private void PopulateDrillingMethodsList(Family fam)
        {
            if (fam != null)
            {
                cmbNSDrillingMethod.ItemsSource = fam.drilling_methods;
                cmbNSDrillingMethod.SelectedIndex = -1;
                cmbNSDrillingMethod.SelectedIndex = 0;
                cmbNSDrillingMethod.Items.Refresh();
            }
        }

        /// <summary>
        /// Takes the family and method from the current combo selections rather than from
        /// projectData. It stores the maximum embedment depth for diam in selectedProduct.length,
        /// then reads fbd from the bond-resistance row and alphalb from the amplification row,
        /// using the column that matches the existing concrete's strength class.
        /// </summary>
        private void PopulateReinforcementData(Project.ReinforcementData reinforcementData, int diam)
        {
            Family fam = (Family)cmbSelectedProduct.SelectedItem;
            Drilling_method drill = (Drilling_method)cmbNSDrillingMethod.SelectedItem;
            Family_drilling_method fld = fam.family_drilling_methods.Find(x => x.Drilling_method_ID == drill.ID);
            Ult_bond_resistance res = new Ult_bond_resistance();
            Amplification_factor amp = new Amplification_factor();
            Installation_data inst = new Installation_data();

            inst = fld.installation_data.Find(x => x.Rebar_diam == diam);
            projectData.selectedProduct.length = inst.Max_embed_depth;
            switch (projectData.existingStructure.strengthClass)
            {
                case "C12/15":
                    res = fld.ult_bond_resistances.Find(x => x.Rebar_diam == diam);
                    reinforcementData.fbd = (double)res.C12_15;
                    amp = fld.amplification_factors.Find(x => x.Rebar_diam == diam);
                    reinforcementData.alphalb = (double)amp.C12_15;
                    break;
                case "C16/20":
                    res = fld.ult_bond_resistances.Find(x => x.Rebar_diam == diam);
                    reinforcementData.fbd = (double)res.C16_20;
                    amp = fld.amplification_factors.Find(x => x.Rebar_diam == diam);
                    reinforcementData.alphalb = (double)amp.C16_20;
                    break;
                case "C20/25":
                    res = fld.ult_bond_resistances.Find(x => x.Rebar_diam == diam);
                    reinforcementData.fbd = (double)res.C20_25;
                    amp = fld.amplification_factors.Find(x => x.Rebar_diam == diam);
                    reinforcementData.alphalb = (double)amp.C20_25;
                    break;
                case "C25/30":
                    res = fld.ult_bond_resistances.Find(x => x.Rebar_diam == diam);
                    reinforcementData.fbd = (double)res.C25_30;
                    amp = fld.amplification_factors.Find(x => x.Rebar_diam == diam);
                    reinforcementData.alphalb = (double)amp.C25_30;
                    break;
                case "C30/37":
                    res = fld.ult_bond_resistances.Find(x => x.Rebar_diam == diam);
                    reinforcementData.fbd = (double)res.C30_37;
                    amp = fld.amplification_factors.Find(x => x.Rebar_diam == diam);
                    reinforcementData.alphalb = (double)amp.C30_37;
                    break;
                case "C35/45":
                    res = fld.ult_bond_resistances.Find(x => x.Rebar_diam == diam);
                    reinforcementData.fbd = (double)res.C35_45;
                    amp = fld.amplification_factors.Find(x => x.Rebar_diam == diam);
                    reinforcementData.alphalb = (double)amp.C35_45;
                    break;
                case "C40/50":
                    res = fld.ult_bond_resistances.Find(x => x.Rebar_diam == diam);
                    reinforcementData.fbd = (double)res.C40_50;
                    amp = fld.amplification_factors.Find(x => x.Rebar_diam == diam);
                    reinforcementData.alphalb = (double)amp.C40_50;
                    break;
                case "C45/55":
                    res = fld.ult_bond_resistances.Find(x => x.Rebar_diam == diam);
                    reinforcementData.fbd = (double)res.C45_55;
                    amp = fld.amplification_factors.Find(x => x.Rebar_diam == diam);
                    reinforcementData.alphalb = (double)amp.C45_55;
                    break;
                case "C50/60":
                    res = fld.ult_bond_resistances.Find(x => x.Rebar_diam == diam);
                    reinforcementData.fbd = (double)res.C50_60;
                    amp = fld.amplification_factors.Find(x => x.Rebar_diam == diam);
                    reinforcementData.alphalb = (double)amp.C50_60;
                    break;
                // An unlisted strength class sets both factors to 1.0. The length above has
                // already been set.
                default:
                    reinforcementData.fbd = 1.0;
                    reinforcementData.alphalb = 1.0;
                    break;
            }
        }

        /// <summary>
        /// Works from IDs instead of combo selections. It returns silently if the family, method or
        /// diameter row is missing, leaving the layer unchanged.
        /// </summary>
        private void PopulateNewLayerData(Project.NewLayer layer, int famID, int drillID, int diam)
        {
            Family fam = REBdata.families.Find(x => x.ID == famID);
            if (fam == null)
                return;
            Family_drilling_method fld = fam.family_drilling_methods.Find(x => x.Drilling_method_ID == drillID);
            if (fld == null)
                return;
            Installation_data inst = fld.installation_data.Find(x => x.Rebar_diam == diam);
            if (inst == null)
                return;
            layer.lvmax = inst.Max_embed_depth;
            layer.brushDiameter = inst.Brush_diameter;
            layer.drillBitDiam = inst.Drill_bit_diam;
        }

        /// <summary>
        /// Copies only the family-level fields. The drilling and installation values are filled by
        /// the other Populate methods.
        /// </summary>
        private void PopulateFamilyData(Family fam)
        {
            projectData.selectedProduct.familyID = fam.ID;
            projectData.selectedProduct.approval = fam.Approval;
            projectData.selectedProduct.name = fam.Name;
            projectData.selectedProduct.imgID = fam.ImgID;
            projectData.selectedProduct.type = fam.Type;
            projectData.selectedProduct.anchorTempShortTerm = fam.Short_term_temp;
            projectData.selectedProduct.anchorTempLongTerm = fam.Long_term_temp;
            projectData.selectedProduct.installationDrawingID = fam.PDFInstallID;
            projectData.selectedProduct.primaryText = fam.Text;
        }

        /// <summary>
        /// Rebuilds rebarTypeList with the catalogue rebar types first, each created with true as
        /// its last argument. It then appends one RebarView per line of saved_config\rebar.config.
        /// It returns true only when that file is read to the end. A missing folder or a read or
        /// parse error returns false, but the entries added so far stay in the list.
        /// </summary>
        private bool PopulateRebarTypeList()
        {
            string savedConfigFolder = Helper.Helper.REBunpackDirectory + "\\saved_config\\";

            rebarTypeList.Clear();
            foreach (RebarType rebType in REBdata.rebarTypes)
            {
                RebarView temp = new RebarView(rebType.ID, rebType.Name, (double)rebType.Fyk, (double)rebType.Ftk, (double)rebType.Euk, true);
                rebarTypeList.Add(temp);
            }

            if (Directory.Exists(savedConfigFolder))
            {
                try
                {
                    StreamReader sr = new StreamReader(savedConfigFolder + "rebar.config");
                    while (!sr.EndOfStream)
                    {
                        string serializedRebar = sr.ReadLine();
                        RebarView tempRebView = new RebarView();
                        // Each line must hold one complete JSON object for a RebarView.
                        tempRebView = JsonConvert.DeserializeObject<RebarView>(serializedRebar);
                        rebarTypeList.Add(tempRebView);
                    }
                    sr.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return false;
                }
            }
            else
                return false;
        }
        #endregion

        /// <summary>
        /// Writes projectData into the text boxes. Loads are written only for line design, and
        /// existing reinforcement only when verification is required. The control is then
        /// invalidated so the scene is redrawn from the same data.
        /// </summary>
        private void UpdateGUIInputs()
        {
            if (projectData.designMethod == Project.DesignMethod.Line)
                UpdateLoadsInput();
            UpdateOldStructureInput();
            UpdateNewStructureInput();
            if (projectData.existingStructure.verificationRequired)
                UpdateOSReinforcementInput();
            UpdateNSReinforcementInput();
            glControl.Invalidate();
        }

        #region Update GUI Inputs
        /// <summary>
        /// Only active layers with active longitudinal bars are written, and an installation length
        /// only when its checkbox is ticked. Boxes for inactive parts keep their previous text.
        /// </summary>
        private void UpdateNSReinforcementInput()
        {
            if (projectData.newStructure.upper.active)
            {
                if (projectData.newStructure.upper.longitudinal.active)
                {
                    txtNSULN.Text = projectData.newStructure.upper.longitudinal.n.ToString();
                    txtNSULsideConcCover.Text = projectData.newStructure.upper.longitudinal.sideConcreteCover.ToString();
                    txtNSULtocConcCover.Text = projectData.newStructure.upper.longitudinal.ConcreteCover.ToString();
                }
                if (chkNSUinstallationLength.IsChecked == true)
                    txtNSUinstallationLength.Text = projectData.newStructure.upper.installationLength.ToString();
            }
            if (projectData.newStructure.bottom.active)
            {
                if (projectData.newStructure.bottom.longitudinal.active)
                {
                    txtNSBLN.Text = projectData.newStructure.bottom.longitudinal.n.ToString();
                    txtNSBLsideConcCover.Text = projectData.newStructure.bottom.longitudinal.sideConcreteCover.ToString();
                    txtNSBLtopConcCover.Text = projectData.newStructure.bottom.longitudinal.ConcreteCover.ToString();
                }
                if (chkNSBinstallationLength.IsChecked == true)
                    txtNSBinstallationLength.Text = projectData.newStructure.bottom.installationLength.ToString();
            }
        }

        /// <summary>
        /// Works like the new-structure version but also covers transverse bars. The cover to the
        /// front face is written when either layer is active.
        /// </summary>
        private void UpdateOSReinforcementInput()
        {
            if (projectData.existingStructure.upper.active)
            {
                if (projectData.existingStructure.upper.longitudinal.active)
                {
                    txtOSULN.Text = projectData.existingStructure.upper.longitudinal.n.ToString();
                    txtOSULsideConcCover.Text = projectData.existingStructure.upper.longitudinal.sideConcreteCover.ToString();
                    txtOSULtocConcCover.Text = projectData.existingStructure.upper.longitudinal.ConcreteCover.ToString();
                }
                if (projectData.existingStructure.upper.transverse.active)
                {
                    txtOSUTN.Text = projectData.existingStructure.upper.transverse.n.ToString();
                    txtOSUTsideConcCover.Text = projectData.existingStructure.upper.transverse.sideConcreteCover.ToString();
                    txtOSUTtopConcCover.Text = projectData.existingStructure.upper.transverse.ConcreteCover.ToString();
                }
            }
            if (projectData.existingStructure.bottom.active)
            {
                if (projectData.existingStructure.bottom.longitudinal.active)
                {
                    txtOSBLn.Text = projectData.existingStructure.bottom.longitudinal.n.ToString();
                    txtOSBLsideConcCover.Text = projectData.existingStructure.bottom.longitudinal.sideConcreteCover.ToString();
                    txtOSBLtopConcCover.Text = projectData.existingStructure.bottom.longitudinal.ConcreteCover.ToString();
                }
                if (projectData.existingStructure.bottom.transverse.active)
                {
                    txtOSBTn.Text = projectData.existingStructure.bottom.transverse.n.ToString();
                    txtOSBTsideConcCover.Text = projectData.existingStructure.bottom.transverse.sideConcreteCover.ToString();
                    txtOSBTtopConcCover.Text = projectData.existingStructure.bottom.transverse.ConcreteCover.ToString();
                }
            }
            if (projectData.existingStructure.upper.active || projectData.existingStructure.bottom.active)
                txtOSCoverToFrontFace.Text = projectData.existingStructure.coverToFrontFace.ToString();
        }

        /// <summary>
        /// The strut angle and the envelope length are written only when their features are
        /// enabled.
        /// </summary>
        private void UpdateNewStructureInput()
        {
            txtNSwidth.Text = projectData.newStructure.dimensions.width.ToString();
            txtNSthickness.Text = projectData.newStructure.dimensions.thickness.ToString();
            txtNSYmovement.Text = projectData.newStructure.displacement.yDirection.ToString();
            txtNSZmovement.Text = projectData.newStructure.displacement.zDirection.ToString();
            if (projectData.newStructure.shearReinforcement.enabled)
                txtNSinclinationOfCompression.Text = projectData.newStructure.shearReinforcement.strutAngle.ToString();
            if (projectData.newStructure.envelopeTensile.enabled)
                txtNSLengthB.Text = projectData.newStructure.envelopeTensile.envelopeGTensile.ToString();
        }

        /// <summary>
        /// The support width and height are written only for the shear application type.
        /// </summary>
        private void UpdateOldStructureInput()
        {
            txtShortTerm.Text = projectData.existingStructure.temp.shortTerm.ToString();
            txtLongTerm.Text = projectData.existingStructure.temp.longTerm.ToString();
            txtOSlength.Text = projectData.existingStructure.dimensions.length.ToString();
            txtOSwidth.Text = projectData.existingStructure.dimensions.width.ToString();
            txtOSthickness.Text = projectData.existingStructure.dimensions.thickness.ToString();
            if (projectData.applicationType == Project.ApplicationType.Shear)
            {
                txtOSsupportW.Text = projectData.existingStructure.dimensions.supportWidth.ToString();
                txtOSsupportH.Text = projectData.existingStructure.dimensions.supportHeight.ToString();
            }
        }

        private void UpdateLoadsInput()
        {
            txtNormalForce.Text = projectData.loads.normalForce.ToString();
            txtMoment.Text = projectData.loads.moment.ToString();
            txtShearForce.Text = projectData.loads.shearForce.ToString();
            txtTrasversePressure.Text = projectData.loads.transversePressure.ToString();
        }
        #endregion

        #region Menu
        /// <summary>
        /// On Yes, drops the project and rebuilds the window through InitialState with loading and
        /// restart set. The application-selection handler is detached first, so resetting that
        /// combo does not run it. On No, the event is marked handled.
        /// </summary>
        private void mnuNew_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(Helper.Helper.getWords("1038"), Helper.Helper.getWords("1128"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                projectData = null;
                loading = true;
                restart = true;
                cmbApplicationSelection.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(this.cmbApplicationSelection_SelectionChanged);
                InitialState();
            }
            else
                e.Handled = true;
        }

        /// <summary>
        /// The settings dialog is modal, so savePath is read after it closes. The settings are
        /// saved every time, even if nothing changed.
        /// </summary>
        private void mnuSettings_Click(object sender, RoutedEventArgs e)
        {
            Settings.SettingsWindow winset = new Settings.SettingsWindow(userSettings.savePath, Helper.Helper.REBunpackDirectory);
            winset.ShowDialog();
            userSettings.savePath = winset.savePath;
            SaveSettings();
        }

        /// <summary>
        /// When a file is chosen, its project is loaded into the existing projectData. The product
        /// is set from it first, then the input elements, then the text boxes, all with loading
        /// set. The title update, the loading reset and the calculation start come after the if, so
        /// they run whether or not a file was chosen.
        /// </summary>
        private void mnuOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = userSettings.savePath;
            openFileDialog1.Filter = "REB project files (*.reb)|*reb";
            openFileDialog1.Title = Helper.Helper.getWords("0114");
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                loading = true;
                if (grdApplicationSelection.Visibility == System.Windows.Visibility.Visible)
                    cmbApplicationSelection.SelectedIndex = 1;

                ProjectFilePath = openFileDialog1.FileName;
                // The .reb extension is appended when the chosen name lacks it.
                if (!ProjectFilePath.EndsWith(".reb"))
                    ProjectFilePath += ".reb";

                loading = true;
                projectData.Load(ProjectFilePath);
                SetProductOnLoad(projectData);
                SetInputElements();
                UpdateGUIInputs();
            }
            this.Title = programSettings.Name + " - " + System.IO.Path.GetFileName(openFileDialog1.FileName);
            loading = false;
            StartCalculation();
        }

        /// <summary>
        /// The design-method combo is set to index 0 for line design and 1 otherwise, before the
        /// structure-specific elements are set.
        /// </summary>
        private void SetInputElements()
        {
            if (projectData.designMethod == Project.DesignMethod.Line)
                cmbDesignMethod.SelectedIndex = 0;
            else
                cmbDesignMethod.SelectedIndex = 1;
            SetExistingStructureElements();
            SetNewStructureElements();
        }
        #endregion
    }
}
