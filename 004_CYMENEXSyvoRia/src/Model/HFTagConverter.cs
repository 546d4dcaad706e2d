/*
 * Converts header/footer text between ampersand codes such as "&P" and "&G" and the localized
 * strings that SyvoRiaLocalizer supplies to the public static fields. Every converter goes through
 * ConvertTagsCore. It calls GetNextReplacementTag on the unprocessed remainder again and again,
 * and splices in the value that a translation table gives for each key found. The two fixed tables
 * are built from the localized fields. The picture, replace and presence helpers build a one-entry
 * table on each call. A doubled "&&" counts as a literal ampersand, not as the start of a tag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	public static class HFTagConverter {
		public static string PageNumberAnalog = SyvoRiaLocalizer.GetString(SyvoRiaStringId.HeaderFooterFormatTag_PageNumberAnalog);
		public static string PageTotalAnalog = SyvoRiaLocalizer.GetString(SyvoRiaStringId.HeaderFooterFormatTag_PageTotalAnalog);
		public static string DateAnalog = SyvoRiaLocalizer.GetString(SyvoRiaStringId.HeaderFooterFormatTag_DateAnalog);
		public static string TimeAnalog = SyvoRiaLocalizer.GetString(SyvoRiaStringId.HeaderFooterFormatTag_TimeAnalog);
		public static string WorkbookFilePathAnalog = SyvoRiaLocalizer.GetString(SyvoRiaStringId.HeaderFooterFormatTag_WorkbookFilePathAnalog);
		public static string WorkbookFileNameAnalog = SyvoRiaLocalizer.GetString(SyvoRiaStringId.HeaderFooterFormatTag_WorkbookFileNameAnalog);
		public static string WorksheetNameAnalog = SyvoRiaLocalizer.GetString(SyvoRiaStringId.HeaderFooterFormatTag_WorksheetNameAnalog);
		public static string PictureAnalog = SyvoRiaLocalizer.GetString(SyvoRiaStringId.HeaderFooterFormatTag_PictureAnalog);

		readonly static LazyDictionary<string, string> analogToOriginalTagTable = new LazyDictionary<string, string>(() => CreateAnalogToOriginalTagTable());
		readonly static LazyDictionary<string, string> originalToAnalogTagTable = new LazyDictionary<string, string>(() => CreateOriginalToAnalogTagTable());

		/// <summary>
		/// The two factories hold the same eight pairs in opposite directions. A collection
		/// initializer throws ArgumentException on a duplicate key, so the eight localized strings
		/// must all differ.
		/// </summary>
		static Dictionary<string, string> CreateAnalogToOriginalTagTable() {
			return new Dictionary<string, string>() {
				{ PageNumberAnalog,				"&P" },
				{ PageTotalAnalog,				"&N" },
				{ DateAnalog,					"&D" },
				{ TimeAnalog,					"&T" },
				{ WorkbookFilePathAnalog,		"&Z" },
				{ WorkbookFileNameAnalog,		"&F" },
				{ WorksheetNameAnalog,			"&A" },
				{ PictureAnalog,				"&G" }
			};
		}
		static Dictionary<string, string> CreateOriginalToAnalogTagTable() {
			return new Dictionary<string, string>() {
				{ "&P",		PageNumberAnalog },
				{ "&N",		PageTotalAnalog },
				{ "&D",		DateAnalog },
				{ "&T",		TimeAnalog },
				{ "&Z",		WorkbookFilePathAnalog },
				{ "&F",		WorkbookFileNameAnalog },
				{ "&A",		WorksheetNameAnalog },
				{ "&G",		PictureAnalog }
			};
		}
		/// <summary>
		/// ConvertTagsCore returns null when no key occurs, and then the input itself is returned.
		/// Null or empty input gives an empty string.
		/// </summary>
		public static string ConvertToOriginalTags(string text) {
			if (!String.IsNullOrEmpty(text)) {
				string result = ConvertTagsCore(text, analogToOriginalTagTable.Value, false);
				return !String.IsNullOrEmpty(result) ? result : text;
			}
			return string.Empty;
		}
		public static string ConvertToAnalogTags(string text) {
			if (!String.IsNullOrEmpty(text)) {
				string result = ConvertTagsCore(text, originalToAnalogTagTable.Value, false);
				return !String.IsNullOrEmpty(result) ? result : text;
			}
			return string.Empty;
		}
		/// <summary>
		/// With skipFirst true, the first "&amp;G" is kept and each later one is dropped, so
		/// "&amp;Ga&amp;Gb" becomes "&amp;Gab". Unlike the other converters, this passes on the
		/// null from ConvertTagsCore when text holds no "&amp;G".
		/// </summary>
		public static string RemoveOriginalPictureTags(string text, bool skipFirst) {
			return ConvertTagsCore(text, CreateTranslationTable("&G", string.Empty), skipFirst);
		}
		public static string ReplaceTags(string text, string tag, string replacementTag) {
			if (String.IsNullOrEmpty(text))
				return string.Empty;
			// A null tag or replacement, or a replacement equal to the tag, returns text unchanged
			// without scanning it.
			if (tag != null && replacementTag != null && tag != replacementTag) {
				string result = ConvertTagsCore(text, CreateTranslationTable(tag, replacementTag), false);
				return result != null ? result : text;
			}
			return text;
		}
		public static bool HasOriginalPictureTag(string text) {
			return GetNextReplacementTag(text, CreateTranslationTable("&G", string.Empty)).Position >= 0;
		}
		public static bool HasAnalogPictureTag(string text) {
			return GetNextReplacementTag(text, CreateTranslationTable(PictureAnalog, string.Empty)).Position >= 0;
		}
		static Dictionary<string, string> CreateTranslationTable(string tag, string replacementTag) {
			Dictionary<string, string> result = new Dictionary<string, string>();
			result.Add(tag, replacementTag);
			return result;
		}
		/// <summary>
		/// For example, "Page &amp;P of &amp;N" with the original-to-analog table yields "Page " +
		/// PageNumberAnalog + " of " + PageTotalAnalog. When nothing is found it returns null, not
		/// the input.
		/// </summary>
		static string ConvertTagsCore(string text, Dictionary<string, string> translationTable, bool skipFirst) {
			ReplacementHFTagInfo tag = GetNextReplacementTag(text, translationTable);
			if (tag.IsEmpty)
				return null;
			string result = string.Empty;
			string currentText = text;
			int position = tag.Position;
			bool firstIteration = true;
			while (position >= 0) {
				result += currentText.Substring(0, position);
				result += firstIteration && skipFirst ? tag.CurrentTag : tag.ReplacementTag;
				// Scanning resumes after the whole matched key in the source text, so inserted
				// replacements are never rescanned, and the ampersand pairing starts fresh after
				// each tag.
				currentText = currentText.Substring(position + tag.CurrentTag.Length);
				tag = GetNextReplacementTag(currentText, translationTable);
				position = tag.Position;
				firstIteration = false;
			}
			return result + currentText;
		}
		/// <summary>
		/// Toggling prevIsTag pairs ampersands. In "&amp;&amp;P" the second '&amp;' clears the
		/// flag, so P is literal. In "&amp;&amp;&amp;P" the third '&amp;' sets it again, and a
		/// lookup is tried at that '&amp;'. Keys are tried only where an unpaired '&amp;' is
		/// followed by another character, so a key that does not begin with '&amp;' is never found.
		/// </summary>
		static ReplacementHFTagInfo GetNextReplacementTag(string text, Dictionary<string, string> translationTable) {
			if (!string.IsNullOrEmpty(text)) {
				bool prevIsTag = false;
				for (int i = 0; i < text.Length; i++) {
					if (text[i] == '&')
						prevIsTag = !prevIsTag;
					else if (prevIsTag) {
						ReplacementHFTagInfo info = TryGetReplacementTagInfo(translationTable, text, i - 1);
						if (!info.IsEmpty)
							return info;
						// After a failed lookup, nothing is looked up again until the next '&'.
						prevIsTag = false;
					}
				}
			}
			return ReplacementHFTagInfo.Empty;
		}
		/// <summary>
		/// Keys are checked in the dictionary's enumeration order, and the first one the text
		/// starts with wins.
		/// </summary>
		static ReplacementHFTagInfo TryGetReplacementTagInfo(Dictionary<string, string> translationTable, string text, int position) {
			text = text.Substring(position);
			foreach (string currentTag in translationTable.Keys) {
				if (text.StartsWith(currentTag))
					return new ReplacementHFTagInfo(position, currentTag, translationTable[currentTag]);
			}
			return ReplacementHFTagInfo.Empty;
		}
		/// <summary>
		/// Regex matches left to right without overlap, so "&amp;&amp;&amp;" becomes "&amp;&amp;"
		/// and "&amp;&amp;&amp;&amp;" becomes "&amp;&amp;".
		/// </summary>
		public static string ReplaceDoubleAmpersand(string text) {
			if (!string.IsNullOrEmpty(text))
				return Regex.Replace(text, "&&", "&");
			else
				return string.Empty;
		}
	}
}
