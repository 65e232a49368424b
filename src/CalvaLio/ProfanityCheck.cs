/*
 * Static word-list checks on chat text, used in three tiers by Chat.SendChatMessage. Heavy words
 * lead to a chat ban and forgiven entries reject the message with a notice. Hidden entries, plus
 * the Crosstales bad-word filter for the current language, keep the message off the network. Each
 * check lowercases the text with the invariant culture and tests plain substring containment, so
 * an entry matches inside longer words. Spaces inside entries must match literally, and callers
 * collapse whitespace with ReplaceWhitespace first.
 */
using System.Text.RegularExpressions;
using Crosstales.BWF;
using System.Collections.Generic;

namespace CalvaLio
{
    public static class ProfanityCheck
    {
        /// <summary>
        /// Entries that only reject the message. They cover many symbols and accented letters, so
        /// any message containing one is refused, plus some short words. Because matching is by
        /// substring, "ass" also rejects words such as "class" or "pass", and "ball" rejects
        /// "football".
        /// </summary>
        private static string[] forgivenBadwords =
        {
            "¤",
            "¶",
            "§",
            "#",
            "$",
            "%",
            "&",
            "'",
            "*",
            "+",
            "-",
            "/",
            "<",
            "=",
            ">",
            "@",
            "[",
            "]",
            "^",
            "_",
            "`",
            "{",
            "|",
            "}",
            "~",
            "Ç",
            "ü",
            "é",
            "â",
            "ä",
            "à",
            "å",
            "ç",
            "ê",
            "ë",
            "è",
            "ï",
            "î",
            "ì",
            "æ",
            "Æ",
            "ô",
            "ö",
            "ö",
            "ò",
            "û",
            "ù",
            "ÿ",
            "¢",
            "£",
            "¥",
            "ƒ",
            "á",
            "í",
            "ó",
            "ú",
            "ñ",
            "Ñ",
            "¿",
            "¬",
            "½",
            "¼",
            "ß",
            "µ",
            "±",
            "°",
            "•",
            "·",
            "²",
            "€",
            "„",
            "…",
            "†",
            "‡",
            "ˆ",
            "‰",
            "¡",
            "«",
            "»",
            "¦",
            "Š",
            "‹",
            "Œ",
            "‘",
            "’",
            "“",
            "”",
            "–",
            "—",
            "˜",
            "™",
            "š",
            "›",
            "œ",
            "Ÿ",
            "¨",
            "©",
            "®",
            "¯",
            "³",
            "´",
            "¸",
            "¹",
            "¾",
            "À",
            "Á",
            "Â",
            "Ã",
            "Ä",
            "Å",
            "È",
            "É",
            "Ê",
            "Ë",
            "Ì",
            "Í",
            "Î",
            "Ï",
            "Ð",
            "Ò",
            "Ó",
            "Ô",
            "Õ",
            "Ö",
            "×",
            "Ø",
            "Ù",
            "Ú",
            "Û",
            "Ü",
            "Ý",
            "Þ",
            "ã",
            "ð",
            "õ",
            "÷",
            "ø",
            "ü",
            "ý",
            "þ",
            "hack",
            "lucky patcher",
            "patcher",
            "patched",
            "hacked",
            "lucky",
            "mating",
            "mate me",
            "mateme",
            "ass",
            "arse",
            "cum",
            "ball",
            "hole",
            "xx",
            "hump",
            "exy",
            "root",
        };

        /// <summary>
        /// A match here bans the sender, and Chat checks this list before the forgiven one.
        /// Substring matching applies here too, so "anal" also hits "analysis".
        /// </summary>
        private static string[] heavyBadwords =
        {
            // http://www.bannedword.com/english-blacklist.php
            "sex",
            "fuck",
            "anus",
            "arsehole",
            "anal",
            "matemehard",
            "blowjob",
            "dick",
            "penis",
            "gay",
            "lesbian",
            "faggot",
            "fag",
            "vagina",
            "masturbate",
            "wank",
            "cock",
            "rape",
            "horny",
            "anal",
            "blow job",
            "anus",
            "xxx",
            "cunt",
            "shit",
            "strip",
            "bastard",
            "bitch",
            "biatch",
            "ballsack",
            "arsehole",
        };

