/*
 * Asks the user for a document protection password in a fixed dialog and hands it to a controller.
 * The parameterized constructor checks its argument, builds the layout, keeps the edit control and
 * creates the controller through an overridable factory. Clicking OK copies the typed text into
 * the controller and applies it. Both buttons carry a DialogResult, so either one closes the form,
 * and Cancel has no handler of its own.
 */
namespace CYMENEX.IxriVik.Forms {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using CYMENEX.IxriVik.Commands;
	using CYMENEX.Utils.Menu;
	using CYMENEX.XtraEditors;
	using CYMENEX.Utils;

	public class DocumentProtectionQueryPasswordForm : XtraForm, IDXMenuManagerProvider {
		readonly IRichEditControl control;
		readonly DocumentProtectionQueryPasswordFormController controller;
		public DocumentProtectionQueryPasswordForm() {
			InitializeComponent();
		}
		public DocumentProtectionQueryPasswordForm(DocumentProtectionQueryPasswordFormControllerParameters controllerParameters) {
			Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
			InitializeComponent();
			this.control = controllerParameters.Control;
			this.controller = CreateController(controllerParameters);
		}
		public DocumentProtectionQueryPasswordFormController Controller { get { return controller; } }
		/// <summary>
		/// Called from the base constructor, so an override runs before any derived constructor
		/// body has set that class's own fields.
		/// </summary>
		protected virtual DocumentProtectionQueryPasswordFormController CreateController(DocumentProtectionQueryPasswordFormControllerParameters controllerParameters) {
			return new DocumentProtectionQueryPasswordFormController(controllerParameters);
		}
		/// <summary>
		/// Runs when OK is clicked, before the form closes with DialogResult.OK. The text is passed
		/// unchanged, so an empty field gives an empty password.
		/// </summary>
		void btnOk_Click(object sender, EventArgs e) {
			Controller.Password = this.edtPassword.Text;
			Controller.ApplyChanges();
		}
		/// <summary>
		/// A control that is not a RichEditControl, including a null one, yields no menu manager.
		/// </summary>
		IDXMenuManager IDXMenuManagerProvider.MenuManager {
			get {
				RichEditControl richEditControl = control as RichEditControl;
				if (richEditControl != null)
					return richEditControl.MenuManager;
				return null;
			}
		}
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(CYMENEX.IxriVik.Forms.DocumentProtectionQueryPasswordForm));
            this.lblPassword = new CYMENEX.XtraEditors.LabelControl();
            this.edtPassword = new CYMENEX.XtraEditors.TextEdit();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.documentProtectionQueryPasswordFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblPasswordLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtPasswordLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentProtectionQueryPasswordFormLayoutControl)).BeginInit();
            this.documentProtectionQueryPasswordFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPasswordLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPasswordLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.StyleController = this.documentProtectionQueryPasswordFormLayoutControl;
            // 
            // edtPassword
            // 
            resources.ApplyResources(this.edtPassword, "edtPassword");
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.Properties.UseSystemPasswordChar = true;
            this.edtPassword.StyleController = this.documentProtectionQueryPasswordFormLayoutControl;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.documentProtectionQueryPasswordFormLayoutControl;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.documentProtectionQueryPasswordFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // documentProtectionQueryPasswordFormLayoutControl
            // 
            this.documentProtectionQueryPasswordFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.documentProtectionQueryPasswordFormLayoutControl, "documentProtectionQueryPasswordFormLayoutControl");
            this.documentProtectionQueryPasswordFormLayoutControl.Controls.Add(this.btnCancel);
            this.documentProtectionQueryPasswordFormLayoutControl.Controls.Add(this.btnOk);
            this.documentProtectionQueryPasswordFormLayoutControl.Controls.Add(this.edtPassword);
            this.documentProtectionQueryPasswordFormLayoutControl.Controls.Add(this.lblPassword);
            this.documentProtectionQueryPasswordFormLayoutControl.Name = "documentProtectionQueryPasswordFormLayoutControl";
            this.documentProtectionQueryPasswordFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(432, 0, 650, 400);
            this.documentProtectionQueryPasswordFormLayoutControl.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblPasswordLayoutControlItem,
            this.edtPasswordLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(384, 86);
            this.Root.TextVisible = false;
            // 
            // lblPasswordLayoutControlItem
            // 
            this.lblPasswordLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblPasswordLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblPasswordLayoutControlItem.Control = this.lblPassword;
            this.lblPasswordLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblPasswordLayoutControlItem.Name = "lblPasswordLayoutControlItem";
            this.lblPasswordLayoutControlItem.Size = new System.Drawing.Size(364, 17);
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
            this.edtPasswordLayoutControlItem.Size = new System.Drawing.Size(364, 24);
            this.edtPasswordLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtPasswordLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(206, 41);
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
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(285, 41);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 0);
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 25);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 41);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(206, 25);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DocumentProtectionQueryPasswordForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.documentProtectionQueryPasswordFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocumentProtectionQueryPasswordForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentProtectionQueryPasswordFormLayoutControl)).EndInit();
            this.documentProtectionQueryPasswordFormLayoutControl.ResumeLayout(false);
            this.documentProtectionQueryPasswordFormLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPasswordLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPasswordLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		System.ComponentModel.IContainer components;
		protected CYMENEX.XtraEditors.LabelControl lblPassword;
		/// <summary>
		/// Masked with the system password character; its text is read only in btnOk_Click.
		/// </summary>
		protected CYMENEX.XtraEditors.TextEdit edtPassword;
		protected CYMENEX.XtraEditors.SimpleButton btnCancel;
		protected CYMENEX.XtraEditors.SimpleButton btnOk;
		CYMENEX.XtraLayout.LayoutControl documentProtectionQueryPasswordFormLayoutControl;
		CYMENEX.XtraLayout.LayoutControlGroup Root;
        CYMENEX.XtraLayout.LayoutControlItem lblPasswordLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem edtPasswordLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
        CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
	}
}
