/*
 * Shows a modal choice of paste formats. A list box is filled from the view model's Formats and
 * two-way bound to its Format, so the user's pick lands in the view model without any code reading
 * the list. The dialog ends with OK through the OK button, the Enter key or a double-click on the
 * list, and with Cancel through the Cancel button or Escape.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;
namespace CYMENEX.SyvoRia.Forms
{
    public class PasteSpecialForm : XtraForm
    {
        private IContainer components;
        readonly PasteSpecialViewModel viewModel;

        private PasteSpecialForm()
        {
            InitializeComponent();
        }
        public PasteSpecialForm(PasteSpecialViewModel viewModel)
        {
            // Rejects a null view model up front, because both bindings read from it.
            Guard.ArgumentNotNull(viewModel, "viewModel");

            this.viewModel = viewModel;
            // The controls exist only after InitializeComponent, so it must run before
            // SetupBindings adds bindings to lbCommandType.
            InitializeComponent();
            SetupBindings();
        }
        private void SetupBindings()
        {
            // The data source is bound first, so the list already holds the formats when the
            // SelectedValue binding pushes Format into it.
            this.lbCommandType.DataBindings.Add("DataSource", this.viewModel, "Formats");
            // OnPropertyChanged writes Format back on every selection change rather than waiting
            // for validation.
            this.lbCommandType.DataBindings.Add("SelectedValue", this.viewModel, "Format", true, DataSourceUpdateMode.OnPropertyChanged);
        }
        void lbCommandType_DoubleClick(object sender, EventArgs e)
        {
            // Closes the modal dialog with the same result the OK button gives.
            this.DialogResult = DialogResult.OK;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(PasteSpecialForm));
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.lblPasteAs = new CYMENEX.XtraEditors.LabelControl();
            this.lbCommandType = new CYMENEX.XtraEditors.ListBoxControl();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.PasteSpecialFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblPasteAsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.lbCommandTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lbCommandType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasteSpecialFormLayoutControl)).BeginInit();
            this.PasteSpecialFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPasteAsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbCommandTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.PasteSpecialFormLayoutControl;
            // 
            // lblPasteAs
            // 
            this.lblPasteAs.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            resources.ApplyResources(this.lblPasteAs, "lblPasteAs");
            this.lblPasteAs.Name = "lblPasteAs";
            this.lblPasteAs.StyleController = this.PasteSpecialFormLayoutControl;
            // 
            // lbCommandType
            // 
            resources.ApplyResources(this.lbCommandType, "lbCommandType");
            this.lbCommandType.Name = "lbCommandType";
            this.lbCommandType.StyleController = this.PasteSpecialFormLayoutControl;
            this.lbCommandType.DoubleClick += lbCommandType_DoubleClick;
            // 
            // btnOk
            // 
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.PasteSpecialFormLayoutControl;
            // 
            // PasteSpecialFormLayoutControl
            // 
            this.PasteSpecialFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.PasteSpecialFormLayoutControl, "PasteSpecialFormLayoutControl");
            this.PasteSpecialFormLayoutControl.Controls.Add(this.btnCancel);
            this.PasteSpecialFormLayoutControl.Controls.Add(this.btnOk);
            this.PasteSpecialFormLayoutControl.Controls.Add(this.lbCommandType);
            this.PasteSpecialFormLayoutControl.Controls.Add(this.lblPasteAs);
            this.PasteSpecialFormLayoutControl.Name = "PasteSpecialFormLayoutControl";
            this.PasteSpecialFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2597, 112, 650, 400);
            this.PasteSpecialFormLayoutControl.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblPasteAsLayoutControlItem,
            this.lbCommandTypeLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(433, 253);
            this.Root.TextVisible = false;
            // 
            // lblPasteAsLayoutControlItem
            // 
            this.lblPasteAsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblPasteAsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblPasteAsLayoutControlItem.Control = this.lblPasteAs;
            this.lblPasteAsLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblPasteAsLayoutControlItem.Name = "lblPasteAsLayoutControlItem";
            this.lblPasteAsLayoutControlItem.Size = new System.Drawing.Size(413, 17);
            this.lblPasteAsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblPasteAsLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 206);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(255, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lbCommandTypeLayoutControlItem
            // 
            this.lbCommandTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lbCommandTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lbCommandTypeLayoutControlItem.Control = this.lbCommandType;
            this.lbCommandTypeLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.lbCommandTypeLayoutControlItem.Name = "lbCommandTypeLayoutControlItem";
            this.lbCommandTypeLayoutControlItem.Size = new System.Drawing.Size(413, 189);
            this.lbCommandTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lbCommandTypeLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(255, 206);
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
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(334, 206);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // PasteSpecialForm
            // 
            this.AcceptButton = this.btnOk; 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.PasteSpecialFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasteSpecialForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.lbCommandType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasteSpecialFormLayoutControl)).EndInit();
            this.PasteSpecialFormLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPasteAsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbCommandTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        CYMENEX.XtraEditors.LabelControl lblPasteAs;
        CYMENEX.XtraEditors.ListBoxControl lbCommandType;
        CYMENEX.XtraEditors.SimpleButton btnOk;
        CYMENEX.XtraEditors.SimpleButton btnCancel;
        CYMENEX.XtraLayout.LayoutControl PasteSpecialFormLayoutControl;
        CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlItem lblPasteAsLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem lbCommandTypeLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
		
}
