/*
 * Value type with an enabled flag, a double duration and an integer nSideExposed.
 */
namespace TORNEVAN.Project
{
    public struct Fire
    {
        public bool enabled { get; set; }
        public double duration { get; set; }
        public int nSideExposed { get; set; }
    }
}
