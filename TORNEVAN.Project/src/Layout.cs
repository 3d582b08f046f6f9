/*
 * Reference type wrapping an ArtificialPlateLayout, which stays null until assigned; Base copies
 * the wrapper by reference.
 */
namespace TORNEVAN.Project
{
    public class Layout
    {
        public ArtificialPlateLayout ArtificialPlateLayout;
        public Layout()
        {

        }
    }
}
