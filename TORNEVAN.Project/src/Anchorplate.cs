/*
 * Value type holding nine decimal plate values. Base stores one copy, and every Base copy path
 * assigns it whole, so each copy is independent of the source.
 */
namespace TORNEVAN.Project
{
    public struct Anchorplate
    {
        public decimal bfix1 { get; set; }
        public decimal bfix2 { get; set; }
        public decimal tfix { get; set; }
        public decimal S1 { get; set; }
        public decimal S2 { get; set; }
        public decimal basePlateR { get; set; }
        public decimal anchorLayoutR { get; set; }
        public decimal li { get; set; }
        public decimal le { get; set; }
    }
}
