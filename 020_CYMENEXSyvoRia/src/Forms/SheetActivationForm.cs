/*
 * Shows a modal dialog that lists the view model's sheets and lets the user choose one. The list
 * box's SelectedIndex is two-way bound to the view model's SheetIndex. OK or a double-click on the
 * list applies the change through the view model and closes with DialogResult.OK. Cancel closes
 * with DialogResult.Cancel without applying anything.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Native;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;
using CYMENEX.SyvoRia.ViewModels;

#endregion

namespace CYMENEX.SyvoRia.Forms {
    public class SheetActivationForm : XtraForm {
        private readonly SheetActivationViewModel viewModel;
        private IContainer components;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private LabelControl lblActivate;
        private ListBoxControl lbSheets;
        private LayoutControl sheetActivationFormLayoutControl;
        private LayoutControlGroup Root;
        private LayoutControlItem lblActivateLayoutControlItem;
        private LayoutControlItem lbSheetsLayoutControlItem;
        private LayoutControlItem btnOkLayoutControlItem;
        private LayoutControlItem btnCancelLayoutControlItem;
        private EmptySpaceItem emptySpaceItem1;

        public SheetActivationForm(SheetActivationViewModel viewModel) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;

            // InitializeComponent must run before SetBindings, because it creates lbSheets.
            InitializeComponent();

            SetBindings();
        }

        /// <summary>
        /// This constructor builds only the controls: viewModel stays null and no bindings are set.
        /// </summary>
        private SheetActivationForm() {
            InitializeComponent();
        }

        private void SetBindings() {
            lbSheets.DataSource = viewModel.SheetsList;
            // OnPropertyChanged writes SheetIndex on every selection change, so it already holds
            // the current choice when ApplyChanges runs.
            lbSheets.DataBindings.Add("SelectedIndex", viewModel, "SheetIndex", false, DataSourceUpdateMode.OnPropertyChanged);
        }


        private void btnOk_Click(object sender, EventArgs e) {
            ApplyAndClose();
        }

        private void lbSheets_DoubleClick(object sender, EventArgs e) {
            ApplyAndClose();
        }

        private void ApplyAndClose() {
            viewModel.ApplyChanges();
            // Setting DialogResult on a modal form closes it, so ApplyChanges must come first.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(SheetActivationForm));
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.lblActivate = new LabelControl();
            this.lbSheets = new ListBoxControl();
            this.sheetActivationFormLayoutControl = new LayoutControl();
            this.Root = new LayoutControlGroup();
            this.lblActivateLayoutControlItem = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.lbSheetsLayoutControlItem = new LayoutControlItem();
            this.btnOkLayoutControlItem = new LayoutControlItem();
            this.btnCancelLayoutControlItem = new LayoutControlItem();
            ((ISupportInitialize)(this.lbSheets)).BeginInit();
            ((ISupportInitialize)(this.sheetActivationFormLayoutControl)).BeginInit();
            this.sheetActivationFormLayoutControl.SuspendLayout();
            ((ISupportInitialize)(this.Root)).BeginInit();
            ((ISupportInitialize)(this.lblActivateLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((ISupportInitialize)(this.lbSheetsLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.sheetActivationFormLayoutControl;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.sheetActivationFormLayoutControl;
            // 
            // lblActivate
            // 
            resources.ApplyResources(this.lblActivate, "lblActivate");
            this.lblActivate.AccessibleRole = AccessibleRole.StaticText;
            this.lblActivate.Name = "lblActivate";
            this.lblActivate.StyleController = this.sheetActivationFormLayoutControl;
            // 
            // lbSheets
            // 
            resources.ApplyResources(this.lbSheets, "lbSheets");
            this.lbSheets.AccessibleRole = AccessibleRole.List;
            this.lbSheets.Cursor = Cursors.Default;
            this.lbSheets.Name = "lbSheets";
            this.lbSheets.StyleController = this.sheetActivationFormLayoutControl;
            this.lbSheets.DoubleClick += new EventHandler(this.lbSheets_DoubleClick);
            // 
            // sheetActivationFormLayoutControl
            // 
            this.sheetActivationFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.sheetActivationFormLayoutControl, "sheetActivationFormLayoutControl");
            this.sheetActivationFormLayoutControl.Controls.Add(this.btnCancel);
            this.sheetActivationFormLayoutControl.Controls.Add(this.btnOk);
            this.sheetActivationFormLayoutControl.Controls.Add(this.lbSheets);
            this.sheetActivationFormLayoutControl.Controls.Add(this.lblActivate);
            this.sheetActivationFormLayoutControl.Name = "sheetActivationFormLayoutControl";
            this.sheetActivationFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2227, 98, 650, 400);
            this.sheetActivationFormLayoutControl.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[] {
            this.lblActivateLayoutControlItem,
            this.lbSheetsLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new Size(259, 336);
            this.Root.TextVisible = false;
            // 
            // lblActivateLayoutControlItem
            // 
            this.lblActivateLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.lblActivateLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.lblActivateLayoutControlItem.Control = this.lblActivate;
            this.lblActivateLayoutControlItem.Location = new Point(0, 0);
            this.lblActivateLayoutControlItem.Name = "lblActivateLayoutControlItem";
            this.lblActivateLayoutControlItem.Size = new Size(239, 17);
            this.lblActivateLayoutControlItem.TextSize = new Size(0, 0);
            this.lblActivateLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(0, 289);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(81, 27);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // lbSheetsLayoutControlItem
            // 
            this.lbSheetsLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.lbSheetsLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.lbSheetsLayoutControlItem.Control = this.lbSheets;
            this.lbSheetsLayoutControlItem.Location = new Point(0, 17);
            this.lbSheetsLayoutControlItem.Name = "lbSheetsLayoutControlItem";
            this.lbSheetsLayoutControlItem.Size = new Size(239, 272);
            this.lbSheetsLayoutControlItem.TextSize = new Size(0, 0);
            this.lbSheetsLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new Point(81, 289);
            this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
            this.btnOkLayoutControlItem.Size = new Size(79, 27);
            this.btnOkLayoutControlItem.TextSize = new Size(0, 0);
            this.btnOkLayoutControlItem.TextVisible = false;
            // 
            // btnCancelLayoutControlItem
            // 
            this.btnCancelLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
            this.btnCancelLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.btnCancelLayoutControlItem.Control = this.btnCancel;
            this.btnCancelLayoutControlItem.Location = new Point(160, 289);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // SheetActivationForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.sheetActivationFormLayoutControl);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SheetActivationForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            ((ISupportInitialize)(this.lbSheets)).EndInit();
            ((ISupportInitialize)(this.sheetActivationFormLayoutControl)).EndInit();
            this.sheetActivationFormLayoutControl.ResumeLayout(false);
            ((ISupportInitialize)(this.Root)).EndInit();
            ((ISupportInitialize)(this.lblActivateLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((ISupportInitialize)(this.lbSheetsLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
