/*
 * Holds the main window's state and the handlers for its rebar-type buttons, screenshot, PDF
 * export and input checkboxes. Most handlers copy a control's state into projectData, then call
 * StartCalculation, SetElementsOpacity and glControl.Invalidate so the results, control opacity
 * and 3D view follow the new input. Many of them first check projectData for null, because a
 * checkbox event can fire while no project is loaded. The loading flag marks GUI population from
 * saved data; while it is set, some handlers skip resets, focus changes or recalculation.
 * Reinforcement checkboxes first enable their sibling inputs, then set project flags chosen by
 * their control name, then refresh which detail grids are usable.
 */
using TORNEVAN.Splashscreen;
using CommonData;
using Helper;
using Newtonsoft.Json;
using OpenTK;
using REB.Data;
using REB.Graphics3D;
using REB.Project;
using Settings;
using System;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DialogResult = System.Windows.Forms.DialogResult;
using Label = CommonData.Label;
using MessageBox = System.Windows.Forms.MessageBox;

namespace REB
{
    /// <summary>
    /// Logica di interazione per MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {        

        # region Variables

        /// <summary>
        /// Handlers call Invalidate on this control after changing project data, so the 3D view is
        /// redrawn from the updated values.
        /// </summary>
        private CustomGLControl glControl;

        private WinLabel pickingPopup;
        private Label pickingLabel;

        /// <summary>
        /// It's true if it's a debug version of the Software.
        /// </summary>
        public bool isDebug;

        /// <summary>
        /// Project's data.
        /// </summary>
        public Base projectData;

        /// <summary>
        /// It's true if there is a project's data to load.
        /// </summary>
        private bool automaticStart;

        /// <summary>
        /// Settings of the software.
        /// </summary>
        public Settings.Settings userSettings;

        /// <summary>
        /// Path that contains Settings.
        /// </summary>
        public string settingsPath;

        /// <summary>
        /// It's true if the MainWindow is about to restart.
        /// </summary>
        public bool restart;

        /// <summary>
        /// It's true if the language is changing.
        /// </summary>
        public bool changingLang;

        /// <summary>
        /// It's true if the GUI inputs are loading.
        /// </summary>
        public bool loading;

        /// <summary>
        /// It's true if the calculation is done.
        /// </summary>
        public bool calculationDone;

        /// <summary>
        /// Used to fill all the data such as, for instance, combo boxes
        /// </summary>
        public Datafile REBdata;

        /// <summary>
        /// Program's data.
        /// </summary>
        public ProgramData programSettings;

        /// <summary>
        /// Splash screen.
        /// </summary>
        private Splash winSplash;

        /// <summary>
        /// Notes.
        /// </summary>
        private ProjectNote winProjectNote;

        /// <summary>
        /// Window that shows the Rebar Type.
        /// </summary>
        private Rebar winRebar;

        /// <summary>
        /// It's the position that the mouse has when zoom
        /// </summary>
        private Point lastPosition;

        #endregion

        #region Buttons

        /// <summary>
        /// It creates the window Rebar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOSRebarType_Click(object sender, RoutedEventArgs e)
        {

            // The dialog gets the shared REBdata.rebarTypes list, and ShowDialog blocks until it
            // closes. This ensures the list rebuild below sees whatever the dialog left in that
            // collection.
            winRebar = new Rebar(this, REBdata.rebarTypes);
            winRebar.ShowDialog();
            // rebarTypeList is rebuilt and re-assigned as ItemsSource, and Refresh is called so
            // the combo shows the current entries rather than the old ones.
            PopulateRebarTypeList();
            cmbOSRebarType.ItemsSource = rebarTypeList;
            cmbOSRebarType.Items.Refresh();
            if (winRebar.selectedRebar != null)
            {
                // FindIndex returns -1 when the id is absent, and a SelectedIndex of -1 leaves the
                // combo with no selection.
                cmbOSRebarType.SelectedIndex = rebarTypeList.FindIndex(x => x.id == winRebar.selectedRebar.id);
            }
            else
            {
                // Without a choice from the dialog, the existing structure's previous rebar type
                // is restored by id. Example: with oldID 7 and no entry with id 7, FindIndex gives
                // -1, so the first entry (index 0) is selected instead.
                int oldID = projectData.existingStructure.rebarType.id;
                if (rebarTypeList.FindIndex(x => x.id == oldID) < 0)
                {
                    cmbOSRebarType.SelectedIndex = 0;
                }
                else
                    cmbOSRebarType.SelectedIndex = rebarTypeList.FindIndex(x => x.id == oldID);                
            }
        }

