/*
 * Modal download progress window used by Updater.AskForInstaller. The download thread calls
 * SetProgressBarValue and CloseForm, which marshal to the UI thread through
 * InvokeAndExecuteAction. ControlBox is off, so there is no title-bar close button, and CloseForm
 * closes the form on completion or cancel.
 */
using System;
using System.Windows.Forms;

using Updater.Extensions;

namespace Updater.Ui
{
    public class UpdaterProgress : Form
    {
        private ProgressBar ProgressBar;

        private Button ProcessCancelButton;

        private Label ProgressBarLabel;

        public UpdaterProgress()
        {
            InitializeComponent();
            Load += FormSetup;
        }

        public void AddCancelButtonClickHandler(EventHandler handler)
        {
            ProcessCancelButton.Click += handler;
        }

        public void CloseForm()
        {
            this.InvokeAndExecuteAction(() =>
            {
                Close();
            });
        }

        public void SetProgressBarValue(int value)
        {
            this.InvokeAndExecuteAction(() =>
            {
                ProgressBar.Value = value;
            });
        }

        private void FormSetup(object sender, EventArgs e)
        {
            // The range 0 to 100 matches the ProgressPercentage values that the download reports.
            ProgressBar.Maximum = 100;
            ProgressBar.Minimum = 0;
            ProgressBar.Value = 0;
        }

        public void InitializeComponent()
        {
            ProgressBar = new System.Windows.Forms.ProgressBar();
            ProcessCancelButton = new System.Windows.Forms.Button();
            ProgressBarLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ProgressBar
            // 
            ProgressBar.Location = new System.Drawing.Point(15, 30);
            ProgressBar.Name = "ProgressBar";
            ProgressBar.Size = new System.Drawing.Size(273, 25);
            ProgressBar.TabIndex = 0;
            // 
            // ProcessCancelButton
            // 
            ProcessCancelButton.Location = new System.Drawing.Point(169, 67);
            ProcessCancelButton.Name = "CancelButton";
            ProcessCancelButton.Size = new System.Drawing.Size(100, 25);
            ProcessCancelButton.TabIndex = 1;
            ProcessCancelButton.Text = "Cancel";
            ProcessCancelButton.UseVisualStyleBackColor = true;
            // 
            // ProgressBarLabel
            // 
            ProgressBarLabel.AutoSize = true;
            ProgressBarLabel.Location = new System.Drawing.Point(12, 9);
            ProgressBarLabel.Name = "ProgressBarLabel";
            ProgressBarLabel.Size = new System.Drawing.Size(104, 13);
            ProgressBarLabel.TabIndex = 2;
            ProgressBarLabel.Text = "Download progress: ";
            // 
            // UpdaterProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(300, 100);
            ControlBox = false;
            this.Controls.Add(ProgressBarLabel);
            this.Controls.Add(ProcessCancelButton);
            this.Controls.Add(ProgressBar);
            this.Name = "UpdaterProgress";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update Progress";
            TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
