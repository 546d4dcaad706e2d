/*
 * Builds names for new or duplicated objects. It scans the existing names that start with a
 * prefix, ignoring case, and finds the largest numeric postfix using a pattern. It then formats
 * the prefix with that maximum plus one. The public entry points differ only in the pattern, the
 * starting maximum and whether a bare prefix counts as number 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace CYMENEX.SyvoRia.Utils {
	public static class NextObjectNameGenerator {
		public static string GetUniqueName(string existingObjectName, IEnumerable<ISpreadsheetNamedObject> otherNames, INameWithPostfixPattern pattern) {
			// Maps each named object to its Name through EnumeratorConverter, so the string
			// overload can scan the names lazily.
			return GetUniqueName(existingObjectName, new Enumerable<string>(() => new EnumeratorConverter<ISpreadsheetNamedObject, string>(otherNames.GetEnumerator(), x => x.Name)), pattern);
		}
		public static string GetUniqueName(string existingObjectName, IEnumerable<string> otherNames, INameWithPostfixPattern pattern) {
			string result = existingObjectName;
			int foundMaxNum = FindMaxNum(existingObjectName, otherNames, 0, pattern, true);
			// Keeps the name unchanged when nothing was found; with others Sheet and Sheet4 under
			// the number pattern, the maximum is 4 and the result is Sheet5.
			if (foundMaxNum > 0) {
				result = string.Format(pattern.Format, existingObjectName, (foundMaxNum + 1).ToString());
			}
			return result;
		}
		public static string GetNameForDuplicate(string existingObjectName, IEnumerable<string> otherNames, INameWithPostfixPattern pattern) {
			string result = string.Empty;
			// Starting at 1 means a duplicate always gets a postfix of at least 2; Table with no
			// matches gives Table 2 under the space pattern.
			int foundMaxNum = FindMaxNum(existingObjectName, otherNames, 1, pattern, true);
			result = string.Format(pattern.Format, existingObjectName, (foundMaxNum + 1).ToString());
			return result;
		}
		public static string GetNameForDuplicate(string existingObjectName, IList<string> otherNames) {
			return GetNameForDuplicate(existingObjectName, otherNames, CYMENEX.SyvoRia.Utils.SeparateBySpaceNamePattern.Instance);
		}
		public static string GetNameForNextObject(string prefix, IEnumerable<string> otherNames) {
			return GetNameForNextObject(prefix, otherNames, true);
		}
		public static string GetNameForNextObject(string prefix, IEnumerable<string> otherNames, bool skipFirstIndex) {
			string result = string.Empty;
			INameWithPostfixPattern pattern = CYMENEX.SyvoRia.Utils.NameWithNumberPostfixPattern.Instance;
			// With skipFirstIndex false, a bare prefix does not count, so Sheet among others that
			// hold Sheet gives Sheet1; with true, it gives Sheet2.
			int foundMaxNum = FindMaxNum(prefix, otherNames, 0, pattern, skipFirstIndex);
			result = string.Format(pattern.Format, prefix, (foundMaxNum + 1).ToString());
			return result;
		}
		/// <summary>
		/// Returns the largest number parsed from names that begin with the prefix, or startValue
		/// when no name gives a larger number.
		/// </summary>
		static int FindMaxNum(string prefix, IEnumerable<string> names, int startValue, INameWithPostfixPattern pattern, bool skipFirstIndex) {
			int maxFoundNum = startValue;
			foreach (string item in names) {
				if (!item.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
					continue;
				// An exact match has no number; it counts as 1 only when skipFirstIndex is set and
				// nothing has been found yet, so it never lowers a larger value.
				if (item.Length == prefix.Length) {
					if (skipFirstIndex && maxFoundNum == 0)
						maxFoundNum = 1;
					continue;
				}
				int n;
				// Names whose tail does not parse, such as Sheet1a, are ignored, and negative
				// numbers lose to the current maximum.
				if (pattern.TryParseNumberPart(prefix, item, out n))
					maxFoundNum = Math.Max(maxFoundNum, n);
			}
			return maxFoundNum;
		}
	}
}