        /// <summary>
        /// It takes a screenshot of the graphics and saves it in the save folder (or in the documents folder if it doesn't exist).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnScreenshot_Click(object sender, RoutedEventArgs e)
        {
            // The configured save folder is used when it exists. Otherwise an error box names it,
            // and the user's Personal folder is used instead.
            string s = userSettings.savePath;
            if (!Directory.Exists(s))
            {                
                MessageBox.Show(Helper.Helper.getWords("0421") + " " + s, Helper.Helper.getWords("0420"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                s = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            // The image is requested at 2200 by 1800 together with the control's current size. Its
            // name is a 14-digit yyyyMMddHHmmss timestamp, so captures taken in different seconds
            // get distinct names. The calculation's evaluation data and the calculationDone flag
            // are passed along with the project data.
            graphics.TakeScreen(2200, 1800, glControl.Width, glControl.Height, true, s, DateTime.Now.ToString("yyyyMMddHHmmss"), projectData, DoCalc.calculate.evaluationData, this.calculationDone);

            // The message shows the folder actually used, which may be the Personal fallback
            // rather than the configured save path.
            System.Windows.MessageBox.Show(Helper.Helper.getWords("0393") + " " + s);
        }

        /// <summary>
        /// It creates the window Rebar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNSRebarType_Click(object sender, RoutedEventArgs e)
        {
            // This mirrors the existing-structure handler above but writes to cmbNSRebarType. The
            // dialog edits the same shared rebar type list.
            winRebar = new Rebar(this, REBdata.rebarTypes);
            winRebar.ShowDialog();
            PopulateRebarTypeList();
            cmbNSRebarType.ItemsSource = rebarTypeList;
            cmbNSRebarType.Items.Refresh();
            if (winRebar.selectedRebar != null)
            {                
                cmbNSRebarType.SelectedIndex = rebarTypeList.FindIndex(x => x.id == winRebar.selectedRebar.id);                
            }
            else
            {
                // The previous selection is looked up through the new structure's rebar type
                // id.
                int oldID = projectData.newStructure.rebarType.id;
                // An id that is no longer in the rebuilt list falls back to the first entry
                // instead of leaving the combo empty.
                if (rebarTypeList.FindIndex(x => x.id == oldID) < 0)
                {
                    cmbNSRebarType.SelectedIndex = 0;
                }
                else
                    cmbNSRebarType.SelectedIndex = rebarTypeList.FindIndex(x => x.id == oldID);
            }
        }

        /// <summary>
        /// When the pdf button is clicked, the calculation is done and the pdf is built.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        private void btnPdf_Click(object sender, RoutedEventArgs e)
        {
            // Running the calculation first means the PDF is built from results for the current
            // inputs rather than from an earlier run.
            StartCalculation();
            BuildPdf("long");
        }

        #endregion

        #region Checkbox

        #region Combo drilling method 

        /// <summary>
        /// This handler serves both checking and unchecking. The drilling-aid flag is stored, and
        /// the drilling method list is repopulated for it, with the current selection passed along.
        /// </summary>
        private void chkNSDrillingAid_Checked(object sender, RoutedEventArgs e)
        {
            if (projectData != null)
            {
                // IsChecked is a nullable bool, so this cast assumes the checkbox is never left in
                // the indeterminate state.
                projectData.newStructure.drillingMethod.drillingAID = (bool)chkNSDrillingAid.IsChecked;
                PopulateDrillingMethod(projectData.newStructure.drillingMethod.drillingAID, (Drilling_method)cmbNSDrillingMethod.SelectedItem);
                StartCalculation();
            }
            // Opacity and redraw still run when no project is loaded, so the grid's appearance
            // follows the checkbox either way.
            SetElementsOpacity(grdNewStructure);
            if (glControl != null)
            {
                glControl.Invalidate();
            }
            return;
        }
        #endregion Combo drilling method   

        #region shear reinforcement 
        /// <summary>
        /// When the box is unchecked, the strut inclination input is disabled and the stored strut
        /// angle is reset to 45. That way a disabled shear reinforcement does not keep a custom
        /// angle.
        /// </summary>
        private void chkShearReinforcement_Checked(object sender, RoutedEventArgs e)
        {
            if (chkShearReinforcement.IsChecked == true)
            {
                txtNSinclinationOfCompression.IsEnabled = true;
            }
            else
            {
                txtNSinclinationOfCompression.IsEnabled = false;
                if (projectData != null)
                    projectData.newStructure.shearReinforcement.strutAngle = 45d;
            }

            if (projectData != null)
            {
                projectData.newStructure.shearReinforcement.enabled = (bool)chkShearReinforcement.IsChecked;
                StartCalculation();
                // When projectData is set, glControl is dereferenced directly here, with no null
                // check.
                glControl.Invalidate();
            }
            SetElementsOpacity(grdNewStructure);
            return;
        }
        #endregion shear reinforcement


        #region Envelope enable + input   
        /// <summary>
        /// Only the enabled flag and the length B input change here. Unlike the neighbouring
        /// handlers, no recalculation or redraw is started.
        /// </summary>
        private void chkEnvelope_Checked(object sender, RoutedEventArgs e)
        {
            if (chkEnvelope.IsChecked == true)
            {
                txtNSLengthB.IsEnabled = true;
            }
            else
            {
                txtNSLengthB.IsEnabled = false;
            }

            if (projectData != null)
            {
                projectData.newStructure.envelopeTensile.enabled = (bool)chkEnvelope.IsChecked;
            }
            SetElementsOpacity(grdNewStructure);

            return;
        }// end chkEnvelope_Checked

        #endregion   


        #region installation length top    
        /// <summary>
        /// Outside loading, checking the box focuses and selects the length input and sets the
        /// length to 0. Unchecking also sets it to 0. UpdateGUIInputs then writes the values back
        /// to the controls. During loading, only the input's enabled state changes, so loaded
        /// values are kept.
        /// </summary>
        private void chkNSUinstallationLength_Checked(object sender, RoutedEventArgs e)
        {
            if(chkNSUinstallationLength.IsChecked == true)
            {
                txtNSUinstallationLength.IsEnabled = true;
                if (!loading)
                {
                    txtNSUinstallationLength.Focus();
                    txtNSUinstallationLength.SelectAll();
                    if (projectData != null)
                    {                        
                        projectData.newStructure.upper.installationLengthActive = true;
                        projectData.newStructure.upper.installationLength = 0;
                        UpdateGUIInputs();
                    }
                }
            }
            else
            {
                txtNSUinstallationLength.IsEnabled = false;
                if(!loading)
                {
                    if (projectData != null)
                    {
                        projectData.newStructure.upper.installationLengthActive = false;
                        projectData.newStructure.upper.installationLength = 0;
                        UpdateGUIInputs();
                    }
                }
            }

            SetElementsOpacity(grdNewStructure);

            // The calculation runs whenever a project exists, including during loading, unlike the
            // reset block above.
            if (projectData != null)
            {
                StartCalculation();
                glControl.Invalidate();
            }

            return;
        }

        #endregion
         

        #region installation length bottom    
        /// <summary>
        /// This is the bottom-layer counterpart of the top installation length handler, working on
        /// projectData.newStructure.bottom and txtNSBinstallationLength.
        /// </summary>
        private void chkNSBinstallationLength_Checked(object sender, RoutedEventArgs e)
        {
            if (chkNSBinstallationLength.IsChecked == true)
            {
                txtNSBinstallationLength.IsEnabled = true;
                if (!loading)
                {
                    txtNSBinstallationLength.Focus();
                    txtNSBinstallationLength.SelectAll();
                    if (projectData != null)
                    {
                        projectData.newStructure.bottom.installationLengthActive = true;
                        projectData.newStructure.bottom.installationLength = 0;
                        UpdateGUIInputs();
                    }
                }
            }
            else
            {
                txtNSBinstallationLength.IsEnabled = false;
                if (!loading)
                {
                    if (projectData != null)
                    {
                        projectData.newStructure.bottom.installationLengthActive = false;
                        projectData.newStructure.bottom.installationLength = 0;
                        UpdateGUIInputs();
                    }
                }
            }

            SetElementsOpacity(grdNewStructure);

            if (projectData != null)
            {
                StartCalculation();
                glControl.Invalidate();
            }

            return;
        }
        #endregion    

        #region All Checkboxes
        /// <summary>
        /// The checkbox must sit directly inside a Grid. If it does not, grdReinforcement stays
        /// null, and the foreach below throws.
        /// </summary>
        private void chkReinforcement_Checked(object sender, RoutedEventArgs e)
        {            
            CheckBox chk = (CheckBox)sender;
            
            DependencyObject o    = chk.Parent;
            Grid grdReinforcement = null;
            if (o is Grid)
                grdReinforcement  = (Grid)o;
            if (chk.IsChecked == true)
            {
                // Only TextBox and ComboBox children of the same grid are switched. Other
                // controls, including the checkbox itself, keep their enabled state.
                foreach (var con in grdReinforcement.Children)
                {                    
                    if (con is TextBox)
                    {
                        ((TextBox)con).IsEnabled = true;
                    }
                    else
                    {
                        if ((con is ComboBox))
                        {
                            ((ComboBox)con).IsEnabled = true;
                        }
                    }
                }
            }
            
            else
            {
                foreach (var con in grdReinforcement.Children)
                {
                    if (con is TextBox)
                    {
                        ((TextBox)con).IsEnabled = false;
                    }
                    else
                    {
                        if ((con is ComboBox))
                        {
                            ((ComboBox)con).IsEnabled = false;
                        }
                    }
                }
            }
            // Both tests lead to the same call, so UpdateReinforcementAbilitation runs for checked
            // and unchecked boxes and is skipped only when IsChecked is null.
            if (((CheckBox)sender).IsChecked == true)
            {
                UpdateReinforcementAbilitation(chk);
            }
            if (((CheckBox)sender).IsChecked == false)
            {
                UpdateReinforcementAbilitation(chk);
            }
            // UpdateAreas runs after the flags are written, so the layer grids reflect the new
            // active states.
            UpdateAreas();
            // Recalculation is skipped while loading, so filling the form from a project does not
            // trigger one run per checkbox.
            if (!loading)
            {
                this.StartCalculation();
            }
            SetElementsOpacity(grdInput);
            glControl.Invalidate();
        }

        /// <summary>
        /// Updates the main areas ability to be selectable
        /// </summary>
        private void UpdateAreas()
        {
            // On the existing structure, a layer's other controls stay enabled while either its
            // longitudinal or its transverse reinforcement is active. On the new structure, only
            // the longitudinal flag is checked.
            if (projectData != null)
            {
                if (!projectData.existingStructure.upper.longitudinal.active && !projectData.existingStructure.upper.transverse.active)
                {
                    //other control disabled
                    grdOSUotherControl.IsEnabled = false;
                }
                else
                {
                    grdOSUotherControl.IsEnabled = true;
                }
                if (!projectData.existingStructure.bottom.longitudinal.active && !projectData.existingStructure.bottom.transverse.active)
                {
                    grdOSBotherControl.IsEnabled = false;
                }
                else
                {
                    grdOSBotherControl.IsEnabled = true;
                }
                if (!projectData.newStructure.upper.longitudinal.active)
                {
                    grdNSUotherControls.IsEnabled = false;
                }
                else
                {
                    grdNSUotherControls.IsEnabled = true;
                }
                if (!projectData.newStructure.bottom.longitudinal.active)
                {
                    grdNSBotherControls.IsEnabled = false;
                }
                else
                {
                    grdNSBotherControls.IsEnabled = true;
                }
            }
        }
        #endregion All Checkboxes

        /// <summary>
        /// Updates the reinforcement details ability to be selectable
        /// </summary>
        /// <param name="chk">checkbox used as filter</param>
        private void UpdateReinforcementAbilitation(CheckBox chk)
        {
            if (projectData != null)
            {
                // updateGUIelementsOpacity is cleared while this method writes flags and sets the
                // layer checkboxes, and it is set back at the end.
                updateGUIelementsOpacity = false;
                // Routing depends on the upper-cased control name, so checkbox names must keep the
                // CHKNS/CHKOS prefix and a U or B layer letter before LONGITUDINAL or TRANSVERSE.
                // Example: chkOSUtransverse becomes CHKOSUTRANSVERSE. It matches CHKOS and
                // UTRANSVERSE but not LONGITUDINAL, so upper.transverse.active is set.
                string checkBoxName = chk.Name.ToUpper();
                //CHECKBOX NEW STRUCTURE
                if (checkBoxName.Contains("CHKNS"))
                {
                    // Any new-structure name without ULONGITUDINAL goes to the bottom longitudinal
                    // flag, so this branch assumes the new structure has only longitudinal
                    // checkboxes.
                    if (checkBoxName.Contains("ULONGITUDINAL"))
                    {
                        projectData.newStructure.upper.longitudinal.active = chk.IsChecked == true;
                        // The layer checkbox is set to the same state, so checking or unchecking
                        // the longitudinal bars also checks or unchecks the whole upper layer box.
                        chkNSUpperLayer.IsChecked = chk.IsChecked == true;

                    }
                    else
                    {
                        projectData.newStructure.bottom.longitudinal.active = chk.IsChecked == true;
                        chkNSBottomLayer.IsChecked = chk.IsChecked == true;
                    }
                }
                //CHECKBOX OLD STRUCTURE
                else if (checkBoxName.Contains("CHKOS"))
                {
                    // Names without a U-layer match land in the bottom branch. Inside each branch,
                    // LONGITUDINAL selects the longitudinal flag and any other name the transverse
                    // one.
                    if (checkBoxName.Contains("ULONGITUDINAL") || checkBoxName.Contains("UTRANSVERSE"))
                    {
                        if (checkBoxName.Contains("LONGITUDINAL"))
                        {
                            projectData.existingStructure.upper.longitudinal.active = chk.IsChecked == true;
                        }
                        else
                        {
                            projectData.existingStructure.upper.transverse.active = chk.IsChecked == true;
                        }
                        // The upper layer box is cleared only once both directions are inactive.
                        // This method never re-checks it when one of them becomes active again.
                        if (!projectData.existingStructure.upper.longitudinal.active && !projectData.existingStructure.upper.transverse.active)
                        {
                            chkOSUpperLayer.IsChecked = false;
                        }
                    }
                    else
                    {
                        if (checkBoxName.Contains("LONGITUDINAL"))
                        {
                            projectData.existingStructure.bottom.longitudinal.active = chk.IsChecked == true;
                        }
                        else
                        {
                            projectData.existingStructure.bottom.transverse.active = chk.IsChecked == true;
                        }
                        // The bottom layer follows the same rule: its box is unchecked only when
                        // neither bottom longitudinal nor bottom transverse reinforcement remains
                        // active.
                        if (!projectData.existingStructure.bottom.longitudinal.active && !projectData.existingStructure.bottom.transverse.active)
                        {
                            chkOSBottomLayer.IsChecked = false;
                        }
                    }
                }
                updateGUIelementsOpacity = true;
            }
        }

        #endregion

    }
}
