/*
 * Display-text event arguments extended with a property name. SetArgs refills an existing instance
 * with a name, a value and a text, so one instance can be reused.
 */
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors {
	public class HtmlContentCustomDisplayTextEventArgs: CustomDisplayTextEventArgs {
		public HtmlContentCustomDisplayTextEventArgs() : this(string.Empty, null, string.Empty) { }
		public HtmlContentCustomDisplayTextEventArgs(string properyName, object value, string displayText) : base(value, displayText) {
			PropertyName = properyName;
		}
		public string PropertyName { get; internal set; }
		protected internal void SetArgs(string properyName, object value, string displayText) {
			PropertyName = properyName;
			SetValue(value);
			DisplayText = displayText;
		}
	}
}
