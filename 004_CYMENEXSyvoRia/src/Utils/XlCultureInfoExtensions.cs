/*
 * Picks a formula list separator from a culture, choosing one that does not clash with the
 * culture's number formatting.
 */
using System.Globalization;

namespace CYMENEX.SyvoRia.Utils
{
	#region IXlCultureInfoExtensions

	internal static class XlCultureInfoExtensions
	{
		public static char GetXlListSeparator(this CultureInfo culture)
		{
			// Only the first character of the culture's list separator is considered.
			char listSeparator = culture.TextInfo.ListSeparator[0];
			// A space, or a separator equal to the group separator, becomes ';' when the decimal
			// separator is ',' and ',' otherwise.
			if (listSeparator == ' ' || IsEqualFirstChar(culture.NumberFormat.NumberGroupSeparator, listSeparator))
				listSeparator = IsEqualFirstChar(culture.NumberFormat.NumberDecimalSeparator, ',') ? ';' : ',';
			// A list separator ',' alongside a decimal ',' ends as ';'.
			if (listSeparator == ',' && IsEqualFirstChar(culture.NumberFormat.NumberDecimalSeparator, listSeparator))
				listSeparator = ';';
			return listSeparator;
		}
		
		static bool IsEqualFirstChar(string str, char ch)
		{
			return !string.IsNullOrEmpty(str) && str[0] == ch;
		}
	}

	#endregion
}
