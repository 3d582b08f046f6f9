namespace Launcher.Constants
{
    internal static class ModulesFolders
    {
        public const string MU = "MU";

        /// <summary>
        /// ZALDETIX and MUF share the MU folder; every other module uses its own name as the folder.
        /// </summary>
        public static string GetFolderBy(string moduleName)
        {
            switch (moduleName)
            {
                case ModulesNames.ZALDETIX:
                    return MU;

                case ModulesNames.MUF:
                    return MU;

                default:
                    return moduleName;
            }
        }
    }
}
