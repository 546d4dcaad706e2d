/*
 * Maps integer built-in cell style ids to display names taken from the localization string table.
 * The names are built once, when the class is first used, by a static initializer that fills a
 * dictionary. Helper overloads combine a localized caption with a number, a percentage or a
 * table-style suffix. The public GetLocalizedName(int) only reads that dictionary, so later calls
 * cost a lookup and make no new localizer call.
 */
namespace CYMENEX.SyvoRia.Model {
    using System.Collections.Generic;

    public static class BuiltInCellStyleLocalizer {
        /// <summary>
        /// Computed once during type initialization and never changed afterwards, so every lookup
        /// returns the string built at that moment.
        /// </summary>
        static readonly Dictionary<int, string> builtInStyleNames = CreateBuiltInStyleNamesTable();
        /// <summary>
        /// Keys run 0 and 3 through 54, and 1 and 2 are never added. Dictionary.Add throws on a
        /// duplicate key, and here that would fail the static initializer and make the whole class
        /// unusable, so any new key must be unique.
        /// </summary>
        static Dictionary<int, string> CreateBuiltInStyleNamesTable() {
            Dictionary<int, string> result = new Dictionary<int, string>();
            result.Add(0, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleNormal));
            result.Add(3, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleComma));
            result.Add(4, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleCurrency));
            result.Add(5, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStylePercent));
            result.Add(6, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleComma0));
            result.Add(7, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleCurrency0));
            result.Add(8, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleHyperlink));
            result.Add(9, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleFollowedHyperlink));
            result.Add(10, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleNote));
            result.Add(11, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleWarningText));
            // Emphasis 1 to 3 share one caption and differ only by the number the two-argument
            // overload appends with a space, giving "<Emphasis caption> 1" and so on.
            result.Add(12, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleEmphasis, 1));
            result.Add(13, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleEmphasis, 2));
            result.Add(14, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleEmphasis, 3));
            result.Add(15, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleTitle));
            // Headings 1 to 4 use the same caption-plus-number pattern as the emphasis styles.
            result.Add(16, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleHeading, 1));
            result.Add(17, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleHeading, 2));
            result.Add(18, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleHeading, 3));
            result.Add(19, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleHeading, 4));
            result.Add(20, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleInput));
            result.Add(21, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleOutput));
            result.Add(22, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleCalculation));
            result.Add(23, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleCheckCell));
            result.Add(24, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleLinkedCell));
            result.Add(25, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleTotal));
            result.Add(26, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleGood));
            result.Add(27, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleBad));
            result.Add(28, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleNeutral));
            // Keys 29 to 52 form six blocks of four, one block per accent number: first the bare
            // accent name, then its 20, 40 and 60 percent variants.
            result.Add(29, GetLocalizedAccentName(1));
            // For key 30, GetLocalizedAccentName(1, 20) formats "{0}% - {1}" with "20" and the
            // bare accent name, giving "20% - <Accent caption>1".
            result.Add(30, GetLocalizedAccentName(1, 20));
            result.Add(31, GetLocalizedAccentName(1, 40));
            result.Add(32, GetLocalizedAccentName(1, 60));
            result.Add(33, GetLocalizedAccentName(2));
            result.Add(34, GetLocalizedAccentName(2, 20));
            result.Add(35, GetLocalizedAccentName(2, 40));
            result.Add(36, GetLocalizedAccentName(2, 60));
            result.Add(37, GetLocalizedAccentName(3));
            result.Add(38, GetLocalizedAccentName(3, 20));
            result.Add(39, GetLocalizedAccentName(3, 40));
            result.Add(40, GetLocalizedAccentName(3, 60));
            result.Add(41, GetLocalizedAccentName(4));
            result.Add(42, GetLocalizedAccentName(4, 20));
            result.Add(43, GetLocalizedAccentName(4, 40));
            result.Add(44, GetLocalizedAccentName(4, 60));
            result.Add(45, GetLocalizedAccentName(5));
            result.Add(46, GetLocalizedAccentName(5, 20));
            result.Add(47, GetLocalizedAccentName(5, 40));
            result.Add(48, GetLocalizedAccentName(5, 60));
            result.Add(49, GetLocalizedAccentName(6));
            result.Add(50, GetLocalizedAccentName(6, 20));
            result.Add(51, GetLocalizedAccentName(6, 40));
            result.Add(52, GetLocalizedAccentName(6, 60));
            result.Add(53, GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleExplanatoryText));
            // The only key whose name is assembled from two captions rather than one.
            result.Add(54, GetTableStyleLight());
            return result;
        }
        static string GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId id) {
            return CYMENEX.SyvoRia.Localization.SyvoRiaLocalizer.GetString(id);
        }
        /// <summary>
        /// Joins caption and number with a single space, e.g. "&lt;caption&gt; 2".
        /// </summary>
        static string GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId id, int number) {
            return GetLocalizedName(id, number, "{0} {1}");
        }
        /// <summary>
        /// Uses "{0}{1}" with no separator, so the number is appended directly to the accent
        /// caption.
        /// </summary>
        static string GetLocalizedAccentName(int number) {
            return GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_CellStyleAccent, number, "{0}{1}");
        }
        /// <summary>
        /// The bare accent name comes from the one-argument overload, so a change there also
        /// changes all 18 percentage names.
        /// </summary>
        static string GetLocalizedAccentName(int number, int percent) {
            return string.Format("{0}% - {1}", percent.ToString(), GetLocalizedAccentName(number));
        }
        /// <summary>
        /// Shared by every numbered name: it fetches the caption through the single-argument
        /// overload and formats it with the number's string form.
        /// </summary>
        static string GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId id, int number, string formatString) {
            return string.Format(formatString, GetLocalizedName(id), number.ToString());
        }
        /// <summary>
        /// With captions P and C the result is "P C 1". The trailing 1 is a literal in the format
        /// string.
        /// </summary>
        static string GetTableStyleLight() {
            string firstPart = GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_PrefixTableStyleNamePart);
            string secondPart = GetLocalizedName(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.Caption_LightTableStyleCategory);
            return string.Format("{0} {1} 1", firstPart, secondPart);
        }
        /// <summary>
        /// Returns string.Empty rather than throwing for any id not in the table, for example 1, 2,
        /// a negative id or anything above 54. A caller therefore cannot tell an unknown id from a
        /// style whose localized caption is itself empty.
        /// </summary>
        public static string GetLocalizedName(int builtInId) {
            string result;
            if (!builtInStyleNames.TryGetValue(builtInId, out result))
                return string.Empty;
            return result;
        }
    }
}
