using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Popup;
	using CYMENEX.XtraEditors.Popups;
	using CYMENEX.XtraEditors.Repository;
	using CYMENEX.Utils;
	using CYMENEX.XtraEditors.ToolboxIcons;
	using CYMENEX.Utils.Design;

	/// <summary>
	/// Represents a DateTimeOffsetEdit editor control.
	/// </summary>
	[
	DXToolboxItem(ToolboxItemKind.None),
	Designer("CYMENEX.XtraEditors.Design.DateTimeOffsetEditDesigner, CYMENEX.XtraEditors.Design", "System.ComponentModel.Design.IDesigner, System, Version=4.0.0.0, Culture=neutral"),
	Description("Allows an end-user to edit DateTimeOffset values."),
	ToolboxTabName("DX.24.1: Common Controls"),
	ToolboxBitmap(typeof(ToolboxIconsRootNS), "DateTimeOffsetEdit.bmp")
	]
	public class DateTimeOffsetEdit : BaseSpinEdit {
		/// <summary>
		/// Creates and initializes a new DateTimeOffsetEdit editor instance.
		/// </summary>
		public DateTimeOffsetEdit()
			: base() {
			this.InitEditValue();
		}
		/// <summary>
		/// Initializes the spin editor's starting value.
		/// </summary>
		protected virtual void InitEditValue() {
			// The editor starts with no value rather than a default date, which matches
			// DefaultValue(null) on EditValue.
			fOldEditValue = fEditValue = null;
		}
		/// <summary>
		/// For internal use only. Gets a value indicating the type name of the current editor.
		/// </summary>
		[Browsable(false)]
		public override string EditorTypeName { get { return "DateTimeOffsetEdit"; } }
		/// <summary>
		/// Provides access to a RepositoryItemDateTimeOffsetEdit object that stores core editor settings.
		/// </summary>
		[
		DXCategory("Properties"),
		Description("Provides access to a RepositoryItemDateTimeOffsetEdit object that stores core editor settings."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		CYMENEX.Utils.Design.SmartTagSearchNestedProperties
		]
		public new RepositoryItemDateTimeOffsetEdit Properties { get { return base.Properties as RepositoryItemDateTimeOffsetEdit; } }

		/// <summary>
		/// Text cannot be set and is hidden from binding, so the value can only be changed through
		/// EditValue or DateTimeOffset.
		/// </summary>
		[Browsable(false), Bindable(false)]
		public override string Text { get { return base.Text; } set { } }

		/// <summary>
		/// EditValue is always serialized, even when it is null.
		/// </summary>
		bool ShouldSerializeEditValue() {
			return true;
		}
		/// <summary>
		/// Gets or sets the current editor value. Use this property to bind an editor to a data source field. To manually set the editor value in code, use the DateTimeOffsetEdit.DateTimeOffset property instead.
		/// </summary>
		[DXCategory("Appearance"),
		Description("Gets or sets the current editor value. Use this property to bind an editor to a data source field. To manually set the editor value in code, use the DateTimeOffsetEdit.DateTimeOffset property instead."),
		DefaultValue(null)]
		public override Object EditValue {
			get {
				return base.EditValue;
			}
			set {
				base.EditValue = value;
			}
		}

		/// <summary>
		/// Null, and any value that cannot be parsed, map to DateTimeOffset.MinValue, so this
		/// getter never throws and never returns null.
		/// </summary>
		private static DateTimeOffset ConvertObjectToDateTimeOffset(Object val) {
			if(val == null)
				return DateTimeOffset.MinValue;
			if(val is DateTimeOffset)
				return (DateTimeOffset)val;
			// A DateTime gets its offset from its Kind: local time uses the local zone offset, and
			// UTC or unspecified time is handled by the DateTimeOffset constructor rules.
			if(val is DateTime)
				return new DateTimeOffset((DateTime)val);
			// A TimeSpan is read as ticks counted from the minimum date, at zero offset.
			if(val is TimeSpan)
				return new DateTimeOffset(((TimeSpan)val).Ticks, TimeSpan.Zero);
			try {
				// Any other type is parsed from its string form in the current culture. A parse
				// failure is swallowed and ends in MinValue.
				return DateTimeOffset.Parse(val.ToString());
			} catch {
			}
			return DateTimeOffset.MinValue;
		}

		/// <summary>
		/// Gets or sets the current DateTimeOffsetEdit editor value.
		/// </summary>
		[DXCategory("Appearance"),
		Description("Gets or sets the current DateTimeOffsetEdit editor value."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual DateTimeOffset DateTimeOffset {
			get {
				return ConvertObjectToDateTimeOffset(this.EditValue);
			}
			set {
				this.EditValue = value;
			}
		}

		protected override void OnEditValueChanged() {
			base.OnEditValueChanged();
			TrySyncEditValueWithPopup();
		}
		/// <summary>
		/// Keeps an open popup's calendar in step with value changes made from code. A null
		/// EditValue shows as MinValue.
		/// </summary>
		protected virtual void TrySyncEditValueWithPopup() {
			if(PopupForm == null || !PopupForm.Visible)
				return;
			((TouchPopupDateTimeOffsetEditForm)PopupForm).SetDate(DateTimeOffset);
		}
		protected override PopupBaseForm CreatePopupForm() {
			return new TouchPopupDateTimeOffsetEditForm(this);
		}

		/// <summary>
		/// Returns the TouchPopupDateTimeOffsetEditForm class instance, which is the currently used editor's popup form.
		/// </summary>
		/// <returns> If a popup form is ready to use, a TouchPopupDateTimeOffsetEditForm class instance representing this form.
		/// If the popup form hasn't been prepared yet, null.</returns>
		public new TouchPopupDateTimeOffsetEditForm GetPopupEditForm() { return base.GetPopupEditForm() as TouchPopupDateTimeOffsetEditForm; }
		/// <summary>
		/// Opens the Popup window of the DateTimeOffsetEdit control.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always)]
		public override void ShowPopup() { base.ShowPopup(); }
		/// <summary>
		/// Closes the Popup window of the DateTimeOffsetEdit control.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always)]
		public override void ClosePopup() { base.ClosePopup(); }
		/// <summary>
		/// Cancels the Popup window of the DateTimeOffsetEdit control.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always)]
		public override void CancelPopup() { base.CancelPopup(); }
		/// <summary>
		/// Refreshes the current editor value.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always)]
		public override void RefreshEditValue() { base.RefreshEditValue(); }

		/// <summary>
		/// Fires when the editor drop-down menu is about to close. Allows you to set the Cancel property to true to keep this menu open. Does not occur when a user clicks outside the editor or switches to another application. See the RepositoryItemPopupBase.QueryCloseUp event for more details.
		/// </summary>
		[
		Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always),
		Description("Fires when the editor drop-down menu is about to close. Allows you to set the Cancel property to true to keep this menu open. Does not occur when a user clicks outside the editor or switches to another application. See the RepositoryItemPopupBase.QueryCloseUp event for more details."),
		DXCategory("Events")
		]
		public override event System.ComponentModel.CancelEventHandler QueryCloseUp { add { Properties.QueryCloseUp += value; } remove { Properties.QueryCloseUp -= value; } }
		/// <summary>
		/// Occurs after the editor shows its drop-down menu. Do not invoke any message boxes within this event handler.
		/// </summary>
		[
		Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always),
		Description("Occurs after the editor shows its drop-down menu. Do not invoke any message boxes within this event handler."),
		DXCategory("Events")
		]
		public override event System.EventHandler Popup { add { Properties.Popup += value; } remove { Properties.Popup -= value; } }
		/// <summary>
		/// Fires when the editor is about to open its drop-down menu. Allows you to set the Cancel property to true to keep this menu closed. See the RepositoryItemPopupBase.QueryPopUp event for more information.
		/// </summary>
		[
		Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always),
		Description("Fires when the editor is about to open its drop-down menu. Allows you to set the Cancel property to true to keep this menu closed. See the RepositoryItemPopupBase.QueryPopUp event for more information."),
		DXCategory("Events")
		]
		public override event System.ComponentModel.CancelEventHandler QueryPopUp { add { Properties.QueryPopUp += value; } remove { Properties.QueryPopUp -= value; } }
		/// <summary>
		/// Fires when the editor drop-down menu is closing and allows you to decide whether changes made by a user should be accepted. See the PopupBaseEdit.CloseUp event for an example.
		/// </summary>
		[
		Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always),
		Description("Fires when the editor drop-down menu is closing and allows you to decide whether changes made by a user should be accepted. See the PopupBaseEdit.CloseUp event for an example."),
		DXCategory("Events")
		]
		public override event CYMENEX.XtraEditors.Controls.CloseUpEventHandler CloseUp { add { Properties.CloseUp += value; } remove { Properties.CloseUp -= value; } }
		/// <summary>
		/// Occurs when the editor drop-down menu is closed. Allows you to identify what caused the menu to close.
		/// </summary>
		[
		Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always),
		Description("Occurs when the editor drop-down menu is closed. Allows you to identify what caused the menu to close."),
		DXCategory("Events")
		]
		public override event CYMENEX.XtraEditors.Controls.ClosedEventHandler Closed { add { Properties.Closed += value; } remove { Properties.Closed -= value; } }

		protected override void OnKeyDown(KeyEventArgs e) {
			// While the popup is open, it sees each key before the editor's own handling does.
			if(IsPopupOpen)
				PopupForm.OnKeyDownCore(e);
			base.OnKeyDown(e);
		}
		protected override void OnKeyPress(KeyPressEventArgs e) {
			base.OnKeyPress(e);
			// Typed characters are marked handled while the popup is open, so they do not change
			// the text box.
			if(IsPopupOpen) e.Handled = true;
		}
		protected override void OnMaskBox_MouseWheel(object sender, MouseEventArgs e) {
			ProcessTouchCalendarScroll(e);
			base.OnMaskBox_MouseWheel(sender, e);
		}
		protected override void OnMouseWheel(MouseEventArgs e) {
			// In the standard text style the wheel reaches the mask box handler instead, so only
			// non-standard styles forward it here.
			if(Properties != null && Properties.TextEditStyle != TextEditStyles.Standard) {
				ProcessTouchCalendarScroll(e);
			}
			base.OnMouseWheel(e);
		}
		/// <summary>
		/// While the popup is open, the wheel scrolls the touch calendar. On DXMouseEventArgs it is
		/// also marked handled so the base spin handling does not change the value.
		/// </summary>
		protected void ProcessTouchCalendarScroll(MouseEventArgs e) {
			if(IsPopupOpen) {
				if(e is DXMouseEventArgs) {
					((DXMouseEventArgs)e).Handled = true;
				}
				TouchPopupForm popup = PopupForm as TouchPopupForm;
				if(popup != null && popup.TouchCalendar != null) {
					popup.TouchCalendar.OnMouseWheelCore(e);
				}
			}
		}
	}
}
