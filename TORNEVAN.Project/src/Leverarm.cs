/*
 * Value type of three integer settings and two double values, copied whole whenever Base is
 * cloned, copied or loaded.
 */
namespace TORNEVAN.Project
{
    public struct Leverarm
    {
        public int MortarLayer { get; set; }
        public int Clamped { get; set; }
        public int Installation { get; set; }
        public double Distance { get; set; }
        public double Alpham { get; set; }
    }
}
