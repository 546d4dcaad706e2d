/*
 * Inserts new fields at a log position. The abstract base clamps the end of the wrapped text,
 * opens a history transaction, and asks a subclass to insert the field's marker runs into a
 * history item. It then adds and executes that item and reads back the created field.
 * PieceTableCreateFieldCommand is the plain variant, which uses three marker runs.
 */
#region Using Directives
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	public abstract class PieceTableCreateFieldBaseCommand<T> : PieceTableInsertObjectAtLogPositionCommand where T : Field {
		readonly int length;
		T insertedField;
		protected PieceTableCreateFieldBaseCommand(PieceTable pieceTable, DocumentLogPosition logPosition, int length, bool forceVisible)
			: base(pieceTable, logPosition, forceVisible) {
			// A negative length is rejected. A length of zero inserts the markers with nothing
			// between them.
			Guard.ArgumentNonNegative(length, "length");
			this.length = length;
		}
		public int Length { get { return length; } }
		public T InsertedField { get { return insertedField; } }
		protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertText; } }
		protected internal override void ExecuteCore() {
			// The end is clamped to the document end. For example, LogPosition 95 with Length 10
			// in a document ending at 100 gives 100.
			DocumentLogPosition endLogPosition = Algorithms.Min<DocumentLogPosition>(this.LogPosition + Length, PieceTable.DocumentEndLogPosition);
			ParagraphIndex endParagraphIndex = PieceTable.FindParagraphIndex(endLogPosition);
			DocumentModel.History.BeginTransaction();
			try {
				AddFieldHistoryItemBase item = CreateHistoryItem(endLogPosition, endParagraphIndex);
				DocumentModel.History.Add(item);
				item.Execute();
				// InsertedFieldIndex is only meaningful after item.Execute. The cast goes through
				// object because T is a generic Field subtype.
				this.insertedField = (T)(object)PieceTable.Fields[item.InsertedFieldIndex];
			} finally {
				DocumentModel.History.EndTransaction();
			}
		}
		protected abstract AddFieldHistoryItemBase CreateHistoryItem(DocumentLogPosition endLogPosition, ParagraphIndex endParagraphIndex);
	}
	public class PieceTableCreateFieldCommand : PieceTableCreateFieldBaseCommand<Field> {
		public PieceTableCreateFieldCommand(PieceTable pieceTable, DocumentLogPosition logPosition, int length, bool forceVisible)
			: base(pieceTable, logPosition, length, forceVisible) {
		}
		/// <summary>
		/// The code start goes at LogPosition, and the code end and result end go at end+1 and
		/// end+2, which makes up for the runs inserted before them. The wrapped text becomes the
		/// field code, and the result stays empty.
		/// </summary>
		protected override AddFieldHistoryItemBase CreateHistoryItem(DocumentLogPosition endLogPosition, ParagraphIndex endParagraphIndex) {
			AddFieldHistoryItem item = new AddFieldHistoryItem(PieceTable);
			item.CodeStartRunIndex = PieceTable.InsertFieldCodeStartRunCore(ParagraphIndex, LogPosition, ForceVisible);
			item.CodeEndRunIndex = PieceTable.InsertFieldCodeEndRunCore(endParagraphIndex, endLogPosition + 1, ForceVisible);
			item.ResultEndRunIndex = PieceTable.InsertFieldResultEndRunCore(endParagraphIndex, endLogPosition + 2, ForceVisible);
			return item;
		}
	}
}
