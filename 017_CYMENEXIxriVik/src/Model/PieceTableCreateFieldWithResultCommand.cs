/*
 * Creates a field around existing text. The text from startCode up to endCode becomes the field
 * code, and the next resultLength characters become its result. Three marker runs are inserted in
 * order (code start, code end, result end) through virtual methods that subclasses can override. A
 * single AddFieldHistoryItem is then added and executed inside one history transaction.
 */
#region Using Directives
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Services;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class PieceTableCreateFieldWithResultCommand : PieceTableInsertObjectCommand {
		readonly DocumentLogPosition startCode;
		readonly DocumentLogPosition endCode;
		readonly int resultLength;
		Field insertedField;
		readonly bool forceVisible;
		public PieceTableCreateFieldWithResultCommand(PieceTable pieceTable, DocumentLogPosition startCode, DocumentLogPosition endCode, int resultLength, bool forceVisible)
			: base(pieceTable) {
			this.startCode = startCode;
			this.endCode = endCode;
			this.resultLength = resultLength;
			this.forceVisible = forceVisible;
		}
		public Field InsertedField { get { return insertedField; } }
		protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertText; } }
		/// <summary>
		/// The insertion paragraph comes from startCode, and InsertStartCodeRun uses it through
		/// ParagraphIndex.
		/// </summary>
		protected internal override ParagraphIndex CalculateInsertionParagraphIndex() {
			return PieceTable.FindParagraphIndex(startCode);
		}
		protected internal override void ExecuteCore() {
			DocumentModel.History.BeginTransaction();
			try {
				AddFieldHistoryItem item = new AddFieldHistoryItem(PieceTable);
				item.CodeStartRunIndex = InsertStartCodeRun();
				// Adding 1 makes up for the code start run already inserted. With startCode 5 and
				// endCode 9, the code end lands at 10, and the original characters 5 to 8 become
				// the code. The value is clamped to the document end.
				DocumentLogPosition endCodePosition = Algorithms.Min<DocumentLogPosition>(endCode + 1, PieceTable.DocumentEndLogPosition);
				item.CodeEndRunIndex = InsertEndCodeRun(endCodePosition);
				// Adding 1 accounts for the code end run. With a code end at 10 and resultLength
				// 3, the result end lands at 14, and characters 11 to 13 form the result. The
				// value is clamped to the document end.
				DocumentLogPosition endResultPosition = Algorithms.Min<DocumentLogPosition>(endCodePosition + resultLength + 1, PieceTable.DocumentEndLogPosition);
				item.ResultEndRunIndex = InsertEndResultRun(endResultPosition);
				DocumentModel.History.Add(item);
				item.Execute();
				// The field is read back by the index the history item set during Execute.
				this.insertedField = PieceTable.Fields[item.InsertedFieldIndex];
			} finally {
				DocumentModel.History.EndTransaction();
			}
		}
		protected virtual RunIndex InsertStartCodeRun() {
			ParagraphIndex paragraphIndex = ParagraphIndex;
			return PieceTable.InsertFieldCodeStartRunCore(paragraphIndex, startCode, forceVisible);
		}
		protected virtual RunIndex InsertEndCodeRun(DocumentLogPosition endCodePosition) {
			ParagraphIndex paragraphIndex = PieceTable.FindParagraphIndex(endCodePosition);
			return PieceTable.InsertFieldCodeEndRunCore(paragraphIndex, endCodePosition, forceVisible);
		}
		protected virtual RunIndex InsertEndResultRun(DocumentLogPosition endResultPosition) {
			ParagraphIndex paragraphIndex = PieceTable.FindParagraphIndex(endResultPosition);
			return PieceTable.InsertFieldResultEndRunCore(paragraphIndex, endResultPosition, forceVisible);
		}
	}
}
