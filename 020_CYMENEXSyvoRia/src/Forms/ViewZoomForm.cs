/*
 * Shows a modal dialog for choosing a zoom factor, either from a radio group of preset items or by
 * typing a value into a text box. Both controls are bound two-way to the view model's ZoomFactor.
 * The last radio item holds the custom value: its Value is copied from ZoomFactor after
 * construction and after each text-box binding completes. OK validates and applies the view model,
 * then closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;

namespace CYMENEX.SyvoRia.Forms {
	public class ViewZoomForm : XtraForm {
		readonly ViewZoomViewModel viewModel;
		/// <summary>
		/// Read after InitializeComponent adds the radio items (six in the designer code), so index
		/// zoomItemsCount - 1, here 5, is the custom item.
		/// </summary>
		readonly int zoomItemsCount;
		System.ComponentModel.IContainer components;
		CYMENEX.XtraEditors.LabelControl lblMagnification;
		CYMENEX.XtraEditors.RadioGroup rgrpZoom;
		CYMENEX.XtraEditors.SimpleButton btnOk;
		CYMENEX.XtraEditors.SimpleButton btnCancel;
		CYMENEX.XtraEditors.TextEdit edtZoom;
		CYMENEX.XtraLayout.LayoutControl viewZoomFormLayoutControl;
		CYMENEX.XtraLayout.LayoutControlGroup Root;
		CYMENEX.XtraLayout.LayoutControlItem lblMagnificationLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		CYMENEX.XtraLayout.LayoutControlItem rgrpZoomLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtZoomLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem2;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem3;

		ViewZoomForm() {
			InitializeComponent();
		}
		public ViewZoomForm(ViewZoomViewModel viewModel) {
			Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			InitializeComponent();
			SetBindings();
			SubscribeEvents();
			// This must run after InitializeComponent; with no items the index would be -1 and the
			// access would throw.
			zoomItemsCount = rgrpZoom.Properties.Items.Count;
			rgrpZoom.Properties.Items[zoomItemsCount - 1].Value = viewModel.ZoomFactor;
		}
		void SetBindings() {
			this.rgrpZoom.DataBindings.Add("EditValue", this.viewModel, "ZoomFactor", false, DataSourceUpdateMode.OnPropertyChanged);
			// Formatting is enabled only on this binding, so typed text is converted to
			// ZoomFactor's type.
			Binding binding = this.edtZoom.DataBindings.Add("EditValue", this.viewModel, "ZoomFactor", true, DataSourceUpdateMode.OnPropertyChanged);
			binding.BindingComplete += new BindingCompleteEventHandler(OnSetCustomZoomComplete);
		}
		void SubscribeEvents() {
			this.rgrpZoom.SelectedIndexChanged += OnRgrpZoomSelectedIndexChanged;
		}
		void OnSetCustomZoomComplete(object sender, BindingCompleteEventArgs e) {
			// Keeps the custom radio item's value equal to the newly typed factor.
			rgrpZoom.Properties.Items[zoomItemsCount - 1].Value = viewModel.ZoomFactor;
		}
		void OnRgrpZoomSelectedIndexChanged(object sender, EventArgs e) {
			if (rgrpZoom.SelectedIndex == rgrpZoom.Properties.Items.Count - 1)
				edtZoom.Focus();
		}
		void btnOk_Click(object sender, EventArgs e) {
			try {
				// TopMost is cleared while Validate and ApplyChanges run, and the finally block
				// restores it even if they throw.
				this.TopMost = false;
				if (viewModel.Validate()) {
					viewModel.ApplyChanges();
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			} finally {
				this.TopMost = true;
			}
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#region WindowsFormsDesigner generated code
		void InitializeComponent(){
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ViewZoomForm));
			this.lblMagnification = new CYMENEX.XtraEditors.LabelControl();
			this.rgrpZoom = new CYMENEX.XtraEditors.RadioGroup();
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.edtZoom = new CYMENEX.XtraEditors.TextEdit();
			this.viewZoomFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblMagnificationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.rgrpZoomLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtZoomLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem3 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.rgrpZoom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtZoom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.viewZoomFormLayoutControl)).BeginInit();
			this.viewZoomFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblMagnificationLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpZoomLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtZoomLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			this.SuspendLayout();
			// 
			// lblMagnification
			// 
			resources.ApplyResources(this.lblMagnification, "lblMagnification");
			this.lblMagnification.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblMagnification.LineVisible = true;
			this.lblMagnification.Name = "lblMagnification";
			this.lblMagnification.StyleController = this.viewZoomFormLayoutControl;
			// 
			// rgrpZoom
			// 
			this.rgrpZoom.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.rgrpZoom, "rgrpZoom");
			this.rgrpZoom.Name = "rgrpZoom";
			this.rgrpZoom.Properties.AccessibleName = resources.GetString("rgrpZoom.Properties.AccessibleName");
			this.rgrpZoom.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.rgrpZoom.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgrpZoom.Properties.Appearance.Options.UseBackColor = true;
			this.rgrpZoom.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgrpZoom.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
			new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgrpZoom.Properties.Items"), resources.GetString("rgrpZoom.Properties.Items1")),
			new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgrpZoom.Properties.Items2"), resources.GetString("rgrpZoom.Properties.Items3")),
			new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgrpZoom.Properties.Items4"), resources.GetString("rgrpZoom.Properties.Items5")),
			new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgrpZoom.Properties.Items6"), resources.GetString("rgrpZoom.Properties.Items7")),
			new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgrpZoom.Properties.Items8"), resources.GetString("rgrpZoom.Properties.Items9")),
			new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgrpZoom.Properties.Items10"), resources.GetString("rgrpZoom.Properties.Items11"))});
			this.rgrpZoom.StyleController = this.viewZoomFormLayoutControl;
			// 
			// btnOk
			// 
			this.btnOk.AutoWidthInLayoutControl = true;
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.viewZoomFormLayoutControl;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AutoWidthInLayoutControl = true;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.viewZoomFormLayoutControl;
			// 
			// edtZoom
			// 
			this.edtZoom.CausesValidation = false;
			resources.ApplyResources(this.edtZoom, "edtZoom");
			this.edtZoom.Name = "edtZoom";
			this.edtZoom.Properties.AccessibleName = resources.GetString("edtZoom.Properties.AccessibleName");
			this.edtZoom.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.edtZoom.Properties.Mask.EditMask = resources.GetString("edtZoom.Properties.Mask.EditMask");
			this.edtZoom.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("edtZoom.Properties.Mask.IgnoreMaskBlank")));
			this.edtZoom.Properties.Mask.MaskType = ((CYMENEX.XtraEditors.Mask.MaskType)(resources.GetObject("edtZoom.Properties.Mask.MaskType")));
			this.edtZoom.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("edtZoom.Properties.Mask.ShowPlaceHolders")));
			this.edtZoom.StyleController = this.viewZoomFormLayoutControl;
			// 
			// viewZoomFormLayoutControl
			// 
			this.viewZoomFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.viewZoomFormLayoutControl, "viewZoomFormLayoutControl");
			this.viewZoomFormLayoutControl.Controls.Add(this.btnCancel);
			this.viewZoomFormLayoutControl.Controls.Add(this.btnOk);
			this.viewZoomFormLayoutControl.Controls.Add(this.edtZoom);
			this.viewZoomFormLayoutControl.Controls.Add(this.lblMagnification);
			this.viewZoomFormLayoutControl.Controls.Add(this.rgrpZoom);
			this.viewZoomFormLayoutControl.Name = "viewZoomFormLayoutControl";
			this.viewZoomFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2735, 170, 650, 400);
			this.viewZoomFormLayoutControl.Root = this.Root;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.lblMagnificationLayoutControlItem,
			this.emptySpaceItem1,
			this.rgrpZoomLayoutControlItem,
			this.edtZoomLayoutControlItem,
			this.btnOkLayoutControlItem,
			this.btnCancelLayoutControlItem,
			this.emptySpaceItem2,
			this.emptySpaceItem3});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(179, 220);
			this.Root.TextVisible = false;
			// 
			// lblMagnificationLayoutControlItem
			// 
			this.lblMagnificationLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.lblMagnificationLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.lblMagnificationLayoutControlItem.Control = this.lblMagnification;
			this.lblMagnificationLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblMagnificationLayoutControlItem.Name = "lblMagnificationLayoutControlItem";
			this.lblMagnificationLayoutControlItem.Size = new System.Drawing.Size(159, 17);
			this.lblMagnificationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblMagnificationLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(80, 17);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(79, 127);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// rgrpZoomLayoutControlItem
			// 
			this.rgrpZoomLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.rgrpZoomLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.rgrpZoomLayoutControlItem.Control = this.rgrpZoom;
			this.rgrpZoomLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.rgrpZoomLayoutControlItem.Name = "rgrpZoomLayoutControlItem";
			this.rgrpZoomLayoutControlItem.Size = new System.Drawing.Size(80, 156);
			this.rgrpZoomLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.rgrpZoomLayoutControlItem.TextVisible = false;
			// 
			// edtZoomLayoutControlItem
			// 
			this.edtZoomLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.edtZoomLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.edtZoomLayoutControlItem.Control = this.edtZoom;
			this.edtZoomLayoutControlItem.Location = new System.Drawing.Point(80, 144);
			this.edtZoomLayoutControlItem.Name = "edtZoomLayoutControlItem";
			this.edtZoomLayoutControlItem.Size = new System.Drawing.Size(79, 24);
			resources.ApplyResources(this.edtZoomLayoutControlItem, "edtZoomLayoutControlItem");
			this.edtZoomLayoutControlItem.TextAlignMode = TextAlignModeItem.AutoSize;
			this.edtZoomLayoutControlItem.TextLocation = Locations.Top;
			this.edtZoomLayoutControlItem.TextSize = new System.Drawing.Size(11, 13);
			this.edtZoomLayoutControlItem.TextToControlDistance = 6;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(80, 168);
			this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 5);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(79, 5);
			this.emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(1, 173);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			// 
			// btnCancelLayoutControlItem
			// 
			this.btnCancelLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.btnCancelLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(80, 173);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(0, 173);
			this.emptySpaceItem3.MinSize = new System.Drawing.Size(1, 10);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(1, 27);
			this.emptySpaceItem3.SizeConstraintsType = SizeConstraintsType.Custom;
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// ViewZoomForm
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.viewZoomFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewZoomForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.rgrpZoom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtZoom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.viewZoomFormLayoutControl)).EndInit();
			this.viewZoomFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblMagnificationLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpZoomLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtZoomLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
