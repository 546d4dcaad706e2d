/*
 * Selects the content control that ends right before the caret. It looks one step behind the caret
 * instead of after it, and changes the selection only when that run is a content-control end run.
 */
using System;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Commands {
	#region SelectContentControlPrevToCaretCommand
	public class SelectContentControlPrevToCaretCommand : SelectContentControlNextPrevToCaretCommand {
		public SelectContentControlPrevToCaretCommand(IRichEditControl control)
			: base(control) {
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SelectFieldPrevToCaret; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SelectFieldPrevToCaretDescription; } }
		protected internal override bool CanChangePosition(DocumentModelPosition pos) {
			return true;
		}
		protected internal override DocumentLogPosition ChangePosition(DocumentModelPosition pos) {
			return pos.LogPosition;
		}
		protected override DocumentModelPosition GetDeletedPosition(Selection selection) {
			// At the very start of the piece table there is nothing behind the caret, so a fresh
			// position in the active piece table is returned instead of moving backward past the
			// start.
			if (selection.NormalizedStart > ActivePieceTable.DocumentStartLogPosition)
				return DocumentModelPosition.MoveBackward(selection.Interval.NormalizedStart);
			else
				return new DocumentModelPosition(ActivePieceTable);
		}

		protected override bool ShouldChangeSelection(DocumentModelPosition deletedPosition) {
			return deletedPosition.PieceTable.Runs[deletedPosition.RunIndex].Type == RunType.ContentControlEndRun;
		}
	}
	#endregion
}
