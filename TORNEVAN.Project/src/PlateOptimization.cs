/*
 * Value type of an anchor identifier and three flags, copied whole by Base.
 */
namespace TORNEVAN.Project
{
    public struct PlateOptimization
    {
        public int AnchorID { get; set; }
        public bool Active { get; set; }
        public bool Option1 { get; set; }
        public bool Option2 { get; set; }
    }
}
