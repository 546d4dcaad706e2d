/*
 * Gathers ordinary characters into one text box and picks the template from the run type and bidi
 * level.
 */
using CYMENEX.Office.NativeWrappers;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Unicode;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region CharacterFormatterTextState
	public class CharacterFormatterTextState : CharacterFormatterStateBase {
		public CharacterFormatterTextState(ParagraphCharacterFormatter formatter) : base(formatter) {
		}
		public override CharacterFormatterState Type { get { return CharacterFormatterState.Text; } }
		protected override bool IsTerminatorChar(char ch) {
			return FormatterHelper.IsCharSpace(ch) || ch == '\t' || ch == '\u000B' ||
				ch == '\u000C' || ch == '\u000E' ||
				FormatterHelper.IsCharDash(ch) || ch == '\u00AD';
		}
		/// <summary>
		/// True once the iterator has moved more than maxTextLength characters past the box's start
		/// offset.
		/// </summary>
		protected override bool MaxTextLengthExceeded(BoxInfo box) {
			return Iterator.Offset - box.StartPos.Offset > maxTextLength;
		}
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			Measurer.MeasureText(boxInfo);
		}
		protected override FormatResult AppendBox(BoxInfo boxInfo) {
			TextRunBase run = Paragraph.PieceTable.Runs[boxInfo.StartPos.RunIndex];
			boxInfo = boxInfo.WithBidiLevel(Paragraph);
			// Special text runs take priority. Otherwise an odd bidi level means right-to-left, so
			// level 1 or 3 selects an RTL template and 0 or 2 selects textBox. A run whose only
			// character is punctuation gets the RTL punctuation template.
			if (run is SpecialTextRun)
				AppendBoxCore(specialTextBox, boxInfo);
			else if (boxInfo.BidiLevel % 2 == 1) {
				if (run.Length == 1 && PunctuationAnalyzer.IsPunctuation(run.GetText()[0]))
					AppendBoxCore(rtlPunctuationTextBox, boxInfo);
				else
					AppendBoxCore(rtlTextBox, boxInfo);
            } else
				AppendBoxCore(textBox, boxInfo);
			return FormatResult.Success;
		}
	}
	#endregion
}
