using CommonData;

namespace PELRETIX.Helper
{
    /// <summary>
    /// The state PELRETIX.Data reads: the selected language and the folders the MU and REB data are
    /// unpacked into. Inside PELRETIX.Data the name Helper.Helper binds here, so each member reads the
    /// value that the suite's start sets in the global Helper.Helper rather than holding a copy.
    /// </summary>
    public static class Helper
    {
        public static Language selectedLanguage { get { return global::Helper.Helper.selectedLanguage; } }
        public static string MUunpackDirectory { get { return global::Helper.Helper.MUunpackDirectory; } }
        public static string REBunpackDirectory { get { return global::Helper.Helper.REBunpackDirectory; } }
    }
}
