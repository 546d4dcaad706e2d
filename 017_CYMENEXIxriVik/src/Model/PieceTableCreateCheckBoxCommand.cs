/*
 * Creates a check box field by inserting four marker runs and recording their run indexes in an
 * AddCheckBoxHistoryItem. The base field command then adds that item to history and executes it
 * inside one transaction.
 */
#region Using Directives
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Services;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class PieceTableCreateCheckBoxCommand : PieceTableCreateFieldBaseCommand<Field> {
		public PieceTableCreateCheckBoxCommand(PieceTable pieceTable, DocumentLogPosition logPosition, int length, bool forceVisible)
			: base(pieceTable, logPosition, length, forceVisible) {
		}
		/// <summary>
		/// The offsets +1, +2 and +3 count the runs already inserted at or before the end. With
		/// LogPosition 10 and length 0, the runs land at 10, 11, 12 and 13.
		/// </summary>
		protected override AddFieldHistoryItemBase CreateHistoryItem(DocumentLogPosition endLogPosition, ParagraphIndex endParagraphIndex) {
			AddCheckBoxHistoryItem item = new AddCheckBoxHistoryItem(PieceTable);
			item.CodeStartRunIndex = PieceTable.InsertFieldCodeStartRunCore(ParagraphIndex, LogPosition, ForceVisible);
			item.CodeEndRunIndex = PieceTable.InsertFieldCodeEndRunCore(endParagraphIndex, endLogPosition + 1, ForceVisible);
			item.CheckBoxRunIndex = PieceTable.InsertCheckBoxRunCore(endParagraphIndex, endLogPosition + 2, ForceVisible);
			item.ResultEndRunIndex = PieceTable.InsertFieldResultEndRunCore(endParagraphIndex, endLogPosition + 3, ForceVisible);
			return item;
		}
	}
}
