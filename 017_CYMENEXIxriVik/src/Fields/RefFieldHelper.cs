/*
 * Builds reference-field results from a document model: it turns a referenced paragraph's list
 * numbering and relative position into text, finds a style by name or alias, widens one run to the
 * block of neighbouring runs sharing its character style, and gathers the visible text of a run
 * range while leaving out field codes. StyleRefField and its result formatting first look up the
 * style, then widen the run range, and finally take either the numbering text or the gathered
 * plain text.
 */
using System.Text;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Fields {
	public static class RefFieldHelper {
		/// <summary>
		/// Builds the number part from the flags and then appends a position word. It returns an
		/// empty string when no numbering or position flag is set, and callers then use plain text
		/// instead. Example: DisplayParagraphNumber plus RelativePosition with above true gives the
		/// list text followed by " above", while RelativePosition alone gives just "above".
		/// </summary>
		public static string GetFieldResultByNumberingParams(ParagraphCollection paragraphs, Paragraph referencedParagraph, Paragraph fieldParagraph, bool above, string separator, RefFieldParams fieldParams) {
			int listLevelIndex = 0;
			bool displayNumberInRelativeContext = (fieldParams & RefFieldParams.DisplayParagraphNumberInRelativeContext) != 0;
			bool displayFullParagraphNumber = (fieldParams & RefFieldParams.FullParagraphNumber) != 0;
			bool useRelativePosition = (fieldParams & RefFieldParams.RelativePosition) != 0;
			// The relative-context and full-number flags both imply a number, so any one of the
			// three flags turns numbering on.
			bool displayNumber = ((fieldParams & RefFieldParams.DisplayParagraphNumber) != 0 || displayNumberInRelativeContext || displayFullParagraphNumber);
			bool numbersOnly = (fieldParams & RefFieldParams.OnlyNumbers) != 0;
			string result = string.Empty;
			// The starting level leaves zero only for relative context, and only when the
			// referenced paragraph is itself in a list.
			if (displayNumberInRelativeContext && referencedParagraph.IsInList())
				listLevelIndex = CalculateStartListLevelIndex(paragraphs, fieldParagraph, referencedParagraph);
			if (displayNumber)
				result = referencedParagraph.GetNumberingListText(displayFullParagraphNumber, listLevelIndex, numbersOnly, separator);
			if (useRelativePosition && above)
				result += displayNumber ? " above" : "above";
			if (useRelativePosition && !above)
				result += displayNumber ? " below" : "below";
			return result;
		}

		/// <summary>
		/// Picks the first list level to show. It starts one below the level of the field's
		/// paragraph, or of the nearest list paragraph above it when the field's paragraph is not
		/// in a list. It then drops to the shallowest list level between the two paragraphs,
		/// counting the referenced one but not the field's. Example: a field at level 2 gives 3,
		/// and a level-1 paragraph in between lowers that to 1.
		/// </summary>
		static int CalculateStartListLevelIndex(ParagraphCollection paragraphs, Paragraph fieldParagraph, Paragraph referencedParagraph) {
			int listLevelIndex = 0;
			// A field in the referenced paragraph itself shows the number from the first level.
			if (fieldParagraph.Equals(referencedParagraph))
				return listLevelIndex;
			if (!fieldParagraph.IsInList()) {
				// If no earlier paragraph is in a list, the level stays 0.
				for (ParagraphIndex i = fieldParagraph.Index - 1; i >= new ParagraphIndex(0); i--) {
					Paragraph paragraph = paragraphs[i];
					if (paragraph.IsInList()) {
						listLevelIndex = paragraph.GetListLevelIndex() + 1;
						break;
					}
				}
			}
			else {
				listLevelIndex = fieldParagraph.GetListLevelIndex() + 1;
			}
			ParagraphIndex loopIndex;
			ParagraphIndex loopEndIndex;
			// The span always runs from one paragraph to the one before the field, or from the one
			// after the field to the referenced paragraph, whichever order they are in.
			if (fieldParagraph.Index > referencedParagraph.Index) {
				loopIndex = referencedParagraph.Index;
				loopEndIndex = fieldParagraph.Index - 1;
			}
			else {
				loopIndex = fieldParagraph.Index + 1;
				loopEndIndex = referencedParagraph.Index;
			}
			for (ParagraphIndex k = loopIndex; k <= loopEndIndex; k++) {
				Paragraph loopParagraph = paragraphs[k];
				int levelIndex = loopParagraph.GetListLevelIndex();
				if (loopParagraph.IsInList()) {
					// A top-level list paragraph in the span forces the full number from level 0.
					if (levelIndex == 0)
						return 0;
					if (levelIndex < listLevelIndex)
						listLevelIndex = levelIndex;
				}
			}
			return listLevelIndex;
		}

		/// <summary>
		/// Scans the collection in order and returns the first style matching by name or alias, or
		/// null if none matches.
		/// </summary>
		internal static IStyle GetStyleByNameAndAliases<T>(StyleCollectionBase<T> styleCollection, string styleName) where T : StyleBase<T> {
			for (int i = 0; i < styleCollection.Count; i++)
				if (styleCollection[i].CompareStyleNameAndAliases(styleName))
					return styleCollection[i];
			return null;
		}

		/// <summary>
		/// Walks back from runIndex while runs are text or non-breaking-hyphen runs with this
		/// character style and are not break text. It returns the index after the first run that
		/// fails, or 0 at the document start. Example: if runs 3 to 5 match and run 2 does not,
		/// starting at 5 returns 3.
		/// </summary>
		internal static RunIndex GetStartRunIndex(TextRunCollection runs, IStyle style, RunIndex runIndex) {
			for (RunIndex i = runIndex; i >= new RunIndex(0); i--) {
				TextRunBase currentRun = runs[i];
				if (!(currentRun.CharacterStyle.Equals(style) && (currentRun.Type == RunType.TextRun || currentRun.Type == RunType.NonBreakingHyphenRun)) || IsBreak(currentRun.GetText()))
					return currentRun.GetRunIndex() + 1;
			}
			return new RunIndex(0);
		}

		/// <summary>
		/// Mirrors GetStartRunIndex going forward: it returns the index before the first failing
		/// run, or runs.Count if it reaches the end.
		/// </summary>
		internal static RunIndex GetEndRunIndex(TextRunCollection runs, IStyle style, RunIndex runIndex) {
			RunIndex count = new RunIndex(runs.Count);
			for (RunIndex i = runIndex; i < count; i++) {
				TextRunBase currentRun = runs[i];
				if (!(currentRun.CharacterStyle.Equals(style) && (currentRun.Type == RunType.TextRun || currentRun.Type == RunType.NonBreakingHyphenRun)) || IsBreak(currentRun.GetText()))
					return currentRun.GetRunIndex() - 1;
			}
			return count;
		}

		/// <summary>
		/// Field code start and end runs move a nesting counter, and text is kept only at depth
		/// zero or below. Within that, only visible text and non-breaking-hyphen runs are kept, and
		/// break text is dropped. Both start and end are inclusive.
		/// </summary>
		internal static string GetTextWithoutFieldCodes(TextRunCollection runs, RunIndex start, RunIndex end) {
			StringBuilder resultSb = new StringBuilder();
			int fieldLivel = 0;
			for (RunIndex i = start; i <= end; i++) {
				TextRunBase run = runs[i];
				RunType runType = run.Type;
				if (runType == RunType.FieldCodeStartRun)
					fieldLivel++;
				else if (runType == RunType.FieldCodeEndRun)
					fieldLivel--;
				else if (fieldLivel <= 0)
					if (runType == RunType.TextRun || runType == RunType.NonBreakingHyphenRun) {
						if (!run.Hidden) {
							string str = run.GetText();
							if (!IsBreak(str))
								resultSb.Append(str);
						}
					}
			}
			return resultSb.ToString();
		}

		/// <summary>
		/// True only when the whole run text is exactly one of these three single characters.
		/// </summary>
		static bool IsBreak(string str) {
			return str == '\u000C'.ToString() || str == '\u000E'.ToString() || str == '\u000B'.ToString();
		}
	}
}