        /// <summary>
        /// Spaced spellings with single spaces match text after ReplaceWhitespace, which turns
        /// tabs, newlines and runs of spaces into one space.
        /// </summary>
        private static string[] hiddenBadwords =
        {
            // A way to check for bad words without telling the player which words they should avoid using, these messages are only shown to the sender
            "fcuk",
            "f u c k",
            "fck",
            "fuk",
            "f uck",
            "f uc k",
            "fu ck",
            "fuc k",
            "fcuk",
            "f*uck",
            "f u c k",
            "fck",
            "fuk",
            "f uck",
            "f uc k",
            "fu ck",
            "fuc k",

            "s e x",
            "s3x",
            "s 3 x",
            "seex",
            "seeex",
            "seeeex",
            "seeeex",
            "sex",
            "s e x",
            "s  e  x",
            "s3x",
            "se x",
            "s ex",
            "s eex",
            "s e e x",
            "blow",

            "s h i t",
            "s hit",
            "sh1t",
            "sh!t",

            "sx",
            "x x x",
            "x x",
            "h ump",
            "h u m p",

            // Private Info
            "asl",
            "a s l",
            "email",
            "e-mail",
            "e mail",
            "phone number",
            "phone num",
            "phone nbr",
            "ph num",
            "ph number",
            "call me",
            "school",
            "where do you live",
            "where are you from",
            "real life",

            // Hacking and refunding
            "luckky",
            "luky",
            "ptch",
            "hck",
            "h a c k",
            "l u c k y",
            "l u k y",
            "haack",
            "hacck",
            "hax",
            "p a t c h",
            "game guardian",
            "root",
            "r o o t",
            "rooot",
            "refund",
            "re fund",

            // Hidden crosstales
            "b i t c h",
            "b i a t c h",
        };

        public static string ReplaceWhitespace(string text)
        {
            // Replace whitespace characters with a single space, "asl                          asd" => "asl asd", "asl\nasd" => "asl asd"
            return Regex.Replace(text, @"\s+", " ");
        }

        /// <summary>
        /// Returns on the first entry found, so the order of a list affects only speed, not the
        /// result. The same holds for the other two checks.
        /// </summary>
        public static bool CheckForProfanityForgiven(string text)
        {
            text = text.ToLowerInvariant();
            foreach (string word in forgivenBadwords)
            {
                if (text.IndexOf(word) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool CheckForProfanityHeavy(string text)
        {
            text = text.ToLowerInvariant();
            foreach (string word in heavyBadwords)
            {
                if (text.IndexOf(word) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the local hidden list first, then asks BWFManager about bad words in the global
        /// source, English, and the source mapped from the current I2 language. Unmapped languages
        /// fall back to English, which is then listed only once. French gives {_global, english,
        /// french}, while a language missing from the map gives {_global, english}.
        /// </summary>
        public static bool CheckForProfanityHidden(string text)
        {
            text = text.ToLowerInvariant();
            foreach (string word in hiddenBadwords)
            {
                if (text.IndexOf(word) >= 0)
                {
                    return true;
                }
            }

            string language = null;
            if (!languageToSource.TryGetValue(I2.Loc.LocalizationManager.CurrentLanguage, out language))
            {
                language = "english";
            }

            string[] sourceLanguages = language == "english" ? new string[]{ "_global", "english" } : new string[]{ "_global", "english", language };
            // BWF receives the lowercased text.
            if (BWFManager.Contains(text, Crosstales.BWF.Model.ManagerMask.BadWord, sourceLanguages))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps I2 language names to BWF source names. Keys must equal CurrentLanguage exactly,
        /// including "Chinese (Simplified)".
        /// </summary>
        private static Dictionary<string, string> languageToSource = new Dictionary<string, string>()
        {
            { "English", "english" },
            { "French", "french" },
            { "German", "german" },
            { "Italian", "italian" },
            { "Japanese", "japanese" },
            { "Korean", "korean" },
            { "Portuguese", "portuguese" },
            { "Chinese (Simplified)", "chinese" },
            { "Spanish", "spanish" },
            { "Russian", "russian" },
            { "Polish", "polish" },
            { "Swedish", "swedish" },
        };
    }
}
