/*
 * Holds process-wide language state in static fields and uses it to look up display text.
 * UpdateLangSetting replaces the selected language, word list and debug flag together, and
 * getWords reads all three, so every lookup returns the key itself until a matching word list is
 * set. GetTranslated is separate and reads text from an object's own properties by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORNEVAN.Data;

namespace TORNEVAN.Helper
{
    public class Helper
    {
        public static Language selectedLanguage = new Language();
        public static List<LanguageText> words = new List<LanguageText>();
        public static bool isDebug = false;
        public static string unpackDirectory = "";

        /// <summary>
        /// Get Language Word from WordKey
        /// </summary>
        public static string getWords(string wordkey)
        {
            // Matches on both language ID and key; with duplicate entries the first one wins.
            LanguageText wordObj = words.FirstOrDefault(x => x.LanguageId == selectedLanguage.ID && x.WordKey == wordkey);
            if (wordObj != null)
            {
                // Debug mode marks text that came from the word list, e.g. "Save" is returned as
                // "*Save".
                if (isDebug) return "*" + wordObj.Text;
                else return wordObj.Text;
            }
            else return wordkey;

        }

        public static void UpdateLangSetting(Language inputSelectedLanguage, List<LanguageText> inputWords, bool inputIsDebug)
        {
            selectedLanguage = inputSelectedLanguage;
            words = inputWords;
            isDebug = inputIsDebug;
        }

        /// <summary>
        /// Get Value From entity and find another value name +Eng
        /// </summary>
        /// <param name="Flag">Eng</param>
        public static string GetTranslated(object o, string find, string Flag)
        {
            string result = "";
            string resultEng = "";
            foreach (System.Reflection.PropertyInfo p in o.GetType().GetProperties())
            {
                if (p.Name.Equals(find) && p.GetValue(o, null) != null)
                {
                    result = p.GetValue(o, null).ToString();
                }
                if (p.Name.Equals(find + Flag) && p.GetValue(o, null) != null)
                {
                    resultEng = p.GetValue(o, null).ToString();
                }
            }

            // Returns the find+Flag property (e.g. Name plus Eng gives NameEng) when it has
            // non-empty text, otherwise the plain find property, or "" when neither exists or both
            // are null.
            if (string.IsNullOrEmpty(resultEng))
            {
                resultEng = result;
            }
            return resultEng;
        }
    }
}
