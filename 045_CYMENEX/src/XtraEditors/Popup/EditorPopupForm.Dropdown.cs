/*
 * Hosts a filter-values list inside a checked combo box popup and keeps the owning editor in step
 * with it. Value changes update the owner's edit value and display text, then repaint it. Item
 * lists are copied into the owner's properties. The context-button settings and events of the
 * owner's properties stand in for the list's own.
 */
namespace CYMENEX.XtraEditors.Popup {
	internal class PopupFilterValuesControl : XtraEditors.Filtering.Controls.FilterValuesControl {
		readonly CheckedComboBoxEdit ownerEdit;
		public PopupFilterValuesControl(CheckedComboBoxEdit ownerEdit) {
			this.ownerEdit = ownerEdit;
		}
		internal void UpdateEditValue(object values) {
			// The edit value is synced before the display text, so the text can be built from the
			// new values. Invalidate then repaints the editor with both.
			ownerEdit.SyncEditValue(values);
			ownerEdit.Properties.SyncDisplayText(ownerEdit, values);
			ownerEdit.Invalidate();
		}
		protected internal override void SetItems(Controls.ListBoxItemCollection items) {
			base.SetItems(items);
			// The cast throws InvalidCastException if the collection is not a
			// CheckedListBoxItemCollection.
			ownerEdit.Properties.SetItems((Controls.CheckedListBoxItemCollection)items);
		}
		/// <summary>
		/// Context buttons, their options and their presence are taken from the owner's properties,
		/// not from this list.
		/// </summary>
		public override Utils.ContextItemCollection ContextButtons { get { return ownerEdit.Properties.ContextButtons; } }
		protected internal override bool HasContextButtons { get { return ownerEdit.Properties.HasContextButtons; } }
		public override Utils.SimpleContextItemCollectionOptions ContextButtonOptions { get { return ownerEdit.Properties.ContextButtonOptions; } }
		protected internal override void RaiseContextButtonClick(Utils.ContextItemClickEventArgs e) {
			// Each Raise override runs the list's own handling first and then raises the same
			// event arguments on the owner's properties.
			base.RaiseContextButtonClick(e);
			ownerEdit.Properties.RaiseContextButtonClick(e);
		}
		protected internal override void RaiseContextButtonValueChanged(Utils.ContextButtonValueEventArgs e) {
			base.RaiseContextButtonValueChanged(e);
			ownerEdit.Properties.RaiseContextButtonValueChanged(e);
		}
		protected internal override void RaiseCustomizeContextItem(ViewInfo.ListBoxControlContextButtonCustomizeEventArgs e) {
			base.RaiseCustomizeContextItem(e);
			ownerEdit.Properties.RaiseCustomizeContextItem(e);
		}
	}
}
