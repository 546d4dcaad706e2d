/*
 * Moves a caret position one visible character forward or backward, stepping over combining
 * characters so that a base character and its marks are crossed together. ChangePosition is the
 * entry point. It combines the requested direction with the paragraph's right-to-left flag, then
 * repeatedly asks the piece table's navigation filter for the adjacent visible position. It stops
 * at a bound or at a character that is not combining. The forward bound comes from GetMaxPosition,
 * which is computed differently in a header or footer.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	#region PrevNextCharacterCommand
	public abstract class PrevNextCharacterCommand : RichEditSelectionCommand {
		protected PrevNextCharacterCommand(IRichEditControl control) : base(control) {
		}
		protected internal virtual DocumentLogPosition GetPrevVisibleLogPosition(DocumentModelPosition pos) {
			IVisibleTextFilter filter = ActivePieceTable.NavigationVisibleTextFilter;
			DocumentLogPosition result = filter.GetPrevVisibleLogPosition(pos, true);
			// A result before the document start means there is no earlier visible position, so
			// the original position is returned and the caret stays inside the document.
			if (result < ActivePieceTable.DocumentStartLogPosition)
				return pos.LogPosition;
			else
				return result;
		}
		protected internal virtual DocumentLogPosition GetNextVisibleLogPosition(DocumentModelPosition pos) {
			IVisibleTextFilter filter = ActivePieceTable.NavigationVisibleTextFilter;
			return filter.GetNextVisibleLogPosition(pos, true);
		}
		protected internal virtual DocumentLogPosition GetMaxPosition() {
			if(ActivePieceTable.IsHeaderFooter)
				return GetMaxPositionForHeaderFooter();
			else
				return ActivePieceTable.DocumentEndLogPosition;
		}
		DocumentLogPosition GetMaxPositionForHeaderFooter() {
			Paragraph lastParagraph = ActivePieceTable.Paragraphs.Last;
			TableCell cell = lastParagraph.GetCell();
			// When the last paragraph of a header or footer lies in a cell that continues a
			// vertical merge, the bound is pulled back to the previous visible position before the
			// end; otherwise it is the document end.
			if (cell == null || cell.VerticalMerging != MergingState.Continue)
				return ActivePieceTable.DocumentEndLogPosition;
			else {
				IVisibleTextFilter filter = ActivePieceTable.NavigationVisibleTextFilter;
				return filter.GetPrevVisibleLogPosition(ActivePieceTable.DocumentEndLogPosition, true);
			}
		}
		protected DocumentLogPosition ChangePosition(DocumentModelPosition pos, bool directionNext) {
			// A non-empty selection that is not being extended keeps the caret in place, unless
			// the selection is a field picture result.
			if (!ExtendSelection && DocumentModel.Selection.Length > 0) {
				if (!DocumentModel.Selection.IsSelectFieldPictureResult())
					return pos.LogPosition;
			}
			DocumentLogPosition maxPosition = GetMaxPosition();
			// The comparison acts as XOR: a request to move next inside a right-to-left paragraph
			// gives false, so the caret moves backward in log order.
			bool direction = directionNext != pos.Paragraph.RightToLeft;
			this.DirectionForward = direction;
			while (CanMoveToFollowingVisiblePosition(direction, pos, maxPosition)) {
				DocumentLogPosition newLogPosition = direction ? GetNextVisibleLogPosition(pos) : GetPrevVisibleLogPosition(pos);
				// The caret never moves past maxPosition.
				if (newLogPosition > maxPosition) {
					break;
				}
				pos.LogPosition = newLogPosition;
				string charInFollowingPosition = ActivePieceTable.GetCharacterAtPosition(pos);
				// The loop continues only while it lands on a single combining character, so a
				// base character followed by two combining marks is crossed in one call.
				if (charInFollowingPosition.Length != 1 || !Unicode.CharTable.IsCombiningChar(charInFollowingPosition[0])) {
					break;
				}
			}
			// Update runs only when the position is still below the bound.
			if (pos.LogPosition < maxPosition)
				pos.Update();
			return pos.LogPosition;
		}
		/// <summary>
		/// Forward moves are bounded by maxPosition and backward moves by the document start.
		/// </summary>
		bool CanMoveToFollowingVisiblePosition(bool direction, DocumentModelPosition pos, DocumentLogPosition maxPosition) {
			if (direction)
				return pos.LogPosition < maxPosition;
			else
				return pos.LogPosition > ActivePieceTable.DocumentStartLogPosition;
		}
	}
	#endregion
}
