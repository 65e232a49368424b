// Stand-in for Crosstales Bad Word Filter (not on any registry): each source is a plain word list,
// Crosstales/BWF/<source>.txt beside the program, one word a line; a text holds a bad word when a
// word of a named list stands in it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Crosstales.BWF.Model
{
    public enum ManagerMask
    {
        BadWord = 1
    }
}

namespace Crosstales.BWF
{
    public static class BWFManager
    {
        private static readonly Dictionary<string, string[]> lists = new Dictionary<string, string[]>();

        public static bool Contains(string text, Model.ManagerMask mask, params string[] sources)
        {
            if ((mask & Model.ManagerMask.BadWord) == 0 || string.IsNullOrEmpty(text))
            {
                return false;
            }
            string lower = text.ToLowerInvariant();
            return sources.Any(source => Words(source).Any(word => lower.Contains(word)));
        }

        private static string[] Words(string source)
        {
            if (!lists.TryGetValue(source, out string[] words))
            {
                string path = Path.Combine(AppContext.BaseDirectory, "Crosstales", "BWF", source + ".txt");
                words = File.Exists(path) ? File.ReadAllLines(path).Select(w => w.Trim().ToLowerInvariant()).Where(w => w.Length > 0).ToArray() : new string[0];
                lists[source] = words;
            }
            return words;
        }
    }
}
