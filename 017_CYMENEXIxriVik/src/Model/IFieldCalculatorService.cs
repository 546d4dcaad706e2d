/*
 * Declares per-piece-table field calculation and preparation, plus a begin and end pair bracketing
 * field updates on load.
 */
namespace CYMENEX.IxriVik.Model {
	public interface IFieldCalculatorService {
		CalculateFieldResult CalculateField(PieceTable pieceTable, Field field, MailMergeDataMode mailMergeDataMode, UpdateFieldOperationType updateType);
		void PrepareField(PieceTable pieceTable, Field field, UpdateFieldOperationType updateType);
		void BeginUpdateFieldsOnLoad(FieldUpdateOnLoadOptions options);
		void EndUpdateFieldsOnLoad();
	}
}
