/*
 * Popup list for the pattern-style combo box that draws each row's hatch pattern on top of the
 * default drawing and shows a localized tooltip for the row under the mouse. The DrawItem handler
 * fills an inset rectangle with a hatch brush, using the shared color in
 * PatternStyleComboBoxEditProvider. Tooltip text comes from the owning editor's
 * PatternTypeToLocalizedStringTable. The custom view info makes the row painters skip caption
 * text.
 */
namespace CYMENEX.SyvoRia.Forms.Design {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Popup;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.SyvoRia.Model;

	public class PatternStyleComboBoxEditListBox : PopupImageComboBoxEditListBox {
		public PatternStyleComboBoxEditListBox(PopupListBoxForm ownerForm) : base(ownerForm) {
			DrawItem += OnDrawItem;
		}

		private void OnDrawItem(object sender, ListBoxDrawItemEventArgs e) {
			// The default drawing runs first, so the hatch fill below is painted over whatever the
			// default painter produced.
			e.DefaultDraw();
			CYMENEX.Export.Xl.XlPatternType patternType = (CYMENEX.Export.Xl.XlPatternType)((ImageComboBoxItem)e.Item).Value;
			// Solid items get no hatch and keep only the default drawing.
			if (patternType != CYMENEX.Export.Xl.XlPatternType.Solid) {
				HatchStyle pattern;
				// If the pattern type has no entry, TryGetValue leaves pattern at the default
				// HatchStyle value.
				PatternBrushBuilder.BrushHatchStyles.TryGetValue(patternType, out pattern);
				var brush = new HatchBrush(pattern, PatternStyleComboBoxEditProvider.DrawComboBoxEditColor, Color.Empty);
				// Shrinks the bounds by 3 pixels on every side. For example, a 100x20 row becomes
				// a 94x14 fill starting 3,3 inside it.
				var drawRectangle = Rectangle.Inflate(e.Bounds, -3, -3);
				e.Graphics.FillRectangle(brush, drawRectangle);
			}
			e.Handled = true;			
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			int index = IndexFromPoint(e.Location);
			var tooltipController = OwnerEdit.ToolTipController;
			// With no tooltip controller on the editor, no hints are shown.
			if (tooltipController == null)
				return;
			// A negative index means the pointer is over no item, so any visible hint is hidden.
			if (index < 0) {
				tooltipController.HideHint();
				return;
			}   
			var tooltipText = GetToolTipText(index);
			if (!string.IsNullOrEmpty(tooltipText))
				tooltipController.ShowHint(tooltipText, PointToScreen(e.Location));
			else
				tooltipController.HideHint();
		}

		/// <summary>
		/// Returns null when the owner is not a PatternStyleImageComboBoxEdit, when it has no
		/// table, or when the table lacks the item's pattern type. OnMouseMove hides the hint in
		/// each of these cases.
		/// </summary>
		private string GetToolTipText(int itemIndex) {
			var owner = OwnerEdit as PatternStyleImageComboBoxEdit;
			if (owner == null)
				return null;
			Dictionary<CYMENEX.Export.Xl.XlPatternType, string> patternTypeToLocalizedStringTable = owner.PatternTypeToLocalizedStringTable;
			if (patternTypeToLocalizedStringTable == null)
				return null;
			CYMENEX.Export.Xl.XlPatternType patternType = (CYMENEX.Export.Xl.XlPatternType)((ComboBoxItem)owner.Properties.Items[itemIndex]).Value;
			string localizedPatternStyle;
			return patternTypeToLocalizedStringTable.TryGetValue(patternType, out localizedPatternStyle) ? localizedPatternStyle : null;
		}

		/// <summary>
		/// Hides any hint when the pointer leaves the list.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			var tooltipController = OwnerEdit.ToolTipController;
			if (tooltipController != null)
				tooltipController.HideHint();
		}

		protected override BaseStyleControlViewInfo CreateViewInfo() {
			return new PatternStyleEditPopupImageComboBoxEditListBoxViewInfo(this);
		}
	}
}
