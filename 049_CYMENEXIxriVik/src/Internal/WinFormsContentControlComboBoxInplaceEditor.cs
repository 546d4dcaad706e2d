/*
 * Shows a drop-down list over a content control in the RichEditControl and sends the picked item
 * back as a list end-edit command. Activate adds the editor to the control, opens its popup and
 * hooks key and mouse events. Deactivate unhooks them, removes the editor and disposes it, so an
 * instance serves one editing session. SetBounds maps the content control's layout-unit bounds on
 * the page under a physical point to pixels at the current zoom.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Office.Layout;
using CYMENEX.Portable.Input;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Internal {
	[System.ComponentModel.DXToolboxItem(false)]
	public class WinFormsContentControlComboBoxInplaceEditor : ComboBoxEdit, IContentControlInplaceEditor {
		readonly RichEditControl control;
		/// <summary>
		/// Scaled copy of the drop-down font, made only when zoom is not 1 and kept so Dispose can
		/// free it.
		/// </summary>
		Font actualFont;
		public WinFormsContentControlComboBoxInplaceEditor(RichEditControl control) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
			Initialize();
		}
		public object Value { get { return GetValue(); } }
		void Initialize() {
			this.Visible = false;
			this.Properties.DropDownRows = 8;
			AppearanceObject panelAppearance = this.Properties.AppearanceDropDown;
			panelAppearance.Font = GetActualFont(panelAppearance.Font);
			panelAppearance.BackColor = Color.White;
			this.SetBackColor(Color.White);
		}
		/// <summary>
		/// At zoom 1 the given font is returned and nothing is created; otherwise only the size is
		/// multiplied, e.g. 8.25 at zoom 2 becomes 16.5.
		/// </summary>
		Font GetActualFont(Font currentFont) {
			float zoomFactor = control.ActiveView.ZoomFactor;
			if (zoomFactor == 1f)
				return currentFont;
			actualFont = new Font(currentFont.FontFamily, currentFont.Size * zoomFactor, currentFont.Style, currentFont.Unit, currentFont.GdiCharSet, currentFont.GdiVerticalFont);
			return actualFont;
		}
		/// <summary>
		/// Copies the popup list box's selection into SelectedIndex first, so the item highlighted
		/// in the open list is returned.
		/// </summary>
		object GetValue() {
			if (PopupForm != null)
				SelectedIndex = PopupForm.ListBox.SelectedIndex;
			return SelectedItem;
		}
		void SubscribeEvents() {
			if (PopupForm != null) {
				PopupForm.KeyDown += OnKeyDown;
				PopupForm.ListBox.MouseUp += OnMouseUp;
			}
		}
		void UnsubscribeEvents() {
			if (PopupForm != null) {
				PopupForm.KeyDown -= OnKeyDown;
				PopupForm.ListBox.MouseUp -= OnMouseUp;
			}
		}
		/// <summary>
		/// Popup keys go to the document's inner control in portable form; copying the args back
		/// lets what it set there reach the popup's event.
		/// </summary>
		void OnKeyDown(object sender, KeyEventArgs e) {
			PortableKeyEventArgs args = e.ToPortable();
			control.InnerControl.OnKeyDown(args);
			e.CopyFrom(args);
		}
		void OnMouseUp(object sender, MouseEventArgs e) {
			ContentControlListEndEditCommand command = control.CreateCommand(RichEditCommandId.ContentControlListEndEdit) as ContentControlListEndEditCommand;
			if (command != null) {
				// Items come from SetAllowedValues as ContentControlListItem; an item of another
				// type would make this cast throw.
				command.ControlListItem = (ContentControlListItem)Value;
				command.ListItemIndex = SelectedIndex;
				command.Execute();
			}
		}
		/// <summary>
		/// bounds.Y comes from the content control's bottom, so subtracting Height puts the
		/// editor's bottom edge there; width follows the scaled width.
		/// </summary>
		public void SetBounds(Rectangle bounds, Point physicalPoint) {
			bounds = GetActualBounds(bounds, physicalPoint);
			int height = Height;
			Location = new Point(bounds.X, bounds.Y - height);
			Width = bounds.Width;
		}

		/// <summary>
		/// Under per-monitor DPI the zoom is divided by the vertical scale, so zoom 1.5 with scale
		/// 1.5 gives 1 and the pixel bounds return unchanged.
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

		/// <summary>
		/// The result holds X, the bottom as Y and the width in screen pixels, with height 0.
		/// </summary>
		Rectangle GetBoundsRelativeToPage(Rectangle originalBounds, Point physicalPoint) {
			DocumentLayoutUnitConverter unitConverter = control.DocumentModel.LayoutUnitConverter;
			Point pageStartPoint = CalculateStartPointOfPage(physicalPoint);
			int x = unitConverter.LayoutUnitsToPixels(pageStartPoint.X + originalBounds.X, unitConverter.ScreenDpiX);
			int y = unitConverter.LayoutUnitsToPixels(pageStartPoint.Y + originalBounds.Bottom, unitConverter.ScreenDpiY);
			int width = unitConverter.LayoutUnitsToPixels(originalBounds.Width, unitConverter.ScreenDpiX);
			return new Rectangle(x, y, width, 0);
		}

		/// <summary>
		/// Undoes the zoom on the page corner plus view offset minus scrolled width, e.g. corner
		/// 100, view 10, scrolled 30 at zoom 2 gives (100+10-30)/2 = 40.
		/// </summary>
		Point CalculateStartPointOfPage(Point physicalPoint) {
			Point pageTopLeftCorner = control.ActiveView.GetPageViewInfoFromPoint(physicalPoint, true).ClientBounds.Location;
			Point viewStart = control.ViewBounds.Location;
			float zoomFactor = control.ActiveView.ZoomFactor;
			int horizontalVisibleWidth = control.ActiveView.HorizontalScrollController.GetPhysicalLeftInvisibleWidth();
			return new Point((int)((pageTopLeftCorner.X + viewStart.X - horizontalVisibleWidth) / zoomFactor), (int)((pageTopLeftCorner.Y + viewStart.Y) / zoomFactor));
		}
		/// <summary>
		/// Math.Round rounds halves to even, so 12.5 becomes 12.
		/// </summary>
		int ApplyZoomFactor(float value, float zoomFactor) {
			return (int)Math.Round(value * zoomFactor);
		}
		public void SetAllowedValues(List<ContentControlListItem> values, ContentControlListItem activeValue) {
			SetAllowedValuesCore(values, activeValue);
		}

		/// <summary>
		/// Items are appended to any already present; the finally ends the update even if Add
		/// throws, and the active value is selected only after the list is filled.
		/// </summary>
		void SetAllowedValuesCore(IList values, object activeValue) {
			ComboBoxItemCollection combobBoxItems = Properties.Items;
			combobBoxItems.BeginUpdate();
			try {
				int count = values.Count;
				for (int i = 0; i < count; i++)
					combobBoxItems.Add(values[i]);
			} finally {
				combobBoxItems.EndUpdate();
			}
			SelectedItem = activeValue;
		}
		public void SetFocus() {
			if (PopupForm != null) {
				// The static flag is set while the popup is shown and focused, then restored to
				// its earlier value even if that throws.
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
		public void Activate() {
			control.Controls.Add(this);
			Parent = control;
			ShowPopup();
			// Subscribing after ShowPopup matters because handlers attach only when PopupForm is
			// not null.
			SubscribeEvents();
		}
		public void Deactivate() {
			UnsubscribeEvents();
			control.Controls.Remove(this);
			// After this the instance cannot be reused.
			Dispose();
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (disposing) {
				if (actualFont != null)
					actualFont.Dispose();
				actualFont = null;
			}
		}
	}
}
