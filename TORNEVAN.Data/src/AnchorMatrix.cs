/*
 * Builds 3×3 integer grids that describe an anchor layout from a group letter and an optional
 * slotted-group code. getMatrix stores both names, allocates two fresh grids, and fills
 * groupAnchorConfiguration from the letter and slottedConfiguration from the slotted code, each
 * through its own switch. When the slotted flag is true, sumMatrix adds the second grid into the
 * first cell by cell, and that sum is returned. The constructor calls getMatrix("A", ""), so both
 * grids are set after construction. The slotted flag must be set before getMatrix is called for it
 * to take effect.
 */
namespace TORNEVAN.Data
{
    public class AnchorMatrix
    {
        /// <summary>
        /// Three rows of three cells, which getMatrix fills with 0 or 1. After a call with slotted
        /// true, this same array holds the summed grid.
        /// </summary>
        public int[][] groupAnchorConfiguration { get; set; }
        public string groupName { get; set; }
        public string groupslottedName { get; set; }
        /// <summary>
        /// Defaults to false and is not assigned anywhere in this class, so getMatrix returns the
        /// plain group grid unless a caller sets it first.
        /// </summary>
        public bool slotted { get; set; }
        /// <summary>
        /// Three rows of three cells, filled with 0, 1 or 2 according to the slotted code alone.
        /// </summary>
        public int[][] slottedConfiguration { get; set; }


        /// <summary>
        /// With slotted still false here, this leaves the group A layout (a single 1 in the centre
        /// cell) in groupAnchorConfiguration and an all-zero slotted grid. The return value is
        /// discarded; only the fields matter.
        /// </summary>
        public AnchorMatrix()
        {
            this.getMatrix("A", "");
        }

