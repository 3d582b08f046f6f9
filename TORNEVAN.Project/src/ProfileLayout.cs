/*
 * Holds where a profile sits on the plate: its centre offsets, rotation and integer profile id,
 * all starting at zero.
 */
namespace TORNEVAN.Project
{
    public class ProfileLayout
    {
        public decimal centerX { get; set; }
        public decimal centerY { get; set; }
        public decimal rotation { get; set; }

        public int profileID { get; set; }

        public ProfileLayout()
        {
            this.centerX = 0.0M;
            this.centerY = 0.0M;
            this.rotation = 0.0M;
        }
    }
}
