/*
 * Two commands that move a paragraph indent left to a tab stop found by searching left from the
 * current indent, choosing between a default tab stop and a custom stop. Each reads only the
 * paragraph at the start position, fills the tab list from the start–end range before searching,
 * and returns a modifier object instead of changing the paragraph directly.
 */
namespace CYMENEX.IxriVik.Commands {
	#region DecrementParagraphFirstLineIndentCommand
	public class DecrementParagraphFirstLineIndentCommand : ChangeParagraphIndentCommandBase<int> {
		public DecrementParagraphFirstLineIndentCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override CYMENEX.IxriVik.Model.ParagraphPropertyModifier<int> CreateModifier(CYMENEX.IxriVik.Model.DocumentModelPosition start, CYMENEX.IxriVik.Model.DocumentModelPosition end, CYMENEX.Utils.Commands.ICommandUIState state) {
			// Both positions must share one piece table, and only the start position's paragraph
			// is read, so its indents decide the result.
			System.Diagnostics.Debug.Assert(start.PieceTable != null);
			System.Diagnostics.Debug.Assert(end.PieceTable != null);
			System.Diagnostics.Debug.Assert(start.PieceTable == end.PieceTable);
			CYMENEX.IxriVik.Model.Paragraph paragraph = start.PieceTable.Paragraphs[start.ParagraphIndex];
			// The tab list is filled before either near-left search runs, here and in the
			// left-indent command.
			this.FillTabsList(start, end);
			// The default stop is searched from the first-line indent, like the custom stop.
			int defaultTabPos = GetNearLeftDefaultTab(paragraph.FirstLineIndent);
			int tabPos = GetNearLeftTab(paragraph.FirstLineIndent);
			// Use the default tab stop (found from the first-line indent) when it lies right of the
			// nearest custom stop and not left of the left indent, or when the custom stop sits
			// exactly on the left indent.
			if (defaultTabPos > tabPos && defaultTabPos >= paragraph.LeftIndent || tabPos == paragraph.LeftIndent)
				return new CYMENEX.IxriVik.Model.ParagraphFirstLineIndentModifier(defaultTabPos);
			else {
				// The default stop lost here, so the custom stop is kept if it is not left of the
				// left indent; otherwise the first-line indent becomes 0. Example: left indent
				// 720, first-line indent 1440, custom stop 1080 and default stop 720 give 720 >
				// 1080 false and 1080 ≠ 720, so 1080 >= 720 yields 1080.
				if (tabPos >= paragraph.LeftIndent)
					return new CYMENEX.IxriVik.Model.ParagraphFirstLineIndentModifier(tabPos);
				else
					return new CYMENEX.IxriVik.Model.ParagraphFirstLineIndentModifier(0);
			}
		}
	}
	#endregion
	#region DecrementParagraphLeftIndentCommand
	public class DecrementParagraphLeftIndentCommand : ChangeParagraphIndentCommandBase<int> {
		public DecrementParagraphLeftIndentCommand(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id { get { return RichEditCommandId.DecreaseParagraphLeftIndent; } }
		public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_DecrementParagraphLeftIndent; } }
		public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_DecrementParagraphLeftIndentDescription; } }
		protected internal override CYMENEX.IxriVik.Model.ParagraphPropertyModifier<int> CreateModifier(CYMENEX.IxriVik.Model.DocumentModelPosition start, CYMENEX.IxriVik.Model.DocumentModelPosition end, CYMENEX.Utils.Commands.ICommandUIState state) {
			System.Diagnostics.Debug.Assert(start.PieceTable != null);
			System.Diagnostics.Debug.Assert(end.PieceTable != null);
			System.Diagnostics.Debug.Assert(start.PieceTable == end.PieceTable);
			this.FillTabsList(start, end);
			CYMENEX.IxriVik.Model.Paragraph paragraph = start.PieceTable.Paragraphs[start.ParagraphIndex];
			int defaultTabPos = GetNearLeftDefaultTab(paragraph.LeftIndent);
			int tabPos = GetNearLeftTab(paragraph.LeftIndent);
			// The modifier gets a change relative to the current left indent, so moving left gives
			// a negative value. Example: left indent 1440, default stop 720, custom stop 0 gives
			// 720 - 1440 = -720; with a custom stop of 1080 the default loses, giving -360. A
			// custom stop on the current indent would give a change of 0, so the default stop is
			// used then.
			if (defaultTabPos > tabPos || tabPos == paragraph.LeftIndent)
				return new CYMENEX.IxriVik.Model.AssignParagraphLeftIndentModifier(defaultTabPos - paragraph.LeftIndent, int.MaxValue);
			else
				return new CYMENEX.IxriVik.Model.AssignParagraphLeftIndentModifier(tabPos - paragraph.LeftIndent, int.MaxValue);
		}
	}
	#endregion
}
