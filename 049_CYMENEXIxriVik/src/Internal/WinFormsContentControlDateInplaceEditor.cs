/*
 * Shows a date picker over a content control in the RichEditControl and sends the accepted date
 * back as a date end-edit command. Activate adds the editor to the control and opens its popup;
 * Deactivate removes and disposes it. SetBounds places it with the same page-to-pixel and zoom
 * mapping as the combo box editor, but moves it without resizing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Internal {
	[System.ComponentModel.DXToolboxItem(false)]
	public class WinFormsContentControlDateInplaceEditor : DateEdit, IContentControlInplaceEditor {
		readonly RichEditControl control;
		public WinFormsContentControlDateInplaceEditor(RichEditControl control) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
			Initialize();
		}
		public object Value { get { return String.Empty; } }
		void Initialize() {
			this.Visible = false;
			this.Properties.AppearanceDropDown.BackColor = Color.White;
			this.SetBackColor(Color.White);
		}
		/// <summary>
		/// Runs after the base accepts the popup value; val must be a boxed DateTime, since null or
		/// another type makes the cast throw, and the command runs only if CreateCommand yields the
		/// date end-edit type.
		/// </summary>
		protected override void AcceptPopupValue(object val) {
			base.AcceptPopupValue(val);
			ContentControlDateEndEditCommand command = control.CreateCommand(RichEditCommandId.ContentControlDateEndEdit) as ContentControlDateEndEditCommand;
			if (command != null) {
				command.DateTime = (DateTime)val;
				command.Execute();
			}
		}
		/// <summary>
		/// Only the location changes: the bottom edge meets the content control's bottom, and width
		/// stays the editor's own.
		/// </summary>
		public void SetBounds(Rectangle bounds, Point physicalPoint) {
			bounds = GetActualBounds(bounds, physicalPoint);
			this.Location = new Point(bounds.X, bounds.Y - Height);
		}
		/// <summary>
		/// If zoom, after dividing by the vertical scale under per-monitor DPI, is exactly 1, the
		/// pixel bounds come back unchanged; otherwise each value is scaled and rounded half to
		/// even.
		/// </summary>
		Rectangle GetActualBounds(Rectangle originalBounds, Point physicalPoint) {
			float zoomFactor = control.ActiveView.ZoomFactor;
			originalBounds = GetBoundsRelativeToPage(originalBounds, physicalPoint);
			if (Utils.DPI.DpiAwarenessHelper.Default.IsPerMonitor())
				zoomFactor /= control.ScaleDPI.ScaleFactorVert;
			if (zoomFactor == 1f)
				return originalBounds;
			int x = ApplyZoomFactor(originalBounds.X, zoomFactor);
			int y = ApplyZoomFactor(originalBounds.Y, zoomFactor);
			int width = ApplyZoomFactor(originalBounds.Width, zoomFactor);
			int height = ApplyZoomFactor(originalBounds.Height, zoomFactor);
			return new Rectangle(x, y, width, height);
		}
		Rectangle GetBoundsRelativeToPage(Rectangle originalBounds, Point physicalPoint) {
			DocumentLayoutUnitConverter unitConverter = control.DocumentModel.LayoutUnitConverter;
			Point pageStartPoint = CalculateStartPointOfPage(physicalPoint);
			int x = unitConverter.LayoutUnitsToPixels(pageStartPoint.X + originalBounds.X, unitConverter.ScreenDpiX);
			int y = unitConverter.LayoutUnitsToPixels(pageStartPoint.Y + originalBounds.Bottom, unitConverter.ScreenDpiY);
			// Width and height are 0 because only the position is used.
			return new Rectangle(x, y, 0, 0);
		}
		Point CalculateStartPointOfPage(Point physicalPoint) {
			Point pageTopLeftCorner = control.ActiveView.GetPageViewInfoFromPoint(physicalPoint, true).ClientBounds.Location;
			Point viewStart = control.ViewBounds.Location;
			float zoomFactor = control.ActiveView.ZoomFactor;
			int horizontalVisibleWidth = control.ActiveView.HorizontalScrollController.GetPhysicalLeftInvisibleWidth();
			// Page corner plus view offset minus scrolled width, divided by zoom, gives unzoomed
			// coordinates.
			return new Point((int)((pageTopLeftCorner.X + viewStart.X - horizontalVisibleWidth) / zoomFactor), (int)((pageTopLeftCorner.Y + viewStart.Y) / zoomFactor));
		}
		int ApplyZoomFactor(float value, float zoomFactor) {
			return (int)Math.Round(value * zoomFactor);
		}
		public void SetFocus() {
			if (PopupForm != null) {
				bool suppressClosePopupForm = PopupHelper.SuppressClosePopupForm;
				PopupHelper.SuppressClosePopupForm = true;
				try {
					PopupForm.Visible = true;
					PopupForm.Focus();
				} finally {
					PopupHelper.SuppressClosePopupForm = suppressClosePopupForm;
				}
			}
		}
		/// <summary>
		/// No events are hooked here; the picked date is handled in AcceptPopupValue.
		/// </summary>
		public void Activate() {
			control.Controls.Add(this);
			Parent = control;
			ShowPopup();
		}
		public void Deactivate() {
			control.Controls.Remove(this);
			// Disposing means each activation needs a new instance.
			Dispose();
		}
		public void SetAllowedValues(List<ContentControlListItem> values, ContentControlListItem activeValue) { }
	}
}
