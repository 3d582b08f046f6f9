/*
 * Value type of seismic settings, made up of flags, category and option strings, and two decimal
 * values. Base and each LoadsCombination keep separate copies, and Load seeds the first default
 * combination from the file's copy.
 */
namespace TORNEVAN.Project
{
    public struct Seismic
    {
        public bool Enabled { get; set; }
        public string Category { get; set; }
        public string CapacityDesign { get; set; }
        public bool AnchorHolesFilled { get; set; }
        public bool AutoInputMode { get; set; }

        public string DuctileAnchorDesign { get; set; }
        public string StretchOption { get; set; }
        public decimal strLenght { get; set; }
        public decimal requiredRotation { get; set; }
    }
}
