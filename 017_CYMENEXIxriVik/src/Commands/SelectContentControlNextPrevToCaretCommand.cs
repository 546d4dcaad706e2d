/*
 * Base for commands that select or remove a content control right next to the caret.
 * GetDeletedPosition picks the neighbouring position, which is after the caret by default. The UI
 * state is enabled only for a collapsed selection next to a content-control start or end run.
 * PerformModifyModel removes a control whose start and end runs are adjacent. ChangeSelection
 * widens the selection over the whole control when the subclass allows it.
 */
namespace CYMENEX.IxriVik.Commands {
	using System;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Layout;
	using CYMENEX.Utils.Commands;

	public abstract class SelectContentControlNextPrevToCaretCommand : RichEditSelectionCommand {
		protected SelectContentControlNextPrevToCaretCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		protected internal override bool TryToKeepCaretX { get { return false; } }
		protected internal override bool TreatStartPositionAsCurrent { get { return false; } }
		protected internal override bool ExtendSelection { get { return true; } }
		protected internal override DocumentLayoutDetailsLevel UpdateCaretPositionBeforeChangeSelectionDetailsLevel { get { return DocumentLayoutDetailsLevel.None; } }
		protected internal IVisibleTextFilter VisibleTextFilter { get { return ActivePieceTable.NavigationVisibleTextFilter; } }
		#endregion

		protected abstract bool ShouldChangeSelection(DocumentModelPosition deletedPosition);

		protected internal override void PerformModifyModel() {
			DocumentModelPosition deletedPosition = GetDeletedPosition(DocumentModel.Selection);
			// The control is found from the run at the neighbouring position, and it is removed
			// only when its end run directly follows its start run. For example, start run 10 with
			// end run 11 is removed, while start 10 with end 14 returns without any change.
			ContentControlBase cc = ActivePieceTable.ContentControlList[ActivePieceTable.FindContentControlIndexByRunIndex(deletedPosition.RunIndex)];
			if(cc.StartRunIndex + 1 != cc.EndRunIndex)
				return;
			// EndUpdate sits in finally, so the update is closed even if removal throws;
			// formatting of the visible area is then forced to complete.
			DocumentModel.BeginUpdate();
			try {
				ActivePieceTable.RemoveContentControl(cc, true);
			}
			finally {
				DocumentModel.EndUpdate();
			}
			ActiveView.EnforceFormattingCompleteForVisibleArea();
		}
		protected internal override void ChangeSelection(Selection selection) {
			DocumentModelPosition deletedPosition = GetDeletedPosition(selection);
			if(!ShouldChangeSelection(deletedPosition))
				return;
			ContentControlBase cc = ActivePieceTable.ContentControlList[ActivePieceTable.FindContentControlIndexByRunIndex(deletedPosition.RunIndex)];
			// The selection runs from the start of the start run to the end of the end run,
			// covering both markers and everything between them.
			DocumentModelPosition addedPosition = DocumentModelPosition.FromRunStart(ActivePieceTable, cc.StartRunIndex);
			DocumentModelPosition lastPosition = DocumentModelPosition.FromRunEnd(ActivePieceTable, cc.EndRunIndex);
			selection.Start = addedPosition.LogPosition;
			selection.End = lastPosition.LogPosition;
		}
		public override void UpdateUIState(ICommandUIState state) {
			RunIndex runIndex = GetDeletedPosition(DocumentModel.Selection).RunIndex;
			// Only a caret with no selection qualifies, and only when the neighbouring run is a
			// content-control start or end marker.
			state.Enabled = DocumentModel.Selection.Length == 0 && IsContentControlRun(ActivePieceTable.Runs[runIndex]);
		}
		protected virtual DocumentModelPosition GetDeletedPosition(Selection selection) {
			// By default the examined position is the normalized end of the selection interval,
			// which is the run after the caret.
			return selection.Interval.NormalizedEnd;
		}
		protected virtual bool IsContentControlRun(TextRunBase run) {
			return run.Type == RunType.ContentControlStartRun || run.Type == RunType.ContentControlEndRun;
		}

	}
}
