namespace Helper
{
    #region Using Directives

    using System.Linq;

    #endregion

    /// <summary>
    /// Members that the TORNEVAN calculation calls.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>
        /// The smallest of the given values.
        /// </summary>
        public static double Min(params double[] values)
        {
            return values.Min();
        }
    }
}
