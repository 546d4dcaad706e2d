/*
 * Undo-history item that rewrites one text run so that each word starts upper case and its
 * remaining letters are lower case, then applies the change actions.
 */
using System;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.Model.History {
	public class TextRunCapitalizeEachWordCaseHistoryItem : TextRunChangeCaseHistoryItem {
		public TextRunCapitalizeEachWordCaseHistoryItem(PieceTable pieceTable, RunIndex runIndex)
			: base(pieceTable, runIndex) {
		}
		protected override void RedoCore() {
			ChunkedStringBuilder textBuffer = PieceTable.TextBuffer;
			TextRunBase run = PieceTable.Runs[RunIndex];
			bool allCaps = run.AllCaps;
			// Walks back from the last character to the second; a character becomes upper case
			// after a space, tab or code 11 and lower case otherwise, so "hello wORLD" becomes
			// "hello World" before the first letter is handled.
			for (int i = run.StartIndex + run.Length - 1; i > run.StartIndex; i--)
				textBuffer[i] = ChangeCase(textBuffer[i], textBuffer[i - 1]);
			textBuffer[run.StartIndex] = ChangeCase(textBuffer[run.StartIndex], allCaps);
			ApplyChangeActions();
		}
		bool isDividingChar(char param) {
			return param == ' ' || param == '\t' || param == (char)11;
		}
		char ChangeCase(char current, char next) {
			return isDividingChar(next) ? Char.ToUpper(current) : Char.ToLower(current);
		}
		/// <summary>
		/// The run's first letter is upper case in the piece table's first run, after a run that is
		/// not a changeable TextRun, or when the previous run ends in a dividing character;
		/// otherwise it is lower case.
		/// </summary>
		protected internal override char ChangeCase(char value, bool allCaps) {
			if (RunIndex == RunIndex.Zero)
				return Char.ToUpper(value);
			TextRun run = PieceTable.Runs[RunIndex - 1] as TextRun;
			if (run == null || !run.CanChangeCase)
				return Char.ToUpper(value);
			string prevText = run.GetPlainText(PieceTable.TextBuffer);
			if (isDividingChar(prevText[prevText.Length - 1]))
				return Char.ToUpper(value);
			else
				return Char.ToLower(value);
		}
	}
}
