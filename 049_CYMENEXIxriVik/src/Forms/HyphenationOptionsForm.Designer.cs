namespace CYMENEX.IxriVik.Forms
{
	partial class HyphenationOptionsForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(HyphenationOptionsForm));
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition1 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition1 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition2 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition3 = new CYMENEX.XtraLayout.RowDefinition();
			this.chkHyphenateDocument = new CYMENEX.XtraEditors.CheckEdit();
			this.hyphenationOptionsFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.chkHyphenateCAPS = new CYMENEX.XtraEditors.CheckEdit();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.chkHyphenateDocumentLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.chkHyphenateCAPSLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.buttonsLayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.chkHyphenateDocument.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hyphenationOptionsFormLayoutControl)).BeginInit();
			this.hyphenationOptionsFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkHyphenateCAPS.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkHyphenateDocumentLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkHyphenateCAPSLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonsLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// chkHyphenateDocument
			// 
			this.chkHyphenateDocument.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.chkHyphenateDocument, "chkHyphenateDocument");
			this.chkHyphenateDocument.Name = "chkHyphenateDocument";
			this.chkHyphenateDocument.Properties.AutoWidth = true;
			this.chkHyphenateDocument.Properties.Caption = resources.GetString("chkHyphenateDocument.Properties.Caption");
			this.chkHyphenateDocument.StyleController = this.hyphenationOptionsFormLayoutControl;
			// 
			// hyphenationOptionsFormLayoutControl
			// 
			this.hyphenationOptionsFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.hyphenationOptionsFormLayoutControl, "hyphenationOptionsFormLayoutControl");
			this.hyphenationOptionsFormLayoutControl.Controls.Add(this.btnCancel);
			this.hyphenationOptionsFormLayoutControl.Controls.Add(this.btnOk);
			this.hyphenationOptionsFormLayoutControl.Controls.Add(this.chkHyphenateCAPS);
			this.hyphenationOptionsFormLayoutControl.Controls.Add(this.chkHyphenateDocument);
			this.hyphenationOptionsFormLayoutControl.Name = "hyphenationOptionsFormLayoutControl";
			this.hyphenationOptionsFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(375, 1, 650, 400);
			this.hyphenationOptionsFormLayoutControl.Root = this.Root;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.hyphenationOptionsFormLayoutControl;
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.hyphenationOptionsFormLayoutControl;
			this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
			// 
			// chkHyphenateCAPS
			// 
			this.chkHyphenateCAPS.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.chkHyphenateCAPS, "chkHyphenateCAPS");
			this.chkHyphenateCAPS.Name = "chkHyphenateCAPS";
			this.chkHyphenateCAPS.Properties.AutoWidth = true;
			this.chkHyphenateCAPS.Properties.Caption = resources.GetString("chkHyphenateCAPS.Properties.Caption");
			this.chkHyphenateCAPS.StyleController = this.hyphenationOptionsFormLayoutControl;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.chkHyphenateDocumentLayoutControlItem,
			this.chkHyphenateCAPSLayoutControlItem,
			this.buttonsLayoutControlGroup});
			this.Root.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.Root.Name = "Root";
			columnDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
			columnDefinition1.Width = 196D;
			this.Root.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
			columnDefinition1});
			rowDefinition1.Height = 24D;
			rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition2.Height = 24D;
			rowDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition3.Height = 27D;
			rowDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
			this.Root.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
			rowDefinition1,
			rowDefinition2,
			rowDefinition3});
			this.Root.Size = new System.Drawing.Size(216, 95);
			this.Root.TextVisible = false;
			// 
			// chkHyphenateDocumentLayoutControlItem
			// 
			this.chkHyphenateDocumentLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.chkHyphenateDocumentLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.chkHyphenateDocumentLayoutControlItem.Control = this.chkHyphenateDocument;
			this.chkHyphenateDocumentLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.chkHyphenateDocumentLayoutControlItem.Name = "chkHyphenateDocumentLayoutControlItem";
			this.chkHyphenateDocumentLayoutControlItem.Size = new System.Drawing.Size(196, 24);
			this.chkHyphenateDocumentLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.chkHyphenateDocumentLayoutControlItem.TextVisible = false;
			// 
			// chkHyphenateCAPSLayoutControlItem
			// 
			this.chkHyphenateCAPSLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.chkHyphenateCAPSLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.chkHyphenateCAPSLayoutControlItem.Control = this.chkHyphenateCAPS;
			this.chkHyphenateCAPSLayoutControlItem.Location = new System.Drawing.Point(0, 24);
			this.chkHyphenateCAPSLayoutControlItem.Name = "chkHyphenateCAPSLayoutControlItem";
			this.chkHyphenateCAPSLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.chkHyphenateCAPSLayoutControlItem.Size = new System.Drawing.Size(196, 24);
			this.chkHyphenateCAPSLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.chkHyphenateCAPSLayoutControlItem.TextVisible = false;
			// 
			// buttonsLayoutControlGroup
			// 
			this.buttonsLayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.False;
			this.buttonsLayoutControlGroup.GroupBordersVisible = false;
			this.buttonsLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.btnOkLayoutControlItem,
			this.btnCancelLayoutControlItem,
			this.emptySpaceItem1});
			this.buttonsLayoutControlGroup.Location = new System.Drawing.Point(0, 48);
			this.buttonsLayoutControlGroup.Name = "buttonsLayoutControlGroup";
			this.buttonsLayoutControlGroup.OptionsTableLayoutItem.RowIndex = 2;
			this.buttonsLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.buttonsLayoutControlGroup.Size = new System.Drawing.Size(196, 27);
			this.buttonsLayoutControlGroup.TextVisible = false;
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(38, 0);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
			this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			// 
			// btnCancelLayoutControlItem
			// 
			this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(117, 0);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(38, 27);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// HyphenationOptionsForm
			// 
			this.AcceptButton = this.btnOk;
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.hyphenationOptionsFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HyphenationOptionsForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.chkHyphenateDocument.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hyphenationOptionsFormLayoutControl)).EndInit();
			this.hyphenationOptionsFormLayoutControl.ResumeLayout(false);
			this.hyphenationOptionsFormLayoutControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkHyphenateCAPS.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkHyphenateDocumentLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkHyphenateCAPSLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonsLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private CYMENEX.XtraEditors.CheckEdit chkHyphenateDocument;
		private CYMENEX.XtraEditors.CheckEdit chkHyphenateCAPS;
		protected CYMENEX.XtraEditors.SimpleButton btnCancel;
		protected CYMENEX.XtraEditors.SimpleButton btnOk;
		private CYMENEX.XtraLayout.LayoutControl hyphenationOptionsFormLayoutControl;
		private CYMENEX.XtraLayout.LayoutControlGroup Root;
		private CYMENEX.XtraLayout.LayoutControlItem chkHyphenateDocumentLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem chkHyphenateCAPSLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlGroup buttonsLayoutControlGroup;
		private CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
	}
}
