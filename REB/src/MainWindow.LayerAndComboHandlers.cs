/*
 * Event handlers for the main window's reinforcement-layer checkboxes and combo boxes copy each
 * user choice into projectData, enable, tick or clear the dependent controls, and then request a
 * new result through StartCalculation and a redraw of the 3D view through glControl.Invalidate.
 * Most handlers leave the model alone while projectData is null. Many also skip StartCalculation
 * while the shared loading flag is set, so filling the controls from a saved project does not
 * start a calculation for every control it touches. Several combos map SelectedIndex straight onto
 * an enum or a fixed meaning, so their item order in the window markup must stay in step with that
 * code. The last two methods create the GL control, attach its paint, resize and mouse handlers
 * and place it in the Windows Forms host.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using REB.Project;
using REB.Data;
using Helper;
using System.IO;
using System.Security.Principal;
using REB.Graphics3D;
using OpenTK;
using OpenTK.Audio;
using OpenTK.Graphics;
using OpenTK.Input;

namespace REB
{
    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Switches verification of the existing structure on or off and sets the whole
        /// existing-structure panel to match. This handler reads projectData without a null check,
        /// so it must not run before projectData exists.
        /// </summary>
        private void chkVerification_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; comparing it with true sends both false and the
            // indeterminate null state to the off branch.
            if (chkVerification.IsChecked == true)
            {
                // Turning verification on re-enables both existing layers and ticks all four
                // bar-direction checkboxes, so the existing structure starts fully active.
                projectData.existingStructure.verificationRequired = true;
                chkOSUpperLayer.IsEnabled = true;
                chkOSBottomLayer.IsEnabled = true;
                chkOSUpperLayer.IsChecked = true;
                chkOSBottomLayer.IsChecked = true;
                grdOSRebarType.IsEnabled = true;
                chkOSULongitudinal.IsChecked = true;
                chkOSUTransverse.IsChecked = true;
                chkOSBLongitudinal.IsChecked = true;
                chkOSBTransverse.IsChecked = true;
                lblOSCoverToFrontFace.IsEnabled = true;
                lblOSCoverMM.IsEnabled = true;
                txtOSCoverToFrontFace.IsEnabled = true;
                grdOSUpperLayer.IsEnabled = true;
                grdOSBottomLayer.IsEnabled = true;
            }
            else
            {
                // Turning it off unticks every layer and direction and empties the cover text box,
                // so no cover value stays behind in a disabled field.
                projectData.existingStructure.verificationRequired = false;
                chkOSUpperLayer.IsEnabled = false;
                chkOSBottomLayer.IsEnabled = false;
                chkOSUpperLayer.IsChecked = false;
                chkOSBottomLayer.IsChecked = false;
                grdOSRebarType.IsEnabled = false;
                chkOSUpperLayer.IsChecked = false;
                chkOSBottomLayer.IsChecked = false;
                chkOSULongitudinal.IsChecked = false;
                chkOSUTransverse.IsChecked = false;
                chkOSBLongitudinal.IsChecked = false;
                chkOSBTransverse.IsChecked = false;
                lblOSCoverToFrontFace.IsEnabled = false;
                lblOSCoverMM.IsEnabled = false;
                txtOSCoverToFrontFace.IsEnabled = false;
                txtOSCoverToFrontFace.Text = "";
                grdOSUpperLayer.IsEnabled = false;
                grdOSBottomLayer.IsEnabled = false;
            }

            // Runs after either branch so the opacity of the existing-structure grid follows the
            // enabled states just set. The calculation then restarts whether or not a project is
            // loading.
            SetElementsOpacity(grdOldStructure);

            StartCalculation();
        }

        /// <summary>
        /// Shared handler for both existing-structure layer checkboxes. It ignores sender and
        /// re-evaluates the upper and the bottom layer on every call, so toggling one layer also
        /// re-applies the other layer's current state. Enabling a layer ticks its longitudinal and
        /// transverse directions and refreshes the inputs through UpdateGUIInputs.
        /// </summary>
        private void chkOSLayer_Checked(object sender, RoutedEventArgs e)
        {
            if (projectData != null)
            {
                if (chkOSUpperLayer.IsChecked == true)
                {
                    grdOSUpperLongitudinal.IsEnabled = true;
                    grdOSUpperTransverse.IsEnabled = true;
                    grdOSUotherControl.IsEnabled = true;
                    chkOSULongitudinal.IsChecked = true;
                    chkOSUTransverse.IsChecked = true;
                    projectData.existingStructure.upper.active = true;
                    UpdateGUIInputs();
                }
                else
                {
                    projectData.existingStructure.upper.active = false;
                    grdOSUpperLongitudinal.IsEnabled = false;
                    grdOSUpperTransverse.IsEnabled = false;
                    grdOSUotherControl.IsEnabled = false;
                    chkOSULongitudinal.IsChecked = false;
                    chkOSUTransverse.IsChecked = false;

                    // The extend button's caption doubles as state: "-" means the layer's detail
                    // grid is expanded, so a disabled layer has its grid collapsed first.
                    if (btnOSExtendUpperLayer.Content.Equals("-"))
                    {
                        ReduceUpperLayerGrid();
                    }
                }
                if (chkOSBottomLayer.IsChecked == true)
                {
                    grdOSBottomLongitudinal.IsEnabled = true;
                    grdOSBottomTransverse.IsEnabled = true;
                    grdOSBotherControl.IsEnabled = true;
                    chkOSBLongitudinal.IsChecked = true;
                    chkOSBTransverse.IsChecked = true;
                    projectData.existingStructure.bottom.active = true;
                    UpdateGUIInputs();
                }
                else
                {
                    grdOSBottomLongitudinal.IsEnabled = false;
                    grdOSBottomTransverse.IsEnabled = false;
                    grdOSBotherControl.IsEnabled = false;
                    chkOSBLongitudinal.IsChecked = false;
                    chkOSBTransverse.IsChecked = false;
                    projectData.existingStructure.bottom.active = false;
                    if (btnOSExtendBottomLayer.Content.Equals("-"))
                    {
                        ReduceBottomLayerGrid();
                    }
                }

                // "!= false" treats an indeterminate (null) checkbox as on. The shared cover field
                // stays enabled while at least one layer may be active, and it is emptied only
                // when both layers are off.
                if(chkOSUpperLayer.IsChecked != false || chkOSBottomLayer.IsChecked != false)
                {
                    lblOSCoverToFrontFace.IsEnabled = true;
                    lblOSCoverMM.IsEnabled = true;
                    txtOSCoverToFrontFace.IsEnabled = true;
                }
                else
                {
                    lblOSCoverToFrontFace.IsEnabled = false;
                    lblOSCoverMM.IsEnabled = false;
                    txtOSCoverToFrontFace.IsEnabled = false;
                    txtOSCoverToFrontFace.Text = "";
                }
                UpdateProjectData();
            }
            // These two calls sit outside the null check, so the opacity update and
            // UpdateProjectData also run when projectData is null. When projectData is set,
            // UpdateProjectData runs once inside the block and once more here.
            SetElementsOpacity(grdOldStructure);
            UpdateProjectData();
        }

        /// <summary>
        /// Shared handler for the new-structure layer checkboxes, dispatched on sender. A layer and
        /// its longitudinal direction always receive the same active flag. Only the longitudinal
        /// direction is handled for new layers here.
        /// </summary>
        private void chkNSLayer_Checked(object sender, RoutedEventArgs e)
        {
            if (projectData != null)
            {
                if (sender == chkNSUpperLayer)
                {
                    // The (bool) cast requires IsChecked to be true or false, so these checkboxes
                    // must stay two-state.
                    projectData.newStructure.upper.active = (bool)chkNSUpperLayer.IsChecked;
                    projectData.newStructure.upper.longitudinal.active = (bool)chkNSUpperLayer.IsChecked;
                    if (chkNSUpperLayer.IsChecked == true)
                    {
                        grdNSUpperLongitudinal.IsEnabled = true;
                        grdNSUotherControls.IsEnabled = true;
                        chkNSULongitudinal.IsChecked = true;
                        UpdateGUIInputs();
                    }
                    else if (chkNSUpperLayer.IsChecked == false)
                    {
                        grdNSUpperLongitudinal.IsEnabled = false;
                        grdNSUotherControls.IsEnabled = false;
                        chkNSULongitudinal.IsChecked = false;

                        if (btnNSExtendUpperLayer.Content.Equals("-"))
                        {
                            ReduceNSUpperLayerGrid();
                        }
                    }
                }
                else if (sender == chkNSBottomLayer)
                {
                    projectData.newStructure.bottom.active = (bool)chkNSBottomLayer.IsChecked;
                    projectData.newStructure.bottom.longitudinal.active = (bool)chkNSBottomLayer.IsChecked;
                    if (chkNSBottomLayer.IsChecked == true)
                    {
                        grdNSBottomLongitudinal.IsEnabled = true;
                        grdNSBotherControls.IsEnabled = true;
                        chkNSBLongitudinal.IsChecked = true;
                        UpdateGUIInputs();
                    }
                    else if (chkNSBottomLayer.IsChecked == false)
                    {
                        grdNSBottomLongitudinal.IsEnabled = false;
                        grdNSBotherControls.IsEnabled = false;
                        chkNSBLongitudinal.IsChecked = false;

                        if (btnNSExtendBottomLayer.Content.Equals("-"))
                        {
                            ReduceNSBottomLayerGrid();
                        }
                    }
                }

                 UpdateProjectData();
            }

            // Opacity is refreshed only when updateGUIelementsOpacity is set, while the
            // existing-structure handler above refreshes it on every call.
            if (updateGUIelementsOpacity)
            {
                SetElementsOpacity(grdNewStructure);
            }
        }

        /// <summary>
        /// Maps the combo index straight onto DesignMethod, so the combo must list its items in the
        /// enum's order.
        /// </summary>
        private void cmbDesignMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.designMethod = (DesignMethod)cmbDesignMethod.SelectedIndex;
                // Only STRESSES uses the load inputs. Any other method disables the load grid and
                // zeroes all four loads, both in the model and in their text boxes, so returning
                // to STRESSES starts from zero loads.
                if (projectData.designMethod == DesignMethod.STRESSES)
                {
                    grdLoads.IsEnabled = true;
                }
                else
                {
                    grdLoads.IsEnabled = false;
                    projectData.loads.normalForce = 0;
                    projectData.loads.moment = 0;
                    projectData.loads.shearForce = 0;
                    projectData.loads.transversePressure = 0;
                    txtNormalForce.Text = "0";
                    txtMoment.Text = "0";
                    txtShearForce.Text = "0";
                    txtTrasversePressure.Text = "0";
                }


                // While a project is loading, this handler neither calculates nor redraws.
                // Otherwise a recalculation starts only for SHEAR, STRESSES and TENSION, and the
                // 3D view is repainted for every method.
                if (!loading)
                {
                    if (projectData.designMethod == REB.Project.DesignMethod.SHEAR || 
                        projectData.designMethod == REB.Project.DesignMethod.STRESSES || 
                        projectData.designMethod == DesignMethod.TENSION)
                    {
                        StartCalculation();
                    }
                    glControl.Invalidate();
                }
            }
        }

        /// <summary>
        /// Shared handler for six spacing combos, dispatched on the control's Name string. A combo
        /// whose name matches no case only reaches the refresh at the end. Each case acts only when
        /// its input-type combo is at index 1 (bars given by spacing) and an item is selected. It
        /// then parses the spacing and derives the bar count n from it.
        /// </summary>
        private void cmbSpacing_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                switch (((System.Windows.Controls.ComboBox)sender).Name)
                {
                    case "cmbOSULSS":
                        if (cmbOSULinputType.SelectedIndex == 1 && cmbOSULSS.SelectedIndex >= 0)
                        {
                            // int.Parse needs each spacing item to be an integer string. The
                            // derived n replaces any count typed earlier for this direction.
                            projectData.existingStructure.upper.longitudinal.ss = int.Parse(cmbOSULSS.Items[cmbOSULSS.SelectedIndex].ToString());
                            projectData.existingStructure.upper.longitudinal.n = RebarsNumberEvaluation(projectData.existingStructure.dimensions.width, projectData.existingStructure.upper.longitudinal.ss, projectData.existingStructure.upper.longitudinal.sideConcreteCover, projectData.existingStructure.upper.longitudinal.diameter);
                        }
                    break;

                    case "cmbOSUTSS":
                        if (cmbOSUTinputType.SelectedIndex == 1 && cmbOSUTSS.SelectedIndex >= 0)
                        {
                            projectData.existingStructure.upper.transverse.ss = int.Parse(cmbOSUTSS.Items[cmbOSUTSS.SelectedIndex].ToString());
                            // Transverse bars are spread along the length, or along the thickness
                            // when the application is a column. Longitudinal bars use the width.
                            projectData.existingStructure.upper.transverse.n = RebarsNumberEvaluation(projectData.applicationType != ApplicationType.COLUMN ? projectData.existingStructure.dimensions.length : projectData.existingStructure.dimensions.thickness, projectData.existingStructure.upper.transverse.ss, projectData.existingStructure.upper.transverse.sideConcreteCover, projectData.existingStructure.upper.transverse.diameter);
                        }
                    break;

                    case "cmbOSBLSS":
                        if (cmbOSBLinputType.SelectedIndex == 1 && cmbOSBLSS.SelectedIndex >= 0)
                        {
                            projectData.existingStructure.bottom.longitudinal.ss = int.Parse(cmbOSBLSS.Items[cmbOSBLSS.SelectedIndex].ToString());
                            projectData.existingStructure.bottom.longitudinal.n = RebarsNumberEvaluation(projectData.existingStructure.dimensions.width, projectData.existingStructure.bottom.longitudinal.ss, projectData.existingStructure.bottom.longitudinal.sideConcreteCover, projectData.existingStructure.bottom.longitudinal.diameter);
                        }
                        break;

                    case "cmbOSBTSS":
                        if (cmbOSBTinputType.SelectedIndex == 1 && cmbOSBTSS.SelectedIndex >= 0)
                        {
                            projectData.existingStructure.bottom.transverse.ss = int.Parse(cmbOSBTSS.Items[cmbOSBTSS.SelectedIndex].ToString());
                            projectData.existingStructure.bottom.transverse.n = RebarsNumberEvaluation(projectData.applicationType != ApplicationType.COLUMN ? projectData.existingStructure.dimensions.length : projectData.existingStructure.dimensions.thickness, projectData.existingStructure.bottom.transverse.ss, projectData.existingStructure.bottom.transverse.sideConcreteCover, projectData.existingStructure.bottom.transverse.diameter);
                        }
                    break;

                    case "cmbNSULSS":
                        if (cmbNSULinputType.SelectedIndex == 1 && cmbNSULSS.SelectedIndex >= 0)
                        {
                            projectData.newStructure.upper.longitudinal.ss = int.Parse(cmbNSULSS.Items[cmbNSULSS.SelectedIndex].ToString());
                            projectData.newStructure.upper.longitudinal.n = RebarsNumberEvaluation(projectData.newStructure.dimensions.width, projectData.newStructure.upper.longitudinal.ss, projectData.newStructure.upper.longitudinal.sideConcreteCover, projectData.newStructure.upper.longitudinal.diameter);
                        }
                        break;

                    case "cmbNSBLSS":
                        if (cmbNSBLinputType.SelectedIndex == 1 && cmbNSBLSS.SelectedIndex >= 0)
                        {
                            projectData.newStructure.bottom.longitudinal.ss = int.Parse(cmbNSBLSS.Items[cmbNSBLSS.SelectedIndex].ToString());
                            projectData.newStructure.bottom.longitudinal.n = RebarsNumberEvaluation(projectData.newStructure.dimensions.width, projectData.newStructure.bottom.longitudinal.ss, projectData.newStructure.bottom.longitudinal.sideConcreteCover, projectData.newStructure.bottom.longitudinal.diameter);
                        }
                        break;
                }

                // This path has no loading check: the inputs are refreshed, and for SHEAR,
                // STRESSES or TENSION the calculation restarts even while a project is loading.
                UpdateGUIInputs();
                if (projectData.designMethod == REB.Project.DesignMethod.SHEAR || 
                    projectData.designMethod == REB.Project.DesignMethod.STRESSES || 
                    projectData.designMethod == DesignMethod.TENSION)
                {
                    StartCalculation();
                }
                glControl.Invalidate();
            }
        }

        /// <summary>
        /// Counts the bars that fit across a width. It takes the net width between the two side
        /// covers, less one bar diameter, divides it by the spacing and adds one for the first bar.
        /// Example: width 1000, side cover 30, diameter 16, spacing 200 gives (1000 - 60 - 16) /
        /// 200 + 1 = 5.62, truncated to 5. The int cast truncates toward zero: a net width of -100
        /// with spacing 200 gives -0.5 + 1 = 0.5, so 0 bars.
        /// </summary>
        private int RebarsNumberEvaluation(double width, double ss, double sidecc, double d)
        {
            return (int)((width - 2 * sidecc - d) / ss + 1);
        }

        /// <summary>
        /// The items are Drilling_method_diam objects rather than strings. After the diameter is
        /// stored, the reinforcement data and the layer data are rebuilt for the selected product
        /// family and drilling method, so selectedProduct and drillingMethod.drillingID must
        /// already be set. The 3D view is redrawn even while a project is loading; only the
        /// calculation waits.
        /// </summary>
        private void cmbNSULdiameter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null && cmbNSULdiameter.SelectedItem != null)
            {
                Drilling_method_diam diam = (Drilling_method_diam)cmbNSULdiameter.SelectedItem;

                projectData.newStructure.upper.longitudinal.diameter = diam.diameter;
                PopulateReinforcementData(projectData.newStructure.upper.longitudinal, diam.diameter);
                PopulateNewLayerData(projectData.newStructure.upper, projectData.selectedProduct.familyID, projectData.newStructure.drillingMethod.drillingID, diam.diameter);


                if (!loading)
                {
                    StartCalculation();
                }
                glControl.Invalidate();
            }
        }

        /// <summary>
        /// Bottom-layer counterpart of the upper handler above, with the same ordering requirements
        /// and the same loading rule.
        /// </summary>
        private void cmbNSBLdiameter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null && cmbNSBLdiameter.SelectedItem != null)
            {
                Drilling_method_diam diam = (Drilling_method_diam)cmbNSBLdiameter.SelectedItem;

                projectData.newStructure.bottom.longitudinal.diameter = diam.diameter;
                PopulateReinforcementData(projectData.newStructure.bottom.longitudinal, diam.diameter);
                PopulateNewLayerData(projectData.newStructure.bottom, projectData.selectedProduct.familyID, projectData.newStructure.drillingMethod.drillingID, diam.diameter);

                if (!loading)
                {
                    StartCalculation();
                }
                glControl.Invalidate();
            }
        }

        /// <summary>
        /// The existing-structure diameter combos hold plain values. The text of the selected item
        /// is parsed as a double using the current culture, so the items must be written in that
        /// culture's number format.
        /// </summary>
        private void cmbOSBLdiameter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                // The indexer needs a valid SelectedIndex; -1, meaning no selection, is out of
                // range for Items.
                projectData.existingStructure.bottom.longitudinal.diameter = double.Parse(cmbOSBLdiameter.Items[cmbOSBLdiameter.SelectedIndex].ToString());
                if (!loading)
                {
                    StartCalculation();
                }
                glControl.Invalidate();
            }
        }

        /// <summary>
        /// Same pattern for the bottom transverse bars: store the parsed diameter, calculate unless
        /// loading, and always redraw.
        /// </summary>
        private void cmbOSBTdiameter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.existingStructure.bottom.transverse.diameter = double.Parse(cmbOSBTdiameter.Items[cmbOSBTdiameter.SelectedIndex].ToString());
                if (!loading)
                {
                    StartCalculation();
                }
                glControl.Invalidate();
            }
        }

        private void cmbOSUTdiameter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.existingStructure.upper.transverse.diameter = double.Parse(cmbOSUTdiameter.Items[cmbOSUTdiameter.SelectedIndex].ToString());
                if (!loading)
                {
                    StartCalculation();
                }
                glControl.Invalidate();
            }
        }

        /// <summary>
        /// Same pattern for the upper longitudinal bars of the existing structure.
        /// </summary>
        private void cmbOSULdiameter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.existingStructure.upper.longitudinal.diameter = double.Parse(cmbOSULdiameter.Items[cmbOSULdiameter.SelectedIndex].ToString());
                if (!loading)
                {
                    StartCalculation();
                }
                glControl.Invalidate();
            }
        }

        /// <summary>
        /// Stores the class name taken from the selected string item. Outside loading, the
        /// reinforcement data for both new longitudinal layers is rebuilt from their current
        /// diameters before the calculation restarts. A layer whose diameter combo has no selection
        /// is skipped. This handler does not redraw the 3D view.
        /// </summary>
        private void cmbConcreteClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.existingStructure.strengthClass = (string)cmbConcreteClass.SelectedItem;
                if(!loading)
                {
                    Drilling_method_diam diamUL = (Drilling_method_diam)cmbNSULdiameter.SelectedItem;
                    Drilling_method_diam diamBL = (Drilling_method_diam)cmbNSBLdiameter.SelectedItem;
                    if (diamUL != null)
                    {
                        PopulateReinforcementData(projectData.newStructure.upper.longitudinal, diamUL.diameter);
                    }
                    if (diamBL != null) { 
                        PopulateReinforcementData(projectData.newStructure.bottom.longitudinal, diamBL.diameter);
                    }
                    StartCalculation();
                }
            }
        }

        /// <summary>
        /// The index maps onto BondCondition, so the items must follow the enum's order. Unlike the
        /// diameter handlers, this one restarts the calculation even when projectData is null or a
        /// project is loading. The glControl null check lets it run before Graphics3DInit has
        /// created the control.
        /// </summary>
        private void cmbOSUBondContion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.existingStructure.upper.bondCondition = (BondCondition)cmbOSUBondContion.SelectedIndex;
            }
            if (glControl != null)
            {
                glControl.Invalidate();
            }
            StartCalculation();
        }

        /// <summary>
        /// Index 0 means straight bars; any other index, including -1 when nothing is selected,
        /// means not straight. The choice is only stored: no recalculation or redraw follows.
        /// </summary>
        private void cmbOSUStraight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                if (cmbOSUStraight.SelectedIndex == 0)
                {
                    projectData.existingStructure.upper.straight = true;
                }
                else
                {
                    projectData.existingStructure.upper.straight = false;
                }
            }
        }

        /// <summary>
        /// Bottom-layer counterpart of the bond-condition handler above, with the same enum-order
        /// requirement and the same unconditional recalculation.
        /// </summary>
        private void cmbOSBBondContion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.existingStructure.bottom.bondCondition = (BondCondition)cmbOSBBondContion.SelectedIndex;
            }
            if (glControl != null)
            {
                glControl.Invalidate();
            }
            StartCalculation();
        }

        private void cmbOSBStraight_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                if (cmbOSBStraight.SelectedIndex == 0)
                {
                    projectData.existingStructure.bottom.straight = true;
                }
                else
                {
                    projectData.existingStructure.bottom.straight = false;
                }
            }
        }

        /// <summary>
        /// Selecting a product rebuilds the family data, refills the drilling-method list for that
        /// family and swaps both pictures. The calculation waits while a project is loading.
        /// </summary>
        private void cmbSelectedProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null && cmbSelectedProduct.SelectedItem != null)
            {
                Family fam = (Family)cmbSelectedProduct.SelectedItem;
                PopulateFamilyData(fam);
                PopulateDrillingMethodsList(fam);
                imgSelectedProduct.Source = GetAnchorPicture(fam);
                imgETA.Source = GetETAPicture(fam);

                if (!loading)
                {
                    StartCalculation();
                }
            }
        }

        /// <summary>
        /// Looks in the unpack directory for the family's image file, named by its ImgID. It
        /// returns null when the file is missing, and assigning that null to an Image source clears
        /// any previous picture.
        /// </summary>
        private BitmapImage GetAnchorPicture(Family fam)
        {
            BitmapImage img = null;

            string anchorPicture = fam.ImgID.ToString();
            if (System.IO.File.Exists(Helper.Helper.REBunpackDirectory + @"\" + anchorPicture))
            {
                return img = new BitmapImage(new Uri(Helper.Helper.REBunpackDirectory + @"\" + anchorPicture));
            }

            return img;
        }

        /// <summary>
        /// Returns the bundled ETA picture, converted from the resource bitmap, only for families
        /// with a positive PdfApprovalID. Otherwise it returns null, which clears the picture.
        /// </summary>
        private BitmapImage GetETAPicture(Family fam)
        {
            BitmapImage img = null;

            if (fam.PdfApprovalID > 0)
            {
                return Helper.Helper.bitmapToBitmapImage(REB.Properties.Resources.eta);
            }
            return img;
        }

        /// <summary>
        /// Index 0 means the bars are entered as a count in the text box and index 1 means they
        /// come from the spacing combo, so exactly one of the two controls is enabled. Any other
        /// index, such as -1, leaves both controls as they were but is still cast into InputType.
        /// Index 1 is the value cmbSpacing_SelectionChanged checks before it derives n.
        /// </summary>
        private void cmbOSULinputType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch(cmbOSULinputType.SelectedIndex)
            {
                case 0:
                    txtOSULN.IsEnabled = true;
                    cmbOSULSS.IsEnabled = false;
                    break;
                case 1:
                    txtOSULN.IsEnabled = false;
                    cmbOSULSS.IsEnabled = true;
                    break;
            }
            if (projectData != null)
            {
                projectData.existingStructure.upper.longitudinal.inputType = (Project.InputType)cmbOSULinputType.SelectedIndex;
            }
            if (updateGUIelementsOpacity)
            {
                SetElementsOpacity(grdOSUpperLongitudinal);
            }
        }

        /// <summary>
        /// Transverse counterpart for the upper existing layer, with the same index meanings.
        /// </summary>
        private void cmbOSUTinputType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (cmbOSUTinputType.SelectedIndex)
            {
                case 0:
                    txtOSUTN.IsEnabled = true;
                    cmbOSUTSS.IsEnabled = false;
                    break;
                case 1:
                    txtOSUTN.IsEnabled = false;
                    cmbOSUTSS.IsEnabled = true;
                    break;
            }
            if (projectData != null)
            {
                projectData.existingStructure.upper.transverse.inputType = (Project.InputType)cmbOSUTinputType.SelectedIndex;
            }
            if (updateGUIelementsOpacity)
            {
                SetElementsOpacity(grdOSUpperTransverse);
            }
        }

        /// <summary>
        /// Bottom longitudinal counterpart; its count box is txtOSBLn.
        /// </summary>
        private void cmbOSBLinputType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (cmbOSBLinputType.SelectedIndex)
            {
                case 0:
                    txtOSBLn.IsEnabled = true;
                    cmbOSBLSS.IsEnabled = false;
                    break;
                case 1:
                    txtOSBLn.IsEnabled = false;
                    cmbOSBLSS.IsEnabled = true;
                    break;
            }
            if (projectData != null)
            {
                projectData.existingStructure.bottom.longitudinal.inputType = (Project.InputType)cmbOSBLinputType.SelectedIndex;
            }
            if (updateGUIelementsOpacity)
            {
                SetElementsOpacity(grdOSBottomLongitudinal);
            }
        }

        private void cmbOSBTinputType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (cmbOSBTinputType.SelectedIndex)
            {
                case 0:
                    txtOSBTn.IsEnabled = true;
                    cmbOSBTSS.IsEnabled = false;
                    break;
                case 1:
                    txtOSBTn.IsEnabled = false;
                    cmbOSBTSS.IsEnabled = true;
                    break;
            }
            if (projectData != null)
            {
                projectData.existingStructure.bottom.transverse.inputType = (Project.InputType)cmbOSBTinputType.SelectedIndex;
            }
            if (updateGUIelementsOpacity)
            {
                SetElementsOpacity(grdOSBottomTransverse);
            }
        }

        /// <summary>
        /// New-structure counterpart. Index 1 enables cmbNSULSS, which the spacing handler reads
        /// for the new upper layer.
        /// </summary>
        private void cmbNSULinputType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (cmbNSULinputType.SelectedIndex)
            {
                case 0:
                    txtNSULN.IsEnabled = true;
                    cmbNSULSS.IsEnabled = false;
                    break;
                case 1:
                    txtNSULN.IsEnabled = false;
                    cmbNSULSS.IsEnabled = true;
                    break;
            }
            if (projectData != null)
            {
                projectData.newStructure.upper.longitudinal.inputType = (Project.InputType)cmbNSULinputType.SelectedIndex;
            }
            if (updateGUIelementsOpacity)
            {
                SetElementsOpacity(grdNSUpperLongitudinal);
            }
        }

        private void cmbNSBLinputType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (cmbNSBLinputType.SelectedIndex)
            {
                case 0:
                    txtNSBLN.IsEnabled = true;
                    cmbNSBLSS.IsEnabled = false;
                    break;
                case 1:
                    txtNSBLN.IsEnabled = false;
                    cmbNSBLSS.IsEnabled = true;
                    break;
            }
            if (projectData != null)
            {
                projectData.newStructure.bottom.longitudinal.inputType = (Project.InputType)cmbNSBLinputType.SelectedIndex;
            }
            if (updateGUIelementsOpacity)
            {
                SetElementsOpacity(grdNSBottomLongitudinal);
            }
        }

        /// <summary>
        /// Stores the drilling ID first, so any new-structure diameter handler that runs afterwards
        /// passes the new method's ID to PopulateNewLayerData. The installation data, the diameter
        /// list and the drilling-method data are then rebuilt for the selected method.
        /// </summary>
        private void cmbNSDrillingMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null && cmbNSDrillingMethod.SelectedItem != null)
            {
                Drilling_method dm = (Drilling_method)cmbNSDrillingMethod.SelectedItem;
                projectData.newStructure.drillingMethod.drillingID = dm.ID;
                PopulateInstallationData(projectData.selectedProduct.familyID, dm.ID);
                PopulateDiametersList(dm);
                // The (bool) cast requires chkNSDrillingAid to stay two-state.
                PopulateDrillingMethod((bool)chkNSDrillingAid.IsChecked, dm);
                if (!loading)
                {
                    StartCalculation();
                }
            }
        }

        private void cmbNSUBondContion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.newStructure.upper.bondCondition = (BondCondition)cmbNSUBondContion.SelectedIndex;
            }
            if (glControl != null)
            {
                glControl.Invalidate();
            }
            StartCalculation();
        }

        private void cmbNSBBondContion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null)
            {
                projectData.newStructure.bottom.bondCondition = (BondCondition)cmbNSBBondContion.SelectedIndex;
            }
            if (glControl != null)
            {
                glControl.Invalidate();
            }
            StartCalculation();
        }

        /// <summary>
        /// Builds a new Project.Rebar from the view's id, name and three strength values, replacing
        /// the previous rebar object instead of editing it.
        /// </summary>
        private void cmbNSRebarType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null && cmbNSRebarType.SelectedItem != null)
            {
                RebarView rb = (RebarView)cmbNSRebarType.SelectedItem;
                projectData.newStructure.rebarType = new Project.Rebar(rb.id, rb.rebarName, rb.rebarFyk, rb.rebarFtk, rb.rebarEuk);

                if (!loading)
                {
                    StartCalculation();
                }
            }
        }

        /// <summary>
        /// Existing-structure counterpart of the handler above; it also restarts the calculation
        /// only outside loading.
        /// </summary>
        private void cmbOSRebarType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (projectData != null && cmbOSRebarType.SelectedItem != null)
            {
                RebarView rb = (RebarView)cmbOSRebarType.SelectedItem;
                projectData.existingStructure.rebarType = new Project.Rebar(rb.id, rb.rebarName, rb.rebarFyk, rb.rebarFtk, rb.rebarEuk);
                if (!loading)
                {
                    StartCalculation();
                }
            }
        }

        /// <summary>
        /// Order matters: the handlers are attached before the control is handed to the
        /// WindowsFormsHost, so events the control raises once it is hosted, Load among them,
        /// already have their handlers.
        /// </summary>
        private void Graphics3DInit()
        {
            glControl = new CustomGLControl();
            HandlersManager();
            winFormHost.Child = glControl;
        }

        /// <summary>
        /// Every call adds another subscription to each of the seven events. It must therefore run
        /// once per control, or each handler would fire several times per event.
        /// </summary>
        private void HandlersManager()
        {
            glControl.Load += glControl_Load;
            glControl.Paint += glControl_Paint;
            glControl.MouseMove += glControl_MouseMove;
            glControl.Resize += glControl_Resize;
            glControl.MouseWheel += glControl_MouseWheel;
            glControl.MouseDown += glControl_MouseDown;
            glControl.MouseUp += glControl_MouseUp;
        }
    }
}
