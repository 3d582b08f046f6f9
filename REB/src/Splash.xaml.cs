/*
 * Shows a splash window whose background is an image decoded from a byte array, and keeps it open
 * for a minimum time. The image constructor or SetBackground puts in the picture and starts a
 * timer. The timer's Elapsed handler then allows closing. Until that happens, the Closing handler
 * blocks.
 */
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Helper;

namespace TORNEVAN.Splashscreen
{
    /// <summary>
    /// Interaction logic for Splash.xaml
    /// </summary>
    public partial class Splash : Window
    {
        /// <summary>
         /// the timer
         /// </summary>
         private Timer timer;

        /// <summary>
        /// Volatile because the timer thread sets it while the UI thread's Closing handler reads it
        /// in a loop.
        /// </summary>
        private volatile bool closable = false;

        public Splash(byte[] image)
        {
            InitializeComponent();
            windowInit(image);
        }

        public Splash()
        {
            InitializeComponent();
        }

        private void windowInit(byte[] image)
        {
            // WPF allows AllowsTransparency to be set only before the window is shown, so this
            // runs from the constructor.
            this.AllowsTransparency = true;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.lblText.Visibility = System.Windows.Visibility.Hidden;


            ImageBrush brush = new ImageBrush();
            brush.ImageSource = Helper.Helper.byteToBitmapImage(image);
            this.Background = brush;

            this.UpdateLayout();

            // Gives a minimum display time of 2000 ms.
            timer = new System.Timers.Timer(2000);
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Start();
        }

        public void SetBackground(byte[] splashImage)
        {
            this.lblText.Visibility = System.Windows.Visibility.Hidden;


            ImageBrush brush = new ImageBrush();
            brush.ImageSource = Helper.Helper.byteToBitmapImage(splashImage);
            this.Background = brush;

            this.UpdateLayout();

            // Replaces the timer field with a shorter one of 1000 ms.
            timer = new System.Timers.Timer(1000);
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Start();
        }

        /// <summary>
        /// the finish event for the timer
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">the parameter of the event</param>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            closable = true;
            // Disposing stops the timer, so Elapsed fires only once.
            timer.Dispose();
        }

        /// <summary>
        /// Busy-waits until closable is true, which only timer_Elapsed sets.
        /// </summary>
        private void Splash1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            while (!closable) ;
        }
    }
}
