/*
 * Duplicates an item of a content control group. The item's span is copied into a separate
 * document model, and that model is inserted right after the item, inside the same parent group.
 * The caret is then placed past the insertion point. The item's Parent must be a
 * ContentControlGroup, because it is cast to one for both the copy and the insert.
 */
#region Using Directives
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class PieceTableRepeatContentControlGroupItemCommand : PieceTableCommand {
		readonly ContentControlGroupItem contentControl;
		public PieceTableRepeatContentControlGroupItemCommand(PieceTable pieceTable, ContentControlGroupItem contentControl)
			: base(pieceTable) {
			Guard.ArgumentNotNull(contentControl, "contentControl");
			this.contentControl = contentControl;
		}
		protected internal override void ExecuteCore() {
			DocumentLogPosition startPosition = PieceTable.GetRunLogPosition(contentControl.StartRunIndex);
			// The copied range runs from the item's start run to two positions past the start of
			// its end run, and endPosition also serves as the insertion point for the copy.
			DocumentLogPosition endPosition = PieceTable.GetRunLogPosition(contentControl.EndRunIndex) + 2;
			DocumentModel documentModelToInsert = CreateDocumentModel(startPosition, endPosition);
			// When the run after the item's end run is a content control end run, a paragraph is
			// inserted at endPosition - 1 before the copy is pasted.
			if (PieceTable.Runs[contentControl.EndRunIndex + 1].Type == RunType.ContentControlEndRun)
				PieceTable.InsertParagraph(endPosition - 1);
			// KeepSourceFormatting preserves the copied formatting, and setting
			// CurrentContentControlGroup makes the pasted content join the item's parent group.
			PieceTableInsertContentConvertedToDocumentModelCommand command = new PieceTableInsertContentConvertedToDocumentModelCommand(PieceTable, documentModelToInsert, endPosition, CYMENEX.IxriVik.API.Native.InsertOptions.KeepSourceFormatting, false);
			command.CurrentContentControlGroup = (ContentControlGroup)contentControl.Parent;
			command.Execute();
			// Start and End are both set to the same position, which collapses the selection one
			// position past endPosition.
			PieceTable.DocumentModel.Selection.Start = endPosition + 1;
			PieceTable.DocumentModel.Selection.End = endPosition + 1;
		}
		/// <summary>
		/// Builds the copy with numbering set to CopyAlways and formatting options derived from
		/// KeepSourceFormatting, using the parent group as the current group during the copy.
		/// </summary>
		DocumentModel CreateDocumentModel(DocumentLogPosition start, DocumentLogPosition end) {
			DocumentModelCopySelectionManager manager = new DocumentModelCopySelectionManager();
			FormattingCopyOptions formattingCopyOptions = DocumentModelCopyManager.GetFormattingCopyOptions(CYMENEX.IxriVik.API.Native.InsertOptions.KeepSourceFormatting);
			SelectionRangeCollection collection = PieceTable.GetSelectionRangeCollection(start, end);
			manager.CurrentContentControlGroup = (ContentControlGroup)contentControl.Parent;
			return manager.CreateDocumentModel(ParagraphNumerationCopyOptions.CopyAlways, formattingCopyOptions, PieceTable, collection);
		}
		protected internal override void CalculateExecutionParameters() { }
		protected internal override void CalculateApplyChangesParameters() { }
		/// <summary>
		/// The notification covers the piece table from the original item's end run to
		/// RunIndex.MaxValue.
		/// </summary>
		protected internal override void ApplyChanges() {
			PieceTable.ApplyChanges(DocumentModelChangeType.ContentControls, contentControl.EndRunIndex, RunIndex.MaxValue);
		}
	}
}
