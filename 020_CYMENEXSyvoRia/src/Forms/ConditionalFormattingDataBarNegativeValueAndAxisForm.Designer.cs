namespace CYMENEX.SyvoRia.Forms {
	partial class ConditionalFormattingDataBarNegativeValueAndAxisForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		System.ComponentModel.IContainer components = null;
		CYMENEX.XtraEditors.LabelControl lblNegativeBarFillColor;
		CYMENEX.XtraEditors.LabelControl lblNegativeBarBorderColor;
		CYMENEX.XtraEditors.RadioGroup rgrpFillColor;
		CYMENEX.XtraEditors.RadioGroup rgrpBorderColor;
		CYMENEX.XtraEditors.ColorPickEdit edtFillColor;
		CYMENEX.XtraEditors.ColorPickEdit edtBorderColor;
		CYMENEX.XtraEditors.ColorPickEdit edtAxisColor;
		CYMENEX.XtraEditors.SimpleButton btnCancel;
		CYMENEX.XtraEditors.SimpleButton btnOk;
		CYMENEX.XtraEditors.CheckEdit chkAutomatic;
		CYMENEX.XtraEditors.CheckEdit chkCellMidpoint;
		CYMENEX.XtraEditors.CheckEdit chkNone;
		CYMENEX.XtraLayout.LayoutControl layoutControl1;
		CYMENEX.XtraLayout.LayoutControlGroup Root;
		CYMENEX.XtraLayout.LayoutControlItem lblNegativeBarFillColorLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		CYMENEX.XtraLayout.LayoutControlItem lblNegativeBarBorderColorLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblAxisSettingsLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblSelectAxisPositionLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem chkAutomaticLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem chkCellMidpointLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem chkNoneLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblAxisColorLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtAxisColorLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem rgrpFillColorLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtFillColorLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem rgrpBorderColorLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtBorderColorLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem2;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem3;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem4;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem5;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem6;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem7;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingDataBarNegativeValueAndAxisForm));
			CYMENEX.XtraEditors.LabelControl lblAxisSettings = new CYMENEX.XtraEditors.LabelControl();
			CYMENEX.XtraEditors.LabelControl lblSelectAxisPosition = new CYMENEX.XtraEditors.LabelControl();
			CYMENEX.XtraEditors.LabelControl lblAxisColor = new CYMENEX.XtraEditors.LabelControl();
			this.lblNegativeBarFillColor = new CYMENEX.XtraEditors.LabelControl();
			this.lblNegativeBarBorderColor = new CYMENEX.XtraEditors.LabelControl();
			this.rgrpFillColor = new CYMENEX.XtraEditors.RadioGroup();
			this.rgrpBorderColor = new CYMENEX.XtraEditors.RadioGroup();
			this.edtFillColor = new CYMENEX.XtraEditors.ColorPickEdit();
			this.edtBorderColor = new CYMENEX.XtraEditors.ColorPickEdit();
			this.edtAxisColor = new CYMENEX.XtraEditors.ColorPickEdit();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
			this.chkAutomatic = new CYMENEX.XtraEditors.CheckEdit();
			this.chkCellMidpoint = new CYMENEX.XtraEditors.CheckEdit();
			this.chkNone = new CYMENEX.XtraEditors.CheckEdit();
			this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblNegativeBarFillColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.lblNegativeBarBorderColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblAxisSettingsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblSelectAxisPositionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.chkAutomaticLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.chkCellMidpointLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.chkNoneLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblAxisColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtAxisColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.rgrpFillColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtFillColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.rgrpBorderColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtBorderColorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem3 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem4 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem5 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem6 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem7 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.rgrpFillColor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpBorderColor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFillColor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtBorderColor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAxisColor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAutomatic.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCellMidpoint.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNone.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNegativeBarFillColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNegativeBarBorderColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAxisSettingsLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSelectAxisPositionLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAutomaticLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCellMidpointLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNoneLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAxisColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAxisColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpFillColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFillColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpBorderColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtBorderColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
			this.SuspendLayout();
			// 
			// lblAxisSettings
			// 
			resources.ApplyResources(lblAxisSettings, "lblAxisSettings");
			lblAxisSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			lblAxisSettings.LineVisible = true;
			lblAxisSettings.Name = "lblAxisSettings";
			lblAxisSettings.StyleController = this.layoutControl1;
			// 
			// lblSelectAxisPosition
			// 
			resources.ApplyResources(lblSelectAxisPosition, "lblSelectAxisPosition");
			lblSelectAxisPosition.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			lblSelectAxisPosition.Name = "lblSelectAxisPosition";
			lblSelectAxisPosition.StyleController = this.layoutControl1;
			// 
			// lblAxisColor
			// 
			resources.ApplyResources(lblAxisColor, "lblAxisColor");
			lblAxisColor.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			lblAxisColor.Name = "lblAxisColor";
			lblAxisColor.StyleController = this.layoutControl1;
			// 
			// lblNegativeBarFillColor
			// 
			resources.ApplyResources(this.lblNegativeBarFillColor, "lblNegativeBarFillColor");
			this.lblNegativeBarFillColor.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblNegativeBarFillColor.LineVisible = true;
			this.lblNegativeBarFillColor.Name = "lblNegativeBarFillColor";
			this.lblNegativeBarFillColor.StyleController = this.layoutControl1;
			// 
			// lblNegativeBarBorderColor
			// 
			resources.ApplyResources(this.lblNegativeBarBorderColor, "lblNegativeBarBorderColor");
			this.lblNegativeBarBorderColor.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
			this.lblNegativeBarBorderColor.LineVisible = true;
			this.lblNegativeBarBorderColor.Name = "lblNegativeBarBorderColor";
			this.lblNegativeBarBorderColor.StyleController = this.layoutControl1;
			// 
			// rgrpFillColor
			// 
			resources.ApplyResources(this.rgrpFillColor, "rgrpFillColor");
			this.rgrpFillColor.Name = "rgrpFillColor";
			this.rgrpFillColor.Properties.AccessibleName = resources.GetString("rgrpFillColor.Properties.AccessibleName");
			this.rgrpFillColor.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.rgrpFillColor.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgrpFillColor.Properties.Appearance.Options.UseBackColor = true;
			this.rgrpFillColor.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgrpFillColor.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
			new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpFillColor.Properties.Items"))), resources.GetString("rgrpFillColor.Properties.Items1")),
			new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpFillColor.Properties.Items2"))), resources.GetString("rgrpFillColor.Properties.Items3"))});
			this.rgrpFillColor.StyleController = this.layoutControl1;
			// 
			// rgrpBorderColor
			// 
			resources.ApplyResources(this.rgrpBorderColor, "rgrpBorderColor");
			this.rgrpBorderColor.Name = "rgrpBorderColor";
			this.rgrpBorderColor.Properties.AccessibleName = resources.GetString("rgrpBorderColor.Properties.AccessibleName");
			this.rgrpBorderColor.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
			this.rgrpBorderColor.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgrpBorderColor.Properties.Appearance.Options.UseBackColor = true;
			this.rgrpBorderColor.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgrpBorderColor.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
			new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpBorderColor.Properties.Items"))), resources.GetString("rgrpBorderColor.Properties.Items1")),
			new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpBorderColor.Properties.Items2"))), resources.GetString("rgrpBorderColor.Properties.Items3"))});
			this.rgrpBorderColor.StyleController = this.layoutControl1;
			// 
			// edtFillColor
			// 
			resources.ApplyResources(this.edtFillColor, "edtFillColor");
			this.edtFillColor.Name = "edtFillColor";
			this.edtFillColor.Properties.AccessibleName = resources.GetString("edtFillColor.Properties.AccessibleName");
			this.edtFillColor.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
			this.edtFillColor.Properties.AutomaticColor = System.Drawing.Color.Black;
			this.edtFillColor.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtFillColor.Properties.Buttons"))))});
			this.edtFillColor.Properties.ColorDialogOptions.AllowTransparency = false;
			this.edtFillColor.Properties.ShowSystemColors = false;
			this.edtFillColor.Properties.ShowWebColors = false;
			this.edtFillColor.StyleController = this.layoutControl1;
			// 
			// edtBorderColor
			// 
			resources.ApplyResources(this.edtBorderColor, "edtBorderColor");
			this.edtBorderColor.Name = "edtBorderColor";
			this.edtBorderColor.Properties.AccessibleName = resources.GetString("edtBorderColor.Properties.AccessibleName");
			this.edtBorderColor.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
			this.edtBorderColor.Properties.AutomaticColor = System.Drawing.Color.Black;
			this.edtBorderColor.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtBorderColor.Properties.Buttons"))))});
			this.edtBorderColor.Properties.ColorDialogOptions.AllowTransparency = false;
			this.edtBorderColor.Properties.ShowSystemColors = false;
			this.edtBorderColor.Properties.ShowWebColors = false;
			this.edtBorderColor.StyleController = this.layoutControl1;
			// 
			// edtAxisColor
			// 
			resources.ApplyResources(this.edtAxisColor, "edtAxisColor");
			this.edtAxisColor.Name = "edtAxisColor";
			this.edtAxisColor.Properties.AccessibleName = resources.GetString("edtAxisColor.Properties.AccessibleName");
			this.edtAxisColor.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
			this.edtAxisColor.Properties.AutomaticColor = System.Drawing.Color.Black;
			this.edtAxisColor.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtAxisColor.Properties.Buttons"))))});
			this.edtAxisColor.Properties.ColorDialogOptions.AllowTransparency = false;
			this.edtAxisColor.Properties.ShowSystemColors = false;
			this.edtAxisColor.Properties.ShowWebColors = false;
			this.edtAxisColor.StyleController = this.layoutControl1;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.layoutControl1;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.layoutControl1;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// chkAutomatic
			// 
			resources.ApplyResources(this.chkAutomatic, "chkAutomatic");
			this.chkAutomatic.Name = "chkAutomatic";
			this.chkAutomatic.Properties.AccessibleName = resources.GetString("chkAutomatic.Properties.AccessibleName");
			this.chkAutomatic.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.chkAutomatic.Properties.AutoWidth = true;
			this.chkAutomatic.Properties.Caption = resources.GetString("chkAutomatic.Properties.Caption");
			this.chkAutomatic.Properties.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Default;
			this.chkAutomatic.StyleController = this.layoutControl1;
			// 
			// chkCellMidpoint
			// 
			resources.ApplyResources(this.chkCellMidpoint, "chkCellMidpoint");
			this.chkCellMidpoint.Name = "chkCellMidpoint";
			this.chkCellMidpoint.Properties.AccessibleName = resources.GetString("chkCellMidpoint.Properties.AccessibleName");
			this.chkCellMidpoint.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.chkCellMidpoint.Properties.AutoWidth = true;
			this.chkCellMidpoint.Properties.Caption = resources.GetString("chkCellMidpoint.Properties.Caption");
			this.chkCellMidpoint.Properties.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Default;
			this.chkCellMidpoint.StyleController = this.layoutControl1;
			// 
			// chkNone
			// 
			resources.ApplyResources(this.chkNone, "chkNone");
			this.chkNone.Name = "chkNone";
			this.chkNone.Properties.AccessibleName = resources.GetString("chkNone.Properties.AccessibleName");
			this.chkNone.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.chkNone.Properties.AutoWidth = true;
			this.chkNone.Properties.Caption = resources.GetString("chkNone.Properties.Caption");
			this.chkNone.Properties.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Default;
			this.chkNone.StyleController = this.layoutControl1;
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Controls.Add(this.btnCancel);
			this.layoutControl1.Controls.Add(this.btnOk);
			this.layoutControl1.Controls.Add(this.chkNone);
			this.layoutControl1.Controls.Add(this.edtAxisColor);
			this.layoutControl1.Controls.Add(this.chkCellMidpoint);
			this.layoutControl1.Controls.Add(lblAxisColor);
			this.layoutControl1.Controls.Add(this.chkAutomatic);
			this.layoutControl1.Controls.Add(this.lblNegativeBarFillColor);
			this.layoutControl1.Controls.Add(this.rgrpFillColor);
			this.layoutControl1.Controls.Add(this.edtFillColor);
			this.layoutControl1.Controls.Add(this.edtBorderColor);
			this.layoutControl1.Controls.Add(lblSelectAxisPosition);
			this.layoutControl1.Controls.Add(this.lblNegativeBarBorderColor);
			this.layoutControl1.Controls.Add(lblAxisSettings);
			this.layoutControl1.Controls.Add(this.rgrpBorderColor);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2588, 224, 650, 400);
			this.layoutControl1.Root = this.Root;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.lblNegativeBarFillColorLayoutControlItem,
			this.emptySpaceItem1,
			this.lblNegativeBarBorderColorLayoutControlItem,
			this.lblAxisSettingsLayoutControlItem,
			this.lblSelectAxisPositionLayoutControlItem,
			this.chkAutomaticLayoutControlItem,
			this.chkCellMidpointLayoutControlItem,
			this.chkNoneLayoutControlItem,
			this.lblAxisColorLayoutControlItem,
			this.edtAxisColorLayoutControlItem,
			this.btnOkLayoutControlItem,
			this.btnCancelLayoutControlItem,
			this.rgrpFillColorLayoutControlItem,
			this.edtFillColorLayoutControlItem,
			this.rgrpBorderColorLayoutControlItem,
			this.edtBorderColorLayoutControlItem,
			this.emptySpaceItem2,
			this.emptySpaceItem3,
			this.emptySpaceItem4,
			this.emptySpaceItem5,
			this.emptySpaceItem6,
			this.emptySpaceItem7});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(424, 331);
			this.Root.TextVisible = false;
			// 
			// lblNegativeBarFillColorLayoutControlItem
			// 
			this.lblNegativeBarFillColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblNegativeBarFillColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblNegativeBarFillColorLayoutControlItem.Control = this.lblNegativeBarFillColor;
			this.lblNegativeBarFillColorLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblNegativeBarFillColorLayoutControlItem.Name = "lblNegativeBarFillColorLayoutControlItem";
			this.lblNegativeBarFillColorLayoutControlItem.Size = new System.Drawing.Size(404, 17);
			this.lblNegativeBarFillColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblNegativeBarFillColorLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(118, 260);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(286, 24);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lblNegativeBarBorderColorLayoutControlItem
			// 
			this.lblNegativeBarBorderColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblNegativeBarBorderColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblNegativeBarBorderColorLayoutControlItem.Control = this.lblNegativeBarBorderColor;
			this.lblNegativeBarBorderColorLayoutControlItem.Location = new System.Drawing.Point(0, 77);
			this.lblNegativeBarBorderColorLayoutControlItem.Name = "lblNegativeBarBorderColorLayoutControlItem";
			this.lblNegativeBarBorderColorLayoutControlItem.Size = new System.Drawing.Size(404, 17);
			this.lblNegativeBarBorderColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblNegativeBarBorderColorLayoutControlItem.TextVisible = false;
			// 
			// lblAxisSettingsLayoutControlItem
			// 
			this.lblAxisSettingsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblAxisSettingsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblAxisSettingsLayoutControlItem.Control = lblAxisSettings;
			this.lblAxisSettingsLayoutControlItem.Location = new System.Drawing.Point(0, 154);
			this.lblAxisSettingsLayoutControlItem.Name = "lblAxisSettingsLayoutControlItem";
			this.lblAxisSettingsLayoutControlItem.Size = new System.Drawing.Size(404, 17);
			this.lblAxisSettingsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblAxisSettingsLayoutControlItem.TextVisible = false;
			// 
			// lblSelectAxisPositionLayoutControlItem
			// 
			this.lblSelectAxisPositionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblSelectAxisPositionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblSelectAxisPositionLayoutControlItem.Control = lblSelectAxisPosition;
			this.lblSelectAxisPositionLayoutControlItem.Location = new System.Drawing.Point(10, 171);
			this.lblSelectAxisPositionLayoutControlItem.Name = "lblSelectAxisPositionLayoutControlItem";
			this.lblSelectAxisPositionLayoutControlItem.Size = new System.Drawing.Size(394, 17);
			this.lblSelectAxisPositionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblSelectAxisPositionLayoutControlItem.TextVisible = false;
			// 
			// chkAutomaticLayoutControlItem
			// 
			this.chkAutomaticLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.chkAutomaticLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.chkAutomaticLayoutControlItem.Control = this.chkAutomatic;
			this.chkAutomaticLayoutControlItem.Location = new System.Drawing.Point(10, 188);
			this.chkAutomaticLayoutControlItem.Name = "chkAutomaticLayoutControlItem";
			this.chkAutomaticLayoutControlItem.Size = new System.Drawing.Size(394, 24);
			this.chkAutomaticLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.chkAutomaticLayoutControlItem.TextVisible = false;
			// 
			// chkCellMidpointLayoutControlItem
			// 
			this.chkCellMidpointLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.chkCellMidpointLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.chkCellMidpointLayoutControlItem.Control = this.chkCellMidpoint;
			this.chkCellMidpointLayoutControlItem.Location = new System.Drawing.Point(10, 212);
			this.chkCellMidpointLayoutControlItem.Name = "chkCellMidpointLayoutControlItem";
			this.chkCellMidpointLayoutControlItem.Size = new System.Drawing.Size(394, 24);
			this.chkCellMidpointLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.chkCellMidpointLayoutControlItem.TextVisible = false;
			// 
			// chkNoneLayoutControlItem
			// 
			this.chkNoneLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.chkNoneLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.chkNoneLayoutControlItem.Control = this.chkNone;
			this.chkNoneLayoutControlItem.Location = new System.Drawing.Point(10, 236);
			this.chkNoneLayoutControlItem.Name = "chkNoneLayoutControlItem";
			this.chkNoneLayoutControlItem.Size = new System.Drawing.Size(394, 24);
			this.chkNoneLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.chkNoneLayoutControlItem.TextVisible = false;
			// 
			// lblAxisColorLayoutControlItem
			// 
			this.lblAxisColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblAxisColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblAxisColorLayoutControlItem.Control = lblAxisColor;
			this.lblAxisColorLayoutControlItem.Location = new System.Drawing.Point(10, 260);
			this.lblAxisColorLayoutControlItem.Name = "lblAxisColorLayoutControlItem";
			this.lblAxisColorLayoutControlItem.Size = new System.Drawing.Size(54, 24);
			this.lblAxisColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblAxisColorLayoutControlItem.TextVisible = false;
			// 
			// edtAxisColorLayoutControlItem
			// 
			this.edtAxisColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtAxisColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtAxisColorLayoutControlItem.Control = this.edtAxisColor;
			this.edtAxisColorLayoutControlItem.Location = new System.Drawing.Point(64, 260);
			this.edtAxisColorLayoutControlItem.Name = "edtAxisColorLayoutControlItem";
			this.edtAxisColorLayoutControlItem.Size = new System.Drawing.Size(54, 24);
			this.edtAxisColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtAxisColorLayoutControlItem.TextVisible = false;
			// 
			// btnOkLayoutControlItem
			// 
			this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new System.Drawing.Point(246, 284);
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
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(325, 284);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// rgrpFillColorLayoutControlItem
			// 
			this.rgrpFillColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.rgrpFillColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.rgrpFillColorLayoutControlItem.Control = this.rgrpFillColor;
			this.rgrpFillColorLayoutControlItem.Location = new System.Drawing.Point(10, 17);
			this.rgrpFillColorLayoutControlItem.Name = "rgrpFillColorLayoutControlItem";
			this.rgrpFillColorLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
			this.rgrpFillColorLayoutControlItem.OptionsTableLayoutItem.RowSpan = 2;
			this.rgrpFillColorLayoutControlItem.Size = new System.Drawing.Size(204, 60);
			this.rgrpFillColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.rgrpFillColorLayoutControlItem.TextVisible = false;
			// 
			// edtFillColorLayoutControlItem
			// 
			this.edtFillColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtFillColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
			this.edtFillColorLayoutControlItem.Control = this.edtFillColor;
			this.edtFillColorLayoutControlItem.Location = new System.Drawing.Point(214, 17);
			this.edtFillColorLayoutControlItem.Name = "edtFillColorLayoutControlItem";
			this.edtFillColorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.edtFillColorLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 6, 2);
			this.edtFillColorLayoutControlItem.Size = new System.Drawing.Size(54, 60);
			this.edtFillColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtFillColorLayoutControlItem.TextVisible = false;
			// 
			// rgrpBorderColorLayoutControlItem
			// 
			this.rgrpBorderColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.rgrpBorderColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.rgrpBorderColorLayoutControlItem.Control = this.rgrpBorderColor;
			this.rgrpBorderColorLayoutControlItem.Location = new System.Drawing.Point(10, 94);
			this.rgrpBorderColorLayoutControlItem.Name = "rgrpBorderColorLayoutControlItem";
			this.rgrpBorderColorLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
			this.rgrpBorderColorLayoutControlItem.OptionsTableLayoutItem.RowSpan = 2;
			this.rgrpBorderColorLayoutControlItem.Size = new System.Drawing.Size(225, 60);
			this.rgrpBorderColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.rgrpBorderColorLayoutControlItem.TextVisible = false;
			// 
			// edtBorderColorLayoutControlItem
			// 
			this.edtBorderColorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtBorderColorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
			this.edtBorderColorLayoutControlItem.Control = this.edtBorderColor;
			this.edtBorderColorLayoutControlItem.Location = new System.Drawing.Point(235, 94);
			this.edtBorderColorLayoutControlItem.Name = "edtBorderColorLayoutControlItem";
			this.edtBorderColorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.edtBorderColorLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 6, 2);
			this.edtBorderColorLayoutControlItem.Size = new System.Drawing.Size(54, 60);
			this.edtBorderColorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtBorderColorLayoutControlItem.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(268, 17);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(136, 60);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(289, 94);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(115, 60);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(0, 17);
			this.emptySpaceItem4.MaxSize = new System.Drawing.Size(10, 0);
			this.emptySpaceItem4.MinSize = new System.Drawing.Size(10, 10);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(10, 60);
			this.emptySpaceItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem5
			// 
			this.emptySpaceItem5.AllowHotTrack = false;
			this.emptySpaceItem5.Location = new System.Drawing.Point(0, 94);
			this.emptySpaceItem5.MaxSize = new System.Drawing.Size(10, 0);
			this.emptySpaceItem5.MinSize = new System.Drawing.Size(10, 10);
			this.emptySpaceItem5.Name = "emptySpaceItem5";
			this.emptySpaceItem5.Size = new System.Drawing.Size(10, 60);
			this.emptySpaceItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem6
			// 
			this.emptySpaceItem6.AllowHotTrack = false;
			this.emptySpaceItem6.Location = new System.Drawing.Point(0, 171);
			this.emptySpaceItem6.MaxSize = new System.Drawing.Size(10, 0);
			this.emptySpaceItem6.MinSize = new System.Drawing.Size(10, 10);
			this.emptySpaceItem6.Name = "emptySpaceItem6";
			this.emptySpaceItem6.Size = new System.Drawing.Size(10, 113);
			this.emptySpaceItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem7
			// 
			this.emptySpaceItem7.AllowHotTrack = false;
			this.emptySpaceItem7.Location = new System.Drawing.Point(0, 284);
			this.emptySpaceItem7.Name = "emptySpaceItem7";
			this.emptySpaceItem7.Size = new System.Drawing.Size(246, 27);
			this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
			// 
			// ConditionalFormattingDataBarNegativeValueAndAxisForm
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.layoutControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConditionalFormattingDataBarNegativeValueAndAxisForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.rgrpFillColor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpBorderColor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFillColor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtBorderColor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAxisColor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAutomatic.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCellMidpoint.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNone.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNegativeBarFillColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNegativeBarBorderColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAxisSettingsLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSelectAxisPositionLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAutomaticLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkCellMidpointLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkNoneLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAxisColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAxisColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpFillColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFillColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpBorderColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtBorderColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
