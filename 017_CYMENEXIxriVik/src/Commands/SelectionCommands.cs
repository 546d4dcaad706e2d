/*
 * Commands that move the caret to the start of the document or of the current line, or extend the
 * selection there. Each is a small subclass that changes behaviour only by overriding flags and
 * hooks that its selection-command base reads. The Extend variants differ from their plain forms
 * by returning true for ExtendSelection. StartOfLineCommand finds the target from the caret's
 * layout row, so it needs row-level layout to be valid first.
 */
using CYMENEX.IxriVik.API.Internal;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Layout.Engine;
using System.ComponentModel;
using CYMENEX.Services;
namespace CYMENEX.IxriVik.Commands {
	#region ExtendStartOfDocumentCommand
	/// <summary>
	/// Moves the same way as StartOfDocumentCommand. Only ExtendSelection is overridden to true, so
	/// the base treats the move as extending the selection rather than replacing it.
	/// </summary>
	public class ExtendStartOfDocumentCommand : StartOfDocumentCommand {
		public ExtendStartOfDocumentCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the ExtendStartOfDocumentCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ExtendStartOfDocument; } }
		#endregion
		protected internal override bool ExtendSelection { get { return true; } }
	}
	#endregion
	#region StartOfLineCommand
	public class StartOfLineCommand : RichEditSelectionCommand {
		protected override bool KeepStartOfParagraph { get { return true; } }
		public StartOfLineCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the StartOfLineCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.StartOfLine; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to StartOfLineCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_MoveToStartOfLine; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_MoveToStartOfLineDescription; } }
		#endregion
		protected internal override bool TryToKeepCaretX { get { return false; } }
		protected internal override bool TreatStartPositionAsCurrent { get { return true; } }
		protected internal override bool ExtendSelection { get { return false; } }
		/// <summary>
		/// Requests layout down to row level before the selection changes, because ChangePosition
		/// reads the caret's Row.
		/// </summary>
		protected internal override DocumentLayoutDetailsLevel UpdateCaretPositionBeforeChangeSelectionDetailsLevel { get { return DocumentLayoutDetailsLevel.Row; } }
		/// <summary>
		/// Returns the first position of the caret's current layout row, passed through
		/// GetLeftVisibleLogPosition. If the row-level layout is not valid, it falls back to the
		/// incoming position's log position, so the caret does not move.
		/// </summary>
		protected internal override DocumentLogPosition ChangePosition(DocumentModelPosition pos) {
			if (CaretPosition.LayoutPosition.IsValid(DocumentLayoutDetailsLevel.Row)) {
				DocumentModelPosition position = CaretPosition.LayoutPosition.Row.GetFirstPosition(ActivePieceTable);
				return GetLeftVisibleLogPosition(position);
			}
			else
				return pos.LogPosition;
		}
		/// <summary>
		/// Always true, because ChangePosition has a fallback even when no valid row is available.
		/// </summary>
		protected internal override bool CanChangePosition(DocumentModelPosition pos) {
			return true; 
		}
	}
	#endregion
	#region ExtendStartOfLineCommand
	public class ExtendStartOfLineCommand : StartOfLineCommand {
		public ExtendStartOfLineCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the ExtendStartOfLineCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ExtendStartOfLine; } }
		#endregion
		protected internal override bool ExtendSelection { get { return true; } }
		/// <summary>
		/// While extending, the table selection's end follows the new log position, so a selection
		/// that spans table cells stays in step with the caret.
		/// </summary>
		protected internal override void UpdateTableSelectionAfterSelectionUpdated(DocumentLogPosition logPosition) {
			DocumentModel.Selection.UpdateTableSelectionEnd(logPosition);
		}
	}
	#endregion
}
