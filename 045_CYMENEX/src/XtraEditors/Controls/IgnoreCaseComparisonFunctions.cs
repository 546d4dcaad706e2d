/*
 * Builds string matchers for prefix, contains and index-of over a caller-supplied CompareInfo.
 * When the options are exactly CompareOptions.IgnoreCase, each check first tries the given culture
 * and, if that fails, retries with the invariant culture, so a match in either one counts. Any
 * other options value, including IgnoreCase combined with other flags, is checked once with the
 * given CompareInfo. The Get methods capture text, options and begin index in a closure that can
 * be reused over many source strings.
 */
using System;
using System.Globalization;

using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.Controls {
	public static class IgnoreCaseComparisonFunctions {
		/// <summary>
		/// Cached invariant CompareInfo used by the fallback paths. GetStartsWith reads its own
		/// local copy instead.
		/// </summary>
		static readonly CompareInfo InvariantCultureCompareInfo = CultureInfo.InvariantCulture.CompareInfo;
		public static Func<string, bool> GetStartsWith(CompareInfo compareInfo, CompareOptions compareOptions, string text) {
			// This is an equality test, so IgnoreCase combined with IgnoreWidth, for example,
			// takes the single-culture path below.
			if(compareOptions == CompareOptions.IgnoreCase) {
				CompareInfo invariantCompareInfo = CultureInfo.InvariantCulture.CompareInfo;
				return source => {
					return compareInfo.IsPrefix(source, text, CompareOptions.IgnoreCase) || invariantCompareInfo.IsPrefix(source, text, CompareOptions.IgnoreCase);
				};
			}
			return source => { return compareInfo.IsPrefix(source, text, compareOptions); };
		}
		public static Func<string, bool> GetContains(CompareInfo compareInfo, CompareOptions compareOptions, string text) {
			if(compareOptions == CompareOptions.IgnoreCase) {
				return source => {
					return compareInfo.IndexOf(source, text, CompareOptions.IgnoreCase) != -1 || InvariantCultureCompareInfo.IndexOf(source, text, CompareOptions.IgnoreCase) != -1;
				};
			}
			return source => { return compareInfo.IndexOf(source, text, compareOptions) != -1; };
		}
		/// <summary>
		/// Same matching as the other GetContains, but both strings are passed on each call instead
		/// of text being fixed.
		/// </summary>
		public static Func<string, string, bool> GetContains(CompareInfo compareInfo, CompareOptions compareOptions) {
			if(compareOptions == CompareOptions.IgnoreCase) {
				return (source, text) => {
					return compareInfo.IndexOf(source, text, CompareOptions.IgnoreCase) != -1 || InvariantCultureCompareInfo.IndexOf(source, text, CompareOptions.IgnoreCase) != -1;
				};
			}
			return (source, text) => { return compareInfo.IndexOf(source, text, compareOptions) != -1; };
		}
		/// <summary>
		/// Returns the first match at or after beginIndex. If the given culture gives -1, the
		/// invariant culture's result is returned, and that can itself be -1 when neither culture
		/// finds text.
		/// </summary>
		public static int IndexOf(CompareInfo compareInfo, CompareOptions compareOptions, string source, string text, int beginIndex = 0) {
			if(compareOptions == CompareOptions.IgnoreCase) {
				int index = compareInfo.IndexOf(source, text, beginIndex, compareOptions);
				return index < 0
					? InvariantCultureCompareInfo.IndexOf(source, text, beginIndex, compareOptions)
					: index;
			}
			return compareInfo.IndexOf(source, text, beginIndex, compareOptions);
		}
		public static Func<string, int> GetIndexOf(CompareInfo compareInfo, CompareOptions compareOptions, string text, int beginIndex = 0) {
			if(compareOptions == CompareOptions.IgnoreCase) {
				return source => {
					int index = compareInfo.IndexOf(source, text, beginIndex, compareOptions);
					return index < 0
						? InvariantCultureCompareInfo.IndexOf(source, text, beginIndex, compareOptions)
						: index;
				};
			}
			return source => { return compareInfo.IndexOf(source, text, beginIndex, compareOptions); };
		}
		/// <summary>
		/// Same fallback as IndexOf, with source and text supplied on each call and only options
		/// and beginIndex captured.
		/// </summary>
		public static Func<string, string, int> GetIndexOf(CompareInfo compareInfo, CompareOptions compareOptions, int beginIndex = 0) {
			if(compareOptions == CompareOptions.IgnoreCase) {
				return (source, text) => {
					int index = compareInfo.IndexOf(source, text, beginIndex, compareOptions);
					return index < 0
						? InvariantCultureCompareInfo.IndexOf(source, text, beginIndex, compareOptions)
						: index;
				};
			}
			return (source, text) => { return compareInfo.IndexOf(source, text, beginIndex, compareOptions); };
		}
	}
}
