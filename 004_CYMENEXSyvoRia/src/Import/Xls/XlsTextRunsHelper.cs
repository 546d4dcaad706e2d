/*
 * Turns an XLS string and its list of format runs into drawing text paragraphs inside the given
 * TextProperties. SetupTextRuns cuts the text at each format run's character index and passes each
 * slice to AddTextRun with the font index that applies to it. AddTextRun appends the slices to a
 * current paragraph, which persists between calls. The paragraph is opened on demand and closed
 * after a trailing newline.
 */
#region Using Directives

using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Model;
#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsTextRunsHelper {
		readonly TextProperties textProperties;
		DrawingTextParagraph currentParagraph;

		public const string NewLine = "\n";

		public XlsTextRunsHelper(TextProperties textProperties) {
			this.textProperties = textProperties;
		}

		public void SetupTextRuns(XlsContentBuilder contentBuilder, IList<XlsFormatRun> formatRuns, string text) {
			int runBeginIndex = 0;
			int lastFontIndex = 0;
			int textLength = text.Length;

			for (int i = 0; i < formatRuns.Count; i++) {
				XlsFormatRun formatRun = formatRuns[i];
				// Format runs are read in list order; once one starts at or past the end of the
				// text, it and all later ones are ignored.
				if (formatRun.CharIndex >= textLength)
					break;
				// E.g. text "abcdef" with runs (2, font 1) and (4, font 5) gives "ab" with font 0,
				// "cd" with font 1 and, after the loop, "ef" with font 4.
				int length = formatRun.CharIndex - runBeginIndex;
				if(length > 0)
					AddTextRun(contentBuilder, text.Substring(runBeginIndex, length), lastFontIndex);
				runBeginIndex = formatRun.CharIndex;
				lastFontIndex = formatRun.FontIndex;

				// Index 4 is read as 0, and indexes above 4 are shifted down by one.
				if (lastFontIndex == 4)
					lastFontIndex = 0;
				else
					if (lastFontIndex > 4)
						lastFontIndex--;
			}
			if (textLength - runBeginIndex > 0)
				AddTextRun(contentBuilder, text.Substring(runBeginIndex, textLength - runBeginIndex), lastFontIndex);
			// The last slice already had its newline stripped and closed its paragraph, so this
			// extra newline run opens one more, empty, paragraph whose end-run properties take the
			// last font.
			if (textLength > 0 && text.Substring(textLength - 1, 1) == NewLine)
				AddTextRun(contentBuilder, NewLine, lastFontIndex);
		}

		public void AddTextRun(XlsContentBuilder contentBuilder, string runText, int lastFontIndex) {
			if (string.IsNullOrEmpty(runText)) return;

			int textLength = runText.Length;

			bool isNewLineRun = runText == NewLine;
			// A run consisting only of a newline is handled separately, so it is not counted as
			// having a trailing newline.
			bool hasNewLineAtEnd = !isNewLineRun && (runText.Substring(textLength - 1, 1) == NewLine);

			DocumentModel documentModel = contentBuilder.DocumentModel;

			if (currentParagraph == null) {
				currentParagraph = new DrawingTextParagraph(documentModel);
				textProperties.Paragraphs.Add(currentParagraph);
			}

			RunFontInfo info = GetRunFontInfo(contentBuilder, lastFontIndex);

			if (isNewLineRun) {
				XlsCharacterPropertiesHelper.SetupCharacterProperties(currentParagraph.EndRunProperties, info, documentModel);
				currentParagraph.ApplyEndRunProperties = true;
			}
			else {
				if (hasNewLineAtEnd)
					runText = runText.Substring(0, textLength - 1);

				currentParagraph.Runs.Add(CreateTextRun(runText, info, documentModel));
			}

			// Clearing the paragraph makes the next call start a new one; runs without a newline
			// keep extending the same paragraph.
			if (isNewLineRun || hasNewLineAtEnd)
				currentParagraph = null;
		}
		DrawingTextRun CreateTextRun(string runText, RunFontInfo fontInfo, DocumentModel documentModel) {
			DrawingTextRun run = new DrawingTextRun(documentModel, runText);

			XlsCharacterPropertiesHelper.SetupCharacterProperties(run.RunProperties, fontInfo, documentModel);
			return run;
		}
		RunFontInfo GetRunFontInfo(XlsContentBuilder contentBuilder, int lastFontIndex) {
			// The XLS font index is mapped through the style sheet to an index into the document's
			// font info cache.
			int fontInfoIndex = contentBuilder.StyleSheet.GetFontInfoIndex(lastFontIndex);
			return contentBuilder.DocumentModel.Cache.FontInfoCache[fontInfoIndex];
		}
	}
}
