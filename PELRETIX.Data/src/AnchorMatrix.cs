/*
 * Builds a 3×3 grid of anchor counts for a named bolt group and can add a second grid for a named
 * slotted condition. getMatrix chooses both grids with string switches and stores them in the
 * public properties. It then returns either the bare group grid or the cell-by-cell sum from
 * sumMatrix. The constructor runs getMatrix once, so a new instance already holds group "A" with
 * an all-zero slotted grid. The slotted flag is read inside getMatrix, so it must be set before
 * the call for the sum to apply. The constructor's own call always sees slotted as false.
 */
using System.Data.SqlClient;
using System.Data.OleDb;

namespace PELRETIX.Data
{
    public class AnchorMatrix
    {
        //propperties for a bolt group
        public int[][] groupAnchorConfiguration { get; set; }
        //propperties for the slotted condition (just for reference, it is sum into the sum)
        public string groupName { get; set; }
        /// <summary>
        /// Slotted-case name from the last getMatrix call; the empty string falls to the default
        /// case and gives an all-zero slotted grid.
        /// </summary>
        public string groupslottedName { get; set; }
        public bool slotted { get; set; }
        /// <summary>
        /// Rebuilt on every getMatrix call; each cell holds 0, 1 or 2 extra anchors for that grid
        /// position.
        /// </summary>
        public int[][] slottedConfiguration { get; set; }

        /// <summary>
        /// The assignments in the argument list set groupName to "A" and groupslottedName to ""
        /// before the call, and getMatrix then assigns both again from its parameters.
        /// </summary>
        public AnchorMatrix()
        {
            // creates a blanco group
            getMatrix(groupName = "A", groupslottedName = "");
        }


