/*
 * Matches strings against spreadsheet-style wildcard patterns, where * stands for any run of
 * characters, ? for any single character, and ~ before either makes it literal. A pattern is
 * turned into a case-insensitive Regex by escaping regex metacharacters. Regexes are cached per
 * thread in a small dictionary that is emptied once it holds 20 entries. Match adds a rule on top
 * of the regex result: the match must cover the whole string or border a line break.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace CYMENEX.SyvoRia.Utils {
    public static class WildcardComparer {
        static readonly char[] wildcardChars = new char[] { '?', '*' };
        static readonly Dictionary<char, string> replacementTable = CreateReplacementTable();
        const int maxRegexCacheCapacity = 20;
        /// <summary>
        /// A ThreadStatic field is not initialized on other threads, so CachedRegexTable creates
        /// the table on first use in each thread.
        /// </summary>
        [ThreadStatic] static Dictionary<string, Regex> cachedRegexTable;

        public static bool IsWildcard(string value) {
            // Escaped wildcards such as ~* also count, since only the characters themselves are
            // looked for.
            return value.IndexOfAny(wildcardChars) >= 0;
        }

        public static bool TryGetMatch(string wildcardString, string compare, out Match match) {
            Regex regex = CreateWildcardRegex(wildcardString);
            // Unlike Match, any match anywhere in compare counts; the pattern is not anchored.
            match = regex.Match(compare);
            return match.Success;
        }

        public static bool Match(string wildcardString, string compare) {
            return Match(CreateWildcardRegex(wildcardString), compare);
        }

        public static bool Match(Regex regex, string compare) {
            Match match = regex.Match(compare);
            if (match != null) {
                int length = match.Length;
                // Example: "a*" becomes "a.*", which on "abc" matches all 3 characters, so the
                // result is true.
                if (length == compare.Length)
                    return match.Success;

                // Example: "b" on "abc" matches at index 1 with length 1; compare[1] is 'b' and
                // the character before the match is 'a', so the result is false.
                if (length < compare.Length) {
                    if (compare[length] == '\r' || compare[length] == '\n')
                        return match.Success;

                    if ((match.Index > 0) && (compare[match.Index - 1] == '\r' || compare[match.Index - 1] == '\n'))
                        return match.Success;
                }
                return false;
            }
            return false;
        }
        static Dictionary<string, Regex> CachedRegexTable {
            get {
                if (cachedRegexTable == null)
                    cachedRegexTable = new Dictionary<string, Regex>();
                return cachedRegexTable;
            }
        }
        public static Regex CreateWildcardRegex(string wildcardString) {
            Regex regex;
            Dictionary<string, Regex> cachedRegexTable = CachedRegexTable;
            if (cachedRegexTable.TryGetValue(wildcardString, out regex))
                return regex;
            string pattern = CreatePattern(wildcardString);
            regex = new Regex(pattern, RegexOptions.IgnoreCase);
            // The whole cache is dropped rather than one entry evicted.
            if (cachedRegexTable.Count >= maxRegexCacheCapacity)
                cachedRegexTable.Clear();
            cachedRegexTable.Add(wildcardString, regex);
            return regex;
        }

        static Dictionary<char, string> CreateReplacementTable() {
            Dictionary<char, string> table = new Dictionary<char, string>();
            table.Add('*', ".*");
            table.Add('?', ".");
            table.Add('\\', @"\\");
            table.Add('[', @"\[");
            table.Add(']', @"\]");
            table.Add('(', @"\(");
            table.Add(')', @"\)");
            table.Add('{', @"\{");
            table.Add('}', @"\}");
            table.Add('.', @"\.");
            table.Add('+', @"\+");
            table.Add('|', @"\|");
            table.Add('$', @"\$");
            table.Add('^', @"\^");
            return table;
        }
        static string CreatePattern(string wildcardString) {
            StringBuilder sb = new StringBuilder();
            int count = wildcardString.Length;
            for (int i = 0; i < count; i++) {
                char ch = wildcardString[i];
                string replacement;
                if (replacementTable.TryGetValue(ch, out replacement)) {
                    // A ~ has no table entry, so it was appended as is; it is overwritten with a
                    // backslash, turning "~*" into the literal regex "\*".
                    if (i > 0 && wildcardString[i - 1] == '~' && (ch == '*' || ch == '?')) {
                        sb[sb.Length - 1] = '\\';
                        sb.Append(ch);
                    }
                    else
                        sb.Append(replacement);
                }
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }
    }
}
