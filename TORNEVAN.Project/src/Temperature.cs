/*
 * Value type holding two double values, Default and Uncracked; Base declares a field of this type.
 */
namespace TORNEVAN.Project
{
    public struct Temperature
    {
        public double Default { get; set; }
        public double Uncracked { get; set; }
    }
}
