/*
 * Translates and refreshes the main window's labels, headers and combo lists through
 * Helper.Helper.getWords. It also loads and saves user settings as a single JSON line, handles
 * window closing, and filters and commits numeric text-box input. It dims disabled inputs, runs
 * the calculation and produces the PDF report through an external process. txtChanged holds a text
 * box's text at focus time, so the LostFocus and Return handlers only commit real edits.
 * LoadSettings fixes settingsPath before SaveSettings writes there. StartCalculation sets
 * calculationDone, which BuildPdfStaticImages later passes to the 3D screenshot.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using REB.Data;
using System.IO;
using REB.Calculate;
using REB.Project;
using REB.Graphics3D;
using System.Diagnostics;
using System.Threading;
using Newtonsoft.Json;
using System.Resources;
using System.Windows.Forms.Integration;

namespace REB
{
    public partial class MainWindow
    {
        /// <summary>
        /// Rebuilds every translated text for the current language. Assigning a new ItemsSource to
        /// a combo box resets its selection, so each combo rebuilt here stores SelectedIndex first
        /// and restores it afterwards. For example, a combo showing entry 1 still shows entry 1,
        /// now in the new language; -1 (nothing selected) stays -1.
        /// </summary>
        private void TranslateForm()
        {
            // These two-entry arrays are shared as ItemsSource by several combo boxes. Restoring a
            // saved SelectedIndex is only correct while each array keeps its entries in the same
            // order in every language.
            string[] drillingMethods = { Helper.Helper.getWords("942"), Helper.Helper.getWords("943") };
            string[] straightLength = { Helper.Helper.getWords("945"), Helper.Helper.getWords("946") };
            string[] inputTypes = { Helper.Helper.getWords("948"), Helper.Helper.getWords("0105") };
            string[] designMethods = { Helper.Helper.getWords("0924"), Helper.Helper.getWords("925") };
            int SelectedIndex; 

            // The four load values are captured before the application-type and design-method
            // lists are rebuilt and written back right after. Whatever runs during the rebuild,
            // the boxes end up with the user's values.
            string NormalForce = txtNormalForce.Text;
            string Moment = txtMoment.Text;
            string ShearForce = txtShearForce.Text;
            string TrasversePressure = txtTrasversePressure.Text;

            //Pulsante per la scelta del prodotto e tipologia di pannello
            lblSelectedProduct.Content = Helper.Helper.getWords("922") + ":";
            //Pulsanti di scelta del metodo di progettazione
            cmbApplicationSelection.SelectionChanged -= new SelectionChangedEventHandler(cmbApplicationSelection_SelectionChanged);
            // The SelectionChanged handler was detached just above, so rebuilding the
            // application-type list cannot run cmbApplicationSelection_SelectionChanged, which
            // would restart the application and recalculate. It is not reattached in this method.
            ApplicationTypeInitilization();
            lblDesignMethod.Content = Helper.Helper.getWords("0923");
            SelectedIndex = cmbDesignMethod.SelectedIndex;
            cmbDesignMethod.ItemsSource = designMethods;
            cmbDesignMethod.SelectedIndex = SelectedIndex;
            txtNormalForce.Text = NormalForce;
            txtMoment.Text = Moment;
            txtShearForce.Text = ShearForce;
            txtTrasversePressure.Text = TrasversePressure;
            // Runs only after the four load boxes are restored, so it sees the user's values
            // rather than any overwritten ones.
            UpdateLoadsData();
            //Input data
            lblNormalForce.Content = Helper.Helper.getWords("961");
            lblMoment.Content = Helper.Helper.getWords("962");
            lblShearForce.Content = Helper.Helper.getWords("0635");
            lblTrasversePressure.Content = Helper.Helper.getWords("963");
            grpConcreteClassHeader.Text = Helper.Helper.getWords("0764");
            //Conteitore dei pulsanti di scelta tra condizione di carico e caso di calcolo
            grpButtonsApplicationCase.Header = Helper.Helper.getWords("915");
            //Struttura esistente
            tabOldStructure.Header = Helper.Helper.getWords("0927");
            //Dimensioni struttura esistente
            grpOSDimensionsHeader.Text = Helper.Helper.getWords("929");
            lblOSlength.Content = Helper.Helper.getWords("930");
            lblOSwidth.Content = Helper.Helper.getWords("0704");
            lblOSthickness.Content = Helper.Helper.getWords("0590");
            lblOSsupportW.Content = Helper.Helper.getWords("931");
            lblOSsupportH.Content = Helper.Helper.getWords("932");
            //Risultati strutturali
            chkVerification.Content = Helper.Helper.getWords("933");
            lblShortTerm.Content = Helper.Helper.getWords("0669");
            lblLongTerm.Content = Helper.Helper.getWords("0668");
            //Barre ad - U
            //Condizioni di aderenza
            lblOSUBondContion.Content = Helper.Helper.getWords("0941");
            lblOSCoverToFrontFace.Content = Helper.Helper.getWords("934");
            lblOSUAnchorageType.Content = Helper.Helper.getWords("944");
            lblOSULdiameter.Content = Helper.Helper.getWords("0108");
            lblOSULinputType.Content = Helper.Helper.getWords("947");
            lblOSULn.Content = Helper.Helper.getWords("948");
            lblOSULSS.Content = Helper.Helper.getWords("0105");
            chkOSULongitudinal.Content = Helper.Helper.getWords("939");
            lblOSULsideConcCover.Content = Helper.Helper.getWords("949");
            lblOSULtopConcCover.Content = Helper.Helper.getWords("950");
            lblOSUTdiameter.Content = Helper.Helper.getWords("0108");
            lblOSUTinputType.Content = Helper.Helper.getWords("947");
            lblOSUTn.Content = Helper.Helper.getWords("948");
            lblOSUTSS.Content = Helper.Helper.getWords("0105");
            chkOSUTransverse.Content = Helper.Helper.getWords("940");
            lblOSUTsideConcCover.Content = Helper.Helper.getWords("949");
            lblOSUTtopConcCover.Content = Helper.Helper.getWords("950");
            // Same save, replace and restore pattern for the existing structure's bond-condition
            // and straight-length combos.
            SelectedIndex = cmbOSUBondContion.SelectedIndex;
            cmbOSUBondContion.ItemsSource = drillingMethods;
            cmbOSUBondContion.SelectedIndex = SelectedIndex;
            SelectedIndex = cmbOSUStraight.SelectedIndex;
            cmbOSUStraight.ItemsSource = straightLength;
            cmbOSUStraight.SelectedIndex = SelectedIndex;

            //Barre ad - L
            lblOSBBondContion.Content = Helper.Helper.getWords("0941");
            lblOSBAnchorageType.Content = Helper.Helper.getWords("944");
            lblOSBLdiameter.Content = Helper.Helper.getWords("0108");
            lblOSBLinputType.Content = Helper.Helper.getWords("947");
            lblOSBLn.Content = Helper.Helper.getWords("948");
            lblOSBLSS.Content = Helper.Helper.getWords("0105");
            chkOSBLongitudinal.Content = Helper.Helper.getWords("939");
            lblOSBLsideConcCover.Content = Helper.Helper.getWords("949");
            lblOSBLtopConcCover.Content = Helper.Helper.getWords("951");
            lblOSBTdiameter.Content = Helper.Helper.getWords("0108");
            lblOSBTinputType.Content = Helper.Helper.getWords("947");
            lblOSBTn.Content = Helper.Helper.getWords("948");
            lblOSBTSS.Content = Helper.Helper.getWords("0105");
            chkOSBTransverse.Content = Helper.Helper.getWords("940");
            lblOSBTsideConcCover.Content = Helper.Helper.getWords("949");
            lblOSBTtopConcCover.Content = Helper.Helper.getWords("951");
            SelectedIndex = cmbOSBBondContion.SelectedIndex;
            cmbOSBBondContion.ItemsSource = drillingMethods;
            cmbOSBBondContion.SelectedIndex = SelectedIndex;
            SelectedIndex = cmbOSBStraight.SelectedIndex;
            cmbOSBStraight.ItemsSource = straightLength;
            cmbOSBStraight.SelectedIndex = SelectedIndex;
            //Struttura da progettare            
            tabNewStructure.Header = Helper.Helper.getWords("0928");
            lblNSwidth.Content = Helper.Helper.getWords("0704");
            lblNSthickness.Content = Helper.Helper.getWords("0590");
            grpNSDimensionsHeader.Text = Helper.Helper.getWords("929");
            grpNSDrillingMethodHeader.Text = Helper.Helper.getWords("0954");
            grpNSPositionHeader.Text = Helper.Helper.getWords("0701");
            lblNSYmovement.Content = Helper.Helper.getWords("952");
            lblNSZmovement.Content = Helper.Helper.getWords("953");
            chkNSDrillingAid.Content = Helper.Helper.getWords("955");
            //Verifiche
            grpNSVerificationHeader.Text = Helper.Helper.getWords("974");
            chkShearReinforcement.Content = Helper.Helper.getWords("956");
            lblNSinclinationOfCompression.Content = Helper.Helper.getWords("957");
            chkEnvelope.Content = Helper.Helper.getWords("958");
            lblNSLengthB.Content = Helper.Helper.getWords("959");

            //Barre ad -U
            //Condizioni di aderenza
            lblNSUbondCondition.Content = Helper.Helper.getWords("0941");
            lblNSULdiameter.Content = Helper.Helper.getWords("0108");
            lblNSULinputType.Content = Helper.Helper.getWords("947");
            lblNSULn.Content = Helper.Helper.getWords("948");
            lblNSULSS.Content = Helper.Helper.getWords("0105");
            chkNSULongitudinal.Content = Helper.Helper.getWords("939");
            lblNSULsideConcCover.Content = Helper.Helper.getWords("949");
            lblNSULtopConcCover.Content = Helper.Helper.getWords("950");
            // The check box gets a wrapping TextBlock 30 units narrower than itself, so a long
            // translation wraps beside the box glyph instead of running past it. For example, a
            // check box 200 wide gets a text block 170 wide.
            TextBlock chkNSUinstallationLengthContent = new TextBlock();
            chkNSUinstallationLengthContent.Width = chkNSUinstallationLength.Width - 30; //text with 15 width of the chkbox image
            chkNSUinstallationLengthContent.Height = chkNSUinstallationLength.Height;
            chkNSUinstallationLengthContent.Text = Helper.Helper.getWords("960");
            chkNSUinstallationLengthContent.TextWrapping = TextWrapping.WrapWithOverflow;
            chkNSUinstallationLength.Content = chkNSUinstallationLengthContent;
            SelectedIndex = cmbNSUBondContion.SelectedIndex;
            cmbNSUBondContion.ItemsSource = drillingMethods;
            cmbNSUBondContion.SelectedIndex = SelectedIndex;

            //Barre ad -L
            lblNSBbondCondition.Content = Helper.Helper.getWords("0941");
            lblNSBLdiameter.Content = Helper.Helper.getWords("0108");
            lblNSBLinputType.Content = Helper.Helper.getWords("947");
            lblNSBLn.Content = Helper.Helper.getWords("948");
            lblNSBLSS.Content = Helper.Helper.getWords("0105");
            chkNSBLongitudinal.Content = Helper.Helper.getWords("939");
            lblNSBLsideConcCover.Content = Helper.Helper.getWords("949");
            lblNSBLtopConcCover.Content = Helper.Helper.getWords("951");
            // Same wrapping content as for the U-bar installation-length check box, with the same
            // 30-unit allowance.
            TextBlock chkNSBinstallationLengthContent = new TextBlock();
            chkNSBinstallationLengthContent.Width = chkNSBinstallationLength.Width - 30; //text with 15 width of the chkbox image
            chkNSBinstallationLengthContent.Height = chkNSBinstallationLength.Height;
            chkNSBinstallationLengthContent.Text = Helper.Helper.getWords("960");
            chkNSBinstallationLengthContent.TextWrapping = TextWrapping.WrapWithOverflow;
            chkNSBinstallationLength.Content = chkNSBinstallationLengthContent;
            SelectedIndex = cmbNSBBondContion.SelectedIndex;
            cmbNSBBondContion.ItemsSource = drillingMethods;
            cmbNSBBondContion.SelectedIndex = SelectedIndex;

            //Verifiche
            grpOSVerificationsHeader.Text = Helper.Helper.getWords("974");
            grpOSRebarTypeHeader.Text = Helper.Helper.getWords("935");
            grpNSRebarTypeHeader.Text = Helper.Helper.getWords("935");
            btnOSRebarType.Content = Helper.Helper.getWords("936");
            btnNSRebarType.Content = Helper.Helper.getWords("936");

            //Strati di armatura
            chkOSUpperLayer.Content = Helper.Helper.getWords("937");
            chkNSUpperLayer.Content = Helper.Helper.getWords("937");
            chkOSBottomLayer.Content = Helper.Helper.getWords("938");
            chkNSBottomLayer.Content = Helper.Helper.getWords("938");

            //tabs
            tabLoads.Header = Helper.Helper.getWords("0122");
            
            //menu bar
            mnuFile.Header = Helper.Helper.getWords("0003");
            mnuNew.Header = Helper.Helper.getWords("0115");
            mnuSave.Header = Helper.Helper.getWords("0113");
            mnuOpen.Header = Helper.Helper.getWords("0114");
            mnuSettings.Header = Helper.Helper.getWords("0116");
            mnuExit.Header = Helper.Helper.getWords("0118");
            mnuProjectData.Header = Helper.Helper.getWords("0006");
            mnuLanguages.Header = Helper.Helper.getWords("0004");
            mnuInfo.Header = Helper.Helper.getWords("0736");
            mnuHelp.Header = Helper.Helper.getWords("0005");

            //Initilization of the combobox
            SelectedIndex = cmbOSULinputType.SelectedIndex;
            cmbOSULinputType.ItemsSource = inputTypes;
            cmbOSULinputType.SelectedIndex = SelectedIndex;
            SelectedIndex = cmbOSUTinputType.SelectedIndex;
            cmbOSUTinputType.ItemsSource = inputTypes;
            cmbOSUTinputType.SelectedIndex = SelectedIndex;
            SelectedIndex = cmbOSBLinputType.SelectedIndex;
            cmbOSBLinputType.ItemsSource = inputTypes;
            cmbOSBLinputType.SelectedIndex = SelectedIndex;
            SelectedIndex = cmbOSBTinputType.SelectedIndex;
            cmbOSBTinputType.ItemsSource = inputTypes;
            cmbOSBTinputType.SelectedIndex = SelectedIndex;
            SelectedIndex = cmbNSULinputType.SelectedIndex;
            cmbNSULinputType.ItemsSource = inputTypes;
            cmbNSULinputType.SelectedIndex = SelectedIndex;
            SelectedIndex = cmbNSBLinputType.SelectedIndex;
            cmbNSBLinputType.ItemsSource = inputTypes;
            cmbNSBLinputType.SelectedIndex = SelectedIndex;

            //lang chart
            Family SelectedProduct = (Family)cmbSelectedProduct.SelectedItem;
            PopulateDrillingMethodsList(SelectedProduct);
            // Family data is refreshed only when the project has a selected product with a
            // familyID above zero. Find returns null when no family has that ID, and that null is
            // what PopulateFamilyData then receives.
            if (projectData != null && projectData.selectedProduct != null && projectData.selectedProduct.familyID > 0) 
            {
                Family selFam = REBdata.families.Find(x => x.ID == projectData.selectedProduct.familyID);
                PopulateFamilyData(selFam);
            }
        }
        /// <summary>
        /// Method that saves application settings
        /// </summary>
        /// <returns>succedeed</returns>
        private bool SaveSettings()
        {
            // Any exception while creating the directory, opening or writing the file yields false
            // instead of propagating, and the callers in this file ignore the result. settingsPath
            // is joined to the file name without a separator, so it must already end with one. The
            // StreamWriter overwrites the previous file with one JSON line, the format
            // LoadSettings reads back.
            try
            {
                //  Check if the directory exists
                if (!System.IO.Directory.Exists(settingsPath))
                {
                    //  Create the directory if not.
                    System.IO.Directory.CreateDirectory(settingsPath);
                }

                //  Open a file (create if it does not already exist) and try to write into it.
                System.IO.StreamWriter file = new System.IO.StreamWriter(settingsPath + settingsFileName);
                string convString = JsonConvert.SerializeObject(userSettings);
                file.WriteLine(convString);

                //  Close the file because we have finished.
                file.Close();

                //  Return true - it worked!
                return true;
            }
            catch (Exception)
            {
                //  Return false - it failed!
                return false;
            }
        }      
        /// <summary>
        /// Method that loads application settings
        /// </summary>
        private void LoadSettings()
        {

            // settingsPath is reset to unpackDirectory on every load, so SaveSettings afterwards
            // writes into the same folder that was read.
            settingsPath = unpackDirectory;

            if (Directory.Exists(settingsPath))
            {
                //  Load the files from the directory
                try
                {
                    StreamReader file = new StreamReader(settingsPath + settingsFileName);
                    // Every line is deserialized into userSettings, replacing the previous result,
                    // so with several lines the last one wins. SaveSettings writes only one line.
                    // An empty file skips the loop and leaves userSettings as it was before the
                    // call.
                    while (!file.EndOfStream)
                    {
                        string ln;
                        ln = file.ReadLine();
                        userSettings = new Settings.Settings();
                        userSettings = JsonConvert.DeserializeObject<Settings.Settings>(ln);
                    }
                    file.Close();
                }
                catch (Exception)
                {
                    // A missing file, an unreadable file or invalid JSON all land here. Defaults
                    // replace the settings and are written back at once, so the next load finds a
                    // valid file.
                    userSettings = new Settings.Settings();
                    SaveSettings();
                }
            }
            else
            {
                //  There are no files, create a new empty set
                userSettings = new Settings.Settings();
                // Without the directory, defaults are used and SaveSettings creates the directory
                // and the file.
                SaveSettings();
            }
        }
        /// <summary>
        /// Method that intercept close of the form and start saving methods
        /// </summary>
        private void REB_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //  Check the user wants to exit, if they select to save the settings do so.
            if (grdApplicationSelection.Visibility == Visibility.Hidden)
            {
                // Runs only while the application-selection grid is hidden. Yes saves the project
                // and closes only if that save returns OK, otherwise the close is cancelled. No
                // skips the project but still stores layout and settings. Cancel keeps the window
                // open.
                switch (MessageBox.Show(Helper.Helper.getWords("894"), Helper.Helper.getWords("0156"), MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation))
                {
                    case MessageBoxResult.Yes:
                        if (SaveProject() == System.Windows.Forms.DialogResult.OK)
                        {
                            // The layout is copied into userSettings before SaveSettings, so the
                            // new size, position and state are part of the JSON written.
                            SaveWindowLayout();
                            // Save the form setting.
                            SaveSettings();
                            // With automaticStart the whole application shuts down. Otherwise
                            // CloseSuite closes only the suite's other windows.
                            if (!automaticStart)
                                CloseSuite();
                            else
                                Application.Current.Shutdown();
                        }
                        else
                        {
                            // Cancelling the closing event keeps the window open when the project
                            // save did not return OK.
                            e.Cancel = true;
                        }
                        break;
                    case MessageBoxResult.No:
                        // Save the form setting.
                        SaveWindowLayout();
                        SaveSettings();
                        if (!automaticStart)
                            CloseSuite();
                        else
                            Application.Current.Shutdown();
                        break;
                    case MessageBoxResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
            else
            {
                // Save the form setting.
                SaveSettings();
                // This branch calls SaveSettings without SaveWindowLayout, so the stored size and
                // position stay as they were last saved.
                if (!automaticStart)
                    CloseSuite();
                else
                    Application.Current.Shutdown();
            }
        }
        /// <summary>
        /// Save the form window size and location
        /// </summary>
        private void SaveWindowLayout()
        {
            //  Save the form size and location
            userSettings.FormSize = new System.Drawing.Size { Height = (int)this.Height, Width = (int)this.Width };
            // Height, width and position are doubles truncated by the int cast, e.g. a Width of
            // 1023.7 is stored as 1023. The WindowState cast requires Settings.WindowState to use
            // the same numeric values as the WPF enum.
            userSettings.FormLocation = new System.Drawing.Point { X = (int)this.Left, Y = (int)this.Top };
            userSettings.WindowState = (Settings.WindowState)this.WindowState;
        }
        /// <summary>
        /// close all opened windows
        /// </summary>
        private void CloseSuite()
        {
            //close all suite windows
            foreach (Window wnd in Application.Current.Windows)
            {
                // The match is a case-sensitive substring test on Name. Any window whose name
                // contains "REB" is closed, except the one named exactly "REBHome".
                if (wnd.Name.Contains("REB") && !wnd.Name.Equals("REBHome"))
                {
                    wnd.Close();
                }
            }
        }
        /// <summary>
        /// Method that asks before quitting the application with unsaved files
        /// </summary>
        private bool ConfirmExit()
        {
            // Only a Yes answer returns true; every other result returns false.
            if (MessageBox.Show(Helper.Helper.getWords("262"), Helper.Helper.getWords("156"), MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                return true;
            else
            { 
                return false; 
            }
        }
        /// <summary>
        /// Check if the control is a Textbox and manage the changing
        /// </summary>
        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            // The sender is cast without a check, so the handler must only be wired to TextBoxes.
            // Text equal to the value captured in txt_GotFocus is left untouched. Changed text
            // that is empty becomes "0" before parseNumber, and then UpdateProjectData runs once.
            TextBox txt = (TextBox)sender;
            if (!txt.Text.Equals(txtChanged))
            {
                if (txt.Text.Equals("")) txt.Text = "0";
                txt.Text = Helper.Helper.parseNumber(txt.Text);
                UpdateProjectData();
            }
        }
        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox txt = (TextBox)sender;
                // This is the baseline that the LostFocus and Return handlers compare against.
                // Senders that are not TextBoxes leave txtChanged as it was. SelectAll only runs
                // when the box actually holds focus.
                txtChanged = txt.Text;
                if (txt.IsFocused)
                    txt.SelectAll();
            }
        }
        /// <summary>
        /// Method that sets the opacity of the disabled elements in the grid grdInput
        /// </summary>
        /// <param name="grd"></param>
        private void SetElementsOpacity(Grid grd)
        {
            // Disabled TextBoxes, Buttons, ComboBoxes and CheckBoxes get opacity 0.2 and enabled
            // ones get 1. Nested Grids are walked recursively. Other children, such as a
            // StackPanel or a Border and their contents, are left unchanged.
            foreach (object obj in grd.Children)
            {
                if (obj is TextBox)
                {
                    TextBox t = (TextBox)obj;
                    if (!t.IsEnabled) t.Opacity = 0.2;
                    else t.Opacity = 1;
                }
                else if (obj is Button)
                {
                    Button b = (Button)obj;
                    if (b.IsEnabled) b.Opacity = 1;
                    else b.Opacity = 0.2;
                }
                else if (obj is ComboBox)
                {
                    ComboBox cb = (ComboBox)obj;
                    if (cb.IsEnabled) cb.Opacity = 1;
                    else cb.Opacity = 0.2;
                }
                else if (obj is CheckBox)
                {
                    CheckBox ch = (CheckBox)obj;
                    if (ch.IsEnabled) ch.Opacity = 1;
                    else ch.Opacity = 0.2;
                }
                else if (obj is Grid)
                {
                    Grid grdinner = (Grid)obj;
                    SetElementsOpacity(grdinner);
                }
            }
        }
        /// <summary>
        /// Control class of the value of texbox input and print only numbers, no decimal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtInteger_KeyDown(object sender, KeyEventArgs e)
        {
            // Return commits a changed value just as LostFocus does, and also stores it in
            // txtChanged. The LostFocus that follows then sees no change and does not call
            // UpdateProjectData a second time.
            TextBox txt = (TextBox)sender;
            if (e.Key == Key.Return)
            {
                if (!txt.Text.Equals(txtChanged))
                {
                    if (txt.Text.Equals("")) txt.Text = "0";
                    txt.Text = Helper.Helper.parseNumber(txt.Text);
                    txtChanged = txt.Text;
                    UpdateProjectData();
                }
            }
            else if (e.Key != Key.Tab || e.Key != Key.Return)
            {
                // In boxes whose name contains "movement", a minus typed at caret position 0 while
                // the text has no minus returns before the number filters run. For example, a
                // minus typed in front of "12" skips the filtering here.
                if (txt.Name.Contains("movement"))
                {
                    if (e.Key == Key.OemMinus || e.Key == Key.Subtract)
                    {
                        if (!txt.Text.Contains("-") && txt.CaretIndex == 0)
                            return;
                    }
                }
                // The Helper filters are applied in turn, and 5 is passed as the length limit. The
                // length check is skipped while text is selected, because the typed key then
                // replaces the selection rather than adding a character.
                Helper.Helper.IsNumber(e);
                Helper.Helper.IsComma(e);
                if (txt.SelectedText.Length <= 0)
                    Helper.Helper.CheckStringLength(e, txt.Text, 5);
            }
        }
        /// <summary>
        /// Control class of the value of texbox input and print only numbers and a limit of 3 decimal places
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDecimal_KeyDown(object sender, KeyEventArgs e)
        {
            // Return handling matches txtInteger_KeyDown. For other keys, the four load boxes may
            // take a minus when CheckMinus accepts it at the caret, the caret is at 0 and the text
            // has no minus yet.
            TextBox txt = (TextBox)sender;
            if (e.Key == Key.Return)
            {
                if (!txt.Text.Equals(txtChanged))
                {
                    if (txt.Text.Equals("")) txt.Text = "0";
                    txt.Text = Helper.Helper.parseNumber(txt.Text);
                    txtChanged = txt.Text;
                    UpdateProjectData();
                }
            }
            else if (e.Key != Key.Tab || e.Key != Key.Return)
            {
                if (sender is TextBox)
                {
                    if (txt.Name.Contains("txtNormalForce") || txt.Name.Contains("txtMoment") || txt.Name.Contains("txtShearForce") || txt.Name.Contains("txtTrasversePressure")) //accepts the minus character only for some input values
                    {
                        if (Helper.Helper.CheckMinus(e, txt.CaretIndex) && !txt.Text.Contains("-") && txt.CaretIndex == 0)
                            return;
                    }
                    Helper.Helper.IsNumber(e);
                    // The caret is saved before CheckCommas may reassign Text, because assigning
                    // Text moves the caret. After a decimal-separator key the caret is put one
                    // past the saved position: with the caret at 2 in "12", a comma leaves it at
                    // 3.
                    int cursPos = txt.CaretIndex;
                    txt.Text = Helper.Helper.CheckCommas(e, txt.Text, cursPos);
                    if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
                        txt.CaretIndex = cursPos + 1;
                    if (txt.SelectedText.Length <= 0)
                        Helper.Helper.CheckStringLength(e, txt.Text, 5);
                }
            }
        }
        /// <summary>
        /// Grid Splitter moved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdSplitter_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
        }
        /// <summary>
        /// Method that starts the calculation
        /// </summary>
        private void StartCalculation()
        {
            // OutputManager is reset before every run. A negative result from DoCalculation
            // disables the PDF button and clears calculationDone, while zero or more enables both.
            // The output area is refreshed only when the application selection index is above 0.
            OutputManager.OutputManager.Reset();
            int result = DoCalc.DoCalculation(projectData);
            if (result < 0)
             {
                btnPdf.IsEnabled = false;
                calculationDone = false;
             }
             else 
             {
                btnPdf.IsEnabled = true;
                calculationDone = true;
             }
            if (cmbApplicationSelection.SelectedIndex > 0)
            {
                UpdateOutputArea();
            }
        }
        private void BuildPdf(string type)
        {
            // The wait cursor covers the whole synchronous build, including the wait for the
            // external engine. At the end it is set to Arrow rather than to any earlier override.
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            Pdf.Pdf pdfFile = new Pdf.Pdf(DoCalc.calculate, true);
            // The name is a 14-digit local timestamp plus ".pdf", so builds in different seconds
            // get different names. StartProcess looks for exactly this name under resourcesPath.
            pdfFile.pdfInfo.fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
            pdfFile.pdfInfo.companyName = "Reb";
            pdfFile.pdfInfo.programVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            pdfFile.pdfInfo.datafileVersion = datafileversion;
            pdfFile.pdfInfo.reportType = type;
            pdfFile.SetTranslationInPdf();
                     
            // The logo and the 3D screenshot are written to disk before the JSON is saved and the
            // engine is started, so they exist while the engine runs.
            BuildPdfStaticImages(pdfFile);

            // The whole Pdf object is serialized to a fixed file in the unpack directory.
            // StartProcess passes that same path to the engine, so each build overwrites the
            // previous JSON.
            File.WriteAllText(Helper.Helper.REBunpackDirectory + @"\newpdfoutput.json", JsonConvert.SerializeObject(pdfFile));

            StartProcess(pdfFile);

            Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
        }
        private void BuildPdfStaticImages(Pdf.Pdf pdf)
        {
            //check that the directory exists
            if (!System.IO.Directory.Exists(pdf.pdfInfo.resourcesPath))
            {
                System.IO.Directory.CreateDirectory(pdf.pdfInfo.resourcesPath);
            }
            // resourcesPath is joined to file names without a separator, so it must end with one.
            // The screenshot is taken with the current project, the evaluation data and
            // calculationDone.
            WriteFile(pdf.pdfInfo.resourcesPath, "logo.jpeg", programSettings.PrintLogo);
            graphics.TakeScreen(2200, 1800, glControl.Width, glControl.Height, true, pdf.pdfInfo.resourcesPath, "REBstruct", projectData, DoCalc.calculate.evaluationData, calculationDone);
        }
        private void WriteFile(string path, string filename, byte[] fileToSave)
        {
            // FileMode.Create replaces any existing file, and the whole byte array is written in a
            // single call.
            System.IO.MemoryStream ms = new System.IO.MemoryStream(fileToSave);
            System.IO.FileStream fs = new System.IO.FileStream(path + filename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            fs.Write(fileToSave, 0, fileToSave.Length);

            ms.Dispose();
            fs.Dispose();
        }
        /// <summary>
        /// Start the pdf process 
        /// </summary>
        /// <param name="pdf"></param>
        private void StartProcess(Pdf.Pdf pdf)
        {
            // procret stays -1 unless the engine starts and its ExitCode can be read. Any
            // exception from starting, waiting or reading the code is shown as a message and then
            // leads to the error box below. The JSON path is wrapped in quotes so a directory
            // containing spaces arrives as one argument, followed by "reb". The engine executable
            // is expected in the application's base directory.
            int procret = -1;

            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = AppDomain.CurrentDomain.BaseDirectory + "PdfEngine.exe";
            string filename = "\"" + Helper.Helper.REBunpackDirectory.ToString() + @"\newpdfoutput.json" + "\"";
            info.Arguments = " " + filename + " reb";
            info.WindowStyle = ProcessWindowStyle.Hidden;
            info.CreateNoWindow = true;
            Process p = new Process();
            try
            {
                p = Process.Start(info);
                // Waits at most 30000 ms (30 s) for the engine before reading its exit code.
                p.WaitForExit(30000);
                procret = p.ExitCode;
                if (!p.HasExited)
                {
                    p.Kill();
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }


            // Only a non-negative exit code leads to polling for the file; a negative code or a
            // failed start shows the error box.
            if (procret >= 0)
            {
                bool fileGenerated = false;
                int waitcount = 0;
                // Polls every 750 ms until the PDF file exists and the engine has exited, giving
                // up after 5000 polls (about 62 minutes) or as soon as the engine has exited
                // without the file; the file is opened only if it appeared.
                while ((!fileGenerated || !p.HasExited) && waitcount < 5000)
                {
                    fileGenerated = File.Exists(pdf.pdfInfo.resourcesPath + pdf.pdfInfo.fileName);
                    if (!fileGenerated && p.HasExited)
                        break;
                    System.Threading.Thread.Sleep(750);
                    waitcount++;
                }
                // A generated PDF is opened through the shell, i.e. with the system's default
                // viewer for the file type.
                if (fileGenerated)
                    System.Diagnostics.Process.Start(pdf.pdfInfo.resourcesPath + pdf.pdfInfo.fileName);
                else
                    System.Windows.MessageBox.Show(Helper.Helper.getWords("1040"), Helper.Helper.getWords("0644"), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
                System.Windows.MessageBox.Show(Helper.Helper.getWords("1040"), Helper.Helper.getWords("0644"), MessageBoxButton.OK, MessageBoxImage.Hand);
            
        }
        /// <summary>
        /// glControl raises a WinForms MouseWheel event. Removing it with a new delegate works
        /// because delegates compare equal by target and method. The wheel handler is attached
        /// while the pointer is over the host and detached otherwise.
        /// </summary>
        private void winFormHost_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (winFormHost.IsMouseOver)
                glControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.glControl_MouseWheel);
            else glControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.glControl_MouseWheel);
        }

        private void cmbApplicationSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Acts only on a user choice (drop-down open) or while loading, so programmatic
            // selection changes are ignored. It starts the chosen application, enables and dims
            // the inputs, then clears loading so later programmatic changes are ignored too.
            ApplicationTypeView appType = (ApplicationTypeView)cmbApplicationSelection.SelectedItem;
            if (appType != null)
            {
                if (cmbApplicationSelection.IsDropDownOpen || loading)
                {
                    cmbApplicationSelection.IsDropDownOpen = false;
                    StartApplication(appType.name);
                    ElementsAbilitation();
                    SetElementsOpacity(grdInput);
                    SetElementsOpacity(grdNewStructure);
                    loading = false;
                    // WPF raises Checked and SelectionChanged only on an actual change. Toggling
                    // false then true, and setting -1 then 0, forces those handlers to run even
                    // when the values were already true or 0.
                    chkVerification.IsChecked = false;
                    chkVerification.IsChecked = true;
                    cmbOSULinputType.SelectedIndex = -1;
                    cmbOSULinputType.SelectedIndex = 0;
                    cmbOSBLinputType.SelectedIndex = -1;
                    cmbOSBLinputType.SelectedIndex = 0;
                    cmbOSUTinputType.SelectedIndex = -1;
                    cmbOSUTinputType.SelectedIndex = 0;
                    cmbOSBTinputType.SelectedIndex = -1;
                    cmbOSBTinputType.SelectedIndex = 0;
                    cmbNSULinputType.SelectedIndex = -1;
                    cmbNSULinputType.SelectedIndex = 0;
                    cmbNSBLinputType.SelectedIndex = -1;
                    cmbNSBLinputType.SelectedIndex = 0;
                    // Outside the verification application type, the existing structure's support
                    // height and width are zeroed before calculating, so values from a previous
                    // verification do not carry over.
                    if ((projectData.applicationType != REB.Project.ApplicationType.Verification))
                    {
                        projectData.existingStructure.dimensions.supportHeight = 0;
                        projectData.existingStructure.dimensions.supportWidth = 0;
                    }
                    // The calculation runs last, after all forced handlers have updated the
                    // inputs.
                    StartCalculation();
                    glControl.Focus();

                }
            }

        }


        //Selected enter animation
        private void imgSelectedProduct_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (imgSelectedProduct.IsMouseOver)
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
            else
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
        }

        //ETA enter animation
        private void imgETA_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (imgETA.IsMouseOver)
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
            else
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
        }

        //Selected product open pdf manual
        private void imgSelectedProduct_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Looks up the family of the project's selected product and passes its PdfID to
            // showPDF. showPDF rejects ids below 1.
            Int32 pdfid = REBdata.families.Find(x => x.ID == projectData.selectedProduct.familyID).PdfID;
            showPDF(pdfid);
        }

        //ETA open pdf manual
        private void imgETA_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same lookup as above, but passes the family's PdfApprovalID.
            Int32 pdfid = REBdata.families.Find(x => x.ID == projectData.selectedProduct.familyID).PdfApprovalID;
            showPDF(pdfid);
        }

        /// <summary>
        /// Method that shows pdf
        /// </summary>
        /// <param name="pdfid"></param>
        private void showPDF(int pdfid)
        {
            //If the pdf is not found show an error
            if (pdfid < 1)
            {
                // An id below 1 means no document, so only a message is shown.
                MessageBox.Show(Helper.Helper.getWords("257"));
                return;
            }
            try
            {
                // The unpacked file named by the bare id is copied into the temp folder under a
                // new GUID plus ".pdf". The extension lets the shell pick a PDF viewer, and the
                // GUID avoids clashing with earlier copies. GetTempPath ends with a separator, so
                // the plain concatenation is valid. Only IOException is caught here; any other
                // exception propagates.
                string tempfilename = System.IO.Path.GetTempPath();
                Guid tempGuid = Guid.NewGuid();

                File.Copy(Helper.Helper.REBunpackDirectory + @"\" + pdfid.ToString(), tempfilename + tempGuid.ToString() + ".pdf");
                System.Diagnostics.Process.Start(tempfilename + tempGuid.ToString() + ".pdf");
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        private void REBHome_ContentRendered(object sender, EventArgs e)
        {
            // ContentRendered fires after the window's first render, so the splash screen stays
            // until the main window is actually visible.
            closeSplash();
        }
    }
}
