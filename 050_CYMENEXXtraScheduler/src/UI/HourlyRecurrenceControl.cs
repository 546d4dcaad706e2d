/*
 * Edits an hourly recurrence as "every N hours", with N held in RecurrenceInfo.Periodicity.
 * UpdateControlsCore copies Periodicity into the spin edit. After an edit, validation runs: the
 * Validating handler rejects values that the validator does not accept as positive, and
 * InvalidValue supplies the hour-count error text. Once a value passes, Validated stores its
 * integer form back into RecurrenceInfo. The spin edit itself is limited to the range 1 to 99999.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraLayout;

namespace CYMENEX.XtraScheduler.UI {
	public class HourlyRecurrenceControl : RecurrenceControlBase {
		IContainer components;
		LayoutControl layoutControl1;
		LayoutControlGroup Root;
		EmptySpaceItem emptySpaceItem1;
		XtraEditors.SpinEdit spinRecurrenceEvery;
		LayoutControlItem lciSpinRecurrenceEvery;
		EmptySpaceItem emptySpaceItem2;
		XtraEditors.LabelControl lblRecurrenceEvery;
		LayoutControlItem lciRecurrenceEvery;
		XtraEditors.LabelControl lblHour;
		LayoutControlItem lciHour;
		public HourlyRecurrenceControl() {
			InitializeComponent();
		}
		protected internal override RecurrenceType RecurrenceType { get { return RecurrenceType.Hourly; } }
		/// <summary>
		/// Only the type is set; Periodicity keeps whatever value it already had.
		/// </summary>
		protected internal override void InitRecurrenceInfo() {
			RecurrenceInfo.Type = RecurrenceType.Hourly;
		}
		protected internal override void SubscribeControlsEvents() {
			base.SubscribeControlsEvents();
			spinRecurrenceEvery.EditValueChanged += OnSpinRecurrenceEveryEditValueChanged;
			spinRecurrenceEvery.Validating += OnSpinRecurrenceEveryValidating;
			spinRecurrenceEvery.Validated += OnSpinRecurrenceEveryValidated;
			spinRecurrenceEvery.InvalidValue += OnSpinRecurrenceEveryInvalidValue;
		}
		protected internal override void UnsubscribeControlsEvents() {
			base.UnsubscribeControlsEvents();
			spinRecurrenceEvery.EditValueChanged -= OnSpinRecurrenceEveryEditValueChanged;
			spinRecurrenceEvery.Validating -= OnSpinRecurrenceEveryValidating;
			spinRecurrenceEvery.Validated -= OnSpinRecurrenceEveryValidated;
		}
		protected internal override void UpdateControlsCore() {
			base.UpdateControlsCore();
			spinRecurrenceEvery.EditValue = RecurrenceInfo.Periodicity;
		}
		/// <summary>
		/// The spin edit fires this in buffered mode, so the value is checked as the user edits
		/// instead of only when focus leaves.
		/// </summary>
		void OnSpinRecurrenceEveryEditValueChanged(object sender, EventArgs e) {
			Validate();
		}
		/// <summary>
		/// The BeginUpdate/EndUpdate pair stays balanced if the conversion throws. The stored
		/// integer is written back into the editor, so it shows exactly the value that was kept.
		/// </summary>
		void OnSpinRecurrenceEveryValidated(object sender, EventArgs e) {
			BeginUpdate();
			try {
				RecurrenceInfo.Periodicity = Validator.GetIntegerValue(spinRecurrenceEvery.EditValue);
				spinRecurrenceEvery.EditValue = RecurrenceInfo.Periodicity;
			} finally {
				EndUpdate();
			}
		}
		/// <summary>
		/// Canceling blocks Validated, so RecurrenceInfo keeps its previous Periodicity for
		/// rejected input.
		/// </summary>
		void OnSpinRecurrenceEveryValidating(object sender, CancelEventArgs e) {
			e.Cancel = !Validator.CheckPositiveValue(spinRecurrenceEvery.EditValue);
		}
		void OnSpinRecurrenceEveryInvalidValue(object sender, InvalidValueExceptionEventArgs e) {
			e.ErrorText = Validator.GetInvalidHourCountErrorMessage(spinRecurrenceEvery.EditValue);
		}
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary>
		/// The layout is one row holding the "every" label, the spin edit and the hour label, with
		/// empty space filling the area below.
		/// </summary>
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(HourlyRecurrenceControl));
			this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
			this.lblHour = new CYMENEX.XtraEditors.LabelControl();
			this.spinRecurrenceEvery = new CYMENEX.XtraEditors.SpinEdit();
			this.lblRecurrenceEvery = new CYMENEX.XtraEditors.LabelControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lciSpinRecurrenceEvery = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.lciRecurrenceEvery = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lciHour = new CYMENEX.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinRecurrenceEvery.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciSpinRecurrenceEvery)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciRecurrenceEvery)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciHour)).BeginInit();
			this.SuspendLayout();
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.lblHour);
			this.layoutControl1.Controls.Add(this.spinRecurrenceEvery);
			this.layoutControl1.Controls.Add(this.lblRecurrenceEvery);
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(475, 0, 862, 688);
			this.layoutControl1.Root = this.Root;
			resources.ApplyResources(this.lblHour, "lblHour");
			this.lblHour.Name = "lblHour";
			this.lblHour.StyleController = this.layoutControl1;
			resources.ApplyResources(this.spinRecurrenceEvery, "spinRecurrenceEvery");
			this.spinRecurrenceEvery.Name = "spinRecurrenceEvery";
			this.spinRecurrenceEvery.Properties.AccessibleName = ((string)(resources.GetObject("spinRecurrenceEvery.Properties.AccessibleName")));
			this.spinRecurrenceEvery.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinRecurrenceEvery.Properties.Buttons"))))});
			this.spinRecurrenceEvery.Properties.EditFormat.FormatType = CYMENEX.Utils.FormatType.Numeric;
			this.spinRecurrenceEvery.Properties.EditValueChangedFiringMode = CYMENEX.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.spinRecurrenceEvery.Properties.Mask.EditMask = resources.GetString("spinRecurrenceEvery.Properties.Mask.EditMask");
			this.spinRecurrenceEvery.Properties.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this.spinRecurrenceEvery.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.spinRecurrenceEvery.StyleController = this.layoutControl1;
			resources.ApplyResources(this.lblRecurrenceEvery, "lblRecurrenceEvery");
			this.lblRecurrenceEvery.Name = "lblRecurrenceEvery";
			this.lblRecurrenceEvery.StyleController = this.layoutControl1;
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lciSpinRecurrenceEvery,
            this.emptySpaceItem2,
            this.emptySpaceItem1,
            this.lciRecurrenceEvery,
            this.lciHour});
			this.Root.Name = "Root";
			this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.Root.Size = new System.Drawing.Size(166, 137);
			this.Root.TextVisible = false;
			this.lciSpinRecurrenceEvery.Control = this.spinRecurrenceEvery;
			this.lciSpinRecurrenceEvery.Location = new System.Drawing.Point(62, 0);
			this.lciSpinRecurrenceEvery.Name = "lciSpinRecurrenceEvery";
			this.lciSpinRecurrenceEvery.Size = new System.Drawing.Size(54, 24);
			this.lciSpinRecurrenceEvery.TextSize = new System.Drawing.Size(0, 0);
			this.lciSpinRecurrenceEvery.TextVisible = false;
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(155, 0);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(11, 24);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 24);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(166, 113);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			this.lciRecurrenceEvery.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lciRecurrenceEvery.Control = this.lblRecurrenceEvery;
			resources.ApplyResources(this.lciRecurrenceEvery, "lciRecurrenceEvery");
			this.lciRecurrenceEvery.Location = new System.Drawing.Point(0, 0);
			this.lciRecurrenceEvery.Name = "lciRecurrenceEvery";
			this.lciRecurrenceEvery.Padding = new CYMENEX.XtraLayout.Utils.Padding(1, 2, 2, 2);
			this.lciRecurrenceEvery.Size = new System.Drawing.Size(62, 24);
			this.lciRecurrenceEvery.TextSize = new System.Drawing.Size(0, 0);
			this.lciRecurrenceEvery.TextVisible = false;
			this.lciHour.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lciHour.Control = this.lblHour;
			this.lciHour.Location = new System.Drawing.Point(116, 0);
			this.lciHour.Name = "lciHour";
			this.lciHour.Size = new System.Drawing.Size(39, 24);
			this.lciHour.TextSize = new System.Drawing.Size(0, 0);
			this.lciHour.TextVisible = false;
			this.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Name = "HourlyRecurrenceControl";
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinRecurrenceEvery.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciSpinRecurrenceEvery)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciRecurrenceEvery)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciHour)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
