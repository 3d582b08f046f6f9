/*
 * Value type of three integer values and two flags for reinforcement, copied whole by Base.
 */
namespace TORNEVAN.Project
{
    public struct Reinforcement
    {
        public int Diameter { get; set; }
        public int DistanceRebars { get; set; }
        public int DistanceStirrups { get; set; }
        public bool EdgeReinforcement { get; set; }
        public bool CrackReinforcement { get; set; }
    }
}
