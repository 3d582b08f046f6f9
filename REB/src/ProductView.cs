/*
 * Holds an ID, a display name and a bitmap for one product, as settable properties so WPF can bind
 * to them.
 */
using System.Windows.Media.Imaging;
using System.Windows.Resources;

namespace REB
{
    public class ProductView
    {
        
        //For WPF
        public ProductView(int id, string n, BitmapImage img, bool db)
        {
            ID = id; 
            name = n;
            image = img;
        }

        //For WPF
        public BitmapImage image { get; set; }
        public int ID { get; set; }
        public string name { get; set; }
                     

    }
}
