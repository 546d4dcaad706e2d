/*
 * A time-span editor built on the time editor. Every value written to EditValue is converted to a
 * nullable TimeSpan by TimeSpanParser and fitted to the repository item's MinValue and MaxValue.
 * Reads convert again, so EditValue yields a TimeSpan or null. The TimeSpan property wraps
 * EditValue and turns null into TimeSpan.Zero. The mask manager, popup form and mask box come from
 * time-span specific types, and the popup form is destroyed after each close. When the limits
 * change, the current value is passed through the item's CorrectValue and written back.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Resources;
using CYMENEX.Utils.Drawing;
using CYMENEX.Data.Mask;
using CYMENEX.Data;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.ViewInfo;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Win;
using CYMENEX.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Customization;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors.Mask;

namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Represents an editor to edit time-span values.
	/// <para>Refer to the <see cref="CYMENEX.XtraEditors.Repository.RepositoryItemTimeSpanEdit"/> class to learn about the settings supported by this editor.</para>
	/// </summary>
	[DXToolboxItem(false), DesignerAttribute("CYMENEX.XtraEditors.Design.TimeSpanEditDesigner, CYMENEX.XtraEditors.Design", typeof(System.ComponentModel.Design.IDesigner)), Description("Allows an end-user to edit time span values."),
	ToolboxTabName("DX.24.1: Common Controls"), SmartTagFilter(typeof(TimeSpanEditFilter)),
	ToolboxBitmap(typeof(CYMENEX.XtraEditors.ToolboxIcons.ToolboxIconsRootNS), "TimeSpanEdit.bmp")]
	public class TimeSpanEdit : TimeEdit {
		protected internal override MaskManager CreateMaskManager(MaskProperties mask) {
			return Properties.CreateMaskManager(mask);
		}
		public TimeSpanEdit() { }
		protected override void InitEditValue() {
			// Both the current and the old value start at MinValue when one is set, otherwise at
			// zero.
			fOldEditValue = fEditValue = Properties.MinValue ?? TimeSpan.Zero;
		}
		public override string EditorTypeName { 
			get { return RepositoryItemTimeSpanEdit.TimeSpanEditName; } 
		}
		[Description("Gets an object which contains properties, methods and events specific to the time span editor."), DXCategory("Properties"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), SmartTagSearchNestedProperties]
		new public RepositoryItemTimeSpanEdit Properties { get { return base.Properties as RepositoryItemTimeSpanEdit; } }
		protected override PopupBaseForm CreatePopupForm() { return new TimeSpanEditDropDownForm(this); }
		public new TimeSpanEditDropDownForm GetPopupEditForm() { return base.GetPopupEditForm() as TimeSpanEditDropDownForm; }
		/// <summary>
		/// The supplied empty value is ignored, so the empty value is always TimeSpan.Zero.
		/// </summary>
		protected internal override void SetEmptyEditValue(object emptyEditValue) { base.SetEmptyEditValue(TimeSpan.Zero); }
		protected override void OnPopupClosed(PopupCloseMode closeMode) {
			base.OnPopupClosed(closeMode);
			// Because the form is destroyed here, the next popup builds a fresh
			// TimeSpanEditDropDownForm through CreatePopupForm.
			DestroyPopupForm();
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override DateTime Time {
			get { return base.Time; }
			// Assignments are discarded, so the inherited DateTime Time property cannot change the
			// value; it is also hidden from the designer and from serialization.
			set {}
		}
		/// <summary>
		/// Designer pair: TimeSpan is serialized only when it is non-zero, and a reset writes zero
		/// back through EditValue.
		/// </summary>
		private bool ShouldSerializeTimeSpan() { return TimeSpan != TimeSpan.Zero; }
		private void ResetTimeSpan() { EditValue = TimeSpan.Zero; }
		[DXCategory("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Gets or sets the editor’s value (time span).")]
		public TimeSpan TimeSpan {
			// A null result from the parser is reported as TimeSpan.Zero rather than as null.
			get { TimeSpan? value = TimeSpanParser.ObjectToTimeSpan(EditValue, Properties); return (value == null) ? TimeSpan.Zero : value.GetValueOrDefault(); }
			set { EditValue = value; }
		}
		[Description("Gets or sets the editor’s value (time span).")]
		public override object EditValue {
			get { return TimeSpanParser.ObjectToTimeSpan(base.EditValue, Properties); }
			// The value is converted first and then checked, so the base editor stores a TimeSpan
			// that has been fitted to the limits, or null.
			set { base.EditValue = CheckEditValue(TimeSpanParser.ObjectToTimeSpan(value, Properties)); }
		}
		protected virtual TimeSpan? CheckEditValue(TimeSpan? value) {
			// Null passes through unchanged, so an empty value is never replaced by a limit.
			if(value == null) return value;
			return TimeSpanParser.FitTimeSpan(value.Value, Properties.MinValue, Properties.MaxValue);
		}
		protected override TextBoxMaskBox CreateMaskBoxInstance() { return new TimeSpanEditMaskBox(this); }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		protected internal virtual void ResetMaskBox() {
			// Recreates the mask box so that the current mask settings apply, then repaints.
			CreateMaskBox(); Refresh();
		}
		protected internal virtual void OnMinMaxChanged() {
			// No correction is made while the control is loading.
			if(IsLoading) return;
			// A null value is kept only when null input is allowed. Otherwise the value, with null
			// read as zero, is corrected and assigned back, which passes through the EditValue
			// setter's check again.
			if(!this.Properties.IsNullInputAllowed || !this.Properties.IsNullValue(EditValue)) {
				TimeSpan = this.Properties.CorrectValue(TimeSpan);
			}
		}
	}
}
