/*
 * Unregisters a math object and deletes either only its start and end marker characters or the
 * markers together with everything between them. ApplyChanges reports deleted content from the
 * object's start run through the end of the piece table.
 */
#region Using Directives
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class PieceTableDeleteMathObject : PieceTableCommand {
		readonly MathObject mathObject;
		readonly bool isRemoveContent;
		RunIndex runIndex;
		public PieceTableDeleteMathObject(PieceTable pieceTable, MathObject mathObject, bool isRemoveContent)
			: base(pieceTable) {
			Guard.ArgumentNotNull(mathObject, "mathObject");
			this.mathObject = mathObject;
			this.isRemoveContent = isRemoveContent;
		}
		protected internal override void ExecuteCore() {
			// The object is removed first, and its StartRunIndex and EndRunIndex are then still
			// used to find the marker positions.
			PieceTable.RemoveMathObject(mathObject);
			DocumentLogPosition startPosition = DocumentModelPosition.FromRunStart(PieceTable, mathObject.StartRunIndex).LogPosition;
			DocumentLogPosition endPosition = DocumentModelPosition.FromRunStart(PieceTable, mathObject.EndRunIndex).LogPosition;
			if (!isRemoveContent) {
				// Deleting the start marker moves the end marker left by one. With markers at 20
				// and 24, the code deletes 20 and then 23.
				PieceTable.DeleteContent(startPosition, 1, DeleteContentFlags.None);
				PieceTable.DeleteContent(endPosition - 1, 1, DeleteContentFlags.None);
			} else {
				// The length includes both markers. Markers at 20 and 24 delete 5 characters.
				PieceTable.DeleteContent(startPosition, endPosition - startPosition + 1, DeleteContentFlags.None);
			}
		}
		protected internal override void CalculateExecutionParameters() {
		}
		/// <summary>
		/// The notification start is captured from the math object's start run index.
		/// </summary>
		protected internal override void CalculateApplyChangesParameters() {
			runIndex = mathObject.StartRunIndex;
		}
		protected internal override void ApplyChanges() {
			PieceTable.ApplyChanges(DocumentModelChangeType.DeleteContent, runIndex, RunIndex.MaxValue);
		}

	}
}
