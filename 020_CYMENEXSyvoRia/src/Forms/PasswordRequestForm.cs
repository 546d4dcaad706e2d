/*
 * Shows a fixed-size dialog that asks for a file's password. The view-model constructor builds the
 * controls, puts the file name into the description and binds the password box to the view model's
 * Password property. OK and Cancel close it through their DialogResult values, and Enter and
 * Escape trigger them.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;

namespace CYMENEX.SyvoRia.Forms {
	public class PasswordRequestForm : XtraForm {
		PasswordRequestViewModel viewModel;
		IContainer components;
		SimpleButton btnOk;
		SimpleButton btnCancel;
		LabelControl lblPassword;
		TextEdit edtPassword;
		LabelControl lblDescription;
		LayoutControl passwordRequestFormLayoutControl;
		LayoutControlGroup Root;
		LayoutControlItem lblDescriptionLayoutControlItem;
		LayoutControlItem lblPasswordLayoutControlItem;
		LayoutControlItem edtPasswordLayoutControlItem;
		LayoutControlItem btnOkLayoutControlItem;
		LayoutControlItem btnCancelLayoutControlItem;
		EmptySpaceItem emptySpaceItem1;
		PasswordRequestForm() {
			InitializeComponent();
		}
		public PasswordRequestForm(PasswordRequestViewModel viewModel)
			: this() {
			this.ViewModel = viewModel;
			lblDescription.Text = string.Format(lblDescription.Text, viewModel.GetFileName());
		}
		/// <summary>
		/// Reassigning the same instance returns early, so the binding is not added again, and
		/// Guard rejects null.
		/// </summary>
		public PasswordRequestViewModel ViewModel { get { return viewModel; } set { if (value == viewModel) return; Guard.ArgumentNotNull(value, "viewModel"); viewModel = value; SetBindings(); } }
		protected internal virtual void SetBindings() {
			if (this.ViewModel == null)
				return;
			// OnPropertyChanged copies each edit into Password at once, rather than only when the
			// box validates.
			this.edtPassword.DataBindings.Add("Text", this.ViewModel, "Password", true, DataSourceUpdateMode.OnPropertyChanged);
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(PasswordRequestForm));
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.lblPassword = new CYMENEX.XtraEditors.LabelControl();
			this.edtPassword = new CYMENEX.XtraEditors.TextEdit();
			this.lblDescription = new CYMENEX.XtraEditors.LabelControl();
			this.passwordRequestFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblDescriptionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.lblPasswordLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtPasswordLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.passwordRequestFormLayoutControl)).BeginInit();
			this.passwordRequestFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDescriptionLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblPasswordLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtPasswordLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			this.SuspendLayout();
			// btnOk
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.passwordRequestFormLayoutControl;
			// btnCancel
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.passwordRequestFormLayoutControl;
			// lblPassword
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.StyleController = this.passwordRequestFormLayoutControl;
			// edtPassword
			resources.ApplyResources(this.edtPassword, "edtPassword");
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.Properties.AccessibleName = resources.GetString("edtPassword.Properties.AccessibleName");
			this.edtPassword.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			this.edtPassword.Properties.MaxLength = 255;
			this.edtPassword.Properties.UseSystemPasswordChar = true;
			this.edtPassword.StyleController = this.passwordRequestFormLayoutControl;
			// lblDescription
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.StyleController = this.passwordRequestFormLayoutControl;
			// passwordRequestFormLayoutControl
			this.passwordRequestFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.passwordRequestFormLayoutControl, "passwordRequestFormLayoutControl");
			this.passwordRequestFormLayoutControl.Controls.Add(this.btnCancel);
			this.passwordRequestFormLayoutControl.Controls.Add(this.btnOk);
			this.passwordRequestFormLayoutControl.Controls.Add(this.edtPassword);
			this.passwordRequestFormLayoutControl.Controls.Add(this.lblDescription);
			this.passwordRequestFormLayoutControl.Controls.Add(this.lblPassword);
			this.passwordRequestFormLayoutControl.Name = "passwordRequestFormLayoutControl";
			this.passwordRequestFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2252, 0, 650, 400);
			this.passwordRequestFormLayoutControl.Root = this.Root;
			// Root
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblDescriptionLayoutControlItem,
            this.lblPasswordLayoutControlItem,
            this.edtPasswordLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(282, 88);
			this.Root.TextVisible = false;
			// lblDescriptionLayoutControlItem
			this.lblDescriptionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblDescriptionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblDescriptionLayoutControlItem.Control = this.lblDescription;
			this.lblDescriptionLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblDescriptionLayoutControlItem.Name = "lblDescriptionLayoutControlItem";
			this.lblDescriptionLayoutControlItem.Size = new System.Drawing.Size(262, 17);
			this.lblDescriptionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblDescriptionLayoutControlItem.TextVisible = false;
			// emptySpaceItem1
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 41);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(104, 27);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// lblPasswordLayoutControlItem
			this.lblPasswordLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblPasswordLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblPasswordLayoutControlItem.Control = this.lblPassword;
			this.lblPasswordLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.lblPasswordLayoutControlItem.Name = "lblPasswordLayoutControlItem";
			this.lblPasswordLayoutControlItem.Size = new System.Drawing.Size(54, 24);
			this.lblPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblPasswordLayoutControlItem.TextVisible = false;
			// edtPasswordLayoutControlItem
			this.edtPasswordLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.edtPasswordLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtPasswordLayoutControlItem.Control = this.edtPassword;
			this.edtPasswordLayoutControlItem.Location = new System.Drawing.Point(54, 17);
			this.edtPasswordLayoutControlItem.Name = "edtPasswordLayoutControlItem";
			this.edtPasswordLayoutControlItem.Size = new System.Drawing.Size(208, 24);
			this.edtPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtPasswordLayoutControlItem.TextVisible = false;
			// btnOkLayoutControlItem
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(104, 41);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			// btnCancelLayoutControlItem
			this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(183, 41);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// PasswordRequestForm
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.passwordRequestFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordRequestForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.passwordRequestFormLayoutControl)).EndInit();
			this.passwordRequestFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDescriptionLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblPasswordLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtPasswordLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
