/*
 * Holds a display name, a bitmap and a pixel width and height for one application type, exposed as
 * settable properties for WPF binding.
 */
using System.Windows.Media.Imaging;

namespace REB
{
    public class ApplicationTypeView
    {
        //For WPF
        public ApplicationTypeView(string n, BitmapImage img, int w, int h)
        {
            name = n;
            image = img;
            width = w;
            height = h;
        }

        //For WPF
        public BitmapImage image { get; set; }
        public string name { get; set; }
        public int width { get; set; }
        public int height { get; set; }
    }
}
