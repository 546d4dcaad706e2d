using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.SyvoRia.Forms {
	partial class ConditionalFormattingAverageRuleForm {
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingAverageRuleForm));
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.conditionalFormattingAverageRuleFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.cbFormat = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.lblWith = new CYMENEX.XtraEditors.LabelControl();
			this.lblHeader = new CYMENEX.XtraEditors.LabelControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblHeaderLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblWithLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.cbFormatLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingAverageRuleFormLayoutControl)).BeginInit();
			this.conditionalFormattingAverageRuleFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbFormat.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeaderLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblWithLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFormatLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.conditionalFormattingAverageRuleFormLayoutControl;
			this.conditionalFormattingAverageRuleFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.conditionalFormattingAverageRuleFormLayoutControl, "conditionalFormattingAverageRuleFormLayoutControl");
			this.conditionalFormattingAverageRuleFormLayoutControl.Controls.Add(this.btnCancel);
			this.conditionalFormattingAverageRuleFormLayoutControl.Controls.Add(this.btnOk);
			this.conditionalFormattingAverageRuleFormLayoutControl.Controls.Add(this.cbFormat);
			this.conditionalFormattingAverageRuleFormLayoutControl.Controls.Add(this.lblWith);
			this.conditionalFormattingAverageRuleFormLayoutControl.Controls.Add(this.lblHeader);
			this.conditionalFormattingAverageRuleFormLayoutControl.Name = "conditionalFormattingAverageRuleFormLayoutControl";
			this.conditionalFormattingAverageRuleFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2538, 41, 650, 400);
			this.conditionalFormattingAverageRuleFormLayoutControl.Root = this.Root;
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.conditionalFormattingAverageRuleFormLayoutControl;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			resources.ApplyResources(this.cbFormat, "cbFormat");
			this.cbFormat.Name = "cbFormat";
			this.cbFormat.Properties.AutoComplete = false;
			this.cbFormat.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
		new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbFormat.Properties.Buttons"))))});
			this.cbFormat.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.cbFormat.StyleController = this.conditionalFormattingAverageRuleFormLayoutControl;
			resources.ApplyResources(this.lblWith, "lblWith");
			this.lblWith.Name = "lblWith";
			this.lblWith.StyleController = this.conditionalFormattingAverageRuleFormLayoutControl;
			this.lblHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblHeader.Appearance.Font")));
			this.lblHeader.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.lblHeader, "lblHeader");
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.StyleController = this.conditionalFormattingAverageRuleFormLayoutControl;
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
		   this.lblHeaderLayoutControlItem,
		   this.lblWithLayoutControlItem,
		   this.cbFormatLayoutControlItem,
		   this.btnOkLayoutControlItem,
		   this.btnCancelLayoutControlItem,
		   this.emptySpaceItem1});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(344, 88);
			this.Root.TextVisible = false;
			this.lblHeaderLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblHeaderLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblHeaderLayoutControlItem.Control = this.lblHeader;
			resources.ApplyResources(this.lblHeaderLayoutControlItem, "lblHeaderLayoutControlItem");
			this.lblHeaderLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblHeaderLayoutControlItem.Name = "lblHeaderLayoutControlItem";
			this.lblHeaderLayoutControlItem.Size = new System.Drawing.Size(324, 17);
			this.lblHeaderLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblHeaderLayoutControlItem.TextVisible = false;
			this.lblWithLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblWithLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblWithLayoutControlItem.Control = this.lblWith;
			resources.ApplyResources(this.lblWithLayoutControlItem, "lblWithLayoutControlItem");
			this.lblWithLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.lblWithLayoutControlItem.Name = "lblWithLayoutControlItem";
			this.lblWithLayoutControlItem.Size = new System.Drawing.Size(134, 24);
			this.lblWithLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblWithLayoutControlItem.TextVisible = false;
			this.cbFormatLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.cbFormatLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.cbFormatLayoutControlItem.Control = this.cbFormat;
			resources.ApplyResources(this.cbFormatLayoutControlItem, "cbFormatLayoutControlItem");
			this.cbFormatLayoutControlItem.Location = new System.Drawing.Point(134, 17);
			this.cbFormatLayoutControlItem.Name = "cbFormatLayoutControlItem";
			this.cbFormatLayoutControlItem.Size = new System.Drawing.Size(190, 24);
			this.cbFormatLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.cbFormatLayoutControlItem.TextVisible = false;
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			resources.ApplyResources(this.btnOkLayoutControlItem, "btnOkLayoutControlItem");
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(166, 41);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			resources.ApplyResources(this.btnCancelLayoutControlItem, "btnCancelLayoutControlItem");
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(245, 41);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 41);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(166, 27);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.conditionalFormattingAverageRuleFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConditionalFormattingAverageRuleForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.conditionalFormattingAverageRuleFormLayoutControl)).EndInit();
			this.conditionalFormattingAverageRuleFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbFormat.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblHeaderLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblWithLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFormatLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		CYMENEX.XtraEditors.SimpleButton btnCancel;
		System.ComponentModel.IContainer components;
		CYMENEX.XtraEditors.SimpleButton btnOk;
		CYMENEX.XtraEditors.ComboBoxEdit cbFormat;
		CYMENEX.XtraEditors.LabelControl lblWith;
		CYMENEX.XtraEditors.LabelControl lblHeader;
		CYMENEX.XtraLayout.LayoutControl conditionalFormattingAverageRuleFormLayoutControl;
		CYMENEX.XtraLayout.LayoutControlGroup Root;
		CYMENEX.XtraLayout.LayoutControlItem lblHeaderLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblWithLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem cbFormatLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		#endregion
	}
}
