/*
 * Configures the drop-down of a checked combo box from its repository settings. The OK button, the
 * close-button style and sizing all come from those settings. The popup's width comes from the
 * blob form size rather than the base container calculation.
 */
using System.Drawing;

namespace CYMENEX.XtraEditors.Popup {
	public class CheckedPopupContainerForm : PopupContainerForm {
		public CheckedPopupContainerForm(PopupContainerEdit ownerEdit) : base(ownerEdit) {
			CreateSeparatorLine();
		}
		/// <summary>
		/// Button setup is routed through UpdatePopupButtons, so it reads the checked combo box
		/// properties.
		/// </summary>
		protected override void SetupButtons() { UpdatePopupButtons(); }
		internal void UpdatePopupButtons() {
			// The method returns without changes when the owner's properties are not those of a
			// checked combo box.
			var prop = OwnerEdit?.Properties as Repository.RepositoryItemCheckedComboBoxEdit;
			if(prop == null)
				return;
			fShowOkButton = prop.ShowButtons;
			// The close button is drawn Hot when the button panel is shown, Static without it, and
			// None when the close button is turned off.
			if(prop.ShowPopupCloseButton)
				fCloseButtonStyle = prop.ShowButtons ? BlobCloseButtonStyle.Hot : BlobCloseButtonStyle.Static;
			else fCloseButtonStyle = BlobCloseButtonStyle.None;
			AllowSizing = prop.PopupSizeable;
			// With no sizing, no OK button and no close button, the size bar is hidden because
			// nothing would be placed on it.
			if(!AllowSizing && !fShowOkButton && fCloseButtonStyle == BlobCloseButtonStyle.None)
				ViewInfo.ShowSizeBar = false;
		}
		protected override Size CalcPopupContainerFormSize() {
			var r = base.CalcPopupContainerFormSize();
			// Only the width is replaced; the height from the base calculation is kept.
			r.Width = CalcBlobFormSize().Width;
			return r;
		}
	}
}
