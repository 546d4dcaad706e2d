/*
 * Cancelable event data carrying a field name; the caller sets the initial Cancel value.
 */
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
	public class HtmlContentEditorShowingEventArgs: CancelEventArgs {
		public HtmlContentEditorShowingEventArgs(string fieldName, bool cancel): base(cancel) {
			FieldName = fieldName;
		}
		public string FieldName { get; }
	}
}
