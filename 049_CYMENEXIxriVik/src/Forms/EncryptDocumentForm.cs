/*
 * Shows a dialog where the user types a password for encrypting the rich-edit document. The
 * password box is bound to an EncryptionInfo object, so every edit updates its Password at once.
 * OK closes the dialog only after CanCloseWithOKResult accepts the value. A new, non-empty
 * password that differs from the document's current one must first be confirmed through the editor
 * control. Callers read the edited EncryptionInfo after the dialog closes.
 */
namespace CYMENEX.IxriVik.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Office.Crypto;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Localization;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraLayout;
    using CYMENEX.IxriVik.Internal;
    using CYMENEX.IxriVik.Model;

    public class EncryptDocumentForm : XtraForm
    {
        private readonly IRichEditControl control;
        readonly EncryptionInfo encryptionInfo;

        private System.ComponentModel.IContainer components = null;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private LabelControl lblPassword;
        private TextEdit edtPassword;
        private LabelControl lblPermissions;
        private LabelControl lblDescription;
        LayoutControl encryptDocumentFormLayoutControl;
        LayoutControlGroup Root;
        LayoutControlItem lblPermissionsLayoutControlItem;
        LayoutControlItem lblPasswordLayoutControlItem;
        LayoutControlItem edtPasswordLayoutControlItem;
        LayoutControlItem lblDescriptionLayoutControlItem;
        LayoutControlItem btnOkLayoutControlItem;
        LayoutControlItem btnCancelLayoutControlItem;
        EmptySpaceItem emptySpaceItem1;

        public EncryptDocumentForm()
        {
            // Leaves control and encryptionInfo null and adds no binding.
            this.InitializeComponent();
        }

        public EncryptDocumentForm(IRichEditControl control, EncryptionInfo encryptionInfo)
        {
            Guard.ArgumentNotNull(control, "control");
            Guard.ArgumentNotNull(encryptionInfo, "encryptionInfo");
            this.control = control;
            this.encryptionInfo = encryptionInfo;

            this.InitializeComponent();

            // Must follow InitializeComponent, because edtPassword is created there and the
            // binding needs it.
            this.SetBindings();
        }

        public EncryptionInfo EncryptionInfo { get { return encryptionInfo; } }
        /// <summary>
        /// The cast throws InvalidCastException if the control's InnerControl is not an
        /// InnerRichEditDocumentServer.
        /// </summary>
        DocumentModel DocumentModel { get { return ((InnerRichEditDocumentServer)control.InnerControl).DocumentModel; } }

        protected internal virtual void SetBindings()
        {
            if (this.EncryptionInfo == null)
                return;
            // OnPropertyChanged pushes each keystroke into EncryptionInfo.Password, so
            // CanCloseWithOKResult sees the current text without reading the editor.
            this.edtPassword.DataBindings.Add("Text", this.EncryptionInfo, "Password", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        void OnOkClick(object sender, EventArgs e)
        {
            // If the check fails, DialogResult stays unset and the form remains open for another
            // attempt.
            if (this.CanCloseWithOKResult())
                this.DialogResult = DialogResult.OK;
        }

        internal bool CanCloseWithOKResult()
        {
            // An unchanged password, including null on both sides, needs no confirmation.
            if (this.DocumentModel.Encryption.Password == this.EncryptionInfo?.Password)
                return true;

            // An empty box is accepted without confirmation, for example after the user clears it.
            if (string.IsNullOrEmpty(this.EncryptionInfo?.Password))
                return true;
            // Any other password returns the result of the control's confirmation prompt.
            return control.AskPasswordConfirmation(this.EncryptionInfo.Password);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(EncryptDocumentForm));
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.encryptDocumentFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.lblDescription = new CYMENEX.XtraEditors.LabelControl();
            this.edtPassword = new CYMENEX.XtraEditors.TextEdit();
            this.lblPermissions = new CYMENEX.XtraEditors.LabelControl();
            this.lblPassword = new CYMENEX.XtraEditors.LabelControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblPermissionsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblPasswordLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtPasswordLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblDescriptionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.encryptDocumentFormLayoutControl)).BeginInit();
            this.encryptDocumentFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPermissionsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPasswordLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPasswordLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDescriptionLayoutControlItem)).BeginInit();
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
            this.btnOk.StyleController = this.encryptDocumentFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.OnOkClick);
            // 
            // encryptDocumentFormLayoutControl
            // 
            this.encryptDocumentFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.encryptDocumentFormLayoutControl, "encryptDocumentFormLayoutControl");
            this.encryptDocumentFormLayoutControl.Controls.Add(this.btnCancel);
            this.encryptDocumentFormLayoutControl.Controls.Add(this.btnOk);
            this.encryptDocumentFormLayoutControl.Controls.Add(this.lblDescription);
            this.encryptDocumentFormLayoutControl.Controls.Add(this.edtPassword);
            this.encryptDocumentFormLayoutControl.Controls.Add(this.lblPermissions);
            this.encryptDocumentFormLayoutControl.Controls.Add(this.lblPassword);
            this.encryptDocumentFormLayoutControl.Name = "encryptDocumentFormLayoutControl";
            this.encryptDocumentFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(522, 129, 650, 400);
            this.encryptDocumentFormLayoutControl.Root = this.Root;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.encryptDocumentFormLayoutControl;
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.StyleController = this.encryptDocumentFormLayoutControl;
            // 
            // edtPassword
            // 
            resources.ApplyResources(this.edtPassword, "edtPassword");
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.Properties.AccessibleName = resources.GetString("edtPassword.Properties.AccessibleName");
            this.edtPassword.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.edtPassword.Properties.MaxLength = 255;
            this.edtPassword.Properties.UseSystemPasswordChar = true;
            this.edtPassword.StyleController = this.encryptDocumentFormLayoutControl;
            // 
            // lblPermissions
            // 
            resources.ApplyResources(this.lblPermissions, "lblPermissions");
            this.lblPermissions.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblPermissions.LineVisible = true;
            this.lblPermissions.Name = "lblPermissions";
            this.lblPermissions.StyleController = this.encryptDocumentFormLayoutControl;
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.StyleController = this.encryptDocumentFormLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblPermissionsLayoutControlItem,
            this.lblPasswordLayoutControlItem,
            this.edtPasswordLayoutControlItem,
            this.lblDescriptionLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(371, 135);
            this.Root.TextVisible = false;
            // 
            // lblPermissionsLayoutControlItem
            // 
            this.lblPermissionsLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.lblPermissionsLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.lblPermissionsLayoutControlItem.Control = this.lblPermissions;
            this.lblPermissionsLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblPermissionsLayoutControlItem.Name = "lblPermissionsLayoutControlItem";
            this.lblPermissionsLayoutControlItem.Size = new System.Drawing.Size(351, 17);
            this.lblPermissionsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblPermissionsLayoutControlItem.TextVisible = false;
            // 
            // lblPasswordLayoutControlItem
            // 
            this.lblPasswordLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.lblPasswordLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.lblPasswordLayoutControlItem.Control = this.lblPassword;
            this.lblPasswordLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.lblPasswordLayoutControlItem.Name = "lblPasswordLayoutControlItem";
            this.lblPasswordLayoutControlItem.Size = new System.Drawing.Size(54, 24);
            this.lblPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblPasswordLayoutControlItem.TextVisible = false;
            // 
            // edtPasswordLayoutControlItem
            // 
            this.edtPasswordLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.edtPasswordLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.edtPasswordLayoutControlItem.Control = this.edtPassword;
            this.edtPasswordLayoutControlItem.Location = new System.Drawing.Point(54, 17);
            this.edtPasswordLayoutControlItem.Name = "edtPasswordLayoutControlItem";
            this.edtPasswordLayoutControlItem.Size = new System.Drawing.Size(297, 24);
            this.edtPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtPasswordLayoutControlItem.TextVisible = false;
            // 
            // lblDescriptionLayoutControlItem
            // 
            this.lblDescriptionLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
            this.lblDescriptionLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.lblDescriptionLayoutControlItem.Control = this.lblDescription;
            this.lblDescriptionLayoutControlItem.Location = new System.Drawing.Point(0, 41);
            this.lblDescriptionLayoutControlItem.Name = "lblDescriptionLayoutControlItem";
            this.lblDescriptionLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 4, 4);
            this.lblDescriptionLayoutControlItem.Size = new System.Drawing.Size(351, 47);
            this.lblDescriptionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblDescriptionLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(193, 88);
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
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(272, 88);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 88);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(193, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // EncryptDocumentForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.encryptDocumentFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EncryptDocumentForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.encryptDocumentFormLayoutControl)).EndInit();
            this.encryptDocumentFormLayoutControl.ResumeLayout(false);
            this.encryptDocumentFormLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPermissionsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPasswordLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPasswordLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDescriptionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
