/*
 * A modal dialog that asks for a password and writes the typed text into an EncryptionInfo object
 * through data binding. Assigning EncryptionInfo, directly or through the constructor, must come
 * after InitializeComponent because it binds edtPassword, which that method creates. OK and Cancel
 * close the dialog with their preset DialogResult.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.Localization;
using CYMENEX.IxriVik;


namespace CYMENEX.IxriVik.Forms {
	#region ConfirmPasswordForm
	public class ConfirmPasswordForm : CYMENEX.XtraEditors.XtraForm {
		EncryptionInfo encryptionInfo;
		IContainer components = null;
		CYMENEX.XtraEditors.SimpleButton btnOk;
		CYMENEX.XtraEditors.SimpleButton btnCancel;
		CYMENEX.XtraEditors.LabelControl lblPassword;
		CYMENEX.XtraEditors.TextEdit edtPassword;
		CYMENEX.XtraEditors.LabelControl lblDescription;
		CYMENEX.XtraLayout.LayoutControl confirmPasswordFormLayoutControl;
		CYMENEX.XtraLayout.LayoutControlGroup Root;
		CYMENEX.XtraLayout.LayoutControlItem lblPasswordLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtPasswordLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblDescriptionLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;

		public ConfirmPasswordForm() {
			InitializeComponent();
		}
		public ConfirmPasswordForm(EncryptionInfo encryptionInfo) {
			InitializeComponent();
			this.EncryptionInfo = encryptionInfo;
		}
		public EncryptionInfo EncryptionInfo {
			get { return encryptionInfo; }
			// Reassigning the same instance returns early, so no second binding is added for it; a
			// null value is rejected by Guard before the field changes.
			set {
				if(value == encryptionInfo)
					return;
				CYMENEX.Utils.Guard.ArgumentNotNull(value, "encryptionInfo");
				encryptionInfo = value;
				SetBindings();
			}
		}
		void SetBindings() {
			if(EncryptionInfo == null)
				return;
			// OnPropertyChanged pushes each edit into Password as it is typed, not only when OK is
			// pressed.
			edtPassword.DataBindings.Add("Text", EncryptionInfo, "Password", true, DataSourceUpdateMode.OnPropertyChanged);
		}
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region InitializeComponent
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = global::CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConfirmPasswordForm));
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.confirmPasswordFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.lblDescription = new CYMENEX.XtraEditors.LabelControl();
			this.edtPassword = new CYMENEX.XtraEditors.TextEdit();
			this.lblPassword = new CYMENEX.XtraEditors.LabelControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblPasswordLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtPasswordLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblDescriptionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.confirmPasswordFormLayoutControl)).BeginInit();
			this.confirmPasswordFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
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
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.confirmPasswordFormLayoutControl;
			this.confirmPasswordFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.confirmPasswordFormLayoutControl, "confirmPasswordFormLayoutControl");
			this.confirmPasswordFormLayoutControl.Controls.Add(this.btnCancel);
			this.confirmPasswordFormLayoutControl.Controls.Add(this.btnOk);
			this.confirmPasswordFormLayoutControl.Controls.Add(this.lblDescription);
			this.confirmPasswordFormLayoutControl.Controls.Add(this.edtPassword);
			this.confirmPasswordFormLayoutControl.Controls.Add(this.lblPassword);
			this.confirmPasswordFormLayoutControl.Name = "confirmPasswordFormLayoutControl";
			this.confirmPasswordFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(431, 0, 650, 400);
			this.confirmPasswordFormLayoutControl.Root = this.Root;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.confirmPasswordFormLayoutControl;
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.StyleController = this.confirmPasswordFormLayoutControl;
			// 
			// edtPassword
			// 
			resources.ApplyResources(this.edtPassword, "edtPassword");
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.Properties.AccessibleName = resources.GetString("edtPassword.Properties.AccessibleName");
			this.edtPassword.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.edtPassword.Properties.MaxLength = 255;
			this.edtPassword.Properties.UseSystemPasswordChar = true;
			this.edtPassword.StyleController = this.confirmPasswordFormLayoutControl;
			// 
			// lblPassword
			// 
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.StyleController = this.confirmPasswordFormLayoutControl;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblPasswordLayoutControlItem,
            this.edtPasswordLayoutControlItem,
            this.lblDescriptionLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(371, 129);
			this.Root.TextVisible = false;
			// 
			// lblPasswordLayoutControlItem
			// 
			this.lblPasswordLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblPasswordLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblPasswordLayoutControlItem.Control = this.lblPassword;
			this.lblPasswordLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblPasswordLayoutControlItem.Name = "lblPasswordLayoutControlItem";
			this.lblPasswordLayoutControlItem.Size = new System.Drawing.Size(351, 17);
			this.lblPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblPasswordLayoutControlItem.TextVisible = false;
			// 
			// edtPasswordLayoutControlItem
			// 
			this.edtPasswordLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtPasswordLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtPasswordLayoutControlItem.Control = this.edtPassword;
			this.edtPasswordLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.edtPasswordLayoutControlItem.Name = "edtPasswordLayoutControlItem";
			this.edtPasswordLayoutControlItem.Size = new System.Drawing.Size(351, 24);
			this.edtPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtPasswordLayoutControlItem.TextVisible = false;
			// 
			// lblDescriptionLayoutControlItem
			// 
			this.lblDescriptionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblDescriptionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblDescriptionLayoutControlItem.Control = this.lblDescription;
			this.lblDescriptionLayoutControlItem.Location = new System.Drawing.Point(0, 41);
			this.lblDescriptionLayoutControlItem.Name = "lblDescriptionLayoutControlItem";
			this.lblDescriptionLayoutControlItem.Size = new System.Drawing.Size(351, 43);
			this.lblDescriptionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblDescriptionLayoutControlItem.TextVisible = false;
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(193, 84);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 0);
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 25);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			// 
			// btnCancelLayoutControlItem
			// 
			this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(272, 84);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 0);
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 25);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 84);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(193, 25);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// ConfirmPasswordForm
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.confirmPasswordFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmPasswordForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.confirmPasswordFormLayoutControl)).EndInit();
			this.confirmPasswordFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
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
	#endregion
}
