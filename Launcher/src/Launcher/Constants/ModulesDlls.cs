namespace Launcher.Constants
{
    /// <summary>
    /// Library file names per module; MUF and ZALDETIX are separate libraries even though they share a
    /// settings folder.
    /// </summary>
    internal static class ModulesDlls
    {
        public const string TORNEVAN = "TORNEVAN.dll";
        public const string MUF = "MUF.dll";
        public const string ZALDETIX = "ZALDETIX.dll";
        public const string REB = "REB.dll";
        public const string ETICS = "ETICS.dll";
        public const string MI = "MI.dll";
        public const string RAILING = "RAILING.dll";
    }
}
