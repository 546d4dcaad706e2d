namespace CYMENEX.SyvoRia.Forms {
    partial class EncryptDocumentForm {
        System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(EncryptDocumentForm));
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
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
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
            this.encryptDocumentFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2339, 0, 650, 400);
            this.encryptDocumentFormLayoutControl.Root = this.Root;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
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
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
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
            this.Root.Size = new System.Drawing.Size(371, 144);
            this.Root.TextVisible = false;
            // 
            // lblPermissionsLayoutControlItem
            // 
            this.lblPermissionsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblPermissionsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblPermissionsLayoutControlItem.Control = this.lblPermissions;
            resources.ApplyResources(this.lblPermissionsLayoutControlItem, "lblPermissionsLayoutControlItem");
            this.lblPermissionsLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblPermissionsLayoutControlItem.Name = "lblPermissionsLayoutControlItem";
            this.lblPermissionsLayoutControlItem.Size = new System.Drawing.Size(351, 17);
            this.lblPermissionsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblPermissionsLayoutControlItem.TextVisible = false;
            // 
            // lblPasswordLayoutControlItem
            // 
            this.lblPasswordLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblPasswordLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblPasswordLayoutControlItem.Control = this.lblPassword;
            resources.ApplyResources(this.lblPasswordLayoutControlItem, "lblPasswordLayoutControlItem");
            this.lblPasswordLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.lblPasswordLayoutControlItem.Name = "lblPasswordLayoutControlItem";
            this.lblPasswordLayoutControlItem.Size = new System.Drawing.Size(54, 24);
            this.lblPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblPasswordLayoutControlItem.TextVisible = false;
            // 
            // edtPasswordLayoutControlItem
            // 
            this.edtPasswordLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtPasswordLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtPasswordLayoutControlItem.Control = this.edtPassword;
            resources.ApplyResources(this.edtPasswordLayoutControlItem, "edtPasswordLayoutControlItem");
            this.edtPasswordLayoutControlItem.Location = new System.Drawing.Point(54, 17);
            this.edtPasswordLayoutControlItem.Name = "edtPasswordLayoutControlItem";
            this.edtPasswordLayoutControlItem.Size = new System.Drawing.Size(297, 24);
            this.edtPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtPasswordLayoutControlItem.TextVisible = false;
            // 
            // lblDescriptionLayoutControlItem
            // 
            this.lblDescriptionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblDescriptionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblDescriptionLayoutControlItem.Control = this.lblDescription;
            resources.ApplyResources(this.lblDescriptionLayoutControlItem, "lblDescriptionLayoutControlItem");
            this.lblDescriptionLayoutControlItem.Location = new System.Drawing.Point(0, 41);
            this.lblDescriptionLayoutControlItem.Name = "lblDescriptionLayoutControlItem";
            this.lblDescriptionLayoutControlItem.Size = new System.Drawing.Size(351, 56);
            this.lblDescriptionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblDescriptionLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            resources.ApplyResources(this.btnOkLayoutControlItem, "btnOkLayoutControlItem");
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(193, 97);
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
            resources.ApplyResources(this.btnCancelLayoutControlItem, "btnCancelLayoutControlItem");
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(272, 97);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 97);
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

        CYMENEX.XtraEditors.SimpleButton btnOk;
        CYMENEX.XtraEditors.SimpleButton btnCancel;
        CYMENEX.XtraEditors.LabelControl lblPassword;
        CYMENEX.XtraEditors.TextEdit edtPassword;
        CYMENEX.XtraEditors.LabelControl lblPermissions;
        CYMENEX.XtraEditors.LabelControl lblDescription;
        CYMENEX.XtraLayout.LayoutControl encryptDocumentFormLayoutControl;
        CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlItem lblPermissionsLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem lblPasswordLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtPasswordLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem lblDescriptionLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
