/*
 * Shows a modal dialog for picking how cells shift when inserting or deleting. The form caption,
 * the label text and the selected radio option are bound to the view model and update it as soon
 * as they change. OK calls ApplyChanges on the view model and then closes with an OK result.
 * Cancel closes with a Cancel result and does not touch the view model.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Spreadsheet.Constants.Localization;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.Utils;

#endregion

namespace CYMENEX.SyvoRia.Forms {
	public class InsertDeleteCellsForm : XtraForm {
		readonly InsertDeleteCellsViewModel viewModel;

		/// <summary>
		/// The order matters: InitializeComponent creates the radio items that
		/// CorrectShiftTypeLabels renames, and the bindings come last so they attach to fully built
		/// controls.
		/// </summary>
		public InsertDeleteCellsForm(InsertDeleteCellsViewModel viewModel) {
			Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			InitializeComponent();
			CorrectShiftTypeLabels();
			SetBindings();
		}

		/// <summary>
		/// This constructor only builds the controls, with no bindings or label changes, so
		/// viewModel stays null.
		/// </summary>
		public InsertDeleteCellsForm() {
			InitializeComponent();
		}

		void SetBindings() {
			DataBindings.Add("Text", viewModel, "Caption", false, DataSourceUpdateMode.OnPropertyChanged);
			lblInsertDelete.DataBindings.Add("Text", viewModel, "TypeOperationText", false, DataSourceUpdateMode.OnPropertyChanged);
			rgShiftType.DataBindings.Add("EditValue", viewModel, "ShiftType", false, DataSourceUpdateMode.OnPropertyChanged);
		}
		/// <summary>
		/// The first two of the four radio items get their text from the view model, while items 2
		/// and 3 keep their resource text.
		/// </summary>
		void CorrectShiftTypeLabels() {
			this.rgShiftType.Properties.Items[0].Description = this.viewModel.ShiftCellsHorizontallyText;
			this.rgShiftType.Properties.Items[1].Description = this.viewModel.ShiftCellsVerticallyText;
		}
		/// <summary>
		/// ApplyChanges runs before the result is set, so if it throws, the dialog stays open
		/// without an OK result.
		/// </summary>
		void btnOk_Click(object sender, EventArgs e) {
			viewModel.ApplyChanges();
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
			var resources = XtraLocalizer.CreateComponentResourceManager(typeof(InsertDeleteCellsForm));
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.lblInsertDelete = new CYMENEX.XtraEditors.LabelControl();
			this.rgShiftType = new CYMENEX.XtraEditors.RadioGroup();
			this.insertDeleteCellsFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblInsertDeleteLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.rgShiftTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.rgShiftType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.insertDeleteCellsFormLayoutControl)).BeginInit();
			this.insertDeleteCellsFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblInsertDeleteLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgShiftTypeLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.insertDeleteCellsFormLayoutControl;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.insertDeleteCellsFormLayoutControl;
			// 
			// lblInsertDelete
			// 
			resources.ApplyResources(this.lblInsertDelete, "lblInsertDelete");
			this.lblInsertDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblInsertDelete.LineVisible = true;
			this.lblInsertDelete.Name = "lblInsertDelete";
			this.lblInsertDelete.StyleController = this.insertDeleteCellsFormLayoutControl;
			// 
			// rgShiftType
			// 
			this.rgShiftType.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.rgShiftType, "rgShiftType");
			this.rgShiftType.Name = "rgShiftType";
			this.rgShiftType.Properties.AccessibleName = resources.GetString("rgShiftType.Properties.AccessibleName");
			this.rgShiftType.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.rgShiftType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgShiftType.Properties.Appearance.Options.UseBackColor = true;
			this.rgShiftType.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgShiftType.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgShiftType.Properties.Items"))), resources.GetString("rgShiftType.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgShiftType.Properties.Items2"))), resources.GetString("rgShiftType.Properties.Items3")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgShiftType.Properties.Items4"))), resources.GetString("rgShiftType.Properties.Items5")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgShiftType.Properties.Items6"))), resources.GetString("rgShiftType.Properties.Items7"))});
			this.rgShiftType.StyleController = this.insertDeleteCellsFormLayoutControl;
			// 
			// insertDeleteCellsFormLayoutControl
			// 
			this.insertDeleteCellsFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.insertDeleteCellsFormLayoutControl, "insertDeleteCellsFormLayoutControl");
			this.insertDeleteCellsFormLayoutControl.Controls.Add(this.btnCancel);
			this.insertDeleteCellsFormLayoutControl.Controls.Add(this.btnOk);
			this.insertDeleteCellsFormLayoutControl.Controls.Add(this.rgShiftType);
			this.insertDeleteCellsFormLayoutControl.Controls.Add(this.lblInsertDelete);
			this.insertDeleteCellsFormLayoutControl.Name = "insertDeleteCellsFormLayoutControl";
			this.insertDeleteCellsFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2392, 166, 650, 400);
			this.insertDeleteCellsFormLayoutControl.Root = this.Root;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblInsertDeleteLayoutControlItem,
            this.rgShiftTypeLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(180, 172);
			this.Root.TextVisible = false;
			// 
			// lblInsertDeleteLayoutControlItem
			// 
			this.lblInsertDeleteLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblInsertDeleteLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblInsertDeleteLayoutControlItem.Control = this.lblInsertDelete;
			this.lblInsertDeleteLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblInsertDeleteLayoutControlItem.Name = "lblInsertDeleteLayoutControlItem";
			this.lblInsertDeleteLayoutControlItem.Size = new System.Drawing.Size(160, 17);
			this.lblInsertDeleteLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblInsertDeleteLayoutControlItem.TextVisible = false;
			// 
			// rgShiftTypeLayoutControlItem
			// 
			this.rgShiftTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.rgShiftTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.rgShiftTypeLayoutControlItem.Control = this.rgShiftType;
			this.rgShiftTypeLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.rgShiftTypeLayoutControlItem.Name = "rgShiftTypeLayoutControlItem";
			this.rgShiftTypeLayoutControlItem.Size = new System.Drawing.Size(160, 108);
			this.rgShiftTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.rgShiftTypeLayoutControlItem.TextVisible = false;
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(2, 125);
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
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(81, 125);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 125);
			this.emptySpaceItem1.MinSize = new System.Drawing.Size(2, 10);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(2, 27);
			this.emptySpaceItem1.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// InsertDeleteCellsForm
			// 
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.insertDeleteCellsFormLayoutControl);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InsertDeleteCellsForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.rgShiftType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.insertDeleteCellsFormLayoutControl)).EndInit();
			this.insertDeleteCellsFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblInsertDeleteLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgShiftTypeLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region Fields
		IContainer components;
		SimpleButton btnOk;
		SimpleButton btnCancel;
		LabelControl lblInsertDelete;
		RadioGroup rgShiftType;
		CYMENEX.XtraLayout.LayoutControl insertDeleteCellsFormLayoutControl;
		CYMENEX.XtraLayout.LayoutControlGroup Root;
		CYMENEX.XtraLayout.LayoutControlItem lblInsertDeleteLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem rgShiftTypeLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		#endregion
	}
}
