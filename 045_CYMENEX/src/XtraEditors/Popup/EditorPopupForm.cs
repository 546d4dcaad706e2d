/*
 * Provides a base popup window for editors, shown as a topmost form owned by the editor's form.
 * ShowPopupForm sizes the form first, then positions it under or over the text area, shows it, and
 * tells a service object. Closing only notifies that service; subclasses hide the form and commit
 * values. A client size the user sets by dragging is cached and reused on later openings. The
 * shadow window counts as a child popup, so clicks on it are not treated as outside clicks.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using CYMENEX.Utils.Win;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.TextEditController;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Filtering;
using CYMENEX.Utils.HitTest;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.ViewInfo;


namespace CYMENEX.XtraEditors.Popup {
	public class EditorPopupForm : SimplePopupBaseForm, ISupportTopMost, IPopupControl, IPopupOwnerProvider {
		public EditorPopupForm(BaseEdit ownerEdit)
			: base(ownerEdit) {
		}
		public override object ResultValue { get { return null; } }
		/// <summary>
		/// With no cached size, the content size starts at 200 by 200 before CalcFormSize adjusts
		/// it.
		/// </summary>
		protected override Size CalcFormSizeCore() { return CalcFormSize(new Size(200, 200)); }
		protected virtual Size CalcInitialFormMinimumSize() { return new Size(200, 30); }
		protected override CYMENEX.Utils.FormShadow.PopupFormShadow CreatePopupFormShadow() {
			var res = base.CreatePopupFormShadow();
			// Resizing through the shadow is allowed. The owner editor stays the active control
			// while the shadow is used.
			res.AllowResizeViaShadows = true;
			res.ForcedActiveControl = OwnerEdit;
			return res;
		}
		protected override Size DefaultMinFormSize { get { return new Size(100, 50); } }
		protected System.Drawing.Size? CachedClientSize { get; private set; }
		public Rectangle? TextBounds { get; set; }
		public override void ShowPopupForm() {
			// The size is set before the location is computed, because CalcLocation uses Size to
			// decide whether the popup fits below the text or must go above it.
			UpdateFormSize();
			var ownerForm = OwnerEdit.FindForm();
			if(ownerForm != null) {
				ownerForm.AddOwnedForm(this);
			}
			// The minimum size is cleared while positioning and showing, then set to the scaled
			// minimum after the base show.
			MinimumSize = Size.Empty;
			ForceCreateHandle();
			CalcLocation();
			UpdateViewInfo(null);
			base.ShowPopupForm();
			MinimumSize = CalcScaledFormMinimumSize();
			ServiceObject?.PopupShowing(this);
			Point textBounds = GetPopupTopLocation();
			// The resize direction points away from the text anchor. For example, a popup opened
			// below and to the right of the text origin gets Bottom plus Right, and one flipped
			// above gets Top.
			CYMENEX.Utils.FormShadow.ShadowResizeDirection direction = (Location.X < textBounds.X ? CYMENEX.Utils.FormShadow.ShadowResizeDirection.Left : CYMENEX.Utils.FormShadow.ShadowResizeDirection.Right);
			direction |= (Location.Y < textBounds.Y ? CYMENEX.Utils.FormShadow.ShadowResizeDirection.Top : CYMENEX.Utils.FormShadow.ShadowResizeDirection.Bottom);
			if(PopupShadow != null)
				PopupShadow.ResizeDirection = direction;
		}
		protected void CalcLocation() {
			Point textBounds = GetPopupTopLocation();
			Point cb = GetPopupBottomLocation();
			Location = ControlUtils.CalcLocation(cb, textBounds, Size);
			// Under per-monitor DPI awareness the form is made visible at opacity 0 and placed a
			// second time. The final location is then computed after the window is shown, and the
			// interim placement is never seen.
			if(DpiAwarenessHelper.Default.IsPerMonitor()) {
				Opacity = 0;
				Visible = true;
				Location = ControlUtils.CalcLocation(cb, textBounds, Size);
				Opacity = 1;
			}
		}
		protected virtual Size CalcScaledFormMinimumSize() { return ScaleDPI.ScaleSize(CalcInitialFormMinimumSize()); }
		/// <summary>
		/// The anchor is the text area's top-left in screen coordinates, or the editor's own
		/// top-left when TextBounds is not set.
		/// </summary>
		protected virtual Point GetPopupTopLocation() { return OwnerEdit.PointToScreen(TextBounds.HasValue ? TextBounds.Value.Location : Point.Empty); }
		protected override bool ShouldUseFormShadow() {
			if(!CanShowShadow)
				return false;
			return !(WindowsFormsSettings.PopupShadowStyle == PopupShadowStyle.None);
		}
		protected override bool ShouldShowShadowInDesignMode { get { return true; } }
		protected virtual Point GetPopupBottomLocation() {
			// Without TextBounds the bottom anchor is the editor's bottom-left corner.
			Point res = TextBounds.HasValue ?
				new Point(TextBounds.Value.X, TextBounds.Value.Bottom) :
				new Point(0, OwnerEdit.Height);
			return OwnerEdit.PointToScreen(res);
		}
		protected override void OnResizeEnd(EventArgs e) {
			base.OnResizeEnd(e);
			// The size the user dragged to is kept, so the next ShowPopupForm reuses it instead of
			// recomputing. Focus then goes back to the editor.
			CachedClientSize = ClientSize;
			OwnerEdit.Focus();
		}
		void UpdateFormSize() {
			ClientSize = CachedClientSize.HasValue ?
				CachedClientSize.Value :
				CalcFormSizeCore();
		}
		bool ISupportTopMost.IsTopMost { get { return true; } }
		/// <summary>
		/// The minimum popup width equals the editor's current width.
		/// </summary>
		protected override Size PopupFormMinSize { get { return new Size(OwnerEdit.Width, 50); } }
		protected internal virtual void ClosePopupCore(PopupCloseMode closeMode) {
			ClosePopup(closeMode);
		}
		protected override void CancelPopup() {
		}
		protected override void ClosePopup(PopupCloseMode closeMode) {
			// The base form closes nothing here; it only reports to the service. Subclasses such
			// as the popup menu hide the form before calling this.
			ServiceObject?.PopupClosed(this);
		}
		protected override void DestroyPopupForm() {
		}
		protected override bool IsImeInProgress { get { return false; } }
		public override AppearanceObject AppearanceDropDown { get { return Appearance; } }
		public override CYMENEX.XtraEditors.Controls.PopupBorderStyles PopupBorderStyle { get { return CYMENEX.XtraEditors.Controls.PopupBorderStyles.Default; } }
		Control IPopupControl.PopupWindow { get { return this; } }
		bool IPopupControl.SuppressOutsideMouseClick { get { return false; } }
		Control IPopupControl.ChildPopupWindow { get { return null; } set { } }
		void IPopupControl.ClosePopup() {
			ClosePopupCore(PopupCloseMode.Immediate);
		}
		bool IPopupControl.AllowMouseClick(Control control, Point mousePosition) {
			return AllowMouseClick(control, mousePosition);
		}
		bool IPopupControl.IsChildPopup(Form childForm, Form parentForm) { return false; }
		Control IPopupOwnerProvider.Owner { get { return OwnerEdit; } }
		bool IPopupOwnerProvider.IsChildPopup(IntPtr handle) {
			// Only the shadow's window handle counts as a child. A null shadow or a zero handle
			// gives false.
			if(PopupShadow == null)
				return false;
			IntPtr current = PopupShadow.Handle;
			return current != IntPtr.Zero && current == handle;
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			// The service is told the popup closed after base disposal as well, so it still hears
			// of popups that are disposed without going through ClosePopup.
			ServiceObject?.PopupClosed(this);
		}
	}
}
