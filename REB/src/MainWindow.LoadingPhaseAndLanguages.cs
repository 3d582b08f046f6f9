/*
 * Builds the main window's startup state and handles the language menu. LoadData shows the splash
 * screen, opens the SQLite data file and picks the language through GetLanguages. InitialState
 * then creates an empty project, clears inputs and outputs, and resets the old- and new-structure
 * panels to their collapsed defaults. StartApplication creates the project for the case named by
 * its argument, fills the combo boxes through CombosInit, sets default concrete covers and starts
 * the 3D view. The language handlers store the chosen language in the window and in static Helper
 * fields, retranslate the form and, when a project exists, run the calculation again.
 */
using TORNEVAN.Splashscreen;
using REB.Data;
using REB.Graphics3D;
using REB.Pdf;
using REB.Project;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace REB
{
    public partial class MainWindow : Window
    {
        #region Help

        /// <summary>
        /// Picks the cursor from the text box's current hover state rather than from which event
        /// fired: I-beam while the pointer is over it, arrow otherwise. OverrideCursor applies to
        /// the whole application, so it stays in force until it is set again.
        /// </summary>
        private void txt_MouseEnter(object sender, MouseEventArgs e)
        {
            if (((TextBox)sender).IsMouseOver)
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.IBeam;
            }
            else
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        #endregion Help

        #region LOADING PHASE

        private void SetIconsAndLogos()
        {
            // The window icon is extracted only when icon.ico is not already in the unpack
            // directory; an existing file is reused as is.
            if (!File.Exists(Helper.Helper.REBunpackDirectory + "icon.ico"))
            {
                Helper.Helper.ExtractIcon("REB", Helper.Helper.REBunpackDirectory, 4);
            }
            // The file name is appended to REBunpackDirectory with no separator, so the file check
            // above and this URI point at the same file only if that directory string already ends
            // with one.
            this.Icon = BitmapFrame.Create(new Uri(Helper.Helper.REBunpackDirectory + "icon.ico", UriKind.Relative));
            // An empty logo array leaves the default image and background in place. Otherwise the
            // grid behind the logo is painted with the colour GetLogoColor derives from the same
            // bytes. That colour is copied channel by channel from a System.Drawing colour into a
            // WPF colour, so alpha is kept.
            if (programSettings.Logo.Length > 0)
            {
                System.Windows.Media.Imaging.BitmapImage logo = Helper.Helper.byteToBitmapImage(programSettings.Logo);
                imgCompanyLogo.Source = logo;
                System.Drawing.Color ColorLogo = Helper.Helper.GetLogoColor(programSettings.Logo);
                grdCompanyLogo.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(ColorLogo.A, ColorLogo.R, ColorLogo.G, ColorLogo.B));
            }
            // Same pattern for the intro image, with its own colour helper.
            if (programSettings.Intro.Length > 0)
            {
                System.Windows.Media.Imaging.BitmapImage intro = Helper.Helper.byteToBitmapImage(programSettings.Intro);
                imgIntro.Source = intro;
                System.Drawing.Color IntroColor = Helper.Helper.GetIntroColor(programSettings.Intro);
                grdIntroImage.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(IntroColor.A, IntroColor.R, IntroColor.G, IntroColor.B));
            }

            // Menu icons are written from embedded resources to the user's temp folder and loaded
            // from there by absolute URI.
            string pathNew = System.IO.Path.GetTempPath() + "mnuNew.png";
            string pathSave = System.IO.Path.GetTempPath() + "mnuSave.png";
            string pathOpen = System.IO.Path.GetTempPath() + "mnuOpen.png";
            string pathSettings = System.IO.Path.GetTempPath() + "mnuSettings.png";
            string pathExit = System.IO.Path.GetTempPath() + "mnuExit.png";

            // Each file is written only when it is missing, so a file already in the temp folder
            // from an earlier run is used as it is.
            if (!File.Exists(pathNew))
            {
                REB.Properties.Resources.erase.Save(pathNew);
            }
            if (!File.Exists(pathSave))
            {
                REB.Properties.Resources.disk.Save(pathSave);
            }
            if (!File.Exists(pathOpen))
            {
                REB.Properties.Resources.open.Save(pathOpen);
            }
            if (!File.Exists(pathSettings))
            {
                REB.Properties.Resources.setting.Save(pathSettings);
            }
            if (!File.Exists(pathExit))
            {
                REB.Properties.Resources.Exit.Save(pathExit);
            }

            // Each menu icon is a new Image forced to 16 by 16, whatever the size of the source
            // file.
            mnuNew.Icon = new Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(pathNew, UriKind.Absolute)), Height = 16, Width = 16 };
            mnuSave.Icon = new Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(pathSave, UriKind.Absolute)), Height = 16, Width = 16 };
            mnuOpen.Icon = new Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(pathOpen, UriKind.Absolute)), Height = 16, Width = 16 };
            mnuSettings.Icon = new Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(pathSettings, UriKind.Absolute)), Height = 16, Width = 16 };
            mnuExit.Icon = new Image { Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(pathExit, UriKind.Absolute)), Height = 16, Width = 16 };
            // The screenshot button image is converted in memory rather than through a temp file.
            btnScreenshot.Content = new Image { Source = Helper.Helper.bitmapToBitmapImagePng(REB.Properties.Resources.camera1) };
        }

        private void ButtonsInit()
        {
            // imgArrowDown and imgArrowUp are image brushes whose source is set here.
            // NewStructureInit assigns imgArrowDown as a background again, so it relies on this
            // method having filled the brush first.
            imgArrowDown.ImageSource = Helper.Helper.bitmapToBitmapImage(REB.Properties.Resources._1419175649_arrow_down_01_24);
            imgArrowUp.ImageSource = Helper.Helper.bitmapToBitmapImage(REB.Properties.Resources._1419175684_arrow_up_01_24);

            // Every expand button shares this one down-arrow brush instance.
            btnOSExtendUpperLayer.Background = imgArrowDown;
            btnOSExtendBottomLayer.Background = imgArrowDown;
            // A transparent foreground hides the "+" text that OldStructureInit and
            // NewStructureInit put into these buttons. The content is kept but not seen, leaving
            // only the arrow image visible.
            btnOSExtendUpperLayer.Foreground = System.Windows.Media.Brushes.Transparent;
            btnOSExtendBottomLayer.Foreground = System.Windows.Media.Brushes.Transparent;

            btnExtendOSULongintudinal.Background = imgArrowDown;
            btnExtendOSUTransverse.Background = imgArrowDown;
            btnExtendOSBLongintudinal.Background = imgArrowDown;
            btnExtendOSBTransverse.Background = imgArrowDown;
            btnExtendOSULongintudinal.Foreground = System.Windows.Media.Brushes.Transparent;
            btnExtendOSUTransverse.Foreground = System.Windows.Media.Brushes.Transparent;
            btnExtendOSBLongintudinal.Foreground = System.Windows.Media.Brushes.Transparent;
            btnExtendOSBTransverse.Foreground = System.Windows.Media.Brushes.Transparent;

            btnNSExtendUpperLayer.Background = imgArrowDown;
            btnNSExtendBottomLayer.Background = imgArrowDown;
            btnNSExtendUpperLayer.Foreground = System.Windows.Media.Brushes.Transparent;
            btnNSExtendBottomLayer.Foreground = System.Windows.Media.Brushes.Transparent;
        }

        private void CombosInit()
        {
            // Two-entry lists of translated strings looked up by key. They are rebuilt on each
            // call, so they follow the language selected at that moment.
            string[] installationLengthList = new string[2]
            {
                Helper.Helper.getWords("948"),
                Helper.Helper.getWords("0105")
            };
            // Bar diameters offered in every old-structure diameter combo; index 3, selected
            // below, is 10.
            double[] rebarDiameters = new double[20] { 5, 6, 8, 10, 12, 13, 14, 16, 18, 20, 22, 24, 25, 26, 28, 30, 32, 34, 36, 40 };
            string[] designMethodList = new string[2]
            {
                Helper.Helper.getWords("0924"),
                Helper.Helper.getWords("925")
            };

            // Product families are listed by their Sort value, not by their order in the data
            // file.
            cmbSelectedProduct.ItemsSource = REBdata.families.OrderBy(x => x.Sort);
            cmbSelectedProduct.Items.Refresh();

            // One array instance backs several combos; each combo still keeps its own selection.
            cmbOSULinputType.ItemsSource = installationLengthList;
            cmbOSUTinputType.ItemsSource = installationLengthList;
            cmbOSBLinputType.ItemsSource = installationLengthList;
            cmbOSBTinputType.ItemsSource = installationLengthList;
            cmbNSULinputType.ItemsSource = installationLengthList;
            cmbNSBLinputType.ItemsSource = installationLengthList;
            cmbOSULdiameter.ItemsSource = rebarDiameters;

            cmbOSUTdiameter.ItemsSource = rebarDiameters;
            cmbOSBLdiameter.ItemsSource = rebarDiameters;
            cmbOSBTdiameter.ItemsSource = rebarDiameters;
            cmbOSULSS.ItemsSource = spacingList;
            cmbOSUTSS.ItemsSource = spacingList;
            cmbOSBLSS.ItemsSource = spacingList;
            cmbOSBTSS.ItemsSource = spacingList;
            cmbNSULSS.ItemsSource = spacingList;
            cmbNSBLSS.ItemsSource = spacingList;
            cmbDesignMethod.ItemsSource = designMethodList;

            // PopulateRebarTypeList must run before the two rebar type combos are bound, because
            // they take rebarTypeList as it stands after this call.
            PopulateRebarTypeList();
            cmbOSRebarType.ItemsSource = rebarTypeList;
            cmbNSRebarType.ItemsSource = rebarTypeList;

            updateGUIelementsOpacity = false;
            // Default selections: the first input type, diameter index 3 (10 in rebarDiameters),
            // spacing index 11 of spacingList, and the first design method.
            cmbOSULinputType.SelectedIndex = 0;
            cmbOSBLinputType.SelectedIndex = 0;
            cmbOSUTinputType.SelectedIndex = 0;
            cmbOSBTinputType.SelectedIndex = 0;
            cmbNSULinputType.SelectedIndex = 0;
            cmbNSBLinputType.SelectedIndex = 0;
            cmbOSULdiameter.SelectedIndex = 3;
            cmbOSUTdiameter.SelectedIndex = 3;
            cmbOSBLdiameter.SelectedIndex = 3;
            cmbOSBTdiameter.SelectedIndex = 3;
            cmbOSULSS.SelectedIndex = 11;
            cmbOSUTSS.SelectedIndex = 11;
            cmbOSBLSS.SelectedIndex = 11;
            cmbOSBTSS.SelectedIndex = 11;
            cmbNSULSS.SelectedIndex = 11;
            cmbNSBLSS.SelectedIndex = 11;
            cmbDesignMethod.SelectedIndex = 0;
            updateGUIelementsOpacity = false;

            // Refresh makes each combo re-read its ItemsSource after the selections have been set.
            cmbOSULdiameter.Items.Refresh();
            cmbOSUTdiameter.Items.Refresh();
            cmbOSBLdiameter.Items.Refresh();
            cmbOSBTdiameter.Items.Refresh();
            cmbOSULSS.Items.Refresh();
            cmbOSUTSS.Items.Refresh();
            cmbOSBLSS.Items.Refresh();
            cmbOSBTSS.Items.Refresh();
            cmbNSULSS.Items.Refresh();
            cmbNSBLSS.Items.Refresh();
            cmbDesignMethod.Items.Refresh();
            cmbNSRebarType.Items.Refresh();
            cmbOSRebarType.Items.Refresh();
        }

        private void LoadData()
        {
            // The window title comes from program settings. The splash and wait cursor appear
            // before the data file is read, because Load runs synchronously on this thread.
            this.Title = programSettings.Name;
            winSplash = new Splash(programSettings.Splash);
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            winSplash.Show();
            // The SQLite file is expected in unpackDirectory under a fixed name.
            REBdata = new Datafile(unpackDirectory + "\\rebardatafile.sqlite");
            try
            {
                REBdata.Load();
            }
            catch (FileFormatException e)
            {
                // A data file in the wrong format shows the exception message and ends the process
                // with exit code 1, so GetLanguages never runs in that case.
                System.Windows.MessageBox.Show(e.Message);
                Environment.Exit(1);
            }
            // The language is chosen only after the data has loaded, and TranslateForm runs inside
            // GetLanguages.
            GetLanguages();
        }

        /// <summary>
        /// Returns the window to its no-project state: a new empty Base, a hidden input tab,
        /// cleared text, the application selection shown, and Save and New disabled. ClearInputs
        /// runs before the structure panels are reset. SetElementsOpacity on grdInput runs after
        /// every panel has been reset.
        /// </summary>
        private void InitialState()
        {
            // Save new project data
            projectData = new Base();

            // Input area
            grdInput.Visibility = System.Windows.Visibility.Hidden;
            tabInput.Visibility = System.Windows.Visibility.Hidden;
            grpButtonsApplicationCase.Visibility = System.Windows.Visibility.Visible;
            // Empties every TextBox reached through nested Grids of grdInput.
            ClearInputs(grdInput);

            // Output area
            ClearOutputs();
            // Rebuilds the application case list. With changingLang false, this also shows the
            // selection grid and selects the first entry.
            ApplicationTypeInitilization();
            grdInput.IsEnabled = false;

            InitialVisibility();
            OldStructureInit();
            NewStructureInit();
            OutputAreaInit();

            SetElementsOpacity(grdInput);

            mnuSave.IsEnabled = false;
            mnuNew.IsEnabled = false;
        }

        private void ClearOutputs()
        {
            // View area(CAD)
            txtResult.Document.Blocks.Clear();
            // Both rich text boxes lose all their blocks; the documents themselves are kept.
            txtWarningErrors.Document.Blocks.Clear();
        }

        private void InitialVisibility()
        {
            // View area(CAD)
            winFormHost.Visibility = Visibility.Hidden;
            // The 3D host and graphic grid stay hidden until StartApplication makes them visible.
            grdGraphic.Visibility = Visibility.Hidden;

            // Old Structure
            scrOldStructure.Visibility = Visibility.Visible;
            grdOldStructure.Visibility = Visibility.Visible;

            // New Structure
            scrNewStructure.Visibility = Visibility.Visible;
            grdNewStructure.Visibility = Visibility.Visible;
            grdLoads.Visibility = Visibility.Visible;

            // Input area
            grdSelectedProduct.Visibility = Visibility.Hidden;
            grdApplicationSelection.Visibility = Visibility.Visible;
            grdInput.Visibility = Visibility.Hidden;
            grpButtonsApplicationCase.Visibility = Visibility.Visible;
        }

        private void OutputAreaInit()
        {
            // The PDF button gets its image here and starts disabled.
            btnPdf.Content = new Image { Source = Helper.Helper.bitmapToBitmapImagePng(REB.Properties.Resources.pdf) };
            btnPdf.IsEnabled = false;
        }

        private void OldStructureInit()
        {
            // Strength classes as display text. StartApplication later selects index 2, which is
            // C20/25.
            string[] concreteClassList = new string[]
            {
                "C12/15",
                "C16/20",
                "C20/25",
                "C25/30",
                "C30/37",
                "C35/45",
                "C40/50",
                "C45/55",
                "C50/60"
            };
            cmbConcreteClass.ItemsSource = concreteClassList;

            // Upper Layer
            chkOSUpperLayer.IsEnabled = false;
            // Both old-structure layer grids start disabled and collapsed to 40 high, with their
            // expand buttons showing "+". The bottom layer's right and bottom margins are zeroed,
            // while its left and top margins are kept.
            grdOSBottomLayer.IsEnabled = false;
            grdOSUpperLayer.IsEnabled = false;
            grdOSRebarType.IsEnabled = false;
            grdOSBottomLayer.Margin = new Thickness(grdOSBottomLayer.Margin.Left, grdOSBottomLayer.Margin.Top, 0, 0);
            grdOSUpperLayer.Height = 40;
            btnOSExtendUpperLayer.Content = "+";

            // Bottom Layer
            chkOSBottomLayer.IsEnabled = false;
            grdOSBottomLayer.Height = 40;
            btnOSExtendBottomLayer.Content = "+";

            // Layer verification settings
            grpOSVerifications.Height = grpOSVerifications.MinHeight + grpOSRebarType.Height;

            // Upper Longitudinal
            grdOSUpperLongitudinal.Visibility = Visibility.Visible;
            // Each old-structure direction panel is collapsed to a height of 35.
            grdOSUpperLongitudinal.Height = 35;
            btnExtendOSULongintudinal.Content = "+";

            // Upper Transverse
            grdOSUpperTransverse.Visibility = Visibility.Visible;
            grdOSUpperTransverse.Height = 35;
            btnExtendOSUTransverse.Content = "+";

            // Upper Other controls
            grdOSUotherControl.Margin = new Thickness(0, 37, 0, 0);
            chkOSULongitudinal.IsChecked = false;
            chkOSUTransverse.IsChecked = false;
            // Bond condition and straight-bar lists are built once here and shared by the upper
            // and bottom combos, each defaulting to its first entry.
            string[] inputBondConditionList = new string[2] { Helper.Helper.getWords("942"), Helper.Helper.getWords("943") };
            string[] inputStrightList = new string[2] { Helper.Helper.getWords("945"), Helper.Helper.getWords("946") };
            cmbOSUBondContion.ItemsSource = inputBondConditionList;
            cmbOSUStraight.ItemsSource = inputStrightList;
            cmbOSUBondContion.SelectedIndex = 0;
            cmbOSUStraight.SelectedIndex = 0;

            // Bottom Longintudinal
            grdOSBottomLongitudinal.Visibility = Visibility.Visible;
            grdOSBottomLongitudinal.Height = 35;
            btnExtendOSBLongintudinal.Content = "+";

            // Bottom Transverse
            grdOSBottomTransverse.Visibility = Visibility.Visible;
            grdOSBottomTransverse.Height = 35;
            btnExtendOSBTransverse.Content = "+";

            // Bottom Other controls
            grdOSBotherControl.Margin = new Thickness(0, 37, 0, 0);
            chkOSBLongitudinal.IsChecked = false;
            chkOSBTransverse.IsChecked = false;
            cmbOSBBondContion.ItemsSource = inputBondConditionList;
            cmbOSBStraight.ItemsSource = inputStrightList;
            cmbOSBBondContion.SelectedIndex = 0;
            cmbOSBStraight.SelectedIndex = 0;

            // The front-face cover input starts disabled together with its labels.
            lblOSCoverToFrontFace.IsEnabled = false;
            lblOSCoverMM.IsEnabled = false;
            txtOSCoverToFrontFace.IsEnabled = false;
        }

        private void NewStructureInit()
        {
            // Upper Layer
            grdNSbottomLayer.IsEnabled = true;
            // Unlike the old structure, the new-structure layers start enabled. The bottom layer
            // keeps its left margin, but its top margin is fixed at 485.
            grdNSupperLayer.IsEnabled = true;
            grdNSRebarType.IsEnabled = true;
            grdNSbottomLayer.Margin = new Thickness(grdNSbottomLayer.Margin.Left, 485, 0, 0);
            grdNSupperLayer.Height = 35;
            btnNSExtendUpperLayer.Content = "+";
            // The down-arrow brush is assigned on every reset, which restores the arrow even if
            // the background was changed after ButtonsInit.
            btnNSExtendUpperLayer.Background = imgArrowDown;

            // Bottom Layer
            grdNSbottomLayer.Height = 35;
            btnNSExtendBottomLayer.Content = "+";
            btnNSExtendBottomLayer.Background = imgArrowDown;

            grdNSupperLayer.Visibility = Visibility.Visible;
            grdNSbottomLayer.Visibility = Visibility.Visible;

            // Upper Longitudinal
            grdNSUpperLongitudinal.Visibility = Visibility.Visible;
            grdNSBottomLongitudinal.Visibility = Visibility.Visible;
            // New-structure longitudinal panels start at 175 high, rather than the 35 used for the
            // collapsed old-structure panels.
            grdNSUpperLongitudinal.Height = 175;
            grdNSBottomLongitudinal.Height = 175;

            // Bond Coindition Upper and Bottom
            string[] inputBondConditionList = new string[2] { Helper.Helper.getWords("942"), Helper.Helper.getWords("943") };
            cmbNSUBondContion.ItemsSource = inputBondConditionList;
            cmbNSBBondContion.ItemsSource = inputBondConditionList;
            cmbNSUBondContion.SelectedIndex = 0;
            cmbNSBBondContion.SelectedIndex = 0;

            // Defaults: envelope off, shear reinforcement on, the B length field disabled and both
            // installation length boxes unchecked.
            chkEnvelope.IsChecked = false;
            chkShearReinforcement.IsChecked = true;
            txtNSLengthB.IsEnabled = false;
            chkNSUinstallationLength.IsChecked = false;
            chkNSBinstallationLength.IsChecked = false;
        }

        private void ClearInputs(Grid startGrid)
        {
            // Walks the grid depth first: text boxes are cleared and nested Grids are searched the
            // same way. Only Grid children are descended into, so a TextBox inside another
            // container, such as a StackPanel or Border, is left untouched.
            foreach (object childs in startGrid.Children)
            {
                if (childs is TextBox)
                {
                    ((TextBox)childs).Clear();
                }
                else if (childs is Grid)
                {
                    Grid grd = (Grid)childs;
                    ClearInputs(grd);
                }
            }
        }

        #endregion LOADING PHASE

        #region APPLICATION SELECTION

        /// <summary>
        /// Builds the application case list shown in cmbApplicationSelection. The first entry uses
        /// a 24 by 24 down-arrow image and the five case entries use 40 by 40 images. Their labels
        /// come from the same keys that StartApplication matches against.
        /// </summary>
        private void ApplicationTypeInitilization()
        {
            // During a language change, the visibility of the selection grid is left as it is.
            if (!changingLang)
            {
                grdApplicationSelection.Visibility = Visibility.Visible;
            }
            List<ApplicationTypeView> applicationCase = new List<ApplicationTypeView>();
            applicationCase.Add(new ApplicationTypeView(Helper.Helper.getWords("1132"), Helper.Helper.bitmapToBitmapImagePng(REB.Properties.Resources.down_arrow), 24, 24));
            applicationCase.Add(new ApplicationTypeView(Helper.Helper.getWords("917"), Helper.Helper.bitmapToBitmapImage(REB.Properties.Resources.slab_slab), 40, 40));
            applicationCase.Add(new ApplicationTypeView(Helper.Helper.getWords("919"), Helper.Helper.bitmapToBitmapImage(REB.Properties.Resources.slab_slab_support), 40, 40));
            applicationCase.Add(new ApplicationTypeView(Helper.Helper.getWords("920"), Helper.Helper.bitmapToBitmapImage(REB.Properties.Resources.slab_wall), 40, 40));
            applicationCase.Add(new ApplicationTypeView(Helper.Helper.getWords("921"), Helper.Helper.bitmapToBitmapImage(REB.Properties.Resources.wallExtension), 40, 40));
            applicationCase.Add(new ApplicationTypeView(Helper.Helper.getWords("918"), Helper.Helper.bitmapToBitmapImage(REB.Properties.Resources.fundation), 40, 40));
            // A fresh start selects entry 0. A language change keeps the current index, so
            // rebuilding the translated list does not change the chosen case. For example, with
            // the third entry chosen, index 2 is read here before the new source replaces the
            // items, and it is set again afterwards.
            int selected = 0;
            if (changingLang) selected = cmbApplicationSelection.SelectedIndex;

            cmbApplicationSelection.ItemsSource = applicationCase;
            cmbApplicationSelection.Items.Refresh();
            cmbApplicationSelection.SelectedIndex = selected;
            // Removing the handler before adding it keeps a single subscription from this method,
            // however many times the method runs.
            cmbApplicationSelection.SelectionChanged -= new SelectionChangedEventHandler(cmbApplicationSelection_SelectionChanged);
            cmbApplicationSelection.SelectionChanged += new SelectionChangedEventHandler(cmbApplicationSelection_SelectionChanged);
        }

        private void ApplicationType_MouseEnter(object sender, MouseEventArgs e)
        {
            // Serves both entering and leaving, because the hover state decides the look. Text
            // blocks are underlined and show a hand while hovered; images only change the cursor.
            // Any other sender type is ignored.
            if (sender is TextBlock)
            {
                TextBlock txtbl = sender as TextBlock;
                if (txtbl.IsMouseOver)
                {
                    txtbl.TextDecorations = TextDecorations.Underline;
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
                }
                else
                {
                    txtbl.TextDecorations = null;
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                }
            }
            else if (sender is Image)
            {
                Image img = (Image)sender;
                if (img.IsMouseOver)
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
                }
                else
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                }
            }
        }

        #endregion APPLICATION SELECTION

        #region PROJECT ELEMENTS ABILITATION

        private void ElementsAbilitation()
        {
            // Selected product abilitation
            grdSelectedProduct.Visibility = Visibility.Visible;

            // Menu items abilitations
            mnuREB.IsEnabled = true;
            // The support width and height inputs and the envelope option apply only to
            // slab-slab-support. For any other case they are disabled and the support text is
            // emptied, so values from an earlier case do not remain.
            if (projectData.applicationType == ApplicationType.slabSlabSupport)
            {
                txtOSsupportW.IsEnabled = true;
                txtOSsupportH.IsEnabled = true;
                lblOSsupportW.IsEnabled = true;
                lblOSsupportH.IsEnabled = true;
                chkEnvelope.IsEnabled = true;
            }
            else
            {
                txtOSsupportW.IsEnabled = false;
                txtOSsupportH.IsEnabled = false;
                txtOSsupportW.Text = "";
                txtOSsupportH.Text = "";
                lblOSsupportW.IsEnabled = false;
                lblOSsupportH.IsEnabled = false;
                chkEnvelope.IsEnabled = false;
            }

            // New Structure abilitation
            chkNSUpperLayer.IsEnabled = true;
            chkNSBottomLayer.IsEnabled = true;

            chkNSUpperLayer.IsChecked = true;
            chkNSBottomLayer.IsChecked = true;
            txtNSUinstallationLength.IsEnabled = false;
            txtNSBinstallationLength.IsEnabled = false;

            // Opacity is refreshed last, after every IsEnabled change above.
            SetElementsOpacity(grdOldStructure);
            SetElementsOpacity(grdNewStructure);
        }

        private void StartApplication(string name)
        {
            #region StartNewProject

            // Matches the translated case label by substring in a fixed order, and the first match
            // wins. If none matches, projectData keeps its previous value.
            if (name.Contains(Helper.Helper.getWords("919")))
            {
                projectData = new Base(ApplicationType.slabSlabSupport);
            }
            else if (name.Contains(Helper.Helper.getWords("917")))
            {
                projectData = new Base(ApplicationType.slabSlab);
            }
            else if (name.Contains(Helper.Helper.getWords("920")))
            {
                projectData = new Base(ApplicationType.slabWall);
            }
            else if (name.Contains(Helper.Helper.getWords("921")))
            {
                projectData = new Base(ApplicationType.wallExtension);
            }
            else if (name.Contains(Helper.Helper.getWords("918")))
            {
                projectData = new Base(ApplicationType.fundation);
            }

            #endregion StartNewProject

            // Replaces the selection screen with the 3D view and input tab, and enables Save and
            // New.
            grdApplicationSelection.Visibility = Visibility.Hidden;
            grpButtonsApplicationCase.Visibility = Visibility.Hidden;
            grdGraphic.Visibility = Visibility.Visible;
            winFormHost.Visibility = Visibility.Visible;
            tabInput.Visibility = Visibility.Visible;
            grdInput.IsEnabled = true;
            grdInput.Visibility = Visibility.Visible;
            mnuSave.IsEnabled = true;
            mnuNew.IsEnabled = true;
            CombosInit();
            // Setting 0 or -1 first makes the following assignment a real change. SelectionChanged
            // then fires, and its handlers run even when index 2 or 0 was already selected.
            cmbConcreteClass.SelectedIndex = 0;
            cmbConcreteClass.SelectedIndex = 2;
            cmbSelectedProduct.SelectedIndex = -1;
            cmbSelectedProduct.SelectedIndex = 0;
            cmbNSDrillingMethod.SelectedIndex = -1;
            cmbNSDrillingMethod.SelectedIndex = 0;
            cmbNSRebarType.SelectedIndex = 0;
            cmbOSRebarType.SelectedIndex = 0;

            // Initialize inputs
            if (projectData.applicationType == ApplicationType.fundation)
            {
                // Upper layer
                projectData.existingStructure.upper.longitudinal.sideConcreteCover = 30;
                projectData.existingStructure.upper.longitudinal.ConcreteCover = 400;

                // Transverse
                projectData.existingStructure.upper.transverse.sideConcreteCover = 40;
                projectData.existingStructure.upper.transverse.ConcreteCover = 410;

                // Bottom layer
                projectData.existingStructure.bottom.longitudinal.sideConcreteCover = 30;
                projectData.existingStructure.bottom.longitudinal.ConcreteCover = 400;

                // Transverse
                projectData.existingStructure.bottom.transverse.sideConcreteCover = 40;
                projectData.existingStructure.bottom.transverse.ConcreteCover = 410;
            }
            else
            {
                // Upper layer
                projectData.existingStructure.upper.longitudinal.sideConcreteCover = 30;
                projectData.existingStructure.upper.longitudinal.ConcreteCover = 30;

                // Transverse
                projectData.existingStructure.upper.transverse.sideConcreteCover = 40;
                projectData.existingStructure.upper.transverse.ConcreteCover = 40;

                // Bottom layer
                projectData.existingStructure.bottom.longitudinal.sideConcreteCover = 30;
                projectData.existingStructure.bottom.longitudinal.ConcreteCover = 30;

                // Transverse
                projectData.existingStructure.bottom.transverse.sideConcreteCover = 40;
                projectData.existingStructure.bottom.transverse.ConcreteCover = 40;
            }

            // The 3D scene is built once projectData exists, and the camera is reset to a fixed
            // view. The GL control is invalidated so it repaints, and then the GUI inputs are
            // refreshed.
            Graphics3DInit();
            graphics.camera.ResetCamera(-0.9f, 0.3, 25);
            glControl.Invalidate();
            UpdateGUIInputs();
            // The restart flag is cleared once a case has started.
            if (restart) restart = false;
        }

        #endregion PROJECT ELEMENTS ABILITATION


        #region Languages 

        private void SetLanguagesMenu()
        {
            // Rebuilds the language menu and the parallel availableLanguages list, one entry per
            // language in the same order.
            availableLanguages.Clear();
            mnuLanguages.Items.Clear();
            for (int i = 0; i < languages.Count; i++)
            {
                int id = languages[i].ID; string name = languages[i].Name;
                MenuItem mnu = new MenuItem();
                // The item Name is "mnu" plus the language name without spaces; mnu_Click later
                // matches against this form.
                mnu.Name = "mnu" + name.Replace(" ", "");
                mnu.Header = name;
                mnu.Foreground = System.Windows.Media.Brushes.Black;
                // Only the item whose ID equals selectedLanguage.ID is checked.
                if (languages[i].ID == selectedLanguage.ID)
                {
                    mnu.IsChecked = true;
                }
                mnu.Click += new RoutedEventHandler(mnu_Click);
                // The flag image comes from the language's byte array, scaled to 16 by 16.
                mnu.Icon = new Image { Source = Helper.Helper.byteToBitmapImage(languages[i].Flag), Height = 16, Width = 16 };
                mnuLanguages.Items.Add(mnu);
                availableLanguages.Add(new LanguageView(id, name));
            }
        }
        private void mnu_Click(Object sender, RoutedEventArgs e)
        {
            // All items are unchecked first. Then every available language whose space-free name
            // occurs in the clicked item's Name is applied: the item is checked, the language is
            // set in the window and in both Helper fields, and the form and help menu are rebuilt.
            if (sender is MenuItem)
            {
                MenuItem mnu = (MenuItem)sender;
                ResetLanguagesBackground();
                for (int i = 0; i < availableLanguages.Count; i++)
                {
                    if (mnu.Name.Contains(availableLanguages[i].name.Replace(" ", "")))
                    {
                        selectedLanguage = languages.SingleOrDefault(x => x.ID == availableLanguages[i].ID);
                        mnu.IsChecked = true;
                        Helper.Helper.REBselectedLanguage = selectedLanguage;
                        Helper.Helper.selectedLanguage = selectedLanguage;
                        // changingLang is true only around TranslateForm and BuildHelpMenu. Code
                        // that reads it, such as ApplicationTypeInitilization, keeps the current
                        // case selection while labels change.
                        changingLang = true;
                        TranslateForm();
                        BuildHelpMenu();
                        changingLang = false;
                        // Save this selected language
                        userSettings.savedLanguage = availableLanguages[i].ID;
                        SaveSettings();
                    }

                }
            }
            // The calculation reruns after the click whenever a project exists; this check sits
            // outside the MenuItem test.
            if ((projectData) != null) StartCalculation(); 

        }
        public void ResetLanguagesBackground()
        {
            // Each item is cast to MenuItem, which holds for the items that SetLanguagesMenu adds.
            foreach (var item in mnuLanguages.Items)
            {
                ((MenuItem)item).IsChecked = false;
            }
        }

        private void GetLanguages()
        {
            languages = programSettings.languages;
            // Uses the user's saved language ID when program settings offer it, and the user's
            // default ID otherwise.
            if (languages.Exists(x => x.ID == userSettings.savedLanguage))
            {
                selectedLanguage = languages.SingleOrDefault(x => x.ID == userSettings.savedLanguage);
            }
            else
            {
                // SingleOrDefault yields null when no language has the default ID, and throws when
                // more than one language shares it.
                selectedLanguage = languages.SingleOrDefault(x => x.ID == userSettings.defaultLanguage);
            }
            // The choice is copied to both static Helper fields, along with the debug flag, before
            // TranslateForm runs.
            Helper.Helper.REBselectedLanguage = selectedLanguage;
            Helper.Helper.selectedLanguage = selectedLanguage;
            Helper.Helper.isDebug = isDebug;
            TranslateForm();
        }




        #endregion Languages
    }
}
