/*
 * Edits one anchor-plate project (a Base) and calculates every anchor product of the datafile
 * against it. The constructor loads the datafile and the language words, builds the menu, a
 * property grid with a section chooser, the 3D view, the 2D layout editor with its corner and
 * anchor grids, and the result list, and then starts a new project. Every edit, whether from the
 * property grid, a clicked 3D label or the layout grids' OK button, ends in ProjectChanged, which
 * rebuilds the anchor configuration and the standard layout, copies the loads into the shown
 * combination, and refreshes the grids and both views. Calculate fills the result list from every
 * family, anchor and assortment. The report takes the selected or first result, writes its files
 * into the unpack directory and hands them to an external PDF engine.
 */
namespace WindowsFormsApplication1
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Newtonsoft.Json;
    using OpenTK;
    using TORNEVAN.Graphics2D;
    using TORNEVAN.Graphics3D;
    using TORNEVAN.Project;
    using Datafile = TORNEVAN.Data.Datafile;
    using Label3D = TORNEVAN.Graphics3D.Label;
    using ProgramData = CommonData.ProgramData;
    using TornevanHelper = TORNEVAN.Helper.Helper;

    #endregion Using Directives

    /// <summary>
    /// The TORNEVAN window: the project's values, its 3D view and its custom plate and anchor
    /// layout, the calculation of every product of the datafile, a screenshot and the report.
    /// </summary>
    public class frmProgram : Form
    {
        /// <summary>
        /// Where datafile.sqlite is read from, and where the report's JSON, logo, screenshot and
        /// images are written.
        /// </summary>
        private string unpackDirectory;
        private ProgramData programSettings;
        /// <summary>
        /// When true, closing this window also ends the launcher's application (see the FormClosed
        /// handler).
        /// </summary>
        private bool automaticStart;

        /// <summary>
        /// Loaded once in the constructor; its families drive every calculation, and its ID goes
        /// into the report.
        /// </summary>
        internal Datafile datafile;
        /// <summary>
        /// Replaced as a whole only by SetProject; the handlers otherwise change it in place and
        /// then call ProjectChanged.
        /// </summary>
        internal Base projectData;
        internal BaseGraphics graphics = new BaseGraphics();
        /// <summary>
        /// The 2D layout drawing; it rereads the grids on every paint rather than the project's
        /// layout.
        /// </summary>
        internal drawing2D editor = new drawing2D();
        /// <summary>
        /// Filled by mnuCalculate_Click and read by BuildReport; it holds only the products whose
        /// PreCheck returned no errors.
        /// </summary>
        internal List<Result> results = new List<Result>();

        internal GLControl glControl;
        internal GLControl glControl2D;
        internal DataGridView grdCorners;
        internal DataGridView grdAnchors;
        internal ComboBox cmbSection;
        internal PropertyGrid propertyGrid;
        internal ListBox lstResults;
        internal ToolStripStatusLabel lblStatus;
        /// <summary>
        /// Set by SetProject so that the next 3D paint refits the camera; glControl_Paint clears
        /// it.
        /// </summary>
        private bool fitView;

        public frmProgram(string unpackDirectory, ProgramData programData, bool automaticStart)
        {
            this.unpackDirectory = unpackDirectory;
            this.programSettings = programData;
            this.automaticStart = automaticStart;

            // The title and icon come from the launcher's ProgramData; the icon is set only when
            // its bytes are present.
            Text = programSettings.Name;
            if (programSettings.Icon != null && programSettings.Icon.Length > 0)
                Icon = new Icon(new MemoryStream(programSettings.Icon));
            ClientSize = new Size(1200, 760);

            // The datafile and the words must be loaded before the menus are built, because every
            // caption below is looked up through getWords.
            datafile = new Datafile(Path.Combine(unpackDirectory, "datafile.sqlite"));
            datafile.Load();
            LoadWords();

            var menu = new MenuStrip();
            var mnuFile = new ToolStripMenuItem(TornevanHelper.getWords("0003"));
            mnuFile.DropDownItems.Add(TornevanHelper.getWords("0115"), null, mnuNew_Click);
            mnuFile.DropDownItems.Add(TornevanHelper.getWords("0114"), null, mnuOpen_Click);
            mnuFile.DropDownItems.Add(TornevanHelper.getWords("0113"), null, mnuSave_Click);
            mnuFile.DropDownItems.Add(TornevanHelper.getWords("0118"), null, (s, e) => Close());
            menu.Items.Add(mnuFile);
            // Calculate and Report are top-level menu items; the Screenshot caption is fixed text
            // rather than a looked-up word.
            menu.Items.Add(TornevanHelper.getWords("0008"), null, mnuCalculate_Click);
            menu.Items.Add(TornevanHelper.getWords("0009"), null, mnuReport_Click);
            menu.Items.Add("Screenshot", null, mnuScreenshot_Click);

            var status = new StatusStrip();
            lblStatus = new ToolStripStatusLabel();
            status.Items.Add(lblStatus);

            // The project's values, one section (a struct of the project, or the project itself) at a time.
            var left = new Panel { Dock = DockStyle.Left, Width = 300 };
            propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
            propertyGrid.PropertyValueChanged += propertyGrid_PropertyValueChanged;
            // Index 0 is the project itself and the rest are Base's struct field names in
            // SectionFields order; ShowSection and propertyGrid_PropertyValueChanged look the
            // field up by the selected name.
            cmbSection = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            cmbSection.Items.Add(nameof(Base));
            cmbSection.Items.AddRange(SectionFields().Select(f => f.Name).ToArray());
            cmbSection.SelectedIndexChanged += (s, e) => ShowSection();
            // WinForms docks the last-added control first, so the Fill grid goes in before the
            // combo box and the logo, which then take the top edge above it.
            left.Controls.Add(propertyGrid);
            left.Controls.Add(cmbSection);
            if (programSettings.Logo != null && programSettings.Logo.Length > 0)
                left.Controls.Add(new PictureBox { Dock = DockStyle.Top, Height = 80, SizeMode = PictureBoxSizeMode.Zoom, Image = Image.FromStream(new MemoryStream(programSettings.Logo)) });

            lstResults = new ListBox { Dock = DockStyle.Bottom, Height = 150 };

            // The 3D view; its mouse handlers turn drags, right clicks and the wheel into camera
            // moves, and a left click on a label into a value edit.
            glControl = new GLControl { Dock = DockStyle.Fill };
            glControl.Load += glControl_Load;
            glControl.Paint += glControl_Paint;
            glControl.Resize += (s, e) => glControl.Invalidate();
            glControl.MouseDown += glControl_MouseDown;
            glControl.MouseUp += glControl_MouseUp;
            glControl.MouseMove += glControl_MouseMove;
            glControl.MouseWheel += glControl_MouseWheel;

            // The custom layout: the plate corners (number, X, Y) and the anchors (number, X, Y,
            // slotted along X, slotted along Y) that the 2D editor reads.
            glControl2D = new GLControl { Dock = DockStyle.Top, Height = 280 };
            // The 2D control's context is made current first, so that the editor's setup goes to
            // it and not to the 3D view.
            glControl2D.Load += (s, e) => { glControl2D.MakeCurrent(); editor.glLoad(); };
            glControl2D.Paint += glControl2D_Paint;
            glControl2D.Resize += (s, e) => glControl2D.Invalidate();
            grdCorners = Grid(DockStyle.Top, "N", "X", "Y");
            grdAnchors = Grid(DockStyle.Fill, "N", "X", "Y", "X slot", "Y slot");
            var addCorner = new Button { Text = "+", Dock = DockStyle.Top };
            // A new row numbers itself from the row count (a grid of 3 rows adds N = 4) and starts
            // at 0, 0; a new anchor also starts with both slot flags at 0.
            addCorner.Click += (s, e) => grdCorners.Rows.Add(grdCorners.RowCount + 1, 0m, 0m);
            var addAnchor = new Button { Text = "+", Dock = DockStyle.Bottom };
            addAnchor.Click += (s, e) => grdAnchors.Rows.Add(grdAnchors.RowCount + 1, 0m, 0m, 0, 0);
            // OK turns both grids into the project's custom layout (btnApply_Click).
            var apply = new Button { Text = "OK", Dock = DockStyle.Bottom };
            apply.Click += btnApply_Click;
            var right = new Panel { Dock = DockStyle.Right, Width = 400 };
            right.Controls.Add(grdAnchors);
            right.Controls.Add(addCorner);
            right.Controls.Add(grdCorners);
            right.Controls.Add(glControl2D);
            right.Controls.Add(addAnchor);
            right.Controls.Add(apply);

            // As in the left panel, the menu added last takes the top, then the status strip the
            // bottom, then the left panel, the result list and the right panel, and the 3D view
            // fills what is left.
            Controls.Add(glControl);
            Controls.Add(right);
            Controls.Add(lstResults);
            Controls.Add(left);
            Controls.Add(status);
            Controls.Add(menu);
            MainMenuStrip = menu;
            FormClosed += (s, e) => { if (this.automaticStart) EndApplication(); };

            // NewProject runs ShowSection while no section is chosen (index -1), which shows the
            // whole project; choosing index 0 next shows the same.
            NewProject();
            cmbSection.SelectedIndex = 0;
        }

        /// <summary>
        /// Started on its own, this window ends the launcher's application when it closes (the
        /// launcher hides itself), as REB's window does.
        /// </summary>
        private static void EndApplication()
        {
            // The null-conditional makes this do nothing when the process has no WPF Application
            // object.
            System.Windows.Application.Current?.Shutdown();
        }

        private DataGridView Grid(DockStyle dock, params string[] columns)
        {
            // With AllowUserToAddRows off, rows come only from the + buttons and ShowLayout, so
            // every row is a real corner or anchor.
            var grid = new DataGridView { Dock = dock, Height = 130, AllowUserToAddRows = false };
            // Any change to a grid repaints the 2D view, which rereads both grids in
            // glControl2D_Paint.
            grid.CellValueChanged += (s, e) => glControl2D.Invalidate();
            grid.RowsAdded += (s, e) => glControl2D.Invalidate();
            grid.RowsRemoved += (s, e) => glControl2D.Invalidate();
            foreach (string column in columns)
                grid.Columns.Add(column, column);
            // Numbers as the editor parses them; the slot columns hold the ints that Slotted compares.
            grid.Columns[0].ValueType = typeof(int);
            grid.Columns[1].ValueType = typeof(decimal);
            grid.Columns[2].ValueType = typeof(decimal);
            // Columns from index 3 exist only in the anchor grid (the two slot flags).
            for (int i = 3; i < columns.Length; i++)
                grid.Columns[i].ValueType = typeof(int);
            return grid;
        }

        /// <summary>
        /// The words of the language chosen before (or the module's first language) for this window
        /// and for the report texts read through Helper.Helper.
        /// </summary>
        private void LoadWords()
        {
            // The language chosen earlier is kept when this module offers it; otherwise the
            // module's first language is used.
            CommonData.Language language = programSettings.languages.FirstOrDefault(l => l.ID == Helper.Helper.selectedLanguage.ID) ?? programSettings.languages[0];
            string sqliteDirectory = Helper.Helper.SQLiteUnpackDirectory;
            Helper.Helper.selectedLanguage = language;
            // Two word tables are read for the same language ID from the same SQLite directory:
            // the common one into Helper.Helper, and the module's own through UpdateLangSetting
            // for TornevanHelper.
            Helper.Helper.words = CommonData.LanguageText.GetAll(sqliteDirectory, language.ID.ToString(), "tornevan");
            TornevanHelper.UpdateLangSetting(new TORNEVAN.Data.Language { ID = language.ID, Name = language.Name, Flag = language.Code },
                                             TORNEVAN.Data.LanguageText.GetAll(sqliteDirectory, language.ID.ToString(), "tornevan"),
                                             Helper.Helper.isDebug);
        }

        #region Project

        /// <summary>
        /// The struct sections of a project that the property grid edits.
        /// </summary>
        private static IEnumerable<FieldInfo> SectionFields()
        {
            // A field of type Anchorplate or Edge passes this test and an int or bool field does
            // not; a decimal or enum field would pass it too, since neither is primitive.
            return typeof(Base).GetFields().Where(f => f.FieldType.IsValueType && !f.FieldType.IsPrimitive);
        }

        internal void mnuNew_Click(object sender, EventArgs e)
        {
            NewProject();
        }

        /// <summary>
        /// A rectangular plate on four anchors in cracked C25/30, far from every edge, under a tension
        /// and shear load, with the program's version and its one shown load combination.
        /// </summary>
        private void NewProject()
        {
            var project = new Base();
            // With an assembly version of 2.0.1, ToString(3) gives "2.0.1".
            project.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
            project.Anchorgroup = "C";
            project.Anchorplate = new Anchorplate { bfix1 = 300, bfix2 = 300, tfix = 15, S1 = 200, S2 = 200 };
            project.Edge = new Edge { C1p = 1000, C1n = 1000, C2p = 1000, C2n = 1000 };
            project.Concrete = new Concrete { Cracked = true, Quality = "C25/30", Height = 300 };
            project.DesignLoads = new DesignLoads { Nsd = 10, Vsd1 = 5, Vsd2 = 3 };
            project.Eurocode = new Eurocode { enabled = true, alphasus = 0.6m };
            // The empty slotted group is what getMatrix receives in ProjectChanged until the user
            // sets one.
            project.Matrix = new Matrix { slottedgroup = "" };
            project.Combinations.Add(new LoadsCombination { ID = 1, name = "Combination 01", show = true });
            project.SelectedCombinationForPDF = -1;
            SetProject(project);
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "TORNEVAN (*.json)|*.json" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenProject(dialog.FileName);
            }
        }

        internal void OpenProject(string file)
        {
            var project = new Base();
            // When Load returns false, the current project stays unchanged.
            if (project.Load(file))
                SetProject(project);
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "TORNEVAN (*.json)|*.json" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    projectData.Save(dialog.FileName);
            }
        }

        private void SetProject(Base project)
        {
            // fitView makes the next paint fit the camera to the new project; ProjectChanged then
            // rebuilds the derived data and the views.
            projectData = project;
            fitView = true;
            ProjectChanged();
        }

        /// <summary>
        /// After an edit: the anchor configuration and the layout of a standard plate follow the
        /// values, a case without the loads configurator shows its own loads, and the values, the
        /// grids and the views are shown anew.
        /// </summary>
        private void ProjectChanged()
        {
            // The anchor configuration is rebuilt from the group and the slotted settings on every
            // change, so an edit to either takes effect at once.
            projectData.Matrix.AnchorgroupConfiguration = new TORNEVAN.Data.AnchorMatrix { slotted = projectData.Matrix.slotted }.getMatrix(projectData.Anchorgroup, projectData.Matrix.slottedgroup);
            // "Z" is the custom layout set by btnApply_Click; it keeps the grids' corners and
            // anchors instead of being repopulated from the plate values.
            if (projectData.Anchorgroup != "Z")
                projectData.Layout.Populate(projectData);
            // Only the first combination with show set receives the loads; with the loads
            // configurator enabled, or no combination shown, the combinations keep their own
            // loads.
            int shown = projectData.Combinations.FindIndex(x => x.show);
            if (!projectData.LoadsConfiguratorEnabled && shown >= 0)
            {
                projectData.Combinations[shown].loads = projectData.DesignLoads;
                projectData.Combinations[shown].sustainedLoads = projectData.SustainedLoads;
            }
            ShowSection();
            ShowLayout();
            glControl.Invalidate();
        }

        private void ShowSection()
        {
            // Index 0 (Base) and -1 (nothing chosen yet) both show the whole project.
            if (cmbSection.SelectedIndex <= 0)
                propertyGrid.SelectedObject = projectData;
            else
                propertyGrid.SelectedObject = typeof(Base).GetField((string)cmbSection.SelectedItem).GetValue(projectData);
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // A section is a boxed copy of the project's struct: the edited copy goes back.
            if (cmbSection.SelectedIndex > 0)
                typeof(Base).GetField((string)cmbSection.SelectedItem).SetValue(projectData, propertyGrid.SelectedObject);
            // Runs for both the whole project and a section, so every grid edit rebuilds the
            // derived data.
            ProjectChanged();
        }

        #endregion Project

        #region 3D view

        private void glControl_Load(object sender, EventArgs e)
        {
            glControl.MakeCurrent();
            // The scene resources are loaded once, when the 3D control's GL context is created.
            graphics.load();
        }

        private void glControl_Paint(object sender, PaintEventArgs e)
        {
            glControl.MakeCurrent();
            DrawScene();
            if (fitView)
            {
                // The camera fits the scene drawn once (Scene.Zfit), then it is drawn again.
                graphics.ResetCamera();
                fitView = false;
                DrawScene();
            }
            glControl.SwapBuffers();
        }

        private void DrawScene()
        {
            // The viewport is set on every draw, because a resize only invalidates the control.
            graphics.SetupViewport(glControl.Width, glControl.Height);
            graphics.clear();
            // The camera is passed by ref, so Updatescene can change it before the paint.
            graphics.scene.Updatescene(projectData, projectData.Layout, ref graphics.camera);
            graphics.paint();
        }

        private void glControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                graphics.camera.MoveCamera(7, 1);

            // The drag start is recorded only on the first press after a release, so a second
            // button pressed during a drag keeps the first start point.
            if (graphics.mouseup)
            {
                graphics._mouseStartX = e.X;
                graphics._mouseStartY = e.Y;
            }
            graphics.mouseup = false;

            if (e.Button == MouseButtons.Left)
            {
                // The labels are hit-tested with a bottom-left origin, so the mouse Y is flipped.
                Label3D label = graphics.scene.clickOnLabel(e.X, glControl.Height - e.Y, graphics.camera.cameraMatrix, graphics.projection, glControl.Width, glControl.Height);
                if (label != null)
                {
                    string value = AskValue(label);
                    // AskValue returns an empty string on cancel, so a cancelled edit changes
                    // nothing.
                    if (value.Length > 0)
                        UpdateDataFromLabel(label.name, value);
                }
            }
        }

        private void glControl_MouseUp(object sender, MouseEventArgs e)
        {
            graphics.mouseup = true;
            glControl.Invalidate();
        }

        private void glControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && !graphics.mouseup)
            {
                // The horizontal step is the distance moved, at most 8.
                int dist = Math.Min(Math.Abs(e.X - graphics._mouseStartX), 8);
                if (e.X > graphics._mouseStartX)
                    graphics.camera.MoveCamera(3, dist);
                if (e.X < graphics._mouseStartX)
                    graphics.camera.MoveCamera(4, dist);
                if (e.Y < graphics._mouseStartY)
                    graphics.camera.MoveCamera(2, 2);
                if (e.Y > graphics._mouseStartY)
                    graphics.camera.MoveCamera(1, 2);
            }
            // The start point follows every move, so each step is measured from the previous mouse
            // event and not from the press.
            graphics._mouseStartX = e.X;
            graphics._mouseStartY = e.Y;
            glControl.Invalidate();
        }

        private void glControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Only the sign of Delta matters, and a zero delta moves nothing.
            if (e.Delta > 0)
                graphics.camera.MoveCamera(5, 1);
            if (e.Delta < 0)
                graphics.camera.MoveCamera(6, 1);
            glControl.Invalidate();
        }

        /// <summary>
        /// Writes a number entered for a dimension or load label into the project and redraws;
        /// anything else leaves the project as it is.
        /// </summary>
        internal void UpdateDataFromLabel(string name, string value)
        {
            decimal number;
            // The text is parsed in the current culture; text that is not a number leaves the
            // project and the view as they are.
            if (!decimal.TryParse(value, out number))
                return;
            switch (name)
            {
                case "bfix1": projectData.Anchorplate.bfix1 = number; break;
                case "bfix2": projectData.Anchorplate.bfix2 = number; break;
                case "tfix": projectData.Anchorplate.tfix = number; break;
                case "s1": projectData.Anchorplate.S1 = number; break;
                case "s2": projectData.Anchorplate.S2 = number; break;
                case "le": projectData.Anchorplate.le = number; break;
                case "li": projectData.Anchorplate.li = number; break;
                case "plateR": projectData.Anchorplate.basePlateR = number; break;
                case "layoutR": projectData.Anchorplate.anchorLayoutR = number; break;
                // All three lever-arm labels write the same Distance, stored as a double.
                case "Grouting":
                case "Clamping":
                case "No clamping": projectData.Leverarm.Distance = (double)number; break;
                // Height and the edge distances are ints, so the cast truncates toward zero: 250.7
                // becomes 250.
                case "concreteheight": projectData.Concrete.Height = (int)number; break;
                case "c1p": projectData.Edge.C1p = (int)number; break;
                case "c1n": projectData.Edge.C1n = (int)number; break;
                case "c2p": projectData.Edge.C2p = (int)number; break;
                case "c2n": projectData.Edge.C2n = (int)number; break;
                case "nsd": projectData.DesignLoads.Nsd = number; break;
                case "vsd1": projectData.DesignLoads.Vsd1 = number; break;
                case "vsd2": projectData.DesignLoads.Vsd2 = number; break;
                case "msd1": projectData.DesignLoads.Msd1 = number; break;
                case "msd2": projectData.DesignLoads.Msd2 = number; break;
                case "mtsd": projectData.DesignLoads.Mtsd = number; break;
                // An unknown label name returns before ProjectChanged, so nothing is recomputed.
                default: return;
            }
            ProjectChanged();
        }

        /// <summary>
        /// A small box at the cursor holding the label's value; empty when it is cancelled.
        /// </summary>
        private string AskValue(Label3D label)
        {
            // The box starts with the label's current value, and AcceptButton lets Enter confirm
            // it.
            var box = new TextBox { Text = label.value.ToString(), Dock = DockStyle.Top };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var dialog = new Form { Text = label.name, ClientSize = new Size(200, 50), FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.Manual, Location = Control.MousePosition, AcceptButton = ok };
            dialog.Controls.Add(box);
            dialog.Controls.Add(ok);
            // Closing the box any other way gives Cancel, and so an empty string.
            return dialog.ShowDialog(this) == DialogResult.OK ? box.Text : "";
        }

        #endregion 3D view

        #region 2D layout

        /// <summary>
        /// Fills the grids with the project's plate corners and anchors.
        /// </summary>
        private void ShowLayout()
        {
            Layout layout = projectData.Layout;
            // Clearing first keeps the grids in step with the layout; each added row also fires
            // RowsAdded, which repaints the 2D view.
            grdCorners.Rows.Clear();
            grdAnchors.Rows.Clear();
            for (int i = 0; i < layout.plateCorners.Count; i++)
                grdCorners.Rows.Add(i + 1, layout.plateCorners[i].X, layout.plateCorners[i].Y);
            // slotType 1 is slotted along X, 2 along Y, 3 along both.
            for (int i = 0; i < layout.anchorPositions.Count; i++)
                grdAnchors.Rows.Add(i + 1, layout.anchorPositions[i].X, layout.anchorPositions[i].Y, layout.anchorPositions[i].slotType & 1, layout.anchorPositions[i].slotType >> 1);
            // A single corner marks a round plate, whose size is layout.radius.
            editor.scene.plate.circle = layout.plateCorners.Count == 1;
            editor.scene.plate.radius = layout.radius;
            glControl2D.Invalidate();
        }

        private void glControl2D_Paint(object sender, PaintEventArgs e)
        {
            glControl2D.MakeCurrent();
            // The scene is rebuilt from the grids on each paint, so grid edits show before OK is
            // pressed; only the profile comes from the project.
            editor.scene.plate.populate(grdCorners);
            editor.scene.anchors.populate(grdAnchors);
            editor.scene.slotted.populate(grdAnchors);
            editor.scene.profile.populate(projectData.Layout.profileLayout, projectData.Profile);
            // The drawing spans -1..1: the farthest point is put at 0.8.
            double far = editor.scene.plate.vertex.Concat(editor.scene.anchors.position).Select(p => Math.Max(Math.Abs(p.X), Math.Abs(p.Y))).DefaultIfEmpty(0).Max();
            // For example, a farthest coordinate of 150 with no radius gives ceil(150 / 0.8) =
            // ceil(187.5) = 188; an empty layout gives far 0, and Max keeps zoomfact at 1.
            editor.scene.zoomfact = Math.Max(1, (int)Math.Ceiling(Math.Max(far, (double)editor.scene.plate.radius) / 0.8));
            editor.w = glControl2D.Width;
            editor.h = glControl2D.Height;
            // The editor's size is set before glResize, so the viewport matches the control.
            editor.glResize();
            editor.glPaint();
            glControl2D.SwapBuffers();
        }

        /// <summary>
        /// The grids become the project's custom layout (plate group "Z").
        /// </summary>
        internal void btnApply_Click(object sender, EventArgs e)
        {
            Layout layout = projectData.Layout;
            // Row order becomes the corner and anchor order; the N column is not read, so
            // renumbering rows has no effect.
            layout.plateCorners = grdCorners.Rows.Cast<DataGridViewRow>().Select(r => new CornerLayout { X = Convert.ToDecimal(r.Cells[1].Value), Y = Convert.ToDecimal(r.Cells[2].Value) }).ToList();
            layout.anchorPositions = grdAnchors.Rows.Cast<DataGridViewRow>().Select(r => new AnchorLayout { X = Convert.ToDecimal(r.Cells[1].Value), Y = Convert.ToDecimal(r.Cells[2].Value), slotType = Convert.ToInt32(r.Cells[3].Value) + 2 * Convert.ToInt32(r.Cells[4].Value) }).ToList();
            // With group "Z", ProjectChanged skips Layout.Populate and keeps these lists.
            projectData.Anchorgroup = "Z";
            ProjectChanged();
        }

        #endregion 2D layout

        #region Calculation

        /// <summary>
        /// One calculated product: the family with the anchor and assortment it was calculated for.
        /// </summary>
        internal class Result
        {
            internal TORNEVAN.Data.Family family;
            internal TORNEVAN.Data.Anchor anchor;
            internal TORNEVAN.Data.Assortment assortment;
            internal TORNEVAN.Calculate.Calculate calc;
            /// <summary>
            /// The result of StartCalc: ToString treats below 0 as unsuitable, 1 as passing, and
            /// any other value shows the utilisation without OK.
            /// </summary>
            internal int value;

            /// <summary>
            /// The product and its utilisation, marked OK when it passes; an unsuitable product
            /// shows its reasons.
            /// </summary>
            public override string ToString()
            {
                if (value < 0)
                    return assortment.Realname + ": - (" + string.Join(", ", calc.finalData.unsuitableReasonList) + ")";
                return assortment.Realname + ": " + calc.finalData.totalCombined.betaTotal + " %" + (value == 1 ? " OK" : "");
            }
        }

        /// <summary>
        /// Every product of the datafile on the project's layout, which ProjectChanged keeps populated.
        /// </summary>
        internal void mnuCalculate_Click(object sender, EventArgs e)
        {
            // A SortedSet keeps each code once and orders them as strings, so every "E." line
            // comes before every "W." line.
            results.Clear();
            var messages = new SortedSet<string>();
            foreach (TORNEVAN.Data.Family family in datafile.families)
            {
                foreach (TORNEVAN.Data.Anchor anchor in family.anchors)
                {
                    foreach (TORNEVAN.Data.Assortment assortment in anchor.assortments)
                    {
                        // The calculation is given only the layout, the project and the family, so
                        // the product to test is chosen through these two properties; the loop
                        // leaves the last product selected.
                        family.Anchor = anchor;
                        anchor.Assortment = assortment;
                        var calc = new TORNEVAN.Calculate.Calculate(projectData.Layout, projectData);
                        // Warnings (W) leave the calculation going; errors (E) stop it.
                        messages.UnionWith(calc.SoftPreCheck().Select(code => "W." + code.ToString("D3")));
                        List<int> errors = calc.PreCheck();
                        messages.UnionWith(errors.Select(code => "E." + code.ToString("D3")));
                        if (errors.Count == 0)
                            results.Add(new Result { family = family, anchor = anchor, assortment = assortment, calc = calc, value = calc.StartCalc(family) });
                    }
                }
            }
            lstResults.Items.Clear();
            lstResults.Items.AddRange(messages.ToArray());
            // Messages come first and then the results, each shown through Result.ToString.
            lstResults.Items.AddRange(results.ToArray());
        }

        #endregion Calculation

        #region Screenshot and report

        private void mnuScreenshot_Click(object sender, EventArgs e)
        {
            // The file goes to the user's documents folder, named by the local time down to the
            // second.
            TakeScreenshot(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg"));
        }

        /// <summary>
        /// Saves the standard view at 2200 x 1800.
        /// </summary>
        internal void TakeScreenshot(string file)
        {
            glControl.MakeCurrent();
            // The view is rendered off screen at a fixed size, whatever the window's size; the
            // control is invalidated afterwards so the window redraws its own view.
            using (Bitmap screen = graphics.TakeScreen(2200, 1800, glControl.Width, glControl.Height, false, null, projectData, projectData.Layout))
                screen.Save(file, ImageFormat.Jpeg);
            glControl.Invalidate();
            lblStatus.Text = file;
        }

        private void mnuReport_Click(object sender, EventArgs e)
        {
            BuildReport(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf"));
        }

        /// <summary>
        /// The report of the chosen result (the first one when none is chosen): its data, texts and
        /// images beside newpdfoutput.json in the unpack directory, written to pdfFile by PdfEngine.exe.
        /// </summary>
        internal void BuildReport(string pdfFile)
        {
            // A selected message string fails the as-cast, so the first result is used; without a
            // calculation there is nothing to report.
            Result result = lstResults.SelectedItem as Result ?? results.FirstOrDefault();
            if (result == null)
                return;
            // The calculation loop leaves the last product selected, so this result's own anchor
            // and assortment are chosen again before the report reads them.
            result.family.Anchor = result.anchor;
            result.anchor.Assortment = result.assortment;

            var pdf = new TORNEVAN.Pdf.Pdf(result.family, result.anchor, projectData, projectData.Layout, result.calc, Helper.Helper.isDebug, result.value, -1, new Dictionary<int, double>());
            string json = Path.Combine(unpackDirectory, "newpdfoutput.json");
            pdf.pdfInfo.fileName = Path.GetFileName(pdfFile);
            pdf.pdfInfo.reportPath = Path.GetDirectoryName(pdfFile) + Path.DirectorySeparatorChar;
            // The resources path is the unpack directory with a trailing separator; the logo,
            // screenshot and images are written there beside the JSON.
            pdf.pdfInfo.resourcesPath = Path.GetDirectoryName(json) + Path.DirectorySeparatorChar;
            pdf.pdfInfo.companyName = programSettings.Name;
            pdf.pdfInfo.programVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
            pdf.pdfInfo.datafileVersion = datafile.ID.ToString();
            pdf.pdfInfo.reportType = "tornevan";
            // The translations are set before serialising, so they are part of the JSON.
            pdf.SetTranslationsInPdf();

            File.WriteAllBytes(pdf.pdfInfo.resourcesPath + "logo.jpeg", programSettings.PrintLogo);
            TakeScreenshot(pdf.pdfInfo.resourcesPath + "screenshot.jpg");
            pdf.CreateImages(pdf.pdfInfo.resourcesPath);
            // The JSON is written last, after every file it refers to is in place.
            File.WriteAllText(json, JsonConvert.SerializeObject(pdf));

            // The JSON path is quoted so that a directory with spaces stays one argument; the
            // report type follows it.
            var info = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PdfEngine.exe"), " \"" + json + "\" tornevan");
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            using (Process engine = Process.Start(info))
            {
                // Waits at most 60 s; an engine still running then is left running, and the status
                // shows "-".
                engine.WaitForExit(60000);
                // Only exit code 0 shows the PDF's path; any other exit shows the code.
                lblStatus.Text = engine.HasExited && engine.ExitCode == 0 ? pdfFile : "PdfEngine.exe: " + (engine.HasExited ? engine.ExitCode.ToString() : "-");
            }
        }

        #endregion Screenshot and report
    }
}
