/*
 * Value type of six decimal load values. Base and each LoadsCombination hold their own copies, so
 * changing one copy leaves the others unchanged.
 */
namespace TORNEVAN.Project
{
    public struct DesignLoads
    {
        public decimal Nsd { get; set; }
        public decimal Vsd1 { get; set; }
        public decimal Vsd2 { get; set; }
        public decimal Msd1 { get; set; }
        public decimal Msd2 { get; set; }
        public decimal Mtsd { get; set; }
    }
}
