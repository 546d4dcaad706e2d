/*
 * A list of API field wrappers for one sub-document. It updates or unlinks all fields inside
 * nested update brackets, with the sub-document outside and the document model inside. It creates
 * fields over existing text or over newly inserted text, and answers range queries with a fresh
 * collection that is detached from this one.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeFieldCollection
	public class NativeFieldCollection : List<NativeField>, FieldCollection {
		readonly NativeSubDocument document;
		internal NativeFieldCollection(NativeSubDocument document) {
			Guard.ArgumentNotNull(document, "document");
			this.document = document;
		}
		#region PieceTable
		PieceTable PieceTable { get { return document.PieceTable; } }
		#endregion
		#region ISimpleCollection<Field> Members
		Field ISimpleCollection<Field>.this[int index] {
			get {
				return this[index];
			}
		}
		#endregion
		#region Update
		/// <summary>
		/// Both brackets are closed in finally blocks in reverse order, so an exception from the
		/// field updater still ends the model bracket first and the sub-document bracket second.
		/// </summary>
		public void Update() {
			document.BeginUpdate();
			try {
				DocumentModel documentModel = document.DocumentModel;
				documentModel.BeginUpdate();
				try {
					PieceTable pieceTable = document.PieceTable;
					FieldUpdater fieldUpdater = new FieldUpdater(pieceTable);
					fieldUpdater.UpdateFields(UpdateFieldOperationType.Normal);
				}
				finally {
					documentModel.EndUpdate();
				}
			}
			finally {
				document.EndUpdate();
			}
		}
		#endregion
		#region Unlink
		public void Unlink() {
			document.BeginUpdate();
			try {
				DocumentModel documentModel = document.DocumentModel;
				documentModel.BeginUpdate();
				try {
					// This always unlinks the first item, and Count is read again on every pass,
					// so the loop ends only if each Unlink removes that field from this
					// collection.
					while (Count > 0)
						this[0].Unlink();
				}
				finally {
					documentModel.EndUpdate();
				}
			}
			finally {
				document.EndUpdate();
			}
		}
		#endregion
		public Field Create(DocumentRange codeRange) {
			Model.Field field = document.PieceTable.CreateField(codeRange.Start.LogPosition, codeRange.Length);
			// The new model field is looked up here by its index, so positions in this collection
			// must match the piece table's field indices.
			return this[field.Index];
		}
		public Field Create(DocumentPosition start, string code) {
			document.BeginUpdate();
			try {
				// The code text is inserted first, and the range it returns becomes the field
				// code, all within one update bracket.
				DocumentRange range = document.InsertText(start, code);
				return Create(range);
			}
			finally {
				document.EndUpdate();
			}
		}
		public ReadOnlyFieldCollection Get(DocumentRange range) {
			document.CheckValid();
			document.CheckDocumentRange(range);
			NativeDocumentRange normalizedRange = (NativeDocumentRange)range;
			RunIndex rangeStart = normalizedRange.NormalizedStart.Position.RunIndex;
			RunIndex rangeEnd = normalizedRange.NormalizedEnd.Position.RunIndex;
			NativeFieldCollection result = new NativeFieldCollection(document);
			int count = PieceTable.Fields.Count;
			for (int i = 0; i < count; i++) {
				RunIndex fieldStart = PieceTable.Fields[i].FirstRunIndex;
				RunIndex fieldEnd = PieceTable.Fields[i].LastRunIndex;
				// Only fields lying wholly inside the range's run span are kept. For a range over
				// runs 5 to 9, a field on runs 6 to 8 is added and a field on runs 4 to 6 is not.
				if (fieldStart >= rangeStart && fieldEnd <= rangeEnd) {
					NativeField field = new NativeField(document, PieceTable.Fields[i]);
					result.Add(field);
				}
			}
			return result;
		}
		IEnumerator<Field> IEnumerable<Field>.GetEnumerator() {
			return new EnumeratorAdapter<Field, NativeField>(GetEnumerator());
		}
	}
	#endregion
}
