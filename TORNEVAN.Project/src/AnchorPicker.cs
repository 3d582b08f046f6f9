/*
 * Value type that pairs an anchor identifier with an Active flag and carries no logic.
 */
namespace TORNEVAN.Project
{
    public struct AnchorPicker
    {
        public int AnchorID { get; set; }
        public bool Active { get; set; }
    }
}
