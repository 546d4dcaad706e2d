/*
 * A name pattern of the form prefix, space, number in parentheses, so Chart and 2 give Chart (2),
 * and that reads the number back.
 */
using System.Globalization;
namespace CYMENEX.SyvoRia.Utils {
	public class NameWithParenthesesPostfixPattern : INameWithPostfixPattern {
		public NameWithParenthesesPostfixPattern() {
			Format = "{0} ({1})";
		}
		public string Format { get; protected set; }
		public bool TryParseNumberPart(string prefix, string item, out int parsedNum) {
			parsedNum = -1;
			// Skips the prefix plus two characters and drops the final one; for prefix Chart and
			// item Chart (12), the start is 7 and the length is 2, which gives 12.
			int numStartIndex = prefix.Length + 2;
			int numPartLength = item.Length - numStartIndex - 1;
			// Items too short to hold a digit, such as Chart (), return false with parsedNum set
			// to -1.
			if (numPartLength <= 0)
				return false;
			string numberPart = item.Substring(numStartIndex, numPartLength);
			return int.TryParse(numberPart, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedNum);
		}
		public static INameWithPostfixPattern Instance = new NameWithParenthesesPostfixPattern();
	}
}
