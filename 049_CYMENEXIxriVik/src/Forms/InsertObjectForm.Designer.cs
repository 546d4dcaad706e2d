using System.Windows.Forms;
using CYMENEX.IxriVik.Utils;
namespace CYMENEX.IxriVik.Forms {
	partial class InsertObjectForm {
		private System.ComponentModel.IContainer components = null;
		private CYMENEX.XtraEditors.LabelControl lblFileName;
		private CYMENEX.XtraEditors.SimpleButton btnCancel;
		private CYMENEX.XtraEditors.SimpleButton btnOk;
		private CYMENEX.XtraEditors.CheckEdit chkedtDisplayAsIcon;
		private CYMENEX.XtraEditors.CheckEdit chkedtLinkToFile;
		private CYMENEX.XtraEditors.ButtonEdit btnedtFileName;
		private CYMENEX.XtraLayout.LayoutControlGroup Root;
		private CYMENEX.XtraLayout.LayoutControlItem lblFileNameLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnedtFileNameLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem chkedtLinkToFileLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		private CYMENEX.XtraEditors.ComboBoxEdit cmbObjectType;
		private CYMENEX.XtraEditors.LabelControl lblObjectType;
		protected CYMENEX.XtraLayout.LayoutControl insertObjectFormLayoutControl;
		private CYMENEX.XtraEditors.PictureEdit picedtObjectIcon;
		private CYMENEX.XtraLayout.LayoutControlItem lblObjectTypeLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem cmbObjectTypeLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlGroup buttonsLayoutControlGroup;
		private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private CYMENEX.XtraLayout.LayoutControlItem chkedtDisplayAsIconLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem picedtObjectIconLayoutControlItem;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = global::CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(InsertObjectForm));
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition1 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition2 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition1 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition2 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition3 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition4 = new CYMENEX.XtraLayout.RowDefinition();
            this.lblFileName = new CYMENEX.XtraEditors.LabelControl();
            this.insertObjectFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.picedtObjectIcon = new CYMENEX.XtraEditors.PictureEdit();
            this.cmbObjectType = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.lblObjectType = new CYMENEX.XtraEditors.LabelControl();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.chkedtDisplayAsIcon = new CYMENEX.XtraEditors.CheckEdit();
            this.chkedtLinkToFile = new CYMENEX.XtraEditors.CheckEdit();
            this.btnedtFileName = new CYMENEX.XtraEditors.ButtonEdit();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblFileNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnedtFileNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblObjectTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.cmbObjectTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.buttonsLayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkedtLinkToFileLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.chkedtDisplayAsIconLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.picedtObjectIconLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.insertObjectFormLayoutControl)).BeginInit();
            this.insertObjectFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picedtObjectIcon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbObjectType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkedtDisplayAsIcon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkedtLinkToFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnedtFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnedtFileNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblObjectTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbObjectTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonsLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkedtLinkToFileLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkedtDisplayAsIconLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picedtObjectIconLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.StyleController = this.insertObjectFormLayoutControl;
            // 
            // insertObjectFormLayoutControl
            // 
            this.insertObjectFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.insertObjectFormLayoutControl, "insertObjectFormLayoutControl");
            this.insertObjectFormLayoutControl.Controls.Add(this.picedtObjectIcon);
            this.insertObjectFormLayoutControl.Controls.Add(this.cmbObjectType);
            this.insertObjectFormLayoutControl.Controls.Add(this.lblObjectType);
            this.insertObjectFormLayoutControl.Controls.Add(this.btnCancel);
            this.insertObjectFormLayoutControl.Controls.Add(this.btnOk);
            this.insertObjectFormLayoutControl.Controls.Add(this.chkedtDisplayAsIcon);
            this.insertObjectFormLayoutControl.Controls.Add(this.chkedtLinkToFile);
            this.insertObjectFormLayoutControl.Controls.Add(this.lblFileName);
            this.insertObjectFormLayoutControl.Controls.Add(this.btnedtFileName);
            this.insertObjectFormLayoutControl.Name = "insertObjectFormLayoutControl";
            this.insertObjectFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(631, 32, 650, 400);
            this.insertObjectFormLayoutControl.Root = this.Root;
            // 
            // picedtObjectIcon
            // 
            resources.ApplyResources(this.picedtObjectIcon, "picedtObjectIcon");
            this.picedtObjectIcon.Name = "picedtObjectIcon";
            this.picedtObjectIcon.Properties.ShowEditMenuItem = CYMENEX.Utils.DefaultBoolean.True;
            this.picedtObjectIcon.Properties.ShowScrollBars = true;
            this.picedtObjectIcon.Properties.SizeMode = CYMENEX.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.picedtObjectIcon.StyleController = this.insertObjectFormLayoutControl;
            this.picedtObjectIcon.ImageChanged += new System.EventHandler(this.OnPicedtObjectIconImageChanged);
            // 
            // cmbObjectType
            // 
            resources.ApplyResources(this.cmbObjectType, "cmbObjectType");
            this.cmbObjectType.Name = "cmbObjectType";
            this.cmbObjectType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbObjectType.Properties.Buttons"))))});
            this.cmbObjectType.StyleController = this.insertObjectFormLayoutControl;
            this.cmbObjectType.TextChanged += new System.EventHandler(this.OnCmbObjectTypeTextChanged);
            // 
            // lblObjectType
            // 
            resources.ApplyResources(this.lblObjectType, "lblObjectType");
            this.lblObjectType.Name = "lblObjectType";
            this.lblObjectType.StyleController = this.insertObjectFormLayoutControl;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.insertObjectFormLayoutControl;
            // 
            // btnOk
            // 
            this.btnOk.AutoWidthInLayoutControl = true;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.insertObjectFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.OnBtnOkClick);
            // 
            // chkedtDisplayAsIcon
            // 
            this.chkedtDisplayAsIcon.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkedtDisplayAsIcon, "chkedtDisplayAsIcon");
            this.chkedtDisplayAsIcon.Name = "chkedtDisplayAsIcon";
            this.chkedtDisplayAsIcon.Properties.Caption = resources.GetString("chkedtDisplayAsIcon.Properties.Caption");
            this.chkedtDisplayAsIcon.StyleController = this.insertObjectFormLayoutControl;
            this.chkedtDisplayAsIcon.CheckedChanged += new System.EventHandler(this.OnChkedtDisplayAsIconCheckedChanged);
            // 
            // chkedtLinkToFile
            // 
            this.chkedtLinkToFile.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkedtLinkToFile, "chkedtLinkToFile");
            this.chkedtLinkToFile.Name = "chkedtLinkToFile";
            this.chkedtLinkToFile.Properties.Caption = resources.GetString("chkedtLinkToFile.Properties.Caption");
            this.chkedtLinkToFile.StyleController = this.insertObjectFormLayoutControl;
            this.chkedtLinkToFile.CheckedChanged += new System.EventHandler(this.OnChkedtLinkToFileCheckedChanged);
            // 
            // btnedtFileName
            // 
            resources.ApplyResources(this.btnedtFileName, "btnedtFileName");
            this.btnedtFileName.Name = "btnedtFileName";
            this.btnedtFileName.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.btnedtFileName.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.btnedtFileName.StyleController = this.insertObjectFormLayoutControl;
            this.btnedtFileName.TextChanged += new System.EventHandler(this.OnBtnedtFileNameTextChanged);
            this.btnedtFileName.Click += new System.EventHandler(this.OnBtnedtFileNameClick);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblFileNameLayoutControlItem,
            this.btnedtFileNameLayoutControlItem,
            this.lblObjectTypeLayoutControlItem,
            this.cmbObjectTypeLayoutControlItem,
            this.buttonsLayoutControlGroup,
            this.chkedtDisplayAsIconLayoutControlItem,
            this.picedtObjectIconLayoutControlItem});
            this.Root.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.Root.Name = "Root";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition1.Width = 136D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition2.Width = 326D;
            this.Root.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2});
            rowDefinition1.Height = 24D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition2.Height = 24D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition3.Height = 72D;
            rowDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition4.Height = 58D;
            rowDefinition4.SizeType = System.Windows.Forms.SizeType.Absolute;
            this.Root.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3,
            rowDefinition4});
            this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 12, 24, 12);
            this.Root.Size = new System.Drawing.Size(486, 214);
            this.Root.TextVisible = false;
            // 
            // lblFileNameLayoutControlItem
            // 
            this.lblFileNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFileNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblFileNameLayoutControlItem.Control = this.lblFileName;
            this.lblFileNameLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblFileNameLayoutControlItem.Name = "lblFileNameLayoutControlItem";
            this.lblFileNameLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(24, 12, 2, 2);
            this.lblFileNameLayoutControlItem.Size = new System.Drawing.Size(136, 24);
            this.lblFileNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFileNameLayoutControlItem.TextVisible = false;
            // 
            // btnedtFileNameLayoutControlItem
            // 
            this.btnedtFileNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.btnedtFileNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnedtFileNameLayoutControlItem.Control = this.btnedtFileName;
            this.btnedtFileNameLayoutControlItem.Location = new System.Drawing.Point(136, 0);
            this.btnedtFileNameLayoutControlItem.Name = "btnedtFileNameLayoutControlItem";
            this.btnedtFileNameLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.btnedtFileNameLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 24, 2, 2);
            this.btnedtFileNameLayoutControlItem.Size = new System.Drawing.Size(326, 24);
            this.btnedtFileNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnedtFileNameLayoutControlItem.TextVisible = false;
            // 
            // lblObjectTypeLayoutControlItem
            // 
            this.lblObjectTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblObjectTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblObjectTypeLayoutControlItem.Control = this.lblObjectType;
            this.lblObjectTypeLayoutControlItem.Location = new System.Drawing.Point(0, 24);
            this.lblObjectTypeLayoutControlItem.Name = "lblObjectTypeLayoutControlItem";
            this.lblObjectTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lblObjectTypeLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(24, 12, 2, 2);
            this.lblObjectTypeLayoutControlItem.Size = new System.Drawing.Size(136, 24);
            this.lblObjectTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblObjectTypeLayoutControlItem.TextVisible = false;
            // 
            // cmbObjectTypeLayoutControlItem
            // 
            this.cmbObjectTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.cmbObjectTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.cmbObjectTypeLayoutControlItem.Control = this.cmbObjectType;
            this.cmbObjectTypeLayoutControlItem.Location = new System.Drawing.Point(136, 24);
            this.cmbObjectTypeLayoutControlItem.Name = "cmbObjectTypeLayoutControlItem";
            this.cmbObjectTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.cmbObjectTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.cmbObjectTypeLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 24, 2, 2);
            this.cmbObjectTypeLayoutControlItem.Size = new System.Drawing.Size(326, 24);
            this.cmbObjectTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.cmbObjectTypeLayoutControlItem.TextVisible = false;
            // 
            // buttonsLayoutControlGroup
            // 
            this.buttonsLayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.buttonsLayoutControlGroup.GroupBordersVisible = false;
            this.buttonsLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.chkedtLinkToFileLayoutControlItem,
            this.emptySpaceItem1});
            this.buttonsLayoutControlGroup.Location = new System.Drawing.Point(0, 120);
            this.buttonsLayoutControlGroup.Name = "buttonsLayoutControlGroup";
            this.buttonsLayoutControlGroup.OptionsTableLayoutItem.ColumnSpan = 2;
            this.buttonsLayoutControlGroup.OptionsTableLayoutItem.RowIndex = 3;
            this.buttonsLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 30, 0);
            this.buttonsLayoutControlGroup.Size = new System.Drawing.Size(462, 58);
            this.buttonsLayoutControlGroup.Spacing = new CYMENEX.XtraLayout.Utils.Padding(2, 0, 2, 0);
            this.buttonsLayoutControlGroup.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(304, 0);
            this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
            this.btnOkLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.btnOkLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 0);
            this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 26);
            this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnOkLayoutControlItem.TextVisible = false;
            // 
            // btnCancelLayoutControlItem
            // 
            this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnCancelLayoutControlItem.Control = this.btnCancel;
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(383, 0);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.btnCancelLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.btnCancelLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 0, 2, 0);
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(77, 26);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // chkedtLinkToFileLayoutControlItem
            // 
            this.chkedtLinkToFileLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkedtLinkToFileLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkedtLinkToFileLayoutControlItem.Control = this.chkedtLinkToFile;
            this.chkedtLinkToFileLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.chkedtLinkToFileLayoutControlItem.Name = "chkedtLinkToFileLayoutControlItem";
            this.chkedtLinkToFileLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.chkedtLinkToFileLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 4, 2);
            this.chkedtLinkToFileLayoutControlItem.Size = new System.Drawing.Size(104, 26);
            this.chkedtLinkToFileLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkedtLinkToFileLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(104, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(200, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // chkedtDisplayAsIconLayoutControlItem
            // 
            this.chkedtDisplayAsIconLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkedtDisplayAsIconLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.chkedtDisplayAsIconLayoutControlItem.Control = this.chkedtDisplayAsIcon;
            this.chkedtDisplayAsIconLayoutControlItem.Location = new System.Drawing.Point(0, 48);
            this.chkedtDisplayAsIconLayoutControlItem.Name = "chkedtDisplayAsIconLayoutControlItem";
            this.chkedtDisplayAsIconLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.chkedtDisplayAsIconLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(24, 2, 6, 2);
            this.chkedtDisplayAsIconLayoutControlItem.Size = new System.Drawing.Size(136, 72);
            this.chkedtDisplayAsIconLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkedtDisplayAsIconLayoutControlItem.TextVisible = false;
            // 
            // picedtObjectIconLayoutControlItem
            // 
            this.picedtObjectIconLayoutControlItem.Control = this.picedtObjectIcon;
            this.picedtObjectIconLayoutControlItem.Location = new System.Drawing.Point(136, 48);
            this.picedtObjectIconLayoutControlItem.Name = "picedtObjectIconLayoutControlItem";
            this.picedtObjectIconLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.picedtObjectIconLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.picedtObjectIconLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 24, 10, 2);
            this.picedtObjectIconLayoutControlItem.Size = new System.Drawing.Size(326, 72);
            this.picedtObjectIconLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.picedtObjectIconLayoutControlItem.TextVisible = false;
            // 
            // InsertObjectForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.insertObjectFormLayoutControl);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertObjectForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.insertObjectFormLayoutControl)).EndInit();
            this.insertObjectFormLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picedtObjectIcon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbObjectType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkedtDisplayAsIcon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkedtLinkToFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnedtFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnedtFileNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblObjectTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbObjectTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonsLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkedtLinkToFileLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkedtDisplayAsIconLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picedtObjectIconLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
	}
}
