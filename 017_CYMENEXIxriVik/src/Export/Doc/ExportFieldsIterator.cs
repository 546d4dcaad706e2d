/*
 * Hands out field begin and end descriptors in document order while a piece table is written.
 * UpdateFieldsInfo must be called first for each piece table, because it copies the fields and
 * sorts them by start. Each begin for a real field advances the index and pushes the field; each
 * end pops it, so begin and end calls must nest and match. Shape, embed, link and control begins
 * return fixed descriptors and push nothing, and their ends come from
 * CreateProxyFieldEndDescriptor, which pops nothing.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Export.Doc {
	#region ExportFieldsIterator
	public class ExportFieldsIterator {
		public ExportFieldsIterator() {
			this.fields = new Stack<Field>();
		}
		Field[] currentFields;
		int currentFieldIndex;
		#region Properties
		protected Field[] CurrentFields { get { return currentFields; } set { currentFields = value; } }
		protected int CurrentFieldIndex { get { return currentFieldIndex; } set { currentFieldIndex = value; } }
		/// <summary>
		/// Valid only after UpdateFieldsInfo and while the index is inside the array.
		/// </summary>
		public Field CurrentField { get { return currentFields[currentFieldIndex]; } }
		#endregion
		public void UpdateFieldsInfo(PieceTable pieceTable) {
			this.CurrentFieldIndex = 0;
			this.CurrentFields = new Field[pieceTable.Fields.Count];
			pieceTable.Fields.CopyTo(currentFields, 0);
			// Sorting by field start makes the index order match the order in which field begins
			// occur in the text.
			Array.Sort(this.CurrentFields, new Import.Doc.FieldStartComparer());
		}
		readonly Stack<Field> fields;
		public DocFieldBeginDescriptor CreateFieldBeginDescriptor(PieceTable pieceTable) {
			if (CurrentFieldIndex < CurrentFields.Length) {
				Field field = CurrentFields[CurrentFieldIndex];
				DocumentFieldIterator iterator = new DocumentFieldIterator(pieceTable, field);
				DocumentModel documentModel = pieceTable.DocumentModel;
				// Scans the field code into its first token, using the model's switch length,
				// field name and parser settings.
				FieldScanner scanner = new FieldScanner(iterator, documentModel.MaxFieldSwitchLength, documentModel.EnableFieldNames, pieceTable.SupportFieldCommonStringFormat, documentModel.WordCompatibleFieldParser);
				Token token = scanner.Scan();
				CurrentFieldIndex++;
				this.fields.Push(field);
				return new Import.Doc.DocFieldBeginDescriptor(token);
			}
			// When every field has been consumed, Empty is returned and nothing is pushed.
			return DocFieldBeginDescriptor.Empty;
		}
		public DocFieldEndDescriptor CreateFieldEndDescriptor(int fieldLevel) {
			// Takes the innermost open field. On an empty stack, Stack.Pop throws
			// InvalidOperationException.
			Field field = this.fields.Pop();
			DocFieldEndDescriptor result = new DocFieldEndDescriptor();
			// Any level above zero marks the field as nested inside another field.
			if (fieldLevel > 0)
				result.Properties |= FieldProperties.Nested;
			if (field.Locked)
				result.Properties |= FieldProperties.Locked;
			return result;
		}
		public DocFieldBeginDescriptor CreateShapeFieldBeginDescriptor() {
			return DocFieldBeginDescriptor.Shape;
		}
		public DocFieldEndDescriptor CreateProxyFieldEndDescriptor(int fieldLevel, bool locked) {
			DocFieldEndDescriptor result = new DocFieldEndDescriptor();
			if (fieldLevel > 0)
				result.Properties |= FieldProperties.Nested;
			if (locked)
				result.Properties |= FieldProperties.Locked;
			return result;
		}
		public DocFieldBeginDescriptor CreateEmbedFieldBeginDescriptor() {
			return DocFieldBeginDescriptor.Embed;
		}
		public DocFieldBeginDescriptor CreateLinkFieldBeginDescriptor() {
			return DocFieldBeginDescriptor.Link;
		}
		public DocFieldBeginDescriptor CreateControlFieldBeginDescriptor() {
			return DocFieldBeginDescriptor.Control;
		}
	}
	#endregion
}
