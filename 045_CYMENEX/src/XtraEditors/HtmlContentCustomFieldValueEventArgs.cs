/*
 * Event arguments with a property name and a value that a handler may replace. SetArgs loads both
 * fields. GetValueAndCleanUp returns the value and nulls both fields, leaving the instance ready
 * to be filled again.
 */
using CYMENEX.XtraEditors.Controls;
using System;

namespace CYMENEX.XtraEditors {
	public class HtmlContentCustomFieldValueEventArgs: EventArgs {
		public HtmlContentCustomFieldValueEventArgs() : this(string.Empty, null) { }
		public HtmlContentCustomFieldValueEventArgs(string properyName, object value) {
			Value = value;
			PropertyName = properyName;
		}
		public string PropertyName { get; protected set; }
		public object Value { get; set; }
		protected internal void SetArgs(string propertyName, object value) {
			PropertyName = propertyName;
			Value = value;
		}
		protected internal object GetValueAndCleanUp() {
			object res = Value;
			Value = null;
			PropertyName = null;
			return res;
		}
	}
}
