/*
 * Shows a fixed-border dialog that asks for the password of a file and writes the typed text
 * straight into the given EncryptionInfo's Password property through data binding. The constructor
 * builds the controls, then stores the info object, which binds the editor, then puts the file
 * name into the description. OK and Cancel set the form's DialogResult.
 */
using CYMENEX.XtraEditors;
using System;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraLayout;
namespace CYMENEX.IxriVik.Forms {
	public class EncryptionPasswordRequestForm : XtraForm {
		private EncryptionInfo encryptionInfo;
		private System.ComponentModel.IContainer components;
		XtraEditors.SimpleButton btnOk;
		XtraEditors.SimpleButton btnCancel;
		XtraEditors.LabelControl lblPassword;
		XtraEditors.TextEdit edtPassword;
		XtraEditors.LabelControl lblDescription;
		XtraLayout.LayoutControl encryptionPasswordRequestFormLayoutControl;
		XtraLayout.LayoutControlGroup Root;
		XtraLayout.LayoutControlItem lblDescriptionLayoutControlItem;
		XtraLayout.LayoutControlItem lblPasswordLayoutControlItem;
		XtraLayout.LayoutControlItem edtPasswordLayoutControlItem;
		XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		XtraLayout.EmptySpaceItem emptySpaceItem1;
		XtraLayout.EmptySpaceItem emptySpaceItem2;
		/// <summary>
		/// Leaves EncryptionInfo null, so the editor stays unbound until the property is set.
		/// </summary>
		public EncryptionPasswordRequestForm() {
			InitializeComponent();
		}
		public EncryptionPasswordRequestForm(EncryptionInfo encryptionInfo) {
			InitializeComponent();
			EncryptionInfo = encryptionInfo;
			// The localized description text is used as a format string, and its {0} placeholder
			// receives the file name.
			this.lblDescription.Text = String.Format(lblDescription.Text, encryptionInfo.GetFileName());
		}
		public EncryptionInfo EncryptionInfo {
			get { return encryptionInfo; }
			// Assigning the same instance does nothing, while a new non-null one is stored and
			// bound.
			set {
				if (value == encryptionInfo)
					return;
				Guard.ArgumentNotNull(value, "encryptionInfo");
				encryptionInfo = value;
				SetBindings();
			}
		}
		protected internal virtual void SetBindings() {
			if (EncryptionInfo == null)
				return;
			// OnPropertyChanged pushes each keystroke into Password, so the value is already on
			// the info object when OK closes the dialog.
			this.edtPassword.DataBindings.Add("Text", this.EncryptionInfo, "Password", true, DataSourceUpdateMode.OnPropertyChanged);
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// The password is masked and capped at 255 characters, Enter and Escape map to OK and
		/// Cancel, and Cancel skips validation.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(EncryptionPasswordRequestForm));
			this.btnOk = new XtraEditors.SimpleButton();
			this.btnCancel = new XtraEditors.SimpleButton();
			this.lblPassword = new XtraEditors.LabelControl();
			this.edtPassword = new XtraEditors.TextEdit();
			this.lblDescription = new XtraEditors.LabelControl();
			this.encryptionPasswordRequestFormLayoutControl = new XtraLayout.LayoutControl();
			this.Root = new XtraLayout.LayoutControlGroup();
			this.lblDescriptionLayoutControlItem = new XtraLayout.LayoutControlItem();
			this.lblPasswordLayoutControlItem = new XtraLayout.LayoutControlItem();
			this.edtPasswordLayoutControlItem = new XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new XtraLayout.EmptySpaceItem();
			this.emptySpaceItem2 = new XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.encryptionPasswordRequestFormLayoutControl)).BeginInit();
			this.encryptionPasswordRequestFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDescriptionLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblPasswordLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtPasswordLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.encryptionPasswordRequestFormLayoutControl;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.encryptionPasswordRequestFormLayoutControl;
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.StyleController = this.encryptionPasswordRequestFormLayoutControl;
			resources.ApplyResources(this.edtPassword, "edtPassword");
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.Properties.AccessibleName = resources.GetString("edtPassword.Properties.AccessibleName");
			this.edtPassword.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.edtPassword.Properties.MaxLength = 255;
			this.edtPassword.Properties.UseSystemPasswordChar = true;
			this.edtPassword.StyleController = this.encryptionPasswordRequestFormLayoutControl;
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.StyleController = this.encryptionPasswordRequestFormLayoutControl;
			this.encryptionPasswordRequestFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.encryptionPasswordRequestFormLayoutControl, "encryptionPasswordRequestFormLayoutControl");
			this.encryptionPasswordRequestFormLayoutControl.Controls.Add(this.btnCancel);
			this.encryptionPasswordRequestFormLayoutControl.Controls.Add(this.btnOk);
			this.encryptionPasswordRequestFormLayoutControl.Controls.Add(this.edtPassword);
			this.encryptionPasswordRequestFormLayoutControl.Controls.Add(this.lblDescription);
			this.encryptionPasswordRequestFormLayoutControl.Controls.Add(this.lblPassword);
			this.encryptionPasswordRequestFormLayoutControl.Name = "encryptionPasswordRequestFormLayoutControl";
			this.encryptionPasswordRequestFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(332, 0, 650, 400);
			this.encryptionPasswordRequestFormLayoutControl.Root = this.Root;
			this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new XtraLayout.BaseLayoutItem[] {
			this.lblDescriptionLayoutControlItem,
			this.lblPasswordLayoutControlItem,
			this.edtPasswordLayoutControlItem,
			this.btnOkLayoutControlItem,
			this.btnCancelLayoutControlItem,
			this.emptySpaceItem1,
			this.emptySpaceItem2});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(284, 86);
			this.Root.TextVisible = false;
			this.lblDescriptionLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.lblDescriptionLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.lblDescriptionLayoutControlItem.Control = this.lblDescription;
			this.lblDescriptionLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblDescriptionLayoutControlItem.Name = "lblDescriptionLayoutControlItem";
			this.lblDescriptionLayoutControlItem.Size = new System.Drawing.Size(264, 17);
			this.lblDescriptionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblDescriptionLayoutControlItem.TextVisible = false;
			this.lblPasswordLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.lblPasswordLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.lblPasswordLayoutControlItem.Control = this.lblPassword;
			this.lblPasswordLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.lblPasswordLayoutControlItem.Name = "lblPasswordLayoutControlItem";
			this.lblPasswordLayoutControlItem.Size = new System.Drawing.Size(54, 24);
			this.lblPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblPasswordLayoutControlItem.TextVisible = false;
			this.edtPasswordLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.edtPasswordLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.edtPasswordLayoutControlItem.Control = this.edtPassword;
			this.edtPasswordLayoutControlItem.Location = new System.Drawing.Point(64, 17);
			this.edtPasswordLayoutControlItem.Name = "edtPasswordLayoutControlItem";
			this.edtPasswordLayoutControlItem.Size = new System.Drawing.Size(200, 24);
			this.edtPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtPasswordLayoutControlItem.TextVisible = false;
			this.btnOkLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(106, 41);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.Padding = new XtraLayout.Utils.Padding(2, 2, 2, 0);
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 25);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			this.btnCancelLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.btnCancelLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(185, 41);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Padding = new XtraLayout.Utils.Padding(2, 2, 2, 0);
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 25);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 41);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(106, 25);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(54, 17);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(10, 24);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.encryptionPasswordRequestFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EncryptionPasswordRequestForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.encryptionPasswordRequestFormLayoutControl)).EndInit();
			this.encryptionPasswordRequestFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDescriptionLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblPasswordLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtPasswordLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
