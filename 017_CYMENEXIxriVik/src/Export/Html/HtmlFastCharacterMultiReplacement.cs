/*
 * Builds lists of position-to-string replacements for HTML export text and passes them to the base
 * class's PerformReplacements, swapping each tab for tabMarker unless that marker is a lone tab
 * character. Scans run from the last index back to the first, so higher positions are added first.
 * With the default tab marker, the range path falls back to the base table-only builder and the
 * whole-text path returns null.
 */
using CYMENEX.Office.Utils;
using System.Collections.Generic;
using System.Text;

namespace CYMENEX.IxriVik.Export.Html {
	public class HtmlFastCharacterMultiReplacement : FastCharacterMultiReplacement {
		#region Constructors
		public HtmlFastCharacterMultiReplacement(StringBuilder stringBuilder)
			: base(stringBuilder) {
		}
		#endregion
		public string PerformTabMarkerReplacements(string text, string tabMarker) {
			return base.PerformReplacements(text, CreateReplacementInfoForTabMarker(text, tabMarker));
		}
		public string PerformReplacements(string text, int start, int length, Dictionary<char, string> replaceTable, string tabMarker) {
			return base.PerformReplacements(text, start, length, CreateReplacementInfo(text, start, length, replaceTable, tabMarker));
		}
		ReplacementInfo CreateReplacementInfo(string text, int start, int length, Dictionary<char, string> replaceTable, string tabMarker) {
			if (IsDefaultTabMarker(tabMarker))
				return base.CreateReplacementInfo(text, start, length, replaceTable);
			ReplacementInfo result = null;
			// Visits the range in reverse; e.g. start 2, length 3 visits 4, 3, 2. A character
			// found in replaceTable takes its table value, so a tab listed there never receives
			// tabMarker.
			for (int i = start + length - 1; i >= start; i--) {
				string replaceWith;
				if (replaceTable.TryGetValue(text[i], out replaceWith)) {
					if (result == null)
						result = new ReplacementInfo();
					result.Add(i, replaceWith);
				}
				else {
					if (text[i] == '\t') {
						if (result == null)
							result = new ReplacementInfo();
						result.Add(i, tabMarker);
					}
				}
			}
			// Stays null when no character in the range matched.
			return result;
		}
		ReplacementInfo CreateReplacementInfoForTabMarker(string text, string tabMarker) {
			if (IsDefaultTabMarker(tabMarker))
				return null;
			ReplacementInfo result = null;
			for (int i = text.Length - 1; i >= 0; i--)
				if (text[i] == '\t') {
					if (result == null)
						result = new ReplacementInfo();
					result.Add(i, tabMarker);
				}
			return result;
		}
		bool IsDefaultTabMarker(string tabMarker) {
			return tabMarker == '\t'.ToString();
		}
	}
}
