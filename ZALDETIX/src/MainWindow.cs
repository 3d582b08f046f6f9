/*
 * Hosts the project's 3D view in a GLControl that fills the form, plus a screenshot button docked
 * above it. Each paint clears, sets the viewport, has the scene rebuild itself from projectData
 * and the camera, draws and swaps buffers, so any edit to projectData shows once the control is
 * invalidated. The mouse handlers share graphics.mouseup, _mouseStartX and _mouseStartY: MouseDown
 * starts a drag, MouseMove steers the camera from the previous position, and MouseUp ends the
 * drag. A left click on a measurement label opens a small dialog whose whole-number answer is
 * written into designData before redrawing.
 */
namespace ZALDETIX
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using CommonData;
    using OpenTK;
    using ZALDETIX.Graphics3D;
    using ZALDETIX.Project;
    using Label = CommonData.Label;

    #endregion Using Directives

    /// <summary>
    /// The ZALDETIX window: the 3D view of the project's concrete member. Dragging with the left
    /// button orbits, the wheel zooms, the right button resets the view; a click on a measurement
    /// label asks for its new value and redraws.
    /// </summary>
    public class MainWindow : Form
    {
        private string unpackDirectory;
        private ProgramData programSettings;
        /// <summary>
        /// Read by the FormClosed handler, which shuts the application down only when this is true.
        /// </summary>
        private bool automaticStart;

        /// <summary>
        /// The scene reads this model on every paint; label edits write into its designData.
        /// </summary>
        internal Base projectData = new Base();
        /// <summary>
        /// Holds the camera, projection, scene and drag state that the handlers share.
        /// </summary>
        internal BaseGraphics graphics = new BaseGraphics();
        internal GLControl glControl;
        private Button btnScreenshot;

        public MainWindow(string unpackDirectory, ProgramData programData, bool automaticStart)
        {
            this.unpackDirectory = unpackDirectory;
            this.programSettings = programData;
            this.automaticStart = automaticStart;

            Text = programSettings.Name;
            // The icon is set only when the settings carry non-empty bytes; otherwise the form
            // keeps its default icon.
            if (programSettings.Icon != null && programSettings.Icon.Length > 0)
                Icon = new Icon(new MemoryStream(programSettings.Icon));
            ClientSize = new Size(1024, 768);

            glControl = new GLControl { Dock = DockStyle.Fill };
            glControl.Load += glControl_Load;
            glControl.Paint += glControl_Paint;
            glControl.Resize += glControl_Resize;
            glControl.MouseDown += glControl_MouseDown;
            glControl.MouseUp += glControl_MouseUp;
            glControl.MouseMove += glControl_MouseMove;
            glControl.MouseWheel += glControl_MouseWheel;

            btnScreenshot = new Button { Text = "Screenshot", Dock = DockStyle.Top };
            btnScreenshot.Click += btnScreenshot_Click;

            // Added before the button because WinForms docks the last-added control first: the top
            // strip goes to the button, and the filled view takes what is left.
            Controls.Add(glControl);
            Controls.Add(btnScreenshot);
            FormClosed += (s, e) => { if (this.automaticStart) EndApplication(); };
        }

        /// <summary>
        /// Started on its own, this window ends the launcher's application when it closes (the
        /// launcher hides itself), as REB's window does.
        /// </summary>
        private static void EndApplication()
        {
            // When no WPF application is running, Current is null and nothing happens.
            System.Windows.Application.Current?.Shutdown();
        }

        private void glControl_Load(object sender, EventArgs e)
        {
            // The GL context is made current before any GL work, as in Paint, Resize and the
            // screenshot handler.
            glControl.MakeCurrent();
            graphics.load();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }

        private void glControl_Paint(object sender, PaintEventArgs e)
        {
            glControl.MakeCurrent();
            graphics.clear();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            // The camera is passed by reference, so rebuilding the scene can change it before it
            // is drawn.
            graphics.scene.Updatescene(projectData, ref graphics.camera);
            graphics.paint();
            glControl.SwapBuffers();
        }

        private void glControl_Resize(object sender, EventArgs e)
        {
            glControl.MakeCurrent();
            graphics.SetupViewport(glControl.Width, glControl.Height);
            glControl.Invalidate();
        }

        private void glControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                graphics.camera.MoveCamera(7, 1);

            // The start point is taken only when no drag is running, so a second button pressed
            // during a drag does not move it.
            if (graphics.mouseup)
            {
                graphics._mouseStartX = e.X;
                graphics._mouseStartY = e.Y;
            }
            graphics.mouseup = false;

            if (e.Button == MouseButtons.Left)
            {
                // The labels are hit-tested with a bottom-left origin, so the mouse Y is flipped.
                Label pickingLabel = graphics.scene.clickOnLabel(e.X, glControl.Height - e.Y, graphics.camera.cameraMatrix, graphics.projection, glControl.Width, glControl.Height);
                // A click that hits no label gives null.
                if (pickingLabel != null)
                {
                    string value = AskValue(pickingLabel);
                    // AskValue gives an empty string on cancel, so the project is left unchanged.
                    if (value.Length > 0)
                        UpdateDataFromLabel(pickingLabel.name, value);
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
            // Only a left-button drag that began with MouseDown steers. From a start X of 100, a
            // move to 112 gives dist = min(12, 8) = 8. The vertical step is always 2, and one
            // event can apply both a horizontal and a vertical move.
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
            // The start point follows every move, so each event measures only from the previous
            // event.
            graphics._mouseStartX = e.X;
            graphics._mouseStartY = e.Y;
            glControl.Invalidate();
        }

        private void glControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Each wheel event moves one step whatever the size of Delta; a Delta of 0 only
            // redraws.
            if (e.Delta > 0)
                graphics.camera.MoveCamera(5, 1);
            if (e.Delta < 0)
                graphics.camera.MoveCamera(6, 1);
            glControl.Invalidate();
        }

        /// <summary>
        /// Writes a whole number entered for a measurement label into the project and redraws;
        /// anything else leaves the project as it is.
        /// </summary>
        internal void UpdateDataFromLabel(string name, string value)
        {
            int number;
            // Text such as "12.5" or "abc" fails to parse and returns before redrawing.
            if (!int.TryParse(value, out number))
                return;
            // A name not listed here changes nothing, yet still redraws. Weight, anchorage points
            // and design case cannot be set through labels.
            switch (name)
            {
                case "concreteheight":
                    projectData.designData.H = number;
                    break;
                case "concreteXP":
                    projectData.designData.edgeXp = number;
                    break;
                case "concreteXN":
                    projectData.designData.edgeXn = number;
                    break;
                case "concreteYP":
                    projectData.designData.edgeYp = number;
                    break;
                case "concreteYN":
                    projectData.designData.edgeYn = number;
                    break;
                case "s1":
                    projectData.designData.s1 = number;
                    break;
                case "s2":
                    projectData.designData.s2 = number;
                    break;
            }
            glControl.Invalidate();
        }

        /// <summary>
        /// A small box at the cursor holding the label's value; empty when it is cancelled.
        /// </summary>
        private string AskValue(Label label)
        {
            // The box starts with the label's current value.
            var box = new TextBox { Text = label.value.ToString(), Dock = DockStyle.Top };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The dialog opens at the cursor; Enter presses OK through AcceptButton.
            var dialog = new Form { Text = label.name, ClientSize = new Size(200, 50), FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.Manual, Location = Control.MousePosition, AcceptButton = ok };
            dialog.Controls.Add(box);
            dialog.Controls.Add(ok);
            // Closing the dialog any way other than OK gives an empty string.
            return dialog.ShowDialog(this) == DialogResult.OK ? box.Text : "";
        }

        /// <summary>
        /// Saves the standard view at 2200 x 1800 into the Documents folder, named by the time.
        /// </summary>
        private void btnScreenshot_Click(object sender, EventArgs e)
        {
            // Personal is the user's Documents folder.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            glControl.MakeCurrent();
            // The file name is the time to the second, so two shots taken in the same second get
            // the same name.
            graphics.TakeScreen(2200, 1800, glControl.Width, glControl.Height, true, path, DateTime.Now.ToString("yyyyMMddHHmmss"), projectData);
            glControl.Invalidate();
            // Shows the folder the shot went to, titled with the button's text.
            MessageBox.Show(path, btnScreenshot.Text);
        }
    }
}
