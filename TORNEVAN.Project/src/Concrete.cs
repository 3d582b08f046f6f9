/*
 * Value type with a Cracked flag, a Quality string and an integer Height.
 */
namespace TORNEVAN.Project
{
    public struct Concrete
    {
        public bool Cracked { get; set; }
        public string Quality { get; set; }
        public int Height { get; set; }
    }
}
