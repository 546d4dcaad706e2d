/*
 * Provides the list box shown inside an editor popup menu. Keyboard and mouse input on it close
 * the owning popup form. Enter and a left click on an item commit the choice; Escape cancels it.
 * The list box never takes focus. Hot tracking stays off until the mouse first moves. It also
 * measures item widths and minimum item heights for the owning form's size calculation.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.ViewInfo;


namespace CYMENEX.XtraEditors.Popup {
	[ToolboxItem(false)]
	public class EditorPopupMenuListBox : ListBoxControl {
		public EditorPopupMenuListBox(EditorPopupForm ownerForm) {
			OwnerForm = ownerForm;
			// Turning off UserMouse lets the standard mouse processing run for this control.
			base.SetStyle(ControlStyles.UserMouse, false);
			BorderStyle = BorderStyles.NoBorder;
			HotTrackItems = false;
			this.UseDisabledStatePainter = false;
		}
		public virtual void ProcessKeyDown(KeyEventArgs e) {
			// Enter commits and returns without passing the key to the list. Escape cancels and
			// still passes the key on to OnKeyDown.
			if(e.KeyData == Keys.Enter) {
				ClosePopup(PopupCloseMode.Normal);
				return;
			}
			if(e.KeyData == Keys.Escape) {
				ClosePopup(PopupCloseMode.Cancel);
			}
			OnKeyDown(e);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			// Hot tracking starts off in the constructor and is switched on only here. An item
			// that happens to lie under the cursor when the popup opens is therefore not
			// highlighted until the mouse moves.
			HotTrackItems = AllowHotTrackItems;
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			DXMouseEventArgs ee = DXMouseEventArgs.GetMouseArgs(e);
			base.OnMouseUp(ee);
			if(e.Button == MouseButtons.Left) {
				// A left release over an item that no handler marked as handled commits the
				// selection. Releases elsewhere only free the mouse capture.
				if(!ee.Handled && ViewInfo.GetItemInfoByPoint(e.Location) != null) {
					Capture = false;
					ClosePopup(PopupCloseMode.Normal);
					return;
				}
				else Capture = false;
			}
		}
		public virtual int CalcItemWidth(GraphicsInfo gInfo, object item) {
			string displayText = GetItemText(item);
			// One pixel is added to the measured text width, and the item painter's horizontal
			// padding is added on top. For example, 80 pixels of text with 6 pixels of padding
			// gives 87.
			int textWidth = PaintAppearance.CalcTextSize(gInfo.Cache, PaintAppearance.GetStringFormat(ViewInfo.DefaultTextOptions), displayText, 0).ToSize().Width + 1;
			return textWidth + ViewInfo.ListBoxItemPainter.GetHorzPadding(ViewInfo.ListBoxItemInfoArgs);
		}
		protected virtual string GetItemText(object item) {
			return item.ToString();
		}
		protected override CYMENEX.XtraEditors.ViewInfo.BaseStyleControlViewInfo CreateViewInfo() {
			return new EditorPopupListBoxViewInfo(this);
		}
		protected virtual AppearanceObject PaintAppearance {
			get {
				// The painted appearance is used once the view info exists, and the plain
				// Appearance before that.
				if(ViewInfo != null)
					return ViewInfo.PaintAppearance;
				return Appearance;
			}
		}
		protected override void OnVisibleRowCountChanged(object sender, EventArgs e) {
			base.OnVisibleRowCountChanged(sender, e);
			OnVisibleRowCountChanged();
		}
		protected internal virtual bool IsMeasureItemAssigned { get { return false; } }
		protected internal virtual bool IsItemAutoHeight { get { return false; } }
		protected internal void UpdateProperties() {
			ViewInfo.UpdateAppearances();
			HighlightedItemStyle = GetHighlightedItemStyle();
			ShowToolTipForTrimmedText = ShouldShowToolTipForTrimmedText();
			// The current item height is kept if it is larger, and raised to the view info's
			// minimum otherwise.
			ItemHeight = Math.Max(ViewInfo.CalcItemMinHeight(), ItemHeight);
			ItemAutoHeight = IsItemAutoHeight;
			ViewInfo.UpdatePaintersCore();
		}
		protected override void DoDpiChangeAfterParent() {
			base.DoDpiChangeAfterParent();
			// After a DPI change the height is reset to the minimum, so any larger height set
			// earlier is dropped.
			ItemHeight = ViewInfo.CalcItemMinHeight();
		}
		protected internal int CalcBestWidth(int height) { return ((EditorPopupListBoxViewInfo)ViewInfo).CalcBestWidth(height); }
		protected virtual HighlightStyle GetHighlightedItemStyle() {
			return HighlightStyle.Default;
		}
		protected virtual CYMENEX.Utils.DefaultBoolean ShouldShowToolTipForTrimmedText() {
			return CYMENEX.Utils.DefaultBoolean.Default;
		}
		[Browsable(false)]
		public BaseEdit OwnerEdit {
			get {
				// The result is null when the list has no owner form.
				if(OwnerForm != null)
					return OwnerForm.OwnerEdit;
				return null;
			}
		}
		protected virtual void OnVisibleRowCountChanged() {
		}
		protected override bool CanFocusListBox { get { return false; } }
		protected virtual bool AllowHotTrackItems { get { return true; } }
		protected virtual void ClosePopup(PopupCloseMode mode) {
			OwnerForm.ClosePopupCore(mode);
		}
		public EditorPopupForm OwnerForm { get; private set; }
	}
}
