/*
 * Groups a list of corner points, a list of anchor positions and a center point; the constructor
 * leaves both lists null until they are assigned.
 */
using System.Collections.Generic;

namespace TORNEVAN.Project
{
    public class ArtificialPlateLayout
    {
        public List<CornerLayout> plateCorners;
        public List<AnchorLayout> anchorPositions;
        public decimal centerX;
        public decimal centerY;

        public ArtificialPlateLayout()
        {

        }
    }
}
