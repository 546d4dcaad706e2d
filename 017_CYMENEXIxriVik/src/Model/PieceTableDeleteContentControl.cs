/*
 * Unregisters a content control and deletes either only its two marker characters or the markers
 * together with everything between them. The parent's temporary length is then refreshed, and the
 * change notification covers the piece table from the control's start run to the end.
 */
#region Using Directives
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class PieceTableDeleteContentControl : PieceTableCommand {
		readonly ContentControlBase contentControl;
		readonly bool isRemoveContent;
		RunIndex runIndex;
		public PieceTableDeleteContentControl(PieceTable pieceTable, ContentControlBase contentControl, bool isRemoveContent)
			: base(pieceTable) {
			Guard.ArgumentNotNull(contentControl, "contentControl");
			this.contentControl = contentControl;
			this.isRemoveContent = isRemoveContent;
		}
		protected internal override void ExecuteCore() {
			// Positions are read after the control is removed, from the run indexes the control
			// still holds.
			PieceTable.RemoveContentControl(contentControl);
			DocumentLogPosition startPosition = DocumentModelPosition.FromRunStart(PieceTable, contentControl.StartRunIndex).LogPosition;
			DocumentLogPosition endPosition = DocumentModelPosition.FromRunStart(PieceTable, contentControl.EndRunIndex).LogPosition;
			// The start marker is deleted first, so the end marker has moved left by one. With a
			// start at 10 and an end at 15, the code deletes 10 and then 14.
			if (!isRemoveContent) {
				PieceTable.DeleteContent(startPosition, 1, DeleteContentFlags.None);
				PieceTable.DeleteContent(endPosition - 1, 1, DeleteContentFlags.None);
			} else {
				// The +1 includes the end marker itself, so a start at 10 and an end at 15 deletes
				// 6 characters.
				PieceTable.DeleteContent(startPosition, endPosition - startPosition + 1, DeleteContentFlags.None);
			}
			contentControl.Parent?.UpdateTemporaryLength();
		}
		protected internal override void CalculateExecutionParameters() {
		}
		/// <summary>
		/// The start run index is captured here. ApplyChanges then reports everything from that run
		/// to RunIndex.MaxValue as deleted content.
		/// </summary>
		protected internal override void CalculateApplyChangesParameters() {
			runIndex = contentControl.StartRunIndex;
		}
		protected internal override void ApplyChanges() {
			PieceTable.ApplyChanges(DocumentModelChangeType.DeleteContent, runIndex, RunIndex.MaxValue);
		}

	}
}
