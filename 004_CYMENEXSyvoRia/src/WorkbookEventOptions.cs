/*
 * Holds one notification option that decides whether certain events are also raised for changes
 * made through the API. The setter raises OnChanged only when the value actually changes. The
 * serialization helpers treat false as the default, and reset uses the same helper.
 */
using System.ComponentModel;
namespace CYMENEX.SyvoRia {
	public class WorkbookEventOptions : SpreadsheetNotificationOptions {
		bool raiseOnModificationsViaAPI = false;
		[Description("Gets or sets whether to raise certain events when changes are made via an API. Normally, these events are fired only when the document is modified by using the control UI.")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool RaiseOnModificationsViaAPI {
			get { return raiseOnModificationsViaAPI; }
			set {
				if(raiseOnModificationsViaAPI == value) return;
				bool oldValue = raiseOnModificationsViaAPI;
				raiseOnModificationsViaAPI = value;
				OnChanged("RaiseOnModificationsViaAPI", oldValue, value);
			}
		}
		#region Serialization
#pragma warning disable IDE1006 // Naming Styles
		/// <summary>
		/// Returns true only when the value is true, which means it differs from its false default
		/// and needs saving.
		/// </summary>
		internal bool ShouldSerializeRaiseOnModificationsViaAPI() {
#pragma warning restore IDE1006 // Naming Styles
			return RaiseOnModificationsViaAPI;
		}
#pragma warning disable IDE1006 // Naming Styles
		internal void ResetRaiseOnModificationsViaAPI() {
#pragma warning restore IDE1006 // Naming Styles
			RaiseOnModificationsViaAPI = false;
		}
		#endregion
		/// <summary>
		/// Resets only this class's property and does not call base.ResetCore.
		/// </summary>
		protected internal override void ResetCore() {
			ResetRaiseOnModificationsViaAPI();
		}
	}
}
