/*
 * Lets the user edit a sheet name in a modal dialog whose text box is bound to the view model's
 * SheetName. Keystrokes are filtered as they are typed, and the editor caps the text at 31
 * characters. Pressing OK asks the view model to validate the name. A non-empty message is shown
 * as a warning and keeps the dialog open, while a null or empty result closes it with OK. Cancel
 * closes the dialog with Cancel and does not cause the editor to validate.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;
namespace CYMENEX.SyvoRia.Forms
{
    public class RenameSheetForm : XtraForm
    {
        readonly RenameSheetViewModel viewModel;

        private IContainer components;
        private RenameSheetForm()
        {
            InitializeComponent();
        }
        public RenameSheetForm(RenameSheetViewModel viewModel)
        {
            Guard.ArgumentNotNull(viewModel, "viewModel");

            this.viewModel = viewModel;
            this.InitializeComponent();
            // The handlers and the binding both use controls created by InitializeComponent, so
            // they must follow it.
            this.SubscribeControlsEvents();
            this.SetBindings();
        }
        public RenameSheetViewModel ViewModel { get { return this.viewModel; } }

        protected internal void SetBindings()
        {
            // Uses the default update mode, so SheetName is written when the editor validates, not
            // on every keystroke.
            this.edtSheetName.DataBindings.Add("Text", ViewModel, "SheetName");
        }
        protected internal virtual void SubscribeControlsEvents()
        {
            this.edtSheetName.KeyPress += OnSheetNameKeyPress;
        }
        /// <summary>
        /// Setting Handled drops the key. An apostrophe typed with the caret at index 0 is dropped,
        /// and any character in GetRestrictedCharacters is dropped at any position. For example,
        /// typing ' at the start is ignored, while typing it after "ab" is kept unless it is
        /// restricted.
        /// </summary>
        void OnSheetNameKeyPress(object sender, KeyPressEventArgs e)
        {
            char sign = e.KeyChar;
            if ((sign == '\'' && this.edtSheetName.SelectionStart == 0) || ViewModel.GetRestrictedCharacters().Contains(sign))
                e.Handled = true;
        }
        /// <summary>
        /// btnOk carries no DialogResult of its own, so the dialog closes only when this handler
        /// sets one after ValidateSheetName returns null or empty.
        /// </summary>
        void btnOk_Click(object sender, EventArgs e)
        {
            string res = ViewModel.ValidateSheetName();
            if (!string.IsNullOrEmpty(res))
            {
                CYMENEX.XtraEditors.XtraMessageBox.Show(this.LookAndFeel, this, 
                    res,
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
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
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(RenameSheetForm));
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.lblSheetName = new CYMENEX.XtraEditors.LabelControl();
            this.edtSheetName = new CYMENEX.XtraEditors.TextEdit();
            this.renameSheetFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblSheetNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.edtSheetNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.edtSheetName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.renameSheetFormLayoutControl)).BeginInit();
            this.renameSheetFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSheetNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSheetNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.renameSheetFormLayoutControl;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.renameSheetFormLayoutControl;
            this.btnOk.Click += btnOk_Click;
            // 
            // lblSheetName
            // 
            resources.ApplyResources(this.lblSheetName, "lblSheetName");
            this.lblSheetName.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblSheetName.Name = "lblSheetName";
            this.lblSheetName.StyleController = this.renameSheetFormLayoutControl;
            // 
            // edtSheetName
            // 
            resources.ApplyResources(this.edtSheetName, "edtSheetName");
            this.edtSheetName.Name = "edtSheetName";
            this.edtSheetName.Properties.MaxLength = 31;
            this.edtSheetName.StyleController = this.renameSheetFormLayoutControl;
            // 
            // renameSheetFormLayoutControl
            // 
            this.renameSheetFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.renameSheetFormLayoutControl, "renameSheetFormLayoutControl");
            this.renameSheetFormLayoutControl.Controls.Add(this.btnCancel);
            this.renameSheetFormLayoutControl.Controls.Add(this.btnOk);
            this.renameSheetFormLayoutControl.Controls.Add(this.edtSheetName);
            this.renameSheetFormLayoutControl.Controls.Add(this.lblSheetName);
            this.renameSheetFormLayoutControl.Name = "renameSheetFormLayoutControl";
            this.renameSheetFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2389, 0, 650, 400);
            this.renameSheetFormLayoutControl.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblSheetNameLayoutControlItem,
            this.edtSheetNameLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(421, 71);
            this.Root.TextVisible = false;
            // 
            // lblSheetNameLayoutControlItem
            // 
            this.lblSheetNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblSheetNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblSheetNameLayoutControlItem.Control = this.lblSheetName;
            this.lblSheetNameLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblSheetNameLayoutControlItem.Name = "lblSheetNameLayoutControlItem";
            this.lblSheetNameLayoutControlItem.Size = new System.Drawing.Size(66, 24);
            this.lblSheetNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblSheetNameLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(243, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // edtSheetNameLayoutControlItem
            // 
            this.edtSheetNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtSheetNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtSheetNameLayoutControlItem.Control = this.edtSheetName;
            this.edtSheetNameLayoutControlItem.Location = new System.Drawing.Point(66, 0);
            this.edtSheetNameLayoutControlItem.Name = "edtSheetNameLayoutControlItem";
            this.edtSheetNameLayoutControlItem.Size = new System.Drawing.Size(335, 24);
            this.edtSheetNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtSheetNameLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(243, 24);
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
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(322, 24);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // RenameSheetForm
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.renameSheetFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameSheetForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.edtSheetName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.renameSheetFormLayoutControl)).EndInit();
            this.renameSheetFormLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSheetNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSheetNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        CYMENEX.XtraEditors.SimpleButton btnCancel;
        CYMENEX.XtraEditors.SimpleButton btnOk;
        CYMENEX.XtraEditors.LabelControl lblSheetName;
        CYMENEX.XtraEditors.TextEdit edtSheetName;
        CYMENEX.XtraLayout.LayoutControl renameSheetFormLayoutControl;
        CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlItem lblSheetNameLayoutControlItem;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        CYMENEX.XtraLayout.LayoutControlItem edtSheetNameLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
    }
}
