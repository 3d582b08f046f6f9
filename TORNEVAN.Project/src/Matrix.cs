/*
 * Value type with a slotted flag, a group string and a jagged integer array; the array stays
 * shared when the struct is copied.
 */
namespace TORNEVAN.Project
{
    public struct Matrix
    {
        public string slottedgroup { get; set; }
        public bool slotted { get; set; }
        public int[][] AnchorgroupConfiguration { get; set; }
    }
}
