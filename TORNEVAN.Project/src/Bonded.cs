/*
 * Value type of three integer settings and a FloodedHole flag, stored in Base and serialized with
 * it.
 */
namespace TORNEVAN.Project
{
    public struct Bonded
    {
        public int ShortTermTemp { get; set; }
        public int LongTermTemp { get; set; }
        public int EmbeddedDepth { get; set; }
        public bool FloodedHole { get; set; }
    }
}
