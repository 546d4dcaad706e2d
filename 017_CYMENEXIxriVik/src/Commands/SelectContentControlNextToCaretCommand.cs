/*
 * Selects the content control that begins right after the caret. It keeps the base's default
 * position after the caret, and changes the selection only when the run there is a content-control
 * start run.
 */
using System;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Commands {
	#region SelectContentControlNextToCaretCommand
	public class SelectContentControlNextToCaretCommand : SelectContentControlNextPrevToCaretCommand {
		public SelectContentControlNextToCaretCommand(IRichEditControl control)
			: base(control) {
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SelectFieldNextToCaret; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SelectFieldNextToCaretDescription; } }
		/// <summary>
		/// Every position is accepted unchanged; the selection itself is set in the base's
		/// ChangeSelection.
		/// </summary>
		protected internal override bool CanChangePosition(DocumentModelPosition pos) {
			return true;
		}
		protected internal override DocumentLogPosition ChangePosition(DocumentModelPosition pos) {
			return pos.LogPosition;
		}
		protected override bool ShouldChangeSelection(DocumentModelPosition deletedPosition) {
			return deletedPosition.PieceTable.Runs[deletedPosition.RunIndex].Type == RunType.ContentControlStartRun;
		}
	}
	#endregion
}
