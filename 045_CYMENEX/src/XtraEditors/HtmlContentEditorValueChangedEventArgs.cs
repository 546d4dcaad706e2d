/*
 * Read-only event data pairing a field name with a value, both fixed at construction.
 */
using System;

namespace CYMENEX.XtraEditors {
	public class HtmlContentEditorValueChangedEventArgs: EventArgs {
		string fieldName;
		object value;
		public HtmlContentEditorValueChangedEventArgs(string fieldName, object value) {
			this.fieldName = fieldName;
			this.value = value;
		}
		public string FieldName {
			get {
				return fieldName;
			}
		}
		public object Value {
			get {
				return value;
			}
		}
	}
}
