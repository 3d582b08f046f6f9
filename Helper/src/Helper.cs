namespace Helper
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using CommonData;

    #endregion

    /// <summary>
    /// State shared by the suite's modules: the language and words chosen at the start and the folders
    /// that the launcher unpacks each module's data into (each ends with a separator).
    /// </summary>
    public static partial class Helper
    {
        public static Language selectedLanguage = new Language();
        public static Language REBselectedLanguage = new Language();
        public static List<LanguageText> words = new List<LanguageText>();
        public static bool isDebug = false;

        public static string SQLiteUnpackDirectory = "";
        public static string ACPunpackDirectory = "";
        public static string MUunpackDirectory = "";
        public static string REBunpackDirectory = "";
        public static string ETICSunpackDirectory = "";
        public static string MIunpackDirectory = "";
        public static string RAILINGunpackDirectory = "";

        public static int getSelectedLanguage()
        {
            return selectedLanguage.ID;
        }

        /// <summary>
        /// The word of the selected language under wordkey; numeric keys are padded to four digits as
        /// LanguageText stores them. A missing key comes back as the key.
        /// </summary>
        public static string getWords(string wordkey)
        {
            int number;
            string key = int.TryParse(wordkey, out number) ? number.ToString("D4") : wordkey;
            LanguageText word = words.FirstOrDefault(x => x.LanguageId == selectedLanguage.ID && x.WordKey == key);
            if (word == null) return wordkey;
            return isDebug ? "*" + word.Text : word.Text;
        }
    }
}
