// Stand-in for I2 Localization (not on any registry): terms are read from the game's term file of
// the current language (Localization/<Language>.txt beside the program, "term<TAB>text" a line).
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static readonly Dictionary<string, Dictionary<string, string>> languages = new Dictionary<string, Dictionary<string, string>>();

        public static string CurrentLanguage { get; set; } = "English";

        /// <summary>The term's text in the current language (English where that language has no file), or null when there is no such term.</summary>
        public static string GetTermTranslation(string term)
        {
            Dictionary<string, string> terms = Load(CurrentLanguage) ?? Load("English");
            return terms != null && term != null && terms.TryGetValue(term, out string text) ? text : null;
        }

        private static Dictionary<string, string> Load(string language)
        {
            if (!languages.TryGetValue(language, out Dictionary<string, string> terms))
            {
                string path = Path.Combine(AppContext.BaseDirectory, "Localization", language + ".txt");
                if (File.Exists(path))
                {
                    terms = new Dictionary<string, string>();
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                        {
                            terms[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                        }
                    }
                }
                languages[language] = terms;
            }
            return terms;
        }
    }

    public class LocalizationParamsManager : UnityEngine.MonoBehaviour
    {
        [Serializable]
        public struct ParamValue
        {
            public string Name;
            public string Value;

            public ParamValue(string name, string value)
            {
                Name = name;
                Value = value;
            }
        }
    }
}
