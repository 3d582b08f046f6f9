/*
 * Value type of four integer edge values, copied whole whenever Base is cloned, copied or loaded.
 */
namespace TORNEVAN.Project
{
    public struct Edge
    {
        public int C1p { get; set; }
        public int C1n { get; set; }
        public int C2p { get; set; }
        public int C2n { get; set; }
    }
}