        /// <summary>
        /// Each call replaces both grids with new arrays, so a grid returned by an earlier call is
        /// not touched by later calls. Matching is case-sensitive: "a" or any unknown letter falls
        /// to the default branch, which matches A.
        /// </summary>
        public int[][] getMatrix(string name, string slottedGroup)
        {
            this.groupName = name;
            this.groupslottedName = slottedGroup;

            // The grids are allocated fresh on each call, which is why no earlier call's values
            // leak into this one.
            this.groupAnchorConfiguration = new int[3][];
            this.slottedConfiguration = new int[3][];

            switch (name)
            {
                case "A":
                    this.groupAnchorConfiguration[0] = new int[] { 0, 0, 0 };
                    this.groupAnchorConfiguration[1] = new int[] { 0, 1, 0 };
                    this.groupAnchorConfiguration[2] = new int[] { 0, 0, 0 };
                    break;
                case "B":
                    this.groupAnchorConfiguration[0] = new int[] { 0, 0, 0 };
                    this.groupAnchorConfiguration[1] = new int[] { 1, 0, 1 };
                    this.groupAnchorConfiguration[2] = new int[] { 0, 0, 0 };
                    break;
                case "C":
                    this.groupAnchorConfiguration[0] = new int[] { 1, 0, 1 };
                    this.groupAnchorConfiguration[1] = new int[] { 0, 0, 0 };
                    this.groupAnchorConfiguration[2] = new int[] { 1, 0, 1 };
                    break;
                case "D":
                    this.groupAnchorConfiguration[0] = new int[] { 0, 0, 0 };
                    this.groupAnchorConfiguration[1] = new int[] { 1, 1, 1 };
                    this.groupAnchorConfiguration[2] = new int[] { 0, 0, 0 };
                    break;
                case "E":
                    this.groupAnchorConfiguration[0] = new int[] { 1, 1, 1 };
                    this.groupAnchorConfiguration[1] = new int[] { 0, 0, 0 };
                    this.groupAnchorConfiguration[2] = new int[] { 1, 1, 1 };
                    break;
                case "F":
                    this.groupAnchorConfiguration[0] = new int[] { 1, 1, 1 };
                    this.groupAnchorConfiguration[1] = new int[] { 1, 0, 1 };
                    this.groupAnchorConfiguration[2] = new int[] { 1, 1, 1 };
                    break;
                case "G":
                    this.groupAnchorConfiguration[0] = new int[] { 1, 1, 1 };
                    this.groupAnchorConfiguration[1] = new int[] { 1, 1, 1 };
                    this.groupAnchorConfiguration[2] = new int[] { 1, 1, 1 };
                    break;
                // For S the slotted group picks the layout; any other value falls back to the
                // single centre anchor, the same as A.
                case "S":
                    // Example with name "S" and slottedGroup "s1": all three rows become {1,0,1}.
                    if (slottedGroup == "s1")
                    {
                        this.groupAnchorConfiguration[0] = new int[] { 1, 0, 1 };
                        this.groupAnchorConfiguration[1] = new int[] { 1, 0, 1 };
                        this.groupAnchorConfiguration[2] = new int[] { 1, 0, 1 };
                    }
                    else if (slottedGroup == "s2")
                    {
                        this.groupAnchorConfiguration[0] = new int[] { 1, 1, 1 };
                        this.groupAnchorConfiguration[1] = new int[] { 1, 0, 1 };
                        this.groupAnchorConfiguration[2] = new int[] { 1, 1, 1 };
                    }
                    else if (slottedGroup == "s3")
                    {
                        this.groupAnchorConfiguration[0] = new int[] { 1, 1, 1 };
                        this.groupAnchorConfiguration[1] = new int[] { 1, 1, 1 };
                        this.groupAnchorConfiguration[2] = new int[] { 1, 1, 1 };
                    }
                    else
                    {
                        this.groupAnchorConfiguration[0] = new int[] { 0, 0, 0 };
                        this.groupAnchorConfiguration[1] = new int[] { 0, 1, 0 };
                        this.groupAnchorConfiguration[2] = new int[] { 0, 0, 0 };
                    }
                    break;
                default:
                    this.groupAnchorConfiguration[0] = new int[] { 0, 0, 0 };
                    this.groupAnchorConfiguration[1] = new int[] { 0, 1, 0 };
                    this.groupAnchorConfiguration[2] = new int[] { 0, 0, 0 };
                    break;
            }



            // Chosen only by the slotted code, whatever the group letter is. A null or unmatched
            // code falls to default, so the grid is all zeros and adding it changes nothing.
            switch (slottedGroup)
            {
                case "B1":
                    this.slottedConfiguration[0] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[1] = new int[] { 2, 0, 0 };
                    this.slottedConfiguration[2] = new int[] { 0, 0, 0 };
                    break;
                case "B2":
                    this.slottedConfiguration[0] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[1] = new int[] { 0, 0, 2 };
                    this.slottedConfiguration[2] = new int[] { 0, 0, 0 };
                    break;
                case "C1":
                    this.slottedConfiguration[0] = new int[] {2, 0, 0};
                    this.slottedConfiguration[1] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[2] = new int[] { 2, 0, 0 };
                    break;
                case "C2":
                    this.slottedConfiguration[0] = new int[] { 1, 0, 1 };
                    this.slottedConfiguration[1] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[2] = new int[] { 0, 0, 0 };
                    break;
                case "C3":
                    this.slottedConfiguration[0] = new int[] { 0, 0, 2 };
                    this.slottedConfiguration[1] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[2] = new int[] { 0, 0, 2 };
                    break;
                case "C4":
                    this.slottedConfiguration[0] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[1] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[2] = new int[] { 1, 0, 1 };
                    break;
                case "s1":
                    this.slottedConfiguration[0] = new int[] { 1, 0, 1 };
                    this.slottedConfiguration[1] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[2] = new int[] { 1, 0, 1 };
                    break;
                case "s2":
                    this.slottedConfiguration[0] = new int[] { 1, 1, 1 };
                    this.slottedConfiguration[1] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[2] = new int[] { 1, 1, 1 };
                    break;
                case "s3":
                    this.slottedConfiguration[0] = new int[] { 1, 1, 1 };
                    this.slottedConfiguration[1] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[2] = new int[] { 1, 1, 1 };
                    break;
                default:
                    this.slottedConfiguration[0] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[1] = new int[] { 0, 0, 0 };
                    this.slottedConfiguration[2] = new int[] { 0, 0, 0 };
                    break;
            }

            // Example with name "S", slottedGroup "s1" and slotted true: {1,0,1} rows plus
            // {1,0,1},{0,0,0},{1,0,1} give {2,0,2},{1,0,1},{2,0,2}. With slotted false,
            // slottedConfiguration is still filled but is not part of the result.
            if (this.slotted == true)
                return this.sumMatrix(this.groupAnchorConfiguration, this.slottedConfiguration);

            return this.groupAnchorConfiguration;
        }

        /// <summary>
        /// Adds in place: each cell of anchors becomes anchors plus slotted, and the same array is
        /// returned, so the caller's first argument is changed. It walks the sizes of anchors, so
        /// slotted needs at least as many rows and columns; here both grids are 3×3. Example: B
        /// with B1 gives middle row {1,0,1} + {2,0,0} = {3,0,1}.
        /// </summary>
        protected int[][] sumMatrix(int[][] anchors, int[][] slotted)
        {
            for (int y = 0; y < anchors.Length; y++)
            {
                for (int x = 0; x < anchors[y].Length; x++)
                {
                    anchors[y][x] = anchors[y][x] + slotted[y][x];
                }
            }

            return anchors;
        }

    }
}
