/*
 * Declares a field data source: a bound-mode flag, value lookup by field name under mail-merge
 * settings, and a double enumerator for a reference.
 */
using System.Collections.Generic;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model {
	public interface IFieldDataService {
		bool BoundMode { get; }
		object GetFieldValue(MailMergeProperties mailMergeProperties, string fieldName, bool mapFieldName, MailMergeDataMode options, PieceTable pieceTable, Field field);
		IEnumerator<double> GetReferenceValuesEnumerator(PieceTable pieceTable, Field field, string reference);
	}
}
