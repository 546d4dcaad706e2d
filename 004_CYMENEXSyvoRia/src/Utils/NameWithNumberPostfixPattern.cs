/*
 * A name pattern that puts a number directly after a prefix, so Sheet and 3 give Sheet3, and that
 * reads the number back.
 */
using System.Globalization;
namespace CYMENEX.SyvoRia.Utils {
	public class NameWithNumberPostfixPattern : INameWithPostfixPattern {
		public NameWithNumberPostfixPattern() {
			Format = "{0}{1}";
		}
		public string Format { get; protected set; }
		public bool TryParseNumberPart(string prefix, string item, out int parsedNum) {
			// Takes everything after the prefix; for prefix Sheet, item Sheet12 yields 12, while
			// Sheet1a fails to parse.
			string numberPart = item.Substring(prefix.Length, item.Length - prefix.Length);
			return int.TryParse(numberPart, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedNum);
		}
		public static INameWithPostfixPattern Instance = new NameWithNumberPostfixPattern();
	}
}
