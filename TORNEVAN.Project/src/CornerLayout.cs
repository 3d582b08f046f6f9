/*
 * Reference type holding one corner point as decimal X and Y; ArtificialPlateLayout keeps a list
 * of these.
 */
namespace TORNEVAN.Project
{
    public class CornerLayout
    {
        public decimal X { get; set; }
        public decimal Y { get; set; }

        public CornerLayout()
        { }
    }
}
