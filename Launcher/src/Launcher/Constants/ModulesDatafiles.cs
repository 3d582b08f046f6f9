namespace Launcher.Constants
{
    /// <summary>
    /// Data file names per module; the launcher has its own, and the TORNEVAN entry carries no module
    /// prefix.
    /// </summary>
    internal static class ModulesDatafiles
    {
        public const string Launcher = "launcherdatafile";
        public const string TORNEVAN = "datafile";
        public const string MU = "mudatafile";
        public const string REB = "rebdatafile";
        public const string ETICS = "eticsdatafile";
        public const string MI = "midatafile";
        public const string RAILING = "railingdatafile";
    }
}
