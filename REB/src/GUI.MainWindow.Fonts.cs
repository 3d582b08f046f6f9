/*
 * Builds and drives the main window: it holds the window's shared fields, runs the startup
 * sequence, fills the Help and Info menus, and sets hand-cursor hover behaviour on buttons and
 * text boxes. It also draws calculation messages into two rich text boxes and copies the input
 * controls into projectData before each calculation. Input flows through UpdateProjectData:
 * structure dimensions are copied first, then loads and reinforcement layers, and the
 * reinforcement steps read those dimensions. The code then calls UpdateGUIInputs and
 * StartCalculation. The shared state is projectData, the loading flag, the spacingList table and
 * the graphics object, which serves both the Info menu diagnostics and the camera fit after each
 * update.
 */
using REB.Graphics3D;
using REB.Project;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;

namespace REB
{
    public partial class MainWindow
    {
        /// <summary>
        /// Set by the constructor and read by BuildInfoMenu, which looks two directory levels above
        /// it for the data file, so it must hold a real path before InitForm runs.
        /// </summary>
        public string unpackDirectory = "";
        public string settingsFileName = "REBuserSettings.json";
        public bool updateGUIelementsOpacity = true;

        public string txtChanged = "";

        /// <summary>
        /// Full path of the first matching data zip found by BuildInfoMenu, or null when neither
        /// searched folder holds one.
        /// </summary>
        public string datafilename = "";
        /// <summary>
        /// Text shown in the Info menu for the data file; it stays as it was, empty at first, when
        /// no data zip is found.
        /// </summary>
        string datafileversion = "";

        /// <summary>
        /// An ID of 0 is treated as "no language chosen" by OpenHelpfile, which then switches it to
        /// the language with ID 1.
        /// </summary>
        public CommonData.Language selectedLanguage = new CommonData.Language();
        public List<CommonData.Language> languages = new List<CommonData.Language>();
        public List<CommonData.LanguageText> languageText = new List<CommonData.LanguageText>();
        private List<LanguageView> availableLanguages = new List<LanguageView>();

        public string ProjectFilePath = "";

        private System.Windows.Media.ImageBrush imgArrowDown = new System.Windows.Media.ImageBrush();
        private System.Windows.Media.ImageBrush imgArrowUp = new System.Windows.Media.ImageBrush();

        private List<RebarView> rebarTypeList = new List<RebarView>();

        /// <summary>
        /// Range(30, 271) yields 30 to 300, and keeping multiples of 5 gives 55 entries: 30, 35, …,
        /// 300. RebarsSpacingIndexEvaluation returns indexes into this array, so entry i is 30 +
        /// 5·i mm (index 40 → 230).
        /// </summary>
        private int[] spacingList = Enumerable.Range(30, 271).Where((n, index) => n % 5 == 0).ToArray();

        /// <summary>
        /// One instance serves two callers: BuildInfoMenu runs its diagnostics to read the OpenGL
        /// version, and UpdateProjectData sets its camera to fit after each recalculation.
        /// </summary>
        BaseGraphics graphics = new BaseGraphics();

        /// <summary>
        /// The three arguments are stored before InitializeComponent and InitForm because InitForm,
        /// through BuildInfoMenu, already reads unpackDirectory.
        /// </summary>
        public MainWindow(string unpackDirectory, CommonData.ProgramData settings, bool automaticStart) : base()
        {
            // Stored on the instance; BuildInfoMenu later derives the data-file search folder from
            // it.
            this.unpackDirectory = unpackDirectory;
            programSettings = settings;
            this.automaticStart = automaticStart;
            
            InitializeComponent();
            ConnectEventHandlers();
            InitForm();
        }

        /// <summary>
        /// Restores state, position and size from userSettings. StartupLocation is forced to Manual
        /// so that the Left and Top values are used instead of a centred placement.
        /// </summary>
        private void WindowLayout()
        {
            WindowState = (System.Windows.WindowState)userSettings.WindowState;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = userSettings.FormLocation.X;
            Top = userSettings.FormLocation.Y;
            this.Width = userSettings.FormSize.Width;
            this.Height = userSettings.FormSize.Height;
        }

        /// <summary>
        /// Startup order matters. WindowLayout reads userSettings and runs after LoadSettings.
        /// BuildInfoMenu makes the GL control current and runs graphics diagnostics, and it runs
        /// after Graphics3DInit. TranslateForm comes last, after every menu and combo it may
        /// relabel has been built.
        /// </summary>
        private void InitForm()
        {
            LoadSettings();
            WindowLayout();
            LoadData();
            BuildHelpMenu();
            TextBoxHandlers(grdOldStructure);
            TextBoxHandlers(grdNewStructure);
            TextBoxHandlers(grdLoads);
            ButtonsHandlers();
            SetIconsAndLogos();
            SetLanguagesMenu();
            Graphics3DInit();
            BuildInfoMenu();
            CombosInit();
            ButtonsInit();
            InitialState();
            TranslateForm();
            // Resets any global cursor override left from startup so the window opens with the
            // normal arrow.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Hides the splash at once, then closes it through a Dispatcher.Invoke at Background
        /// priority. Invoke waits until that delegate has run, and Background priority lets pending
        /// higher-priority dispatcher work finish before the window is closed.
        /// </summary>
        public void closeSplash()
        {
           winSplash.Hide();
           
               Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate
                {
                    winSplash.Close();
                }));
        }     

