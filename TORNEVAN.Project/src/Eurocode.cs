/*
 * Value type with two flags and a decimal alphasus, copied whole by Base.
 */
namespace TORNEVAN.Project
{
    public struct Eurocode
    {
        public bool enabled { get; set; }
        public bool autoCalculatedAlphasus { get; set; }
        public decimal alphasus { get; set; }
    }
}
