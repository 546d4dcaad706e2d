/*
 * Keeps the list of form-field wrappers for one sub-document and exposes it as a read-only
 * collection. InsertCheckBox inserts the field code text at a position and asks the piece table to
 * turn that text into a check box, all inside one update batch. Get builds a detached collection
 * of fresh wrappers for the fields within a range. Add, Remove, Clear and FindByRun let internal
 * code keep the list matched to the model.
 */
#region #Using
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeFormFieldCollection
	public class NativeFormFieldCollection : FormFieldCollection, ReadOnlyFormFieldCollection, ISimpleCollection<FormField>, IEnumerable<FormField> {
		/// <summary>
		/// This literal is placed into the text, and its inserted range is what CreateCheckBox
		/// converts.
		/// </summary>
		const string checkBoxFieldCode = "FORMCHECKBOX";
		readonly NativeSubDocument document;
		readonly List<INativeFormField> innerList = new List<INativeFormField>();
		public NativeFormFieldCollection(NativeSubDocument document) {
			Guard.ArgumentNotNull(document, "document");
			this.document = document;
		}
		PieceTable PieceTable { get { return document.PieceTable; } }
		#region ISimpleCollection<FormField> Members
		FormField ISimpleCollection<FormField>.this[int index] {
			get { return innerList[index]; }
		}
		#endregion
		#region IEnumerable Members
		System.Collections.IEnumerator IEnumerable.GetEnumerator() {
			return ((IEnumerable<FormField>)this).GetEnumerator();
		}
		#endregion
		#region ICollection Members
		IEnumerator<FormField> IEnumerable<FormField>.GetEnumerator() {
			return (IEnumerator<FormField>)innerList.GetEnumerator();
		}
		void ICollection.CopyTo(Array array, int index) {
			((ICollection)innerList).CopyTo(array, index);
		}
		int ICollection.Count { get { return innerList.Count; } }
		bool ICollection.IsSynchronized { get { return ((ICollection)innerList).IsSynchronized; } }
		object ICollection.SyncRoot { get { return ((ICollection)innerList).SyncRoot; } }
		#endregion
		/// <summary>
		/// Linear search returning the first wrapper whose Run equals the given run, or null when
		/// none matches.
		/// </summary>
		internal INativeFormField FindByRun(FormFieldRun run) {
			for (int i = 0; i < innerList.Count; i++)
				if (innerList[i].Run == run)
					return innerList[i];
			return null;
		}
		public void Clear() {
			innerList.Clear();
		}
		internal void Add(INativeFormField field) {
			innerList.Add(field);
		}
		internal void Remove(INativeFormField field) {
			innerList.Remove(field);
		}
		public CheckBox InsertCheckBox(DocumentPosition position) {
			Guard.ArgumentNotNull(position, "position");
			document.CheckValid();
			document.CheckDocumentPosition(position);
			// Remembers the list length so that a wrapper added to innerList during CreateCheckBox
			// can be picked out. With 3 fields before the call, the new one is read from index 3.
			// If the list did not grow, null is returned. EndUpdate runs in finally even when the
			// insertion throws.
			int originalCount = innerList.Count;
			document.BeginUpdate();
			try {
				DocumentRange range = document.InsertText(position, checkBoxFieldCode);
				PieceTable.CreateCheckBox(range.Start.LogPosition, range.Length);
				if (innerList.Count > originalCount)
					return (NativeCheckBox)innerList[originalCount];
				return null;
			}
			finally {
				document.EndUpdate();
			}
		}
		public ReadOnlyFormFieldCollection Get(DocumentRange range) {
			document.CheckValid();
			document.CheckDocumentRange(range);
			// The result is a separate collection of new wrappers over the same runs, so later
			// changes to this list do not alter it.
			NativeFormFieldCollection result = new NativeFormFieldCollection(document);
			int count = innerList.Count;
			for (int i = 0; i < count; i++) {
				INativeFormField field = innerList[i];
				if (field.IsBelongToRange(range))
					result.Add(field.CreateFormField());
			}
			return result;
		}
	}
	#endregion
}