        /// <summary>
        /// Rebuilds the Help menu from REBdata.helpItems. Each entry's header is the word text for
        /// its WordID padded to four digits, for example 12 → "0012". The raw integer WordID goes
        /// into Tag so item_Click can read it back.
        /// </summary>
        private void BuildHelpMenu()
        {
            // Cleared first so that calling this again does not duplicate entries.
            mnuHelp.Items.Clear();
            if (REBdata.helpItems != null && REBdata.helpItems.Count > 0)
            {
                foreach (Data.HelpItems help in REBdata.helpItems)
                {
                    System.Windows.Controls.MenuItem mnu = new System.Windows.Controls.MenuItem();
                    mnu.Icon = new System.Windows.Controls.Image { Source = Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources.question)) };
                    mnu.Header = Helper.Helper.getWords(help.WordID.ToString("D4"));
                    mnu.Foreground = System.Windows.Media.Brushes.Black;
                    mnu.Click += item_Click;
                    // Tag must stay a boxed int, because item_Click casts it straight back with
                    // (int).
                    mnu.Tag = help.WordID;
                    mnuHelp.Items.Add(mnu);
                }
            }
            else
            {
                // With no help items the menu is Hidden rather than Collapsed, so it keeps its
                // space in the menu bar.
                mnuHelp.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Fills the Info menu in this order: window title, separator, launcher version, REB.dll
        /// version, data file version, one line for each non-empty REB.*.dll, and the OpenGL
        /// version if diagnostics succeed. The menu is enabled only at the end.
        /// </summary>
        private void BuildInfoMenu()
        {
            mnuInfo.Items.Clear();
            var currentAssembly = Assembly.GetExecutingAssembly();

            System.Windows.Controls.MenuItem mnuTitle = new System.Windows.Controls.MenuItem();
            mnuTitle.Header = Title;
            mnuTitle.Foreground = System.Windows.Media.Brushes.Black;
            mnuInfo.Items.Add(mnuTitle);
            mnuInfo.Items.Add(new System.Windows.Controls.Separator());

            System.Windows.Controls.MenuItem mnuLauncherVer = new System.Windows.Controls.MenuItem();
            mnuLauncherVer.Header = "Launcher engine " + System.Windows.Forms.Application.ProductVersion;
            mnuLauncherVer.Foreground = System.Windows.Media.Brushes.Black;
            mnuInfo.Items.Add(mnuLauncherVer);

            // Both the REB.dll lookup and the REB.*.dll loop below search the application's
            // startup folder.
            var d = new DirectoryInfo(System.Windows.Forms.Application.StartupPath);
            FileInfo[] Files = d.GetFiles("REB.dll");
            System.Windows.Controls.MenuItem mnuRebarCalculationVer = new System.Windows.Controls.MenuItem();
            mnuRebarCalculationVer.Header = "Rebar engine " + System.Diagnostics.FileVersionInfo.GetVersionInfo(Files[0].FullName).ProductVersion.ToString();
            mnuRebarCalculationVer.Foreground = System.Windows.Media.Brushes.Black;
            mnuInfo.Items.Add(mnuRebarCalculationVer);

            // The first data file search runs two levels above unpackDirectory: for "C:\a\b\c" it
            // is "C:\a". A file matches when its name, compared in lower case, starts with
            // "rebdatafile-" and ends with ".zip". Array.Find returns null when nothing matches.
            string[] files = Directory.GetFiles(Directory.GetParent(Directory.GetParent(unpackDirectory).ToString()).ToString());
            datafilename = Array.Find(files, file => Path.GetFileName(file).ToLower().StartsWith("rebdatafile-") && file.ToLower().EndsWith(".zip"));
            if (datafilename != null)
            {
                // Turns the file name into display text, for example "rebdatafile-2-1-0.zip" →
                // "Database engine 2.1.0". The replacements run on the whole path, and
                // Path.GetFileName then keeps only the last segment.
                datafileversion = Path.GetFileName(datafilename.Replace("rebdatafile-", "Database engine ").Replace(".zip", "").Replace("-", "."));
            }
            else
            {
                // The second search runs only when the first finds nothing; it repeats the same
                // match in the application's base directory.
                files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory);
                datafilename = Array.Find(files, file => Path.GetFileName(file).ToLower().StartsWith("rebdatafile-") && file.ToLower().EndsWith(".zip"));
                if (datafilename != null)
                {
                    datafileversion = Path.GetFileName(datafilename.Replace("rebdatafile-", "Database engine ").Replace(".zip", "").Replace("-", "."));
                }
            }

            System.Windows.Controls.MenuItem mnuDatabaseVer = new System.Windows.Controls.MenuItem();
            mnuDatabaseVer.Foreground = System.Windows.Media.Brushes.Black;
            mnuDatabaseVer.Header = datafileversion;
            mnuInfo.Items.Add(mnuDatabaseVer);

            // Each extra engine DLL named "REB.X.dll" becomes a line "X engine <ProductVersion>".
            // Zero-length files are skipped.
            Files = d.GetFiles("REB.*.dll");
            for (int i = 0; i < Files.Length; i++)
            {
                if (Files[i].Length != 0)
                {
                    string ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(Files[i].FullName).ProductVersion.ToString();
                    string calc = Files[i].Name.Replace("REB.", "").Replace(".dll", "") + " engine " + ver;
                    System.Windows.Controls.MenuItem mnuCalc = new System.Windows.Controls.MenuItem();
                    mnuCalc.Header = calc;
                    mnuCalc.Foreground = System.Windows.Media.Brushes.Black;
                    mnuInfo.Items.Add(mnuCalc);
                }
            }

            // The GL control's context is made current before the diagnostics so that
            // graphics.DoDiagnostics queries that context.
            glControl.MakeCurrent();
            try
            {
                // Any exception from the diagnostics is swallowed, so the OpenGL line is simply
                // left out and the rest of the menu still appears.
                graphics.DoDiagnostics();
                System.Windows.Controls.MenuItem mnuOpenGL = new System.Windows.Controls.MenuItem();
                mnuOpenGL.Header = "OpenGL " + graphics.openGLversion;
                mnuOpenGL.Foreground = System.Windows.Media.Brushes.Black;
                mnuInfo.Items.Add(mnuOpenGL);
            }
            catch (Exception)
            {
            }
            mnuInfo.IsEnabled = true;
        }

        /// <summary>
        /// Reads back the WordID stored in Tag and pads it to four digits, for example 7 → "0007",
        /// to build the help file name.
        /// </summary>
        private void item_Click(object sender, RoutedEventArgs e)
        {
            int helpCode = (int)((System.Windows.Controls.MenuItem)sender).Tag;
            string helpfile = helpCode.ToString("D4");

            OpenHelpfile(helpfile);
        }

        /// <summary>
        /// Opens "&lt;REBunpackDirectory&gt;\&lt;languageID&gt;-&lt;helpfile&gt;.pdf", for example
        /// language 2 and "0007" give "2-0007.pdf". An ID of 0 is first replaced by the language
        /// with ID 1, so languages must contain ID 1. That replacement stays in selectedLanguage
        /// after the call.
        /// </summary>
        public void OpenHelpfile(string helpfile)
        {
            if (selectedLanguage.ID == 0)
            {
                selectedLanguage = languages.First(x => x.ID == 1);
            }

            string path = Helper.Helper.REBunpackDirectory + "\\" + $"{selectedLanguage.ID}-{helpfile}" + ".pdf";
            if (File.Exists(path))
            {
                // Process.Start with a file path hands the PDF to the viewer associated with .pdf
                // files.
                System.Diagnostics.Process.Start(path);
            }
            else
            {
                // The message names the selected language, which at this point may already be the
                // ID 1 fallback.
                MessageBox.Show("No helpfile for " + selectedLanguage.Name + " exists");
            }
        }

        /// <summary>
        /// Each listed button gets the same handler for both MouseEnter and MouseLeave; the handler
        /// tells the two apart by IsMouseOver.
        /// </summary>
        private void ButtonsHandlers()
        {
            btnPdf.MouseEnter += btn_MouseEnter;
            btnPdf.MouseLeave += btn_MouseEnter;
            btnOSExtendBottomLayer.MouseEnter += btn_MouseEnter;
            btnOSExtendBottomLayer.MouseLeave += btn_MouseEnter;
            btnExtendOSBLongintudinal.MouseEnter += btn_MouseEnter;
            btnExtendOSBLongintudinal.MouseLeave += btn_MouseEnter;
            btnExtendOSBTransverse.MouseEnter += btn_MouseEnter;
            btnExtendOSBTransverse.MouseLeave += btn_MouseEnter;
            btnOSExtendUpperLayer.MouseEnter += btn_MouseEnter;
            btnOSExtendUpperLayer.MouseLeave += btn_MouseEnter;
            btnExtendOSULongintudinal.MouseEnter += btn_MouseEnter;
            btnExtendOSULongintudinal.MouseLeave += btn_MouseEnter;
            btnExtendOSUTransverse.MouseEnter += btn_MouseEnter;
            btnExtendOSUTransverse.MouseLeave += btn_MouseEnter;
            btnNSExtendBottomLayer.MouseEnter += btn_MouseEnter;
            btnNSExtendBottomLayer.MouseLeave += btn_MouseEnter;
            btnNSExtendUpperLayer.MouseEnter += btn_MouseEnter;
            btnNSExtendUpperLayer.MouseLeave += btn_MouseEnter;
        }

        /// <summary>
        /// Sets the application-wide OverrideCursor: a hand while the pointer is over the button,
        /// the arrow once it has left, because IsMouseOver is already false during MouseLeave.
        /// </summary>
        private void btn_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (((System.Windows.Controls.Button)sender).IsMouseOver)
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
            }
            else
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Walks a grid recursively. Text boxes get the hover handler on both mouse events and
        /// centred vertical content. Nested Grids are searched, as are GroupBoxes whose Content is
        /// a Grid. Text boxes inside any other container type are not reached.
        /// </summary>
        private void TextBoxHandlers(System.Windows.Controls.Grid grd)
        {
            foreach (var child in grd.Children)
            {
                if (child is System.Windows.Controls.TextBox)
                {
                    ((System.Windows.Controls.TextBox)child).MouseEnter += txt_MouseEnter;
                    ((System.Windows.Controls.TextBox)child).MouseLeave += txt_MouseEnter;
                    ((System.Windows.Controls.TextBox)child).VerticalContentAlignment = VerticalAlignment.Center;
                }
                else if (child is System.Windows.Controls.Grid)
                {
                    // Recursion into a child Grid, so text boxes nested at any depth of plain
                    // Grids are also wired.
                    TextBoxHandlers(((System.Windows.Controls.Grid)child));
                }
                else if (child is System.Windows.Controls.GroupBox && (child as System.Windows.Controls.GroupBox).Content is System.Windows.Controls.Grid)
                {
                    TextBoxHandlers(((System.Windows.Controls.Grid)(child as System.Windows.Controls.GroupBox).Content));
                }
            }
        }

        /// <summary>
        /// Redraws both output boxes from OutputManager.OutputManager.GetAll(true), making one
        /// paragraph for each message. Debug-level messages appear only when isDebug is set.
        /// Error-level messages go to txtWarningErrors and all others to txtResult.
        /// </summary>
        private void UpdateOutputArea()
        {
            txtResult.Document.Blocks.Clear();
            txtWarningErrors.Document.Blocks.Clear();

            // Each message is styled in this order: bold or normal by its text, then the level
            // colour, then the overrides below. The last colour set wins.
            foreach (OutputManager.Message message in OutputManager.OutputManager.GetAll(true))
            {
                if (message.level != OutputManager.Level.Debug || isDebug)
                {
                    Paragraph pg = new Paragraph();

                    //fonts
                    if (message.GetMessage().Contains(Helper.Helper.getWords("983")) ||
                        message.GetMessage().Contains(Helper.Helper.getWords("982")) ||
                        message.GetMessage().Contains(Helper.Helper.getWords("0927")) ||
                        message.GetMessage().Contains(Helper.Helper.getWords("0928")))
                    {
                        // Messages containing any of the four looked-up word texts are shown in
                        // bold; all others are explicitly reset to normal weight.
                        pg.FontWeight = FontWeights.Bold;
                    }
                    else 
                    {
                        pg.FontWeight = FontWeights.Normal;
                    }
                    pg.FontSize = 14;
                    //colors
                    StringColorManagement(pg, message);
                    // For messages containing "βₐₛ :", the number is read from character 8 up to
                    // the first '%'. If those characters read "105.3", the value parses to 105.3,
                    // which is above 100, so the paragraph turns red.
                    if (message.GetMessage().Contains("βₐₛ :"))
                    {
                        int index = 8;
                        // double.Parse uses the current culture, so the decimal separator in the
                        // message has to match it.
                        if (double.Parse(message.GetMessage().Substring(index, message.GetMessage().IndexOf("%") - index)) > 100) // evaluating beta_as
                        {
                            pg.Foreground = System.Windows.Media.Brushes.Red;
                        }
                    }

                    // The texts for words 1135 and 1136 are checked last, so red or green here
                    // overrides both the level colour and the βₐₛ colour.
                    if (message.GetMessage().Contains(Helper.Helper.getWords("1135")))
                    {
                        pg.Foreground = System.Windows.Media.Brushes.Red;
                    }
                    else if (message.GetMessage().Contains(Helper.Helper.getWords("1136")))
                    {
                        pg.Foreground = System.Windows.Media.Brushes.Green;
                    }

                    pg.Inlines.Add(new Run(message.GetMessage()));
                    // Only Error level is routed to the warnings box; Warning-level messages still
                    // land in txtResult, coloured orange.
                    if (message.level == OutputManager.Level.Error)
                    {
                        txtWarningErrors.Document.Blocks.Add(pg);
                    }
                    else
                    {
                        txtResult.Document.Blocks.Add(pg);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the paragraph colour from the message level: Error red, Warning orange, Debug and
        /// Trace black. Any other level leaves the paragraph's inherited foreground unchanged.
        /// </summary>
        private void StringColorManagement(Paragraph p, OutputManager.Message msg)
        {
            switch (msg.level)
            {
                case OutputManager.Level.Error:
                    p.Foreground = System.Windows.Media.Brushes.Red;
                    break;
                case OutputManager.Level.Warning:
                    p.Foreground = System.Windows.Media.Brushes.Orange;
                    break;
                case OutputManager.Level.Debug:
                    p.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case OutputManager.Level.Trace:
                    p.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// While loading is set this returns at once, so changes made while it is set neither copy
        /// input nor start a calculation.
        /// </summary>
        private void UpdateProjectData()
        {
            if (loading)
            {
                return;
            }

            // Dimensions are copied before reinforcement because the reinforcement methods read
            // dimensions.width, length and thickness from projectData to derive bar counts and
            // spacings.
            UpdateOldStructureData();
            UpdateNewStructureData();
            // Load values are only taken from the form for the ULSsimplified design method.
            if (projectData.designMethod == DesignMethod.ULSsimplified)
            {
                UpdateLoadsData();
            }

            // Existing-structure reinforcement is only read when verification is required for it.
            if (projectData.existingStructure.verificationRequired)
            {
                UpdateOSreinforcementData();
            }

            UpdateNSReinforcementData();
            UpdateGUIInputs();
            StartCalculation();
            // Asks the 3D view to fit the camera to the recalculated model.
            graphics.camera.toFit = true;
        }

        /// <summary>
        /// For each active longitudinal layer, the input-type combo decides which value is primary.
        /// At index 0 the bar count n is typed and the spacing index is derived from it. Otherwise
        /// the selected spacing drives n. Either way, ss ends as the selected spacing in mm, or -1
        /// when nothing is selected.
        /// </summary>
        private void UpdateNSReinforcementData()
        {
            if (projectData.newStructure.upper.active && projectData.newStructure.upper.longitudinal.active)
            {
                projectData.newStructure.upper.longitudinal.sideConcreteCover = double.Parse(txtNSULsideConcCover.Text);
                projectData.newStructure.upper.longitudinal.ConcreteCover = double.Parse(txtNSULtocConcCover.Text);
                if (cmbNSULinputType.SelectedIndex == 0)
                {
                    projectData.newStructure.upper.longitudinal.n = int.Parse(txtNSULN.Text);
                    // A result of -1 from RebarsSpacingIndexEvaluation clears the combo's
                    // selection, which then makes the branch below store ss = -1.
                    cmbNSULSS.SelectedIndex = RebarsSpacingIndexEvaluation(projectData.newStructure.upper.longitudinal.n, projectData.newStructure.dimensions.width, projectData.newStructure.upper.longitudinal.sideConcreteCover, projectData.newStructure.upper.longitudinal.diameter);
                }
                else if (cmbNSULSS.SelectedIndex >= 0)
                {
                    // This derives n from the ss already stored on the layer; the combo's current
                    // item is written to ss only after this step.
                    projectData.newStructure.upper.longitudinal.n = RebarsNumberEvaluation(projectData.newStructure.dimensions.width, projectData.newStructure.upper.longitudinal.ss, projectData.newStructure.upper.longitudinal.sideConcreteCover, projectData.newStructure.upper.longitudinal.diameter);
                }

                if (cmbNSULSS.SelectedIndex < 0)
                {
                    projectData.newStructure.upper.longitudinal.ss = -1;
                }
                else
                {
                    // The combo item's text is parsed as an int, so each item must print as a
                    // whole number.
                    projectData.newStructure.upper.longitudinal.ss = int.Parse(cmbNSULSS.SelectedItem.ToString());
                }
            }

            if (projectData.newStructure.bottom.active && projectData.newStructure.bottom.longitudinal.active)
            {
                projectData.newStructure.bottom.longitudinal.sideConcreteCover = double.Parse(txtNSBLsideConcCover.Text);
                projectData.newStructure.bottom.longitudinal.ConcreteCover = double.Parse(txtNSBLtopConcCover.Text);
                if (cmbNSBLinputType.SelectedIndex == 0)
                {
                    projectData.newStructure.bottom.longitudinal.n = int.Parse(txtNSBLN.Text);
                    cmbNSBLSS.SelectedIndex = RebarsSpacingIndexEvaluation(projectData.newStructure.bottom.longitudinal.n, projectData.newStructure.dimensions.width, projectData.newStructure.bottom.longitudinal.sideConcreteCover, projectData.newStructure.bottom.longitudinal.diameter);
                }
                else if (cmbNSBLSS.SelectedIndex >= 0)
                {
                    projectData.newStructure.bottom.longitudinal.n = RebarsNumberEvaluation(projectData.newStructure.dimensions.width, projectData.newStructure.bottom.longitudinal.ss, projectData.newStructure.bottom.longitudinal.sideConcreteCover, projectData.newStructure.bottom.longitudinal.diameter);
                }

                if (cmbNSBLSS.SelectedIndex < 0)
                {
                    projectData.newStructure.bottom.longitudinal.ss = -1;
                }
                else
                {
                    projectData.newStructure.bottom.longitudinal.ss = int.Parse(cmbNSBLSS.SelectedItem.ToString());
                }
            }

            // IsChecked is a nullable bool, so comparing with true treats the unset state as
            // unchecked and leaves installationLength as it was.
            if (chkNSUinstallationLength.IsChecked == true)
            {
                projectData.newStructure.upper.installationLength = double.Parse(txtNSUinstallationLength.Text);
            }

            if (chkNSBinstallationLength.IsChecked == true)
            {
                projectData.newStructure.bottom.installationLength = double.Parse(txtNSBinstallationLength.Text);
            }

            // The strut angle is clamped to the range 21.8 to 45: an input of 15 stores 21.8, 50
            // stores 45, and 30 is kept as 30.
            if (projectData.newStructure.shearReinforcement.enabled)
            {
                double skk = double.Parse(txtNSinclinationOfCompression.Text);

                if (skk < 21.8)
                {
                    projectData.newStructure.shearReinforcement.strutAngle = 21.8;
                }
                else if (skk > 45)
                {
                    projectData.newStructure.shearReinforcement.strutAngle = 45;
                }
                else
                {
                    projectData.newStructure.shearReinforcement.strutAngle = double.Parse(txtNSinclinationOfCompression.Text);
                }
            }

            if (projectData.newStructure.envelopeTensile.enabled)
            {
                projectData.newStructure.envelopeTensile.envelopeGTensile = double.Parse(txtNSLengthB.Text);
            }
        }

        /// <summary>
        /// Mirrors UpdateNSReinforcementData for the existing structure, with transverse layers
        /// added for both faces. Longitudinal layers measure against width. Transverse layers
        /// measure against thickness when the application is ResistanceSlab and against length
        /// otherwise.
        /// </summary>
        private void UpdateOSreinforcementData()
        {
            if (projectData.existingStructure.upper.active)
            {
                if (projectData.existingStructure.upper.longitudinal.active)
                {
                    projectData.existingStructure.upper.longitudinal.sideConcreteCover = double.Parse(txtOSULsideConcCover.Text);
                    projectData.existingStructure.upper.longitudinal.ConcreteCover = double.Parse(txtOSULtocConcCover.Text);
                    if (cmbOSULinputType.SelectedIndex == 0)
                    {
                        projectData.existingStructure.upper.longitudinal.n = int.Parse(txtOSULN.Text);
                        cmbOSULSS.SelectedIndex = RebarsSpacingIndexEvaluation(projectData.existingStructure.upper.longitudinal.n, projectData.existingStructure.dimensions.width, projectData.existingStructure.upper.longitudinal.sideConcreteCover, projectData.existingStructure.upper.longitudinal.diameter);
                    }
                    else if (cmbOSULSS.SelectedIndex >= 0)
                    {
                        projectData.existingStructure.upper.longitudinal.n = RebarsNumberEvaluation(projectData.existingStructure.dimensions.width, projectData.existingStructure.upper.longitudinal.ss, projectData.existingStructure.upper.longitudinal.sideConcreteCover, projectData.existingStructure.upper.longitudinal.diameter);
                    }

                    if (cmbOSULSS.SelectedIndex < 0)
                    {
                        projectData.existingStructure.upper.longitudinal.ss = -1;
                    }
                    else
                    {
                        projectData.existingStructure.upper.longitudinal.ss = int.Parse(cmbOSULSS.SelectedItem.ToString());
                    }
                }

                if (projectData.existingStructure.upper.transverse.active)
                {
                    projectData.existingStructure.upper.transverse.sideConcreteCover = double.Parse(txtOSUTsideConcCover.Text);
                    projectData.existingStructure.upper.transverse.ConcreteCover = double.Parse(txtOSUTtopConcCover.Text);
                    if (cmbOSUTinputType.SelectedIndex == 0)
                    {
                        projectData.existingStructure.upper.transverse.n = int.Parse(txtOSUTN.Text);
                        // The transverse spacing is evaluated across thickness for ResistanceSlab
                        // and across length for every other application type; the n-from-spacing
                        // branch below uses the same choice.
                        cmbOSUTSS.SelectedIndex = RebarsSpacingIndexEvaluation(projectData.existingStructure.upper.transverse.n, projectData.applicationType == ApplicationType.ResistanceSlab ? projectData.existingStructure.dimensions.thickness : projectData.existingStructure.dimensions.length, projectData.existingStructure.upper.transverse.sideConcreteCover, projectData.existingStructure.upper.transverse.diameter);
                    }
                    else if (cmbOSUTSS.SelectedIndex >= 0)
                    {
                        projectData.existingStructure.upper.transverse.n = RebarsNumberEvaluation(projectData.applicationType == ApplicationType.ResistanceSlab ? projectData.existingStructure.dimensions.thickness : projectData.existingStructure.dimensions.length, projectData.existingStructure.upper.transverse.ss, projectData.existingStructure.upper.transverse.sideConcreteCover, projectData.existingStructure.upper.transverse.diameter);
                    }

                    if (cmbOSUTSS.SelectedIndex < 0)
                    {
                        projectData.existingStructure.upper.transverse.ss = -1;
                    }
                    else
                    {
                        projectData.existingStructure.upper.transverse.ss = int.Parse(cmbOSUTSS.SelectedItem.ToString());
                    }
                }
            }

            if (projectData.existingStructure.bottom.active)
            {
                if (projectData.existingStructure.bottom.longitudinal.active)
                {
                    projectData.existingStructure.bottom.longitudinal.sideConcreteCover = double.Parse(txtOSBLsideConcCover.Text);
                    projectData.existingStructure.bottom.longitudinal.ConcreteCover = double.Parse(txtOSBLtopConcCover.Text);
                    if (cmbOSBLinputType.SelectedIndex == 0)
                    {
                        projectData.existingStructure.bottom.longitudinal.n = int.Parse(txtOSBLn.Text);
                        cmbOSBLSS.SelectedIndex = RebarsSpacingIndexEvaluation(projectData.existingStructure.bottom.longitudinal.n, projectData.existingStructure.dimensions.width, projectData.existingStructure.bottom.longitudinal.sideConcreteCover, projectData.existingStructure.bottom.longitudinal.diameter);
                    }
                    else if (cmbOSBLSS.SelectedIndex >= 0)
                    {
                        projectData.existingStructure.bottom.longitudinal.n = RebarsNumberEvaluation(projectData.existingStructure.dimensions.width, projectData.existingStructure.bottom.longitudinal.ss, projectData.existingStructure.bottom.longitudinal.sideConcreteCover, projectData.existingStructure.bottom.longitudinal.diameter);
                    }

                    if (cmbOSBLSS.SelectedIndex < 0)
                    {
                        projectData.existingStructure.bottom.longitudinal.ss = -1;
                    }
                    else
                    {
                        projectData.existingStructure.bottom.longitudinal.ss = int.Parse(cmbOSBLSS.SelectedItem.ToString());
                    }
                }

                if (projectData.existingStructure.bottom.transverse.active)
                {
                    projectData.existingStructure.bottom.transverse.sideConcreteCover = double.Parse(txtOSBTsideConcCover.Text);
                    projectData.existingStructure.bottom.transverse.ConcreteCover = double.Parse(txtOSBTtopConcCover.Text);
                    if (cmbOSBTinputType.SelectedIndex == 0)
                    {
                        projectData.existingStructure.bottom.transverse.n = int.Parse(txtOSBTn.Text);
                        cmbOSBTSS.SelectedIndex = RebarsSpacingIndexEvaluation(projectData.existingStructure.bottom.transverse.n, projectData.applicationType == ApplicationType.ResistanceSlab ? projectData.existingStructure.dimensions.thickness : projectData.existingStructure.dimensions.length, projectData.existingStructure.bottom.transverse.sideConcreteCover, projectData.existingStructure.bottom.transverse.diameter);
                    }
                    else if (cmbOSBTSS.SelectedIndex >= 0)
                    {
                        projectData.existingStructure.bottom.transverse.n = RebarsNumberEvaluation(projectData.applicationType == ApplicationType.ResistanceSlab ? projectData.existingStructure.dimensions.thickness : projectData.existingStructure.dimensions.length, projectData.existingStructure.bottom.transverse.ss, projectData.existingStructure.bottom.transverse.sideConcreteCover, projectData.existingStructure.bottom.transverse.diameter);
                    }

                    if (cmbOSBTSS.SelectedIndex < 0)
                    {
                        projectData.existingStructure.bottom.transverse.ss = -1;
                    }
                    else
                    {
                        projectData.existingStructure.bottom.transverse.ss = int.Parse(cmbOSBTSS.SelectedItem.ToString());
                    }
                }
            }

            // Cover to the front face is read as soon as either face is active, whether or not any
            // of its layers is.
            if ((projectData.existingStructure.bottom.active || projectData.existingStructure.upper.active))
            {
                projectData.existingStructure.coverToFrontFace = double.Parse(txtOSCoverToFrontFace.Text);
            }
        }

        /// <summary>
        /// Turns a bar count into an index in spacingList. The centre spacing is (dim − 2·cc −
        /// d)/(n − 1); for dim 1000, cc 30, d 20, n 5 that gives 230, an exact match at index 40.
        /// The method returns the largest entry not above the computed spacing. It returns -1 when
        /// the spacing is under 30, or when the next larger entry is below 2·d.
        /// </summary>
        private int RebarsSpacingIndexEvaluation(int n, double dim, double cc, double d)
        {
            int item = 0;
            // This is floating-point division, so n = 1 gives no exception: with a positive
            // numerator the result is +Infinity, no entry is exceeded, and the index of 300 (54)
            // is returned.
            double tempSpacing = (dim - 2 * cc - d) / (n - 1);
            for (int i = 0; i < spacingList.Length; i++)
            {
                double diff = tempSpacing - spacingList[i];
                if (diff == 0)
                {
                    return i;
                }
                else if (i == 0 && diff < 0)
                {
                    return -1;
                }
                else if (i > 0 && diff < 0)
                {
                    // Example: n 6 gives 920/5 = 184. Index 30 (180) is kept, then index 31 (185)
                    // exceeds 184. If 185 < 2·d (for d 100, 2·d is 200), the result is -1;
                    // otherwise the loop stops and index 30 is returned.
                    if (spacingList[i] < 2 * d)
                    {
                        return -1;
                    }
                    else
                    {
                        break;
                    }
                }
                item = i;
            }
            // Reached either after a break or when the spacing exceeds every entry, in which case
            // item is the last index, 54, meaning 300.
            return item;
        }

        /// <summary>
        /// Width and thickness below 100 are ignored, so the previous value is kept: typing 80
        /// leaves the stored width unchanged. Displacements are always copied.
        /// </summary>
        private void UpdateNewStructureData()
        {
            if (double.Parse(txtNSwidth.Text) >= 100)
            {
                projectData.newStructure.dimensions.width = double.Parse(txtNSwidth.Text);
            }
            if (double.Parse(txtNSthickness.Text) >= 100)
            {
                projectData.newStructure.dimensions.thickness = double.Parse(txtNSthickness.Text);
            }
            projectData.newStructure.displacement.yDirection = double.Parse(txtNSYmovement.Text);
            projectData.newStructure.displacement.zDirection = double.Parse(txtNSZmovement.Text);
        }

        /// <summary>
        /// Reads both temperature values as integers. Length, width and thickness are kept only at
        /// 100 or more. Support width and height are read only for Beam applications.
        /// </summary>
        private void UpdateOldStructureData()
        {
            projectData.existingStructure.temp.longTerm = int.Parse(txtLongTerm.Text);
            projectData.existingStructure.temp.shortTerm = int.Parse(txtShortTerm.Text);

            if (double.Parse(txtOSlength.Text) >= 100)
            {
                projectData.existingStructure.dimensions.length = double.Parse(txtOSlength.Text);
            }
            if (double.Parse(txtOSwidth.Text) >= 100)
            {
                projectData.existingStructure.dimensions.width = double.Parse(txtOSwidth.Text);
            }
            if (double.Parse(txtOSthickness.Text) >= 100)
            {
                projectData.existingStructure.dimensions.thickness = double.Parse(txtOSthickness.Text);
            }
            if (projectData.applicationType == ApplicationType.Beam)
            {
                projectData.existingStructure.dimensions.supportWidth = double.Parse(txtOSsupportW.Text);
                projectData.existingStructure.dimensions.supportHeight = double.Parse(txtOSsupportH.Text);
            }
        }

        /// <summary>
        /// TryParse leaves its output at 0 when the text cannot be parsed. An empty or invalid load
        /// box therefore stores 0 instead of throwing, unlike the Parse calls in the other update
        /// methods.
        /// </summary>
        private void UpdateLoadsData()
        {
            if (projectData == null)
            {
                return;
            }
            double.TryParse(txtNormalForce.Text, out double Normal);
            double.TryParse(txtMoment.Text, out double Mt);
            double.TryParse(txtShearForce.Text, out double Ts);
            double.TryParse(txtTrasversePressure.Text, out double Tp);

            projectData.loads.normalForce = Normal;
            projectData.loads.moment = Mt;
            projectData.loads.shearForce = Ts;
            projectData.loads.transversePressure = Tp;
        }
    }
}
