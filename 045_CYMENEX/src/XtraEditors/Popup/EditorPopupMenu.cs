/*
 * Implements a drop-down list popup for text editors. Items come from SetItems, and the form
 * height is the sum of up to 16 item heights. AutoWidth switches between a width fitted to the
 * content and one tied to the editor's width. Selection changes while the popup is open are pushed
 * to the editor or its auto-complete provider. A normal close commits the final value, hides the
 * form and reactivates the owner form if this popup was active.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using CYMENEX.Utils.Win;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.TextEditController;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Filtering;
using CYMENEX.Utils.HitTest;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.ViewInfo;


namespace CYMENEX.XtraEditors.Popup {
	[ToolboxItem(false)]
	public class EditorPopupMenu : EditorPopupForm {
		EditorPopupMenuListBox listBox;
		public EditorPopupMenu(BaseEdit ownerEdit) : base(ownerEdit) {
			// The list box inherits the editor's look and feel, and its appearance and item height
			// are set before it is added to the form.
			ListBox.LookAndFeel.ParentLookAndFeel = Properties.LookAndFeel;
			ListBox.UpdateProperties();
			ListBox.SelectedIndexChanged += OnListBoxSelectedIndexChanged;
#pragma warning disable 0618
			Controls.Add(ListBox);
#pragma warning restore 0618
		}
		protected virtual void OnListBoxSelectedIndexChanged(object sender, EventArgs e) {
			// Selection changes are ignored while hidden and while SetItems refills the list, so
			// clearing and adding items never writes a value to the editor.
			if(!Visible || IsInUpdate) return;
			TextEditController.TextEditController controller = GetController();
			// Live changes pass false to the auto-complete provider, while the commit in
			// ClosePopup passes true. Without a text edit controller the value goes straight to
			// EditValue.
			if(controller != null) controller.AutoCompleteProvider.ProcessAutoCompleteValue(ResultValue, false);
			else OwnerEdit.EditValue = ResultValue;
		}
		public void SetItems(string[] items, int count) {
			IsInUpdate = true;
			var itemcol = ListBox.Items;
			itemcol.Clear();
			// Only the first count entries are copied, so count must not exceed the array length.
			for(int i = 0; i < count; i++)
				itemcol.Add(items[i]);
			IsInUpdate = false;
		}
		bool IsInUpdate { get; set; }
		protected virtual int MaxVisibleItemCount { get { return 16; } }
		protected virtual int DefaultContentWidth { get { return 200; } }
		protected override System.Drawing.Size CalcFormSizeCore() {
			// Only the first 16 items (MaxVisibleItemCount) add to the height. For example, 20
			// items of 18 pixels give 288 pixels, and an empty list is raised to 10 pixels.
			int maxItems = Math.Min(ListBox.ItemCount, MaxVisibleItemCount);
			var vi = (EditorPopupListBoxViewInfo)ListBox.ViewInfo;
			// Template mode is calculated before item sizes are measured.
			vi.CalcTemplateMode();
			int h = 0;
			for(int i = 0; i < maxItems; i++) {
				Size tsz = vi.GetItemSize(i);
				h += tsz.Height;
			}
			if(h < 10) h = 10;
			return CalcFormSize(new Size(DefaultContentWidth, h + vi.GetContentPadding().Vertical));
		}
		public bool AutoWidth { get; set; }
		public override Size CalcFormSize(Size contentSize) {
			// With AutoWidth the 200-pixel default width is replaced by the list box's best width.
			if(AutoWidth)
				contentSize.Width = ListBox.CalcBestWidth(contentSize.Width);
			Size res = base.CalcFormSize(contentSize);
			Size minSize = CalcScaledFormMinimumSize();
			// The result is raised to the scaled minimum on each axis, then capped at the maximum
			// width. The cap is 500 pixels times the horizontal scale factor under AutoWidth, for
			// example 750 at 1.5.
			if(minSize.Width > 0 && res.Width < minSize.Width)
				res.Width = minSize.Width;
			if(minSize.Height > 0 && res.Height < minSize.Height)
				res.Height = minSize.Height;
			int maxWidth = CalcFormMaxWidth();
			if(res.Width > maxWidth)
				res.Width = maxWidth;
			return res;
		}
		protected override Size CalcScaledFormMinimumSize() {
			Size min = CalcInitialFormMinimumSize();
			if(AutoWidth) return ScaleDPI.ScaleSize(min);
			// Without AutoWidth the minimum width is the editor's width, so the popup is never
			// narrower than the editor.
			return new Size(OwnerEdit.Width, ScaleDPI.ScaleVertical(min.Height));
		}
		protected virtual int CalcFormMaxWidth() {
			if(AutoWidth && ScaleDPI.ScaleFactorHorz > 0f)
				return (int)(ScaleDPI.ScaleFactorHorz * 500);
			return int.MaxValue;
		}
		protected override Size CalcInitialFormMinimumSize() {
			Size res = base.CalcInitialFormMinimumSize();
			if(AutoWidth) res.Width = 150;
			return res;
		}
		public EditorPopupMenuListBox ListBox {
			get {
				if(listBox == null)
					listBox = CreateListBox();
				return listBox;
			}
		}
		protected override System.Windows.Forms.Control EmbeddedControl { get { return ListBox; } }
		protected virtual EditorPopupMenuListBox CreateListBox() {
			return new EditorPopupMenuListBox(this);
		}
		protected virtual bool AllowUpdateSelectedItem { get { return true; } }
		[DXCategory("Appearance")]
		public override object ResultValue { get { return ListBox.GetItem(ListBox.SelectedIndex); } }
		TextEditController.TextEditController GetController() {
			return (OwnerEdit as TextEdit)?.EditController;
		}
		protected override void ClosePopup(PopupCloseMode closeMode) {
			TextEditController.TextEditController controller = GetController();
			if(closeMode == PopupCloseMode.Normal) {
				// Only a Normal close commits a value; Cancel and other modes just close.
				if(controller != null) controller.AutoCompleteProvider.ProcessAutoCompleteValue(QueryResultValue(), true);
				else OwnerEdit.EditValue = QueryResultValue();
			}
			if(controller != null) controller.AutoCompleteProvider.OnPopupClosed();
			// Whether this popup is the active form is read before hiding, because hiding it
			// changes the active form.
			bool needActivate = this == Form.ActiveForm;
			HidePopupForm();
			var fc = OwnerEdit.FindForm();
			if(fc != null) {
				fc.RemoveOwnedForm(this);
				if(needActivate)
					fc.Activate();
			}
			base.ClosePopup(closeMode);
		}
	}
}
