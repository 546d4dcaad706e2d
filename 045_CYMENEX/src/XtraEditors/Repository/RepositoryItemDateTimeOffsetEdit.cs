/*
 * Holds the settings for an editor of DateTimeOffset values, built on the spin-edit repository
 * base. When no explicit format string is given, a DateTimeOffset value is shown by using the
 * active edit mask as a .NET format string with the mask culture. This happens on the UI thread
 * through GetDisplayText, or in a thread-safe delegate that snapshots the mask and culture when it
 * is built. Many popup-related properties and events are overridden only to pass straight to the
 * base while changing how they appear in the designer. Masking defaults to
 * DateTimeOffsetMaskManager and to a pattern taken from the culture, and EditMask keeps no state
 * of its own but goes through MaskSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Data;
using CYMENEX.Data.Native;
using CYMENEX.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Native;
using System.Security.Permissions;
using CYMENEX.XtraEditors.ToolboxIcons;
using CYMENEX.XtraEditors.Registrator;
using System.Globalization;
using System.Resources;
using System.Linq;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.ExpressionEditor;
using CYMENEX.Data.Internal;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Internal;
using CYMENEX.Data.Mask;
using CYMENEX.Data.Mask.Internal;

namespace CYMENEX.XtraEditors.Repository {
	/// <summary>
	/// Represents the DateTimeOffsetEdit repository item.
	/// </summary>
	[ToolboxBitmap(typeof(ToolboxIconsRootNS), "DateTimeOffsetEdit.bmp"), ]
	public class RepositoryItemDateTimeOffsetEdit : RepositoryItemBaseSpinEdit{
		public RepositoryItemDateTimeOffsetEdit() { }
		/// <summary>
		/// A button is enabled only if the base enables it and then either the editor is writable
		/// or read-only mode still allows the drop-down; with ReadOnly true and
		/// IsReadOnlyAllowsDropDown false the result is false.
		/// </summary>
		protected internal override bool IsButtonEnabled(EditorButton button) {
			if(!base.IsButtonEnabled(button)) return false;
			return IsReadOnlyAllowsDropDown || !ReadOnly;
		}
		/// <summary>
		/// Always false; hidden from both the property grid and IntelliSense.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override bool UseTextEditorForAutoFilter { get { return false; } }
		/// <summary>
		/// Returns the item itself, so older code written as item.Properties.X still compiles, with
		/// an obsolete warning.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Obsolete("Please remove the 'Properties.' string from the call.")]
		public RepositoryItemDateTimeOffsetEdit Properties { get { return this; } }
		[Browsable(false)]
		public override string EditorTypeName { get { return "DateTimeOffsetEdit"; } }
		/// <summary>
		/// The mask path is taken only for a DateTimeOffset value with a null format, a null format
		/// string or an empty one; a value of another type, or any non-empty format string, goes to
		/// the base. The mask string is used as a DateTimeOffset format string, and the text is
		/// passed through RaiseCustomDisplayText so handlers can replace it. A null Mask.Culture
		/// here makes ToString use the current culture.
		/// </summary>
		public override string GetDisplayText(FormatInfo format, object editValue) {
			if(editValue is DateTimeOffset && (format == null || format.FormatString == null || format.FormatString.Length == 0)) {
				DateTimeOffset dto = (DateTimeOffset)editValue;
				string disp = dto.ToString(EditMask, Mask.Culture);
				return RaiseCustomDisplayText(format, editValue, disp);
			}
			return base.GetDisplayText(format, editValue);
		}
		/// <summary>
		/// True only when the runtime type is exactly this class; any derived type gets false,
		/// because the delegate built below calls no virtual GetDisplayText and would skip a
		/// derived override.
		/// </summary>
		protected override bool IsTryGetThreadSafeFuncValid {
			get { return typeof(RepositoryItemDateTimeOffsetEdit) == GetType(); }
		}
		/// <summary>
		/// Builds a delegate that reproduces GetDisplayText without reading the item's live
		/// properties later. It fails if the base cannot supply its own delegate. With an explicit
		/// format string, the base delegate is returned unchanged. It also fails if no thread-safe
		/// custom-display-text raiser can be obtained.
		/// </summary>
		protected internal override bool TryGetThreadSafeGetDisplayTextFunc(FormatInfo format, out Func<object, string> threadSafeDisplayTexter) {
			// The out parameter must be set before any early return false.
			threadSafeDisplayTexter = null;
			if (!base.TryGetThreadSafeGetDisplayTextFunc(format, out Func<object, string> baseDisplayTexter)) {
				return false;
			}
			// Mirrors the branch in GetDisplayText where a non-empty format string sends every
			// value to the base formatting.
			if (format != null && !string.IsNullOrEmpty(format.FormatString)) {
				threadSafeDisplayTexter = baseDisplayTexter;
				return true;
			}
			if (!TryGetThreadSafeRaiseCustomDisplayTextFunc(format, out Func<object, string, string> raiseCustomDisplayText)) {
				return false;
			}
			// The mask is captured now, so a later change to EditMask does not affect a delegate
			// that has already been built.
			string capturedEM = EditMask;
			// A null mask culture is replaced with the current culture of the thread building the
			// delegate, not the thread that later calls it.
			CultureInfo capturedCulture = Mask.Culture ?? CultureInfo.CurrentCulture;
			threadSafeDisplayTexter = (val) => {
				// Values that are not DateTimeOffset, null included, go to the base delegate, as
				// they go to the base in GetDisplayText.
				if (val is DateTimeOffset dto) {
					string disp = dto.ToString(capturedEM, capturedCulture);
					return raiseCustomDisplayText(val, disp);
				}
				else {
					return baseDisplayTexter(val);
				}
			};
			return true;
		}
		/// <summary>
		/// This and the following overrides only forward to the base; their attributes decide
		/// whether each one is shown, browsable and serialized in the designer.
		/// </summary>
		[Description("Gets or sets whether the editor drop-down menu should display a drop shadow."), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool ShowPopupShadow { get { return base.ShowPopupShadow; } set { base.ShowPopupShadow = value; } }
		[Description("If an editor drop-down menu is open and a user clicks another UI element on a form, this menu closes and the clicked element fires its Click event. If this property is enabled, the menu closes but the element’s Click event does not occur. This allows you to ensure that users do not accidentally click unwanted elements when they click outside an open drop-down menu to close it."), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool SuppressMouseEventOnOuterMouseClick { get { return base.SuppressMouseEventOnOuterMouseClick; } set { base.SuppressMouseEventOnOuterMouseClick = value; } }
		[Description("Gets or sets whether an editor can show its drop-down menu when read-only."), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override DefaultBoolean AllowDropDownWhenReadOnly {
			get { return base.AllowDropDownWhenReadOnly; }
			set { base.AllowDropDownWhenReadOnly = value; }
		}
		/// <summary>
		/// Hidden from the property grid, IntelliSense and designer serialization, so a value set
		/// at design time is not written to code.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size PopupFormSize {
			get { return base.PopupFormSize; }
			set { base.PopupFormSize = value; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Size PopupFormMinSize {
			get { return base.PopupFormMinSize; }
			set { base.PopupFormMinSize = value; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override SpinStyles SpinStyle {
			get { return base.SpinStyle; }
			set { base.SpinStyle = value; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int SpinButtonIndex {
			get { return base.SpinButtonIndex; }
			set { base.SpinButtonIndex = value; }
		}
		/// <summary>
		/// With DefaultValue set to Default, the designer serializes this property only when it
		/// holds another value.
		/// </summary>
		[Description("This member is not supported."), Browsable(true), DefaultValue(PopupBorderStyles.Default), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override PopupBorderStyles PopupBorderStyle {
			get { return base.PopupBorderStyle; }
			set { base.PopupBorderStyle = value; }
		}
		/// <summary>
		/// Found by name by the ComponentModel ShouldSerialize convention, even though it is
		/// private. CloseUpKey is written to designer code only when its key differs from F4.
		/// </summary>
		private bool ShouldSerializeCloseUpKey() {
			return CloseUpKey.Key != Keys.F4;
		}
		[Description("Allows you to assign a hotkey that closes the editor drop-down menu."), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override KeyShortcut CloseUpKey {
			get { return base.CloseUpKey; }
			set { base.CloseUpKey = value; }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ResizeMode PopupResizeMode {
			get { return base.PopupResizeMode; }
			set { base.PopupResizeMode = value; }
		}
		[Description("Gets or sets whether a user can click an editor text box to open the drop-down menu, and whether a single or a double click is required. A single click opens the editor drop-down only when the RepositoryItemButtonEdit.TextEditStyle property equals TextEditStyles.DisableTextEditor."), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override ShowDropDown ShowDropDown {
			get { return base.ShowDropDown; }
			set { base.ShowDropDown = value; }
		}
		[Description("If you add custom buttons to the Buttons collection, this property allows you to assign one of these buttons to open and close the editor drop-down menu. See the RepositoryItemPopupBase.ActionButtonIndex property for more details."), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override int ActionButtonIndex {
			get { return base.ActionButtonIndex; }
			set { base.ActionButtonIndex = value; }
		}
		/// <summary>
		/// Handlers live in the component's Events list under the queryCloseUp key, so any code
		/// that raises this event must look them up by that same key; the other event overrides
		/// follow the same pattern with their own keys.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Fires when the editor drop-down menu is about to close. Allows you to set the Cancel property to true to keep this menu open. Does not occur when a user clicks outside the editor or switches to another application. See the RepositoryItemPopupBase.QueryCloseUp event for more details.")]
		public override event CancelEventHandler QueryCloseUp {
			add { Events.AddHandler(queryCloseUp, value); }
			remove { Events.RemoveHandler(queryCloseUp, value); }
		}
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Occurs after the editor shows its drop-down menu. Do not invoke any message boxes within this event handler.")]
		public override event EventHandler Popup {
			add { Events.AddHandler(popup, value); }
			remove { Events.RemoveHandler(popup, value); }
		}
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Fires when the editor is about to open its drop-down menu. Allows you to set the Cancel property to true to keep this menu closed. See the RepositoryItemPopupBase.QueryPopUp event for more information.")]
		public override event CancelEventHandler QueryPopUp {
			add { Events.AddHandler(queryPopUp, value); }
			remove { Events.RemoveHandler(queryPopUp, value); }
		}
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Fires when the editor drop-down menu is closing and allows you to decide whether changes made by a user should be accepted. See the PopupBaseEdit.CloseUp event for an example.")]
		public override event CloseUpEventHandler CloseUp {
			add { Events.AddHandler(closeUp, value); }
			remove { Events.RemoveHandler(closeUp, value); }
		}
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Occurs when the editor drop-down menu is closed. Allows you to identify what caused the menu to close. Equivalent to the DateTimeOffsetEdit.Closed event (see the link for more details).")]
		public override event ClosedEventHandler Closed {
			add { Events.AddHandler(closed, value); }
			remove { Events.RemoveHandler(closed, value); }
		}
		#region EditMask
		/// <summary>
		/// Getter and setter both go through MaskSettings: reads return MaskSettings.EditMask,
		/// while writes assign MaskSettings.MaskExpression. The value read here is the format
		/// string the display-text code uses.
		/// </summary>
		[DXCategory("Format"), Description("Gets or sets the active mask expression. This property is synchronized with the “MaskExpression” setting available through the RepositoryItemTextEdit.MaskSettings group."), Editor("CYMENEX.XtraEditors.Design.MaskSettingsDesigner, CYMENEX.XtraEditors.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.All)]
		public string EditMask {
			get { return MaskSettings.EditMask; }
			set { MaskSettings.MaskExpression = value; }
		}
		/// <summary>
		/// Whether EditMask is serialized, and how it is reset, is decided by MaskSettings for its
		/// "mask" entry; the designer finds both methods by name.
		/// </summary>
		bool ShouldSerializeEditMask() { return MaskSettings.ShouldSerialize("mask"); }
		void ResetEditMask() { MaskSettings.Reset("mask"); }
		#endregion EditMask

		//NOTE Masking

		protected internal override Type GetDefaultMaskManagerType() {
			return typeof(DateTimeOffsetMaskManager);
		}

		/// <summary>
		/// A new set is returned on each call, holding only DateTimeOffsetMaskManager.
		/// </summary>
		protected internal override HashSet<Type> GetDefaultMaskManagerTypes() {
			return new HashSet<Type> { typeof(DateTimeOffsetMaskManager) };
		}

		/// <summary>
		/// Always true, so MaskSettings are created whenever a mask is loaded or updated.
		/// </summary>
		protected override bool ShouldCreateMaskSettingsWhenMaskLoadedOrUpdated {
			get { return true; }
		}

		/// <summary>
		/// The default mask is a DateTimeOffset pattern built from the culture's DateTimeFormat; a
		/// null culture falls back to the current culture, so the same call can give different
		/// masks on threads with different cultures.
		/// </summary>
		protected internal override string GetDefaultEditMask(CultureInfo culture) {
			return DateTimeMaskManagerHelper.GetDateTimeOffsetPattern((culture ?? CultureInfo.CurrentCulture).DateTimeFormat);
		}


	}
}
