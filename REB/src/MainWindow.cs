/*
 * Part of the WPF main window. It copies project data into the new- and existing-structure
 * controls, saves the project through a file dialog, and on load picks the first product and
 * drilling method that offer every diameter the user set. The remaining handlers open and close
 * the layer and rebar panels by adding or removing the same height from the panel, its parent grid
 * and, for the existing structure, the verification group, and by moving the bottom layer's top
 * margin. Each toggle button's Content, "+" for closed and "-" for open, is the only record of
 * panel state, so every handler reads it to choose a direction and writes it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;

using Newtonsoft.Json;

using REB.Data;
using REB.Project;

using Helper;
using System.Windows.Forms;
using REB.Calculate;

namespace REB
{
    /// <summary>
    /// Wpf GUI class
    /// </summary>
    public partial class MainWindow : Window
    {
        //Structure related messages

        #region Structure chekboxes and comboboxes

    
        private void SetNewStructureElements()
        {
            // Copies projectData.newStructure into the new-structure controls, one way from data
            // to view. The checkbox and text values are set directly, and the combo selections are
            // set from stored values with fallbacks.
            chkShearReinforcement.IsChecked = projectData.newStructure.shearReinforcement.enabled;
            chkEnvelope.IsChecked = projectData.newStructure.envelopeTensile.enabled;
            chkNSDrillingAid.IsChecked = projectData.newStructure.drillingMethod.drillingAID;

            chkNSUpperLayer.IsChecked = projectData.newStructure.upper.active;
            // IndexOf only finds the stored value when an item in the list equals it; otherwise
            // the index becomes -1. The diameter is selected again further down by matching
            // Drilling_method_diam.diameter, which replaces this result.
            cmbNSULdiameter.SelectedIndex = cmbNSULdiameter.Items.IndexOf(projectData.newStructure.upper.longitudinal.diameter);
            cmbNSULSS.SelectedIndex = cmbNSULSS.Items.IndexOf(projectData.newStructure.upper.longitudinal.ss);
            // The bond condition enum is cast to an int and used as the index, so the combo items
            // must be listed in the same order as the enum values.
            cmbNSUBondContion.SelectedIndex = (int)projectData.newStructure.upper.bondCondition;
            chkNSUinstallationLength.IsChecked = projectData.newStructure.upper.installationLengthActive;
            // The installation length is written with ToString under the current culture, even
            // when the checkbox above leaves the length inactive.
            txtNSUinstallationLength.Text = projectData.newStructure.upper.installationLength.ToString();

            chkNSBottomLayer.IsChecked = projectData.newStructure.bottom.active;
            cmbNSBLdiameter.SelectedIndex = cmbNSBLdiameter.Items.IndexOf(projectData.newStructure.bottom.longitudinal.diameter);
            cmbNSBLSS.SelectedIndex = cmbNSBLSS.Items.IndexOf(projectData.newStructure.bottom.longitudinal.ss);
            cmbNSBBondContion.SelectedIndex = (int)projectData.newStructure.bottom.bondCondition;
            chkNSBinstallationLength.IsChecked = projectData.newStructure.bottom.installationLengthActive;
            txtNSBinstallationLength.Text = projectData.newStructure.bottom.installationLength.ToString();

            // Matches the rebar type by id in rebarTypeList and uses that list position as the
            // combo index, so the list and the combo items must be in the same order. An unknown
            // id gives -1, and the check below then selects the first item.
            cmbNSRebarType.SelectedIndex = rebarTypeList.FindIndex(x => x.id == projectData.newStructure.rebarType.id);
            if (cmbNSRebarType.SelectedIndex == -1)
                cmbNSRebarType.SelectedIndex = 0;

            // Copies the combo items into a typed list so Find can be used. The foreach casts
            // every item to Drilling_method_diam, so an item of any other type throws an
            // InvalidCastException. The same list, built from the upper combo, is also searched
            // for the bottom diameter.
            List<Drilling_method_diam> tmpDiam = new List<Drilling_method_diam>();
            foreach (Drilling_method_diam diam in cmbNSULdiameter.Items)
            {
                tmpDiam.Add(diam);
            }
            // The stored diameter is a double and is truncated by the int cast, so 12.0 matches 12
            // and 12.7 also matches 12. When no item matches, Find returns null, the selection
            // stays at -1 and the first item is used.
            cmbNSULdiameter.SelectedItem = tmpDiam.Find(x => x.diameter == ((int)projectData.newStructure.upper.longitudinal.diameter));
            if (cmbNSULdiameter.SelectedIndex == -1)
                cmbNSULdiameter.SelectedIndex = 0;

            cmbNSBLdiameter.SelectedItem = tmpDiam.Find(x => x.diameter == ((int)projectData.newStructure.bottom.longitudinal.diameter));
            if (cmbNSBLdiameter.SelectedIndex == -1)
                cmbNSBLdiameter.SelectedIndex = 0;

            // Index 0 stands for number input and 1 for the other input type. Only the control for
            // the chosen type is written, so the other control keeps whatever it showed before.
            if (projectData.newStructure.upper.longitudinal.inputType == Project.InputType.number)
            {
                cmbNSULinputType.SelectedIndex = 0;
                txtNSULN.Text = projectData.newStructure.upper.longitudinal.n.ToString();
            }
            else
            {
                cmbNSULinputType.SelectedIndex = 1;
                // Setting SelectedItem here selects the ss value again, after the IndexOf attempt
                // made earlier.
                cmbNSULSS.SelectedItem = projectData.newStructure.upper.longitudinal.ss;
            }

            if (projectData.newStructure.bottom.longitudinal.inputType == Project.InputType.number)
            {
                cmbNSBLinputType.SelectedIndex = 0;
                txtNSBLN.Text = projectData.newStructure.bottom.longitudinal.n.ToString();
            }
            else
            {
                cmbNSBLinputType.SelectedIndex = 1;
                cmbNSBLSS.SelectedItem = projectData.newStructure.bottom.longitudinal.ss;
            }
        }

        /// <summary>
        /// Copies projectData.existingStructure into the existing-structure controls. It follows
        /// the same pattern as the new structure, but each layer has both a longitudinal and a
        /// transverse rebar set.
        /// </summary>
        private void SetExistingStructureElements()
        {
            // When the strength class is not among the combo items, IndexOf returns -1 and no
            // class is selected; unlike the diameters, there is no fallback here.
            cmbConcreteClass.SelectedIndex = cmbConcreteClass.Items.IndexOf(projectData.existingStructure.strengthClass);
            chkVerification.IsChecked = projectData.existingStructure.verificationRequired;

            chkOSUpperLayer.IsChecked = projectData.existingStructure.upper.active;
            chkOSULongitudinal.IsChecked = projectData.existingStructure.upper.longitudinal.active;
            chkOSUTransverse.IsChecked = projectData.existingStructure.upper.transverse.active;
            // Enum-to-index cast, as for the new structure; the combo order must match the enum
            // order.
            cmbOSUBondContion.SelectedIndex = (int)projectData.existingStructure.upper.bondCondition;

            // The straight flag maps to index 0 when true and 1 when false. The bottom layer below
            // uses the same mapping.
            if (projectData.existingStructure.upper.straight == true)
            {
                cmbOSUStraight.SelectedIndex = 0;
            }
            else
            {
                cmbOSUStraight.SelectedIndex = 1;
            }


            chkOSBottomLayer.IsChecked = projectData.existingStructure.bottom.active;
            chkOSBLongitudinal.IsChecked = projectData.existingStructure.bottom.longitudinal.active;
            chkOSBTransverse.IsChecked = projectData.existingStructure.bottom.transverse.active;
            cmbOSBBondContion.SelectedIndex = (int)projectData.existingStructure.bottom.bondCondition;

            if (projectData.existingStructure.bottom.straight)
            {
                cmbOSBStraight.SelectedIndex = 0;
            }
            else
            {
                cmbOSBStraight.SelectedIndex = 1;
            }

            // The existing rebar type is not read from project data here. The combo is only
            // defaulted to its first item when nothing is selected.
            if (cmbOSRebarType.SelectedIndex == -1)
                cmbOSRebarType.SelectedIndex = 0;

            // SelectedItem only takes when an item equal to the stored diameter is in the list.
            // Otherwise the index stays -1 and the check below picks the first item. This happens
            // for each of the four diameters.
            cmbOSULdiameter.SelectedItem = projectData.existingStructure.upper.longitudinal.diameter;
            if (cmbOSULdiameter.SelectedIndex == -1)
                cmbOSULdiameter.SelectedIndex = 0;

            cmbOSUTdiameter.SelectedItem = projectData.existingStructure.upper.transverse.diameter;
            if (cmbOSUTdiameter.SelectedIndex == -1)
                cmbOSUTdiameter.SelectedIndex = 0;

            cmbOSBLdiameter.SelectedItem = projectData.existingStructure.bottom.longitudinal.diameter;
            if (cmbOSBLdiameter.SelectedIndex == -1)
                cmbOSBLdiameter.SelectedIndex = 0;

            cmbOSBTdiameter.SelectedItem = projectData.existingStructure.bottom.transverse.diameter;
            if (cmbOSBTdiameter.SelectedIndex == -1)
                cmbOSBTdiameter.SelectedIndex = 0;

            // Four blocks, one for each layer and direction, apply the number-or-other input type
            // rule described for the new structure.
            if (projectData.existingStructure.upper.longitudinal.inputType == Project.InputType.number)
            {
                cmbOSULinputType.SelectedIndex = 0;
                txtOSULN.Text = projectData.existingStructure.upper.longitudinal.n.ToString();
            }
            else
            {
                cmbOSULinputType.SelectedIndex = 1;
                cmbOSULSS.SelectedItem = projectData.existingStructure.upper.longitudinal.ss;
            }

            if (projectData.existingStructure.upper.transverse.inputType == Project.InputType.number)
            {
                cmbOSUTinputType.SelectedIndex = 0;
                txtOSUTN.Text = projectData.existingStructure.upper.transverse.n.ToString();
            }
            else
            {
                cmbOSUTinputType.SelectedIndex = 1;
                cmbOSUTSS.SelectedItem = projectData.existingStructure.upper.transverse.ss;
            }

            if (projectData.existingStructure.bottom.longitudinal.inputType == Project.InputType.number)
            {
                cmbOSBLinputType.SelectedIndex = 0;
                txtOSBLn.Text = projectData.existingStructure.bottom.longitudinal.n.ToString();
            }
            else
            {
                cmbOSBLinputType.SelectedIndex = 1;
                cmbOSBLSS.SelectedItem = projectData.existingStructure.bottom.longitudinal.ss;
            }

            if (projectData.existingStructure.bottom.transverse.inputType == Project.InputType.number)
            {
                cmbOSBTinputType.SelectedIndex = 0;
                txtOSBTn.Text = projectData.existingStructure.bottom.transverse.n.ToString();
            }
            else
            {
                cmbOSBTinputType.SelectedIndex = 1;
                cmbOSBTSS.SelectedItem = projectData.existingStructure.bottom.transverse.ss;
            }
        }

        #endregion


        #region Project and settings
        
        /// <summary>
        /// Save project.
        /// </summary>
        /// <returns>Dialog result for confirming if method ended successfully.</returns>
        private System.Windows.Forms.DialogResult SaveProject()
        {
            // Called before the dialog opens, so it runs even when the user then cancels.
            UpdateProjectData();

            // A WinForms save dialog is used from WPF. It is disposed near the end of the method
            // on the normal path.
            System.Windows.Forms.SaveFileDialog fileDlg = new System.Windows.Forms.SaveFileDialog();
            // The start folder comes from the user settings and is replaced by the folder of the
            // current project when one is set.
            fileDlg.InitialDirectory = userSettings.savePath;
            // The filter string has the form description|pattern, as the WinForms filter format
            // requires.
            fileDlg.Filter = "REB project files (*.reb)|*reb";
            // The title text is looked up by key through Helper.getWords. The same key is used for
            // the caption of the overwrite warning below.
            fileDlg.Title = Helper.Helper.getWords("0747");
            // An empty ProjectFilePath means no project file is attached yet; the dialog then asks
            // itself before overwriting. With a current file, the dialog's prompt is turned off,
            // so saving to the same name again asks nothing, and choosing a different existing
            // file is caught by the check below.
            if (ProjectFilePath != "")
            {
                fileDlg.InitialDirectory = Path.GetDirectoryName(ProjectFilePath);
                fileDlg.FileName = Path.GetFileName(ProjectFilePath);
                fileDlg.OverwritePrompt = false;
            }
            else
            {
                fileDlg.OverwritePrompt = true;
            }

            // The dialog result is returned to the caller on every path.
            var result = fileDlg.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The folder is remembered and the settings saved as soon as OK is pressed, before
                // the overwrite warning, so they are kept even if that warning is cancelled.
                userSettings.savePath = Path.GetDirectoryName(fileDlg.FileName);
                SaveSettings();

                // Warns only when a project is already open, a different name was chosen, and that
                // file exists. For example, with a.reb open, choosing an existing b.reb warns,
                // while choosing a.reb again saves without asking.
                if (ProjectFilePath != "" && fileDlg.FileName != ProjectFilePath && File.Exists(fileDlg.FileName))
                {
                    if (System.Windows.Forms.MessageBox.Show(Helper.Helper.getWords("0364"), Helper.Helper.getWords("0747"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        // Cancelling the warning returns the dialog's OK result without saving and
                        // without changing ProjectFilePath.
                        return result;
                    }
                }
                ProjectFilePath = fileDlg.FileName;
                // The extension check is case-sensitive, so "bridge" becomes "bridge.reb" and
                // "bridge.REB" becomes "bridge.REB.reb".
                if (!ProjectFilePath.EndsWith(".reb"))
                    ProjectFilePath = ProjectFilePath + ".reb";

                projectData.Save(ProjectFilePath);
            }
            fileDlg.Dispose();
            return result;
        }
        
        private void mnuSave_Click(object sender, RoutedEventArgs e)
        {
            // The dialog result is ignored when saving from the menu.
            SaveProject();
        }

        private void mnuExit_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window, which raises its normal closing events.
            this.Close();
        }

        private void mnuProjectData_Click(object sender, RoutedEventArgs e)
        {
            // Opens the note editor with the current note and this window. ShowDialog blocks until
            // the editor closes. The note is then copied back through the Project.ProjectNote
            // constructor however the editor was closed.
            winProjectNote = new ProjectNote(projectData.projectNote, this);
            winProjectNote.ShowDialog();
            projectData.projectNote = new Project.ProjectNote(winProjectNote.projectNote);
        }
        #endregion


        //Rebar product

        #region Drilling method and other Events

        /// <summary>
        /// Set product during program load. Tries to set selectedProduct to drilling method and diameter specified by user, but if not possible than displays warning and sets default values.
        /// </summary>
        /// <param name="data">Loaded data in Projecdata.</param>
        public void SetProductOnLoad(Project.Base data)
        {
            //load user input to layers of new structure and diameters. 
            bool isSet = false;
            // Takes the distinct whole-number diameters of the active new-structure layers; the
            // list is empty when neither layer is active.
            List<int> diameters = this.FindUserDiameters(data);
            // The guard matters because All on an empty list is true. Without it, the first
            // drilling method of the first product would be chosen silently instead of showing the
            // warning.
            if (diameters.Count > 0)
            {
                //set selectedProduct to product that has user diameters avaible.
                foreach (REB.Data.Family product in REBdata.families)
                {
                    // Searches families in REBdata order, then each family's drilling methods, and
                    // takes the first method that offers every user diameter. For example, with
                    // user diameters {12, 16}, a method offering 8, 10 and 12 fails, and a method
                    // offering 12, 16 and 20 is chosen.
                    foreach (REB.Data.Family_drilling_method drilling in product.family_drilling_methods)
                    {
                        List<int> tmpDiams = drilling.drilling_method_diam.Select(x => x.diameter).ToList<int>();
                        if (diameters.All(x => tmpDiams.Contains(x)))
                        {
                            //reset values because OnLoad, selecting new product overrides values in structures
                            double tmpD = projectData.newStructure.bottom.active ? projectData.newStructure.bottom.longitudinal.diameter : 0;
                            double tmpU = projectData.newStructure.upper.active ? projectData.newStructure.upper.longitudinal.diameter : 0;

                            // The product is selected before the drilling method. The method is
                            // found in product.drilling_methods by matching its ID to the family
                            // method's Drilling_method_ID; Find returns null if no method has that
                            // ID.
                            cmbSelectedProduct.SelectedItem = product;
                            cmbNSDrillingMethod.SelectedItem = product.drilling_methods.Find(x => x.ID == drilling.Drilling_method_ID);
                            isSet = true;

                            //set diameter that will override the reset values (inside SelectedProduct_Changed method)
                            projectData.newStructure.bottom.longitudinal.diameter = projectData.newStructure.bottom.active ? tmpD : projectData.newStructure.bottom.longitudinal.diameter;
                            projectData.newStructure.upper.longitudinal.diameter = projectData.newStructure.upper.active ? tmpU : projectData.newStructure.upper.longitudinal.diameter;
                            // Leaves the method loop; the isSet check below then leaves the family
                            // loop, so only the first match is applied.
                            break;
                        }
                    }
                    if (isSet)
                        break;
                }

            }
            // Reached when no layer is active or no method covers all diameters. It shows a
            // warning whose text is looked up by key and selects the first product and the first
            // drilling method.
            if (!isSet)
            {
                System.Windows.MessageBox.Show(Helper.Helper.getWords("1294"), "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                cmbSelectedProduct.SelectedIndex = 0;
                cmbNSDrillingMethod.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Find user diameters in the data. Used during loading user data.
        /// </summary>
        /// <param name="data">Loaded data in Projectdata.</param>
        /// <returns>List of integers that can be easily used to check which product manufactures all diameters.</returns>
        public List<int> FindUserDiameters(Project.Base data)
        {
            // Adds the bottom layer first, then the upper layer, each only when active. The double
            // is truncated to int. Distinct removes duplicates, so 16.0 in both layers gives [16]
            // and no active layers gives an empty list.
            List<int> userDiameters = new List<int>();
            if (data.newStructure.bottom.active)
            {
                userDiameters.Add((int)data.newStructure.bottom.longitudinal.diameter);
            }
            if (data.newStructure.upper.active)
            {
                userDiameters.Add((int)data.newStructure.upper.longitudinal.diameter);
            }
            return userDiameters.Distinct<int>().ToList<int>();
        }

        #endregion

        #region Existing structure push button events

        //layers
        private void btnOSExtendUpperLayer_Click(object sender, RoutedEventArgs e)
        {
            // Content "+" marks the panel as closed, so a click opens it; "-" closes it. Equals
            // compares the Content object with the string.
            if (btnOSExtendUpperLayer.Content.Equals("+"))
            {
                this.ExtendUpperLayerGrid();
            }
            else
            {
                this.ReduceUpperLayerGrid();
            }
        }

        private void btnOSExtendBottomLayer_Click(object sender, RoutedEventArgs e)
        {
            if (btnOSExtendBottomLayer.Content.Equals("+"))
            {
                this.ExtendBottomLayerGrid();
            }
            else
            {
                this.ReduceBottomLayerGrid();
            }
        }
        
        /// <summary>
        /// Method to reduce grid for upper layer for existing structure.
        /// </summary>
        private void ReduceUpperLayerGrid()
        {
            // The amount removed is the current height of the longitudinal, transverse and
            // other-control grids together, including any rebar panel that is open. For example,
            // heights 30, 30 and 50 remove 110 from the layer, from grdOldStructure and from the
            // verification group, and move the bottom layer up by 110.
            grdOSUpperLayer.Height = grdOSUpperLayer.Height - (grdOSUpperLongitudinal.Height + grdOSUpperTransverse.Height+grdOSUotherControl.Height);
            grdOldStructure.Height = grdOldStructure.Height - (grdOSUpperLongitudinal.Height + grdOSUpperTransverse.Height + grdOSUotherControl.Height);

            grdOSBottomLayer.Margin = new Thickness(grdOSBottomLayer.Margin.Left,
                                                    grdOSBottomLayer.Margin.Top - (grdOSUpperLongitudinal.Height + grdOSUpperTransverse.Height + grdOSUotherControl.Height),
                                                    0, 0);
            //Verification area lower
            grpOSVerifications.Height = grpOSVerifications.Height - (grdOSUpperLongitudinal.Height + grdOSUpperTransverse.Height + grdOSUotherControl.Height);

            //Change button content and image
            btnOSExtendUpperLayer.Content = "+";
            // imgArrowDown is assigned as the button background to show the closed state, and the
            // Content "+" set with it is what the click handler reads.
            btnOSExtendUpperLayer.Background = imgArrowDown;


        }

        /// <summary>
        /// Method to extend grid for upper layer for existing structure.
        /// </summary>
        private void ExtendUpperLayerGrid()
        {
            // Opening adds the same sum that closing removes, so a close followed by an open
            // restores the heights as long as the child heights have not changed in between.
            grdOSUpperLayer.Height = grdOSUpperLayer.Height + (grdOSUpperLongitudinal.Height + grdOSUpperTransverse.Height + grdOSUotherControl.Height);
            grdOldStructure.Height = grdOldStructure.Height + (grdOSUpperLongitudinal.Height + grdOSUpperTransverse.Height + grdOSUotherControl.Height);
            //if bottom grid is extended, reduce bottom grid
            if (grdOSBottomLayer.Height > 40)
            {
                // Runs after grdOldStructure has grown, so the parent grid ends up with the net
                // change. ReduceBottomLayerGrid does not move the bottom layer's margin, so the
                // margin change below only accounts for the upper layer.
                this.ReduceBottomLayerGrid();
            }  
            grdOSBottomLayer.Margin = new Thickness(grdOSBottomLayer.Margin.Left,
                                                    grdOSBottomLayer.Margin.Top + (grdOSUpperLongitudinal.Height + grdOSUpperTransverse.Height + grdOSUotherControl.Height),
                                                    0, 0);
            //Verification area lower
            grpOSVerifications.Height = grpOSVerifications.Height + (grdOSUpperLongitudinal.Height + grdOSUpperTransverse.Height + grdOSUotherControl.Height);
            //Change button content and image
            btnOSExtendUpperLayer.Content = "-";
            btnOSExtendUpperLayer.Background = imgArrowUp;
        }

        /// <summary>
        /// Method to reduce grid for bottom layer for existing structure.
        /// </summary>
        private void ReduceBottomLayerGrid()
        {
            // Unlike the upper version, closing the bottom layer moves no margin; only the heights
            // and the button change.
            grdOSBottomLayer.Height = grdOSBottomLayer.Height - (grdOSBottomLongitudinal.Height + grdOSBottomTransverse.Height + grdOSUotherControl.Height);
            grdOldStructure.Height = grdOldStructure.Height - (grdOSBottomLongitudinal.Height + grdOSBottomTransverse.Height + grdOSUotherControl.Height);
            //Verification area lower
            grpOSVerifications.Height = grpOSVerifications.Height - (grdOSBottomLongitudinal.Height + grdOSBottomTransverse.Height + grdOSUotherControl.Height);

            //Change button content and image
            btnOSExtendBottomLayer.Content = "+";
            btnOSExtendBottomLayer.Background = imgArrowDown;
        }
        /// <summary>
        /// Method to extend grid for bottom layer for existing structure.
        /// </summary>
        private void ExtendBottomLayerGrid()
        {
            // Opening the bottom layer closes the upper layer when its height is above 40. That
            // closing also moves the bottom layer's top margin up.
            grdOSBottomLayer.Height = grdOSBottomLayer.Height + (grdOSBottomLongitudinal.Height + grdOSBottomTransverse.Height + grdOSBotherControl.Height);
            grdOldStructure.Height = grdOldStructure.Height + (grdOSBottomLongitudinal.Height + grdOSBottomTransverse.Height + grdOSBotherControl.Height);
            if (grdOSUpperLayer.Height > 40)
            {
                this.ReduceUpperLayerGrid();
            }
            //Verification area lower
            grpOSVerifications.Height = grpOSVerifications.Height + (grdOSBottomLongitudinal.Height + grdOSBottomTransverse.Height + grdOSUotherControl.Height);
            //Change button content and image
            btnOSExtendBottomLayer.Content = "-";
            btnOSExtendBottomLayer.Background = imgArrowUp;
        }

        //rebars
        private void btnExtendOSULongintudinal_Click(object sender, RoutedEventArgs e)
        {
            // Rebar panels open and close in fixed steps of 150. Within a layer, the longitudinal
            // and transverse panels act as an accordion, so these handlers keep at most one of
            // them open.
            if (btnExtendOSULongintudinal.Content.Equals("+"))
            {
                grdOSUpperLongitudinal.Height = grdOSUpperLongitudinal.Height + 150;
                grdOldStructure.Height = grdOldStructure.Height + 150;
                // If the transverse panel is open, it is closed to make room. The parent grid
                // gains 150 and then loses 150, so the layer height, the bottom layer margin and
                // the verification group stay the same.
                if (grdOSUpperTransverse.Height > 150)
                {
                    grdOSUpperTransverse.Height = grdOSUpperTransverse.Height - 150;
                    grdOldStructure.Height = grdOldStructure.Height - 150;
                    btnExtendOSUTransverse.Content = "+";
                    btnExtendOSUTransverse.Background = imgArrowDown;
                }
                else
                {
                    // When nothing is closed in exchange, the upper layer, the bottom layer margin
                    // and the verification group all grow or move by 150.
                    grdOSUpperLayer.Height = grdOSUpperLayer.Height + 150;
                    grdOSBottomLayer.Margin = new Thickness(grdOSBottomLayer.Margin.Left,
                                                        grdOSBottomLayer.Margin.Top + 150, 0, 0);
                    //Verification area lower
                    grpOSVerifications.Height = grpOSVerifications.Height + 150;

                }



                // The transverse panel sits below the longitudinal one, so its top margin moves
                // down by 150 in both branches.
                grdOSUpperTransverse.Margin = new Thickness(grdOSUpperTransverse.Margin.Left,
                                                             grdOSUpperTransverse.Margin.Top + 150, 0, 0);
                btnExtendOSULongintudinal.Content = "-";
                btnExtendOSULongintudinal.Background = imgArrowUp;
            }
            else
            {
                // Closing reverses the opening path that had no exchange. This matches the real
                // layout because opening a panel always closed its sibling, so the sibling is
                // closed at this point.
                grdOSUpperLongitudinal.Height = grdOSUpperLongitudinal.Height - 150;
                grdOSUpperLayer.Height = grdOSUpperLayer.Height - 150;
                grdOldStructure.Height = grdOldStructure.Height - 150;
                grdOSUpperTransverse.Margin = new Thickness(grdOSUpperTransverse.Margin.Left,
                                                        grdOSUpperTransverse.Margin.Top - 150, 0, 0);
                grdOSBottomLayer.Margin = new Thickness(grdOSBottomLayer.Margin.Left,
                                                        grdOSBottomLayer.Margin.Top - 150, 0, 0);

                grpOSVerifications.Height = grpOSVerifications.Height - 150;
                btnExtendOSULongintudinal.Content = "+";
                btnExtendOSULongintudinal.Background = imgArrowDown;
            }
        }

        private void btnExtendOSUTransverse_Click(object sender, RoutedEventArgs e)
        {
            if (btnExtendOSUTransverse.Content.Equals("+"))
            {
                grdOSUpperTransverse.Height = grdOSUpperTransverse.Height + 150;
                grdOldStructure.Height = grdOldStructure.Height + 150;
                // If the longitudinal panel above is open, it is closed. The transverse panel then
                // moves up by 150 to follow it, and the layer height stays the same.
                if (grdOSUpperLongitudinal.Height > 150)
                {
                    grdOSUpperLongitudinal.Height = grdOSUpperLongitudinal.Height - 150;
                    grdOldStructure.Height = grdOldStructure.Height - 150;
                    grdOSUpperTransverse.Margin = new Thickness(grdOSUpperTransverse.Margin.Left,
                                            grdOSUpperTransverse.Margin.Top - 150, 0, 0);
                    btnExtendOSULongintudinal.Content = "+";
                    btnExtendOSULongintudinal.Background = imgArrowDown;
                }
                else
                {
                    grdOSUpperLayer.Height = grdOSUpperLayer.Height + 150;
                    grdOSBottomLayer.Margin = new Thickness(grdOSBottomLayer.Margin.Left,
                                                        grdOSBottomLayer.Margin.Top + 150, 0, 0);
                    //Verification area lower
                    grpOSVerifications.Height = grpOSVerifications.Height + 150;
                    }
                btnExtendOSUTransverse.Content = "-";
                btnExtendOSUTransverse.Background = imgArrowUp;
            }
            else
            {
                // Closing the transverse panel moves no sibling margin, because no rebar panel
                // sits below it within the layer.
                grdOSUpperLayer.Height = grdOSUpperLayer.Height - 150;
                grdOSUpperTransverse.Height = grdOSUpperTransverse.Height - 150;
                grdOldStructure.Height = grdOldStructure.Height - 150;
                grdOSBottomLayer.Margin = new Thickness(grdOSBottomLayer.Margin.Left,
                                        grdOSBottomLayer.Margin.Top - 150, 0, 0);
                grpOSVerifications.Height = grpOSVerifications.Height - 150;
                btnExtendOSUTransverse.Content = "+";
                btnExtendOSUTransverse.Background = imgArrowDown;
            }
        }
        /// <summary>
        /// Same accordion as the upper longitudinal panel. In the bottom layer, no layer margin
        /// needs to move; only the bottom layer and the verification group heights change.
        /// </summary>
        private void btnExtendOSBLongintudinal_Click(object sender, RoutedEventArgs e)
        {
            if (btnExtendOSBLongintudinal.Content.Equals("+"))
            {
                grdOSBottomLongitudinal.Height = grdOSBottomLongitudinal.Height + 150;
                grdOldStructure.Height = grdOldStructure.Height + 150;
                if (grdOSBottomTransverse.Height > 150)
                {
                    grdOSBottomTransverse.Height = grdOSBottomTransverse.Height - 150;
                    grdOldStructure.Height = grdOldStructure.Height - 150;
                    btnExtendOSBTransverse.Content = "+";
                    btnExtendOSBTransverse.Background = imgArrowDown;
                }
                else
                {
                    grdOSBottomLayer.Height = grdOSBottomLayer.Height + 150;
                    //Verification area lower
                    grpOSVerifications.Height = grpOSVerifications.Height + 150;
                }


                // The bottom transverse panel moves down by 150 below the longitudinal one,
                // whichever branch ran.
                grdOSBottomTransverse.Margin = new Thickness(grdOSBottomTransverse.Margin.Left,
                                                             grdOSBottomTransverse.Margin.Top + 150, 0, 0);


                btnExtendOSBLongintudinal.Content = "-";
                btnExtendOSBLongintudinal.Background = imgArrowUp;
            }
            else
            {
                grdOSBottomLayer.Height = grdOSBottomLayer.Height - 150;
                grdOSBottomLongitudinal.Height = grdOSBottomLongitudinal.Height - 150;
                grdOldStructure.Height = grdOldStructure.Height - 150;
                grdOSBottomTransverse.Margin = new Thickness(grdOSBottomTransverse.Margin.Left,
                                        grdOSBottomTransverse.Margin.Top - 150, 0, 0);
                grpOSVerifications.Height = grpOSVerifications.Height - 150;

                btnExtendOSBLongintudinal.Content = "+";
                btnExtendOSBLongintudinal.Background = imgArrowDown;
            }
        }

        private void btnExtendOSBTransverse_Click(object sender, RoutedEventArgs e)
        {
            if (btnExtendOSBTransverse.Content.Equals("+"))
            {
                grdOSBottomTransverse.Height = grdOSBottomTransverse.Height + 150;
                grdOldStructure.Height = grdOldStructure.Height + 150;
                // An open bottom longitudinal panel is closed, and the transverse panel moves up
                // by 150 into its place.
                if (grdOSBottomLongitudinal.Height > 150)
                {
                    grdOSBottomLongitudinal.Height = grdOSBottomLongitudinal.Height - 150;
                    grdOldStructure.Height = grdOldStructure.Height - 150;
                    grdOSBottomTransverse.Margin = new Thickness(grdOSBottomTransverse.Margin.Left,
                                                 grdOSBottomTransverse.Margin.Top - 150, 0, 0);

                    btnExtendOSBLongintudinal.Content = "+";
                    btnExtendOSBLongintudinal.Background = imgArrowDown;
                }
                else
                {
                    grdOSBottomLayer.Height = grdOSBottomLayer.Height + 150;
                    //Verification area lower
                    grpOSVerifications.Height = grpOSVerifications.Height + 150;
                }


                btnExtendOSBTransverse.Content = "-";
                btnExtendOSBTransverse.Background = imgArrowUp;
            }
            else
            {
                // Closing reverses the opening path that had no exchange: the layer, the panel,
                // the parent grid and the verification group each lose 150.
                grdOSBottomLayer.Height = grdOSBottomLayer.Height - 150;
                grdOSBottomTransverse.Height = grdOSBottomTransverse.Height - 150;
                grdOldStructure.Height = grdOldStructure.Height - 150;
                //Verification area lower
                grpOSVerifications.Height = grpOSVerifications.Height - 150;
                btnExtendOSBTransverse.Content = "+";
                btnExtendOSBTransverse.Background = imgArrowDown;
            }
        }

        #endregion

        #region New structure push button events


        //layers
        private void btnNSExtendUpperLayer_Click(object sender, RoutedEventArgs e)
        {
            // New-structure layers hold only a longitudinal panel and other controls, and there is
            // no verification group to resize.
            if (btnNSExtendUpperLayer.Content.Equals("+"))
            {
                this.ExtendNSUpperLayerGrid();
            }
            else
            {
                this.ReduceNSUpperLayerGrid();
            }
        }

        private void btnNSExtendBottomLayer_Click(object sender, RoutedEventArgs e)
        {
            if (btnNSExtendBottomLayer.Content.Equals("+"))
            {
                this.ExtendNSBottomLayerGrid();
            }
            else
            {
                this.ReduceNSBottomLayerGrid();
            }
        }

        /// <summary>
        /// Method to reduce grid for upper layer for new structure.
        /// </summary>
        private void ReduceNSUpperLayerGrid()
        {
            // Removes the longitudinal and other-control heights from the upper layer and
            // grdNewStructure, and moves the bottom layer up by the same amount.
            grdNSupperLayer.Height = grdNSupperLayer.Height - (grdNSUpperLongitudinal.Height + grdNSUotherControls.Height);
            grdNewStructure.Height = grdNewStructure.Height - (grdNSUpperLongitudinal.Height + grdNSUotherControls.Height);

            grdNSbottomLayer.Margin = new Thickness(grdNSbottomLayer.Margin.Left,
                                                    grdNSbottomLayer.Margin.Top - (grdNSUpperLongitudinal.Height + grdNSUotherControls.Height),
                                                    0, 0);

            //Change button content and image
            btnNSExtendUpperLayer.Content = "+";
            btnNSExtendUpperLayer.Background = imgArrowDown;
        }

        /// <summary>
        /// Method to extend grid for upper layer for new structure.
        /// </summary>
        private void ExtendNSUpperLayerGrid()
        {
            grdNSupperLayer.Height = grdNSupperLayer.Height + (grdNSUpperLongitudinal.Height + grdNSUotherControls.Height);
            grdNewStructure.Height = grdNewStructure.Height + (grdNSUpperLongitudinal.Height + grdNSUotherControls.Height);

            // Closes an open bottom layer inline, using the same arithmetic and button reset as
            // ReduceNSBottomLayerGrid, so only one new-structure layer stays open.
            if (grdNSbottomLayer.Height > 40)
            {
                grdNSbottomLayer.Height = grdNSbottomLayer.Height - (grdNSBottomLongitudinal.Height + grdNSBotherControls.Height);
                grdNewStructure.Height = grdNewStructure.Height - (grdNSBottomLongitudinal.Height + grdNSBotherControls.Height);
                btnNSExtendBottomLayer.Content = "+";
                btnNSExtendBottomLayer.Background = imgArrowDown;
            }

            // The bottom layer moves down by the height added to the upper layer. Closing the
            // bottom layer above changes its height only, not its margin.
            grdNSbottomLayer.Margin = new Thickness(grdNSbottomLayer.Margin.Left,
                                                    grdNSbottomLayer.Margin.Top + grdNSUpperLongitudinal.Height + grdNSUotherControls.Height,
                                                    0, 0);

            //Change button content and image
            btnNSExtendUpperLayer.Content = "-";
            btnNSExtendUpperLayer.Background = imgArrowUp;
                    
        }

        /// <summary>
        /// Method to reduce grid for bottom layer for new structure.
        /// </summary>
        private void ReduceNSBottomLayerGrid()
        {
            // Closing the bottom layer changes heights only; its top margin depends on the upper
            // layer.
            grdNSbottomLayer.Height = grdNSbottomLayer.Height - (grdNSBottomLongitudinal.Height + grdNSBotherControls.Height);
            grdNewStructure.Height = grdNewStructure.Height - (grdNSBottomLongitudinal.Height + grdNSBotherControls.Height);

            //Change button content and image
            btnNSExtendBottomLayer.Content = "+";
            btnNSExtendBottomLayer.Background = imgArrowDown;
        }

        /// <summary>
        /// Method to extend grid for bottom layer for new structure.
        /// </summary>
        private void ExtendNSBottomLayerGrid()
        {
            // Adds the bottom longitudinal and other-control heights to the bottom layer and to
            // grdNewStructure.
            grdNSbottomLayer.Height = grdNSbottomLayer.Height + (grdNSBottomLongitudinal.Height + grdNSBotherControls.Height);
            grdNewStructure.Height = grdNewStructure.Height + (grdNSBottomLongitudinal.Height + grdNSBotherControls.Height);

            // An open upper layer is closed inline, and the bottom layer moves up by the height
            // the upper layer lost, the same as in ReduceNSUpperLayerGrid.
            if (grdNSupperLayer.Height > 40)
            {
                grdNSupperLayer.Height = grdNSupperLayer.Height - (grdNSUpperLongitudinal.Height + grdNSUotherControls.Height);
                grdNewStructure.Height = grdNewStructure.Height - (grdNSUpperLongitudinal.Height + grdNSUotherControls.Height);

                grdNSbottomLayer.Margin = new Thickness(grdNSbottomLayer.Margin.Left,
                                                        grdNSbottomLayer.Margin.Top - (grdNSUpperLongitudinal.Height + grdNSUotherControls.Height),
                                                        0, 0);

                btnNSExtendUpperLayer.Content = "+";
                btnNSExtendUpperLayer.Background = imgArrowDown;
            }

            //Change button content and image
            btnNSExtendBottomLayer.Content = "-";
            btnNSExtendBottomLayer.Background = imgArrowUp;
        }
        #endregion








    }//class
}//namespace
