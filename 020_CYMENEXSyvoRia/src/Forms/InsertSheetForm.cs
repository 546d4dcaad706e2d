/*
 * Shows a modal dialog that picks between two sheet kinds through a radio group bound to the view
 * model's InsertChartsheet property. OK applies the choice and closes with an OK result. Cancel,
 * or Esc through CancelButton, closes without applying.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Spreadsheet.Constants.Localization;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;

#endregion

namespace CYMENEX.SyvoRia.Forms {
	public class InsertSheetForm : XtraForm {
		readonly InsertSheetViewModel viewModel;

		public InsertSheetForm() {
			InitializeComponent();
		}

		/// <summary>
		/// SetBindings must follow InitializeComponent because rgSheetType is created there.
		/// </summary>
		public InsertSheetForm(InsertSheetViewModel viewModel) {
			this.viewModel = viewModel;
			InitializeComponent();
			SetBindings();
		}

		void SetBindings() {
			// EditValue holds the value object of the selected item, loaded from resources, and
			// formatting is enabled so the binding can convert it to the property's type.
			this.rgSheetType.DataBindings.Add("EditValue", viewModel, "InsertChartsheet", true, DataSourceUpdateMode.OnPropertyChanged);
		}
		/// <summary>
		/// Changes are applied before the dialog result is set, so a throw leaves the dialog open.
		/// </summary>
		void btnOk_Click(object sender, EventArgs e) {
			this.viewModel.ApplyChanges();
			DialogResult = DialogResult.OK;
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		void InitializeComponent() {
			var resources = XtraLocalizer.CreateComponentResourceManager(typeof(InsertSheetForm));
			this.rgSheetType = new CYMENEX.XtraEditors.RadioGroup();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.insertSheetFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.rgSheetTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.rgSheetType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.insertSheetFormLayoutControl)).BeginInit();
			this.insertSheetFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgSheetTypeLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// rgSheetType
			// 
			this.rgSheetType.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.rgSheetType, "rgSheetType");
			this.rgSheetType.Name = "rgSheetType";
			this.rgSheetType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgSheetType.Properties.Appearance.Options.UseBackColor = true;
			this.rgSheetType.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgSheetType.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgSheetType.Properties.Items"))), resources.GetString("rgSheetType.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgSheetType.Properties.Items2"))), resources.GetString("rgSheetType.Properties.Items3"))});
			this.rgSheetType.StyleController = this.insertSheetFormLayoutControl;
			// 
			// btnCancel
			// 
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.insertSheetFormLayoutControl;
			// 
			// btnOk
			// 
			this.btnOk.AutoWidthInLayoutControl = true;
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.insertSheetFormLayoutControl;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// insertSheetFormLayoutControl
			// 
			this.insertSheetFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.insertSheetFormLayoutControl, "insertSheetFormLayoutControl");
			this.insertSheetFormLayoutControl.Controls.Add(this.btnCancel);
			this.insertSheetFormLayoutControl.Controls.Add(this.btnOk);
			this.insertSheetFormLayoutControl.Controls.Add(this.rgSheetType);
			this.insertSheetFormLayoutControl.Name = "insertSheetFormLayoutControl";
			this.insertSheetFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2192, 125, 650, 400);
			this.insertSheetFormLayoutControl.Root = this.Root;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.rgSheetTypeLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(218, 107);
			this.Root.TextVisible = false;
			// 
			// rgSheetTypeLayoutControlItem
			// 
			this.rgSheetTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.rgSheetTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.rgSheetTypeLayoutControlItem.Control = this.rgSheetType;
			this.rgSheetTypeLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.rgSheetTypeLayoutControlItem.Name = "rgSheetTypeLayoutControlItem";
			this.rgSheetTypeLayoutControlItem.Size = new System.Drawing.Size(198, 60);
			this.rgSheetTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.rgSheetTypeLayoutControlItem.TextVisible = false;
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(40, 60);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			// 
			// btnCancelLayoutControlItem
			// 
			this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(119, 60);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 60);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(40, 27);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// InsertSheetForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.insertSheetFormLayoutControl);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InsertSheetForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.rgSheetType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.insertSheetFormLayoutControl)).EndInit();
			this.insertSheetFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgSheetTypeLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region Fields
		IContainer components;
		RadioGroup rgSheetType;
		SimpleButton btnCancel;
		SimpleButton btnOk;
		CYMENEX.XtraLayout.LayoutControl insertSheetFormLayoutControl;
		CYMENEX.XtraLayout.LayoutControlGroup Root;
		CYMENEX.XtraLayout.LayoutControlItem rgSheetTypeLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		#endregion
	}
}
