/*
 * Holds one anchor position as decimal X and Y coordinates plus an integer slotType, which the
 * constructor sets to zero.
 */
using System.Drawing.Imaging;

namespace TORNEVAN.Project
{
    public class AnchorLayout
    {
        public decimal X { get; set; }
        public decimal Y { get; set; }
        
        public int slotType { get; set; }

        public AnchorLayout()
        {
           slotType = 0;
        }

    }
}
