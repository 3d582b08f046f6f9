/*
 * Module name constants; ZALDETIX and MUF map to the shared MU settings folder, others use their
 * own.
 */
namespace Launcher.Constants
{
    internal static class ModulesNames
    {
        public const string TORNEVAN = "TORNEVAN";
        public const string ETICS = "ETICS";
        public const string MI = "MI";
        public const string ZALDETIX = "ZALDETIX";
        public const string MUF = "MUF";
        public const string RAILING = "RAILING";
        public const string REB = "REB";
    }
}