        // also sums the anchors in the slotted configuration
        public int[][] getMatrix(string name, string slottedGroup)
        {
            // Both names are stored before the switches, so the properties keep the requested
            // names even when a name falls to a default case.
            groupName = name;
            groupslottedName = slottedGroup;

            #region bolt groups
            // New arrays on every call, so a grid returned by an earlier call is not changed by a
            // later one.
            groupAnchorConfiguration = new int[3][];
            slottedConfiguration = new int[3][];


            // Any other name, null included, goes to the default case. For example, "D" gives a
            // middle row of three anchors, 3 in all, and "G" fills all nine cells.
            switch (name)
            {
                case "A":
                    groupAnchorConfiguration[0] = new int[3] { 0, 0, 0 };
                    groupAnchorConfiguration[1] = new int[3] { 0, 1, 0 };
                    groupAnchorConfiguration[2] = new int[3] { 0, 0, 0 };
                    break;
                case "B":
                    groupAnchorConfiguration[0] = new int[3] { 0, 0, 0 };
                    groupAnchorConfiguration[1] = new int[3] { 1, 0, 1 };
                    groupAnchorConfiguration[2] = new int[3] { 0, 0, 0 };
                    break;
                case "C":
                    groupAnchorConfiguration[0] = new int[3] { 1, 0, 1 };
                    groupAnchorConfiguration[1] = new int[3] { 0, 0, 0 };
                    groupAnchorConfiguration[2] = new int[3] { 1, 0, 1 };
                    break;
                case "D":
                    groupAnchorConfiguration[0] = new int[3] { 0, 0, 0 };
                    groupAnchorConfiguration[1] = new int[3] { 1, 1, 1 };
                    groupAnchorConfiguration[2] = new int[3] { 0, 0, 0 };
                    break;
                case "E":
                    groupAnchorConfiguration[0] = new int[3] { 1, 1, 1 };
                    groupAnchorConfiguration[1] = new int[3] { 0, 0, 0 };
                    groupAnchorConfiguration[2] = new int[3] { 1, 1, 1 };
                    break;
                case "F":
                    groupAnchorConfiguration[0] = new int[3] { 1, 1, 1 };
                    groupAnchorConfiguration[1] = new int[3] { 1, 0, 1 };
                    groupAnchorConfiguration[2] = new int[3] { 1, 1, 1 };
                    break;
                case "G":
                    groupAnchorConfiguration[0] = new int[3] { 1, 1, 1 };
                    groupAnchorConfiguration[1] = new int[3] { 1, 1, 1 };
                    groupAnchorConfiguration[2] = new int[3] { 1, 1, 1 };
                    break;
                default:
                    // default is a single anchor in the middle (as group A)
                    groupAnchorConfiguration[0] = new int[3] { 0, 0, 0 };
                    groupAnchorConfiguration[1] = new int[3] { 0, 1, 0 };
                    groupAnchorConfiguration[2] = new int[3] { 0, 0, 0 };
                    break;
            }
            #endregion

            #region slotted groups
            switch (slottedGroup)
            {
                //slottedConditions
                case "B1":
                    // "B1" puts 2 in the left cell of the middle row. Any name not listed, or "",
                    // gives all zeros.
                    slottedConfiguration[0] = new int[3] { 0, 0, 0 };
                    slottedConfiguration[1] = new int[3] { 2, 0, 0 };
                    slottedConfiguration[2] = new int[3] { 0, 0, 0 };
                    break;
                case "B2":
                    slottedConfiguration[0] = new int[3] { 0, 0, 0 };
                    slottedConfiguration[1] = new int[3] { 0, 0, 2 };
                    slottedConfiguration[2] = new int[3] { 0, 0, 0 };
                    break;
                case "C1":
                    slottedConfiguration[0] = new int[3] { 2, 0, 0 };
                    slottedConfiguration[1] = new int[3] { 0, 0, 0 };
                    slottedConfiguration[2] = new int[3] { 2, 0, 0 };
                    break;
                case "C2":
                    slottedConfiguration[0] = new int[3] { 1, 0, 1 };
                    slottedConfiguration[1] = new int[3] { 0, 0, 0 };
                    slottedConfiguration[2] = new int[3] { 0, 0, 0 };
                    break;
                case "C3":
                    slottedConfiguration[0] = new int[3] { 0, 0, 2 };
                    slottedConfiguration[1] = new int[3] { 0, 0, 0 };
                    slottedConfiguration[2] = new int[3] { 0, 0, 2 };
                    break;
                case "C4":
                    slottedConfiguration[0] = new int[3] { 0, 0, 0 };
                    slottedConfiguration[1] = new int[3] { 0, 0, 0 };
                    slottedConfiguration[2] = new int[3] { 1, 0, 1 };
                    break;
                default:
                    // if no slotted configuration is need, fill the slotted condition with 0
                    slottedConfiguration[0] = new int[3] { 0, 0, 0 };
                    slottedConfiguration[1] = new int[3] { 0, 0, 0 };
                    slottedConfiguration[2] = new int[3] { 0, 0, 0 };
                    break;
            }
            #endregion

            //sums the two matrix matrices
            if (slotted)
            {
                // Example: group "B" with "B1" gives a middle row of {1,0,1} + {2,0,0} = {3,0,1}.
                return sumMatrix(groupAnchorConfiguration, slottedConfiguration);
            }
            else
            {
                return groupAnchorConfiguration;
            }
        }

        // sums the anchors in the slotted configuration
        protected int[][] sumMatrix(int[][] anchors, int[][] slotted)
        {
            // Adds into anchors in place and returns that same array, so after a slotted call
            // groupAnchorConfiguration itself holds the sum. The loop bounds come from anchors, so
            // slotted must be at least as large; getMatrix always passes two 3×3 grids.
            for (int i = 0; i < anchors.Length; i++)
            {
                for (int x = 0; x < anchors[i].Length; x++)
                {
                    anchors[i][x] = anchors[i][x] + slotted[i][x];
                }
            }

            return anchors;
        }
    }
}
