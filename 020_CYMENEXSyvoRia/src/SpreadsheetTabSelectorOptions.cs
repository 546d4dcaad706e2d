/*
 * Holds the sheet tab selector's visibility; the setter ignores equal values and otherwise passes
 * the property name, old value and new value to OnChanged.
 */
using CYMENEX.Utils.Serializing;
using System.ComponentModel;

namespace CYMENEX.SyvoRia {
	public class SpreadsheetTabSelectorOptions : SpreadsheetNotificationOptions {
		const SpreadsheetElementVisibility defaultVisibility = SpreadsheetElementVisibility.Default;
		internal const string PropertyName_Visibility = "Visibility";
		SpreadsheetElementVisibility visibility;
		[System.ComponentModel.DescriptionAttribute("Gets or sets a value that indicates whether the Sheet Tab Selector of the SpreadsheetControl should be displayed or hidden.")]
		[XtraSerializableProperty]
		[NotifyParentProperty(true)]
		public SpreadsheetElementVisibility Visibility { get { return visibility; } set { if(Visibility == value) return; SpreadsheetElementVisibility oldValue = visibility; visibility = value; OnChanged(PropertyName_Visibility, oldValue, value); } }
		/// <summary>
		/// Serialization stores Visibility only when it differs from Default, so a reset value
		/// leaves nothing stored.
		/// </summary>
		protected internal virtual bool ShouldSerializeVisibility() { return visibility != SpreadsheetElementVisibility.Default; }
		protected internal virtual void ResetVisibility() { Visibility = SpreadsheetElementVisibility.Default; }
		/// <summary>
		/// Resetting goes through the Visibility setter, so a change notification fires only if the
		/// value was not already Default.
		/// </summary>
		protected override void ResetCore() {
			ResetVisibility();
		}
	}
}
