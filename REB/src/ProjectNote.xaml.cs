/*
 * A WPF dialog that edits a project note's seven text fields. The constructor wires cursor
 * handlers, fills the labels with translated text and copies the note's fields into the text
 * boxes. Edits stay in the boxes until OK is pressed. OK sets a flag and closes the window, and
 * the closing handler copies the boxes back into projectNote only when that flag is set. Any other
 * way of closing leaves the note's fields as they were.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace REB
{
    /// <summary>
    /// Interaction logic for ProjectNote.xaml
    /// </summary>
    public partial class ProjectNote : Window
    {
        /// <summary>
        /// Set only by btnOK_Click and read by Window_Closing. Its false default is what discards
        /// edits when the window is closed by any route other than OK.
        /// </summary>
        private bool save = false;

        //Variables
        public REB.Project.ProjectNote projectNote;

        //Private variables
        private MainWindow parent;

        public ProjectNote(REB.Project.ProjectNote project, MainWindow mw)
        {
            // Must run first, because TextBoxHandlers and LoadData use the text boxes it creates.
            InitializeComponent();
            TextBoxHandlers();
            // projectNote must be assigned before LoadData, because UpdateGuiInputs reads its
            // fields and would hit a null reference otherwise.
            this.projectNote = project;
            this.parent = mw;
            LoadData();
        }

        /// <summary>
        /// Question Box mouse catcher
        /// </summary>
        private void TextBoxHandlers()
        {
            txtCostructionOffice.MouseEnter += new MouseEventHandler(txt_MouseEnter);
            txtDesignOffice.MouseEnter += new MouseEventHandler(txt_MouseEnter);
            txtNote.MouseEnter += new MouseEventHandler(txt_MouseEnter);
            txtPersonConstruction.MouseEnter += new MouseEventHandler(txt_MouseEnter);
            txtPersonDesign.MouseEnter += new MouseEventHandler(txt_MouseEnter);
            txtProjectName.MouseEnter += new MouseEventHandler(txt_MouseEnter);
            txtReferenceCode.MouseEnter += new MouseEventHandler(txt_MouseEnter);

            // Leave is routed to the same handler as Enter. Mouse.OverrideCursor is
            // application-wide, so without resetting it on leave the I-beam would stay over the
            // whole application.
            txtCostructionOffice.MouseLeave += new MouseEventHandler(txt_MouseEnter);
            txtDesignOffice.MouseLeave += new MouseEventHandler(txt_MouseEnter);
            txtNote.MouseLeave += new MouseEventHandler(txt_MouseEnter);
            txtPersonConstruction.MouseLeave += new MouseEventHandler(txt_MouseEnter);
            txtPersonDesign.MouseLeave += new MouseEventHandler(txt_MouseEnter);
            txtProjectName.MouseLeave += new MouseEventHandler(txt_MouseEnter);
            txtReferenceCode.MouseLeave += new MouseEventHandler(txt_MouseEnter);
        }
        /// <summary>
        /// Question Box mouse catcher
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void txt_MouseEnter(object sender, MouseEventArgs e)
        {
            // IsMouseOver is true during MouseEnter and false during MouseLeave, so one handler
            // serves both events. The cast holds for all seven registrations, which are all text
            // boxes.
            if (((TextBox)sender).IsMouseOver)
            {
                Mouse.OverrideCursor = Cursors.IBeam;
            }
            else
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }

        private void LoadData()
        {
            TranslateForm();
            UpdateGuiInputs();
        }
        private void TranslateForm()
        {
            // Texts come from Helper.getWords by string key. Both person labels share key 0040.
            this.Title = Helper.Helper.getWords("0799");

            btnOK.Content = Helper.Helper.getWords("0034");    //"OK";
            lblProjectName.Content = Helper.Helper.getWords("0037");
            lblReferenceCode.Content = Helper.Helper.getWords("0038");
            lblDesignOffice.Content = Helper.Helper.getWords("0039");
            lblPersonDesign.Content = Helper.Helper.getWords("0040");
            lblCostructionOffice.Content = Helper.Helper.getWords("0041");
            lblPersonConstruction.Content = Helper.Helper.getWords("0040");
            lblNote.Content = Helper.Helper.getWords("0601");
        }
        private void UpdateGuiInputs()
        {
            txtProjectName.Text = projectNote.projectName;
            txtReferenceCode.Text = projectNote.referenceCode;
            txtDesignOffice.Text = projectNote.designOffice;
            txtPersonDesign.Text = projectNote.designPersonInCharge;
            txtCostructionOffice.Text = projectNote.constructionOffice;
            txtPersonConstruction.Text = projectNote.constructionPersonInCharge;
            txtNote.Text = projectNote.projectNoteText;
        }
        private void UpdateProjectNote()
        {
            // Mirrors UpdateGuiInputs field by field. The two methods must stay paired, or an edit
            // lands in the wrong note field.
            projectNote.projectName = txtProjectName.Text;
            projectNote.referenceCode = txtReferenceCode.Text;
            projectNote.designOffice = txtDesignOffice.Text;
            projectNote.designPersonInCharge = txtPersonDesign.Text;
            projectNote.constructionOffice = txtCostructionOffice.Text;
            projectNote.constructionPersonInCharge = txtPersonConstruction.Text;
            projectNote.projectNoteText = txtNote.Text;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // The flag must be set before Close, because Close raises Closing synchronously and
            // the handler reads the flag there.
            save = true;
            this.Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (save)
            {
                UpdateProjectNote();
            }
        }
    }
}
