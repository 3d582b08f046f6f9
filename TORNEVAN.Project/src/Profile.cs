/*
 * Value type that describes a profile selection: enabled and custom flags, family, shape and name,
 * seventeen decimal values from h to iz1, identifiers, an angle, an axis string, a double Fy,
 * decimal Zs and Ys, and two flags. It has no logic. Base stores one copy and serializes all of
 * its properties along with the rest of the project.
 */
namespace TORNEVAN.Project
{
    public struct Profile
    {
        public bool enabled { get; set; }
        public bool custom { get; set; }
        public string Family { get; set; }
        public int Shape { get; set; }
        public string Name { get; set; }
        public decimal h { get; set; }
        public decimal b { get; set; }
        public decimal tw { get; set; }
        public decimal tf { get; set; }
        public decimal r1 { get; set; }
        public decimal r2 { get; set; }
        public decimal G { get; set; }
        public decimal A { get; set; }
        public decimal Iy { get; set; }
        public decimal Wy { get; set; }
        public decimal Wply { get; set; }
        public decimal iy1 { get; set; }
        public decimal Avz { get; set; }
        public decimal Iz { get; set; }
        public decimal Wz { get; set; }
        public decimal Wplz { get; set; }
        public decimal iz1 { get; set; }

        /// <summary>
        /// Integer identifiers, kept apart from the string Family and Name.
        /// </summary>
        public int ID { get; set; }
        public int FamilyID { get; set; }
        public int Prof_ID { get; set; }
        public int Angle { get; set; }
        public string Axis { get; set; }
        public double Fy { get; set; }
        public decimal Zs { get; set; }
        public decimal Ys { get; set; }
        public bool simmetrical { get; set; }
        public bool mirrored { get; set; }
    }
}
