/*
 * A name pattern that joins a prefix and a number with a space, so Table and 3 give Table 3.
 */
using System.Globalization;
namespace CYMENEX.SyvoRia.Utils {
	public class SeparateBySpaceNamePattern : INameWithPostfixPattern {
		public SeparateBySpaceNamePattern() {
			Format = "{0} {1}";
		}
		public string Format { get; protected set; }
		public bool TryParseNumberPart(string prefix, string item, out int parsedNum) {
			// The tail keeps its leading space, which NumberStyles.Integer accepts, so Table 3
			// parses as 3; Table3 also parses as 3.
			string numberPart = item.Substring(prefix.Length, item.Length - prefix.Length);
			return int.TryParse(numberPart, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedNum);
		}
		public static INameWithPostfixPattern Instance = new SeparateBySpaceNamePattern();
	}
}
