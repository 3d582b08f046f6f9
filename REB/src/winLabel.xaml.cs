/*
 * Small popup window for editing one label's value in place. The constructor only records the
 * starting value, the label name and whether it is an edge label. Window_Loaded then sizes the
 * window to its visible controls, puts its bottom-right corner at the mouse, and fills and focuses
 * the text box. OK or Enter write the text into the public value field only if
 * Helper.Helper.validNumber accepts it, and the infinity toggle makes OK store "6000" instead.
 * Toggling infinity hides or shows the text box and calls windowDimensions again, so the width
 * always matches what is shown.
 */
using REB.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace REB
{
    /// <summary>
    /// Interaction logic for winLabel.xaml
    /// </summary>
    public partial class WinLabel : Window
    {
        /// <summary>
        /// Layout is deferred to Window_Loaded because it reads the ActualWidth of the controls,
        /// which is only measured once the window has rendered.
        /// </summary>
        public WinLabel(MainWindow pform, int x, int y, string val, string name, bool e = false)
        {
            InitializeComponent();

            startLocationX = x;
            startLocationY = y;
            value = val;
            labelName = name;
            edge = e;
        }

        private int startLocationX;
        private int startLocationY;
        public string value;
        public string labelName;
        public bool edge;
        private double offset = 12; // MARGIN FOR ALL ELEMENTS INSIDE THE WINDOW.

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizing is set before the window is moved, since the move positions the window from
            // its ActualWidth and ActualHeight.
            windowDimensions();
            MoveBottomRightEdgeOfWindowToMousePosition();
            txtChangeLabel.Text = value;
            txtChangeLabel.Focus();
            btnOk.Background = new ImageBrush(Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources.greenv)));
            btnInfinity.Background = new ImageBrush(Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources.infinity)));
            btnCancel.Background = new ImageBrush(Helper.Helper.bitmapToBitmapImage(Helper.Helper.ImageBackgroundPolish(Properties.Resources.redcross)));
            btnInfinity.IsChecked = false;
        }

        #region LEFT_TOOLBAR

        private void windowDimensions() // DYNAMIC DIMENSIONS FOR THE WINDOW.
        {
            // Height is pinned to 21 in every case, so the window is a single row of controls.
            MaxHeight = 21;
            MinHeight = 21;
            Height = 21;
            grdForm.Height = 21;
            grdForm.VerticalAlignment = VerticalAlignment.Top;
            grdForm.HorizontalAlignment = HorizontalAlignment.Left;
            grdForm.Margin = new Thickness(0, 0, 0, 0);

            // Width is the sum of the visible controls plus the 12 margin, e.g. a normal label
            // with a 60-wide text box and two 20-wide buttons gives 60 + 20 + 20 + 12 = 112.
            double wwidth = 0;
            if (edge) // EDGE LABEL. 
            {
                btnInfinity.Visibility = System.Windows.Visibility.Visible;
                if (btnInfinity.IsChecked == true) // INFINITY SUPPORT.
                {
                    // With infinity on, the text box is hidden, so its width is left out and the
                    // buttons start at the left edge, 21 apart.
                    wwidth = btnOk.ActualWidth + btnCancel.ActualWidth + btnInfinity.ActualWidth + offset;
                    btnOk.Margin = new Thickness(0, 1, 0, 0);
                    btnCancel.Margin = new Thickness(21, 1, 0, 0);
                    btnInfinity.Margin = new Thickness(42, 1, 0, 0);
                }
                else // NORMAL SUPPORTS.
                {
                    wwidth = txtChangeLabel.ActualWidth + btnOk.ActualWidth + btnCancel.ActualWidth + btnInfinity.ActualWidth + offset;
                    txtChangeLabel.Margin = new Thickness(0, 1, 0, 0);
                    // The buttons sit just past the text box, at offsets of 1, 21 and 42 from its
                    // right edge.
                    btnOk.Margin = new Thickness(txtChangeLabel.ActualWidth + 1, 1, 0, 0);
                    btnCancel.Margin = new Thickness(txtChangeLabel.ActualWidth + 21, 1, 0, 0);
                    btnInfinity.Margin = new Thickness(txtChangeLabel.ActualWidth + 42, 1, 0, 0);
                }
            }
            else // NORMAL LABEL.
            {
                btnInfinity.Visibility = System.Windows.Visibility.Hidden;
                wwidth = txtChangeLabel.ActualWidth + btnOk.ActualWidth + btnCancel.ActualWidth + offset;
            }
            // Equal min, max and actual width stop the user from resizing the window.
            MaxWidth = wwidth;
            MinWidth = wwidth;
            Width = wwidth;
            grdForm.Width = wwidth;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // If the text fails validNumber, value keeps its previous content and the window still
            // closes, so invalid input is dropped without a message.
            if (btnInfinity.IsChecked == true) value = "6000"; // INFINITY.
            else
                if (Helper.Helper.validNumber(txtChangeLabel.Text)) value = txtChangeLabel.Text; // NORMAL SUPPORTS.
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel leaves value exactly as it was passed in.
            Close();
        }

        private void btnInfinity_Checked(object sender, RoutedEventArgs e)
        {
            if (btnInfinity.IsChecked == true)
            {
                txtChangeLabel.Visibility = System.Windows.Visibility.Hidden;
                windowDimensions();
            }
            else
            {
                // Unchecking restores the text box to the last stored value, so anything typed
                // before infinity was checked is discarded.
                txtChangeLabel.IsEnabled = true;
                txtChangeLabel.Visibility = System.Windows.Visibility.Visible;
                txtChangeLabel.Text = value;
                windowDimensions();
                txtChangeLabel.Focus();
            }
        }

        private void MoveBottomRightEdgeOfWindowToMousePosition()
        {
            // The Windows Forms mouse position is in device pixels, so it is converted to WPF
            // device-independent units before use.
            var m = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
            var mousePosition = m.Transform(GetMousePosition());
            // Subtracting the window's size puts its bottom-right corner on the cursor.
            Left = mousePosition.X - this.ActualWidth;
            Top = mousePosition.Y - this.ActualHeight;
        }

        public Point GetMousePosition()
        {
            System.Drawing.Point point = System.Windows.Forms.Control.MousePosition;
            return new Point(point.X, point.Y);
        }

        private void txtChangeLabel_KeyDown(object sender, KeyEventArgs e) // INSERT A NEW VALUE OR REMOVE TEXT.
        {
            // Enter commits like OK but only ever stores the typed text. Tab is left unfiltered so
            // focus can still move.
            if (e.Key == Key.Return)
            {
                if (Helper.Helper.validNumber(txtChangeLabel.Text)) value = txtChangeLabel.Text;
                Close();
            }
            else if (e.Key != Key.Tab)
            {
                // A MINUS IS LET THROUGH ONLY FOR FORCES AND MOMENTS THAT HAVE NONE YET.
                if (!Helper.Helper.CheckMinus(e, txtChangeLabel.CaretIndex) || !(labelName.Contains("Force") || labelName.Contains("moment")) || ((TextBox)sender).Text.Contains("-"))
                {
                    TextBox TB1 = (TextBox)sender;
                    Helper.Helper.IsNumber(e); // ONLY NUMBER.
                    Helper.Helper.IsComma(e); // ONLY COMMA.
                    // The length limit is skipped while text is selected, because typing then
                    // replaces the selection instead of lengthening the text.
                    if (TB1.SelectedText.Length <= 0)
                    {
                        Helper.Helper.CheckStringLength(e, (sender as TextBox).Text, 5); // LIMIT LENGTH FROM 0 TO 5 NUMBERS.
                    }
                }
            }
        }
        private void txtChangeLabel_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting everything on focus lets the first keystroke replace the old value.
            txtChangeLabel.SelectAll();
        }
        #endregion
    }
}
