namespace CYMENEX.XtraCharts.Designer.Native {
	using System.Windows.Forms;
	using System.Drawing;


	partial class RangeBarSeriesViewOptionsControl {
		System.ComponentModel.IContainer components;

		#region Component Designer generated code

		private void InitializeComponent() {
			this.uiOptionsBuilder1 = new CYMENEX.XtraCharts.Designer.Native.UIOptionsBuilder();
			this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
			this.titleElement1 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
			this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
			this.spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
			this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
			this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
			this.titleElement2 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
			this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
			this.paneControl1 = new CYMENEX.XtraCharts.Designer.Native.PaneControl();
			this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
			this.axisControl1 = new CYMENEX.XtraCharts.Designer.Native.AxisControl();
			this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
			this.axisControl2 = new CYMENEX.XtraCharts.Designer.Native.AxisControl();
			this.titleElement3 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
			this.labelControl6 = new CYMENEX.XtraEditors.LabelControl();
			this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
			this.labelControl7 = new CYMENEX.XtraEditors.LabelControl();
			this.colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl8 = new CYMENEX.XtraEditors.LabelControl();
			this.spinEdit2 = new CYMENEX.XtraEditors.SpinEdit();
			this.titleElement4 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
			this.labelControl9 = new CYMENEX.XtraEditors.LabelControl();
			this.colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl10 = new CYMENEX.XtraEditors.LabelControl();
			this.comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl11 = new CYMENEX.XtraEditors.LabelControl();
			this.comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl12 = new CYMENEX.XtraEditors.LabelControl();
			this.colorPickEdit3 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl13 = new CYMENEX.XtraEditors.LabelControl();
			this.comboBoxEdit3 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl14 = new CYMENEX.XtraEditors.LabelControl();
			this.colorPickEdit4 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl15 = new CYMENEX.XtraEditors.LabelControl();
			this.comboBoxEdit4 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl16 = new CYMENEX.XtraEditors.LabelControl();
			this.colorPickEdit5 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.GeneralGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
			this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.LayoutGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
			this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.BorderGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
			this.layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem18 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem19 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutControlItem20 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
			this.layoutControlItem21 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem22 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem23 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem24 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem25 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem26 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem27 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem28 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem29 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem30 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem31 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem32 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem33 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem34 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem35 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem36 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit5.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LayoutGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BorderGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.titleElement1);
			this.layoutControl1.Controls.Add(this.labelControl1);
			this.layoutControl1.Controls.Add(this.spinEdit1);
			this.layoutControl1.Controls.Add(this.labelControl2);
			this.layoutControl1.Controls.Add(this.checkEdit1);
			this.layoutControl1.Controls.Add(this.titleElement2);
			this.layoutControl1.Controls.Add(this.labelControl3);
			this.layoutControl1.Controls.Add(this.paneControl1);
			this.layoutControl1.Controls.Add(this.labelControl4);
			this.layoutControl1.Controls.Add(this.axisControl1);
			this.layoutControl1.Controls.Add(this.labelControl5);
			this.layoutControl1.Controls.Add(this.axisControl2);
			this.layoutControl1.Controls.Add(this.titleElement3);
			this.layoutControl1.Controls.Add(this.labelControl6);
			this.layoutControl1.Controls.Add(this.checkEdit2);
			this.layoutControl1.Controls.Add(this.labelControl7);
			this.layoutControl1.Controls.Add(this.colorPickEdit1);
			this.layoutControl1.Controls.Add(this.labelControl8);
			this.layoutControl1.Controls.Add(this.spinEdit2);
			this.layoutControl1.Controls.Add(this.titleElement4);
			this.layoutControl1.Controls.Add(this.labelControl9);
			this.layoutControl1.Controls.Add(this.colorPickEdit2);
			this.layoutControl1.Controls.Add(this.labelControl10);
			this.layoutControl1.Controls.Add(this.comboBoxEdit1);
			this.layoutControl1.Controls.Add(this.labelControl11);
			this.layoutControl1.Controls.Add(this.comboBoxEdit2);
			this.layoutControl1.Controls.Add(this.labelControl12);
			this.layoutControl1.Controls.Add(this.colorPickEdit3);
			this.layoutControl1.Controls.Add(this.labelControl13);
			this.layoutControl1.Controls.Add(this.comboBoxEdit3);
			this.layoutControl1.Controls.Add(this.labelControl14);
			this.layoutControl1.Controls.Add(this.colorPickEdit4);
			this.layoutControl1.Controls.Add(this.labelControl15);
			this.layoutControl1.Controls.Add(this.comboBoxEdit4);
			this.layoutControl1.Controls.Add(this.labelControl16);
			this.layoutControl1.Controls.Add(this.colorPickEdit5);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(300, 644);
			this.layoutControl1.TabIndex = 0;
			// 
			// titleElement1
			// 
			this.titleElement1.AllowHtmlString = true;
			this.titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleElement1.Appearance.Options.UseFont = true;
			this.titleElement1.Location = new System.Drawing.Point(12, 24);
			this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement1.Name = "titleElement1";
			this.titleElement1.Prefix = "VIEW: ";
			this.titleElement1.Size = new System.Drawing.Size(286, 13);
			this.titleElement1.StyleController = this.layoutControl1;
			this.titleElement1.TabIndex = 4;
			this.titleElement1.Text = "VIEW: GENERAL";
			this.titleElement1.Title = "GENERAL";
			// 
			// labelControl1
			// 
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl1.AutoEllipsis = true;
			this.labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl1.Location = new System.Drawing.Point(12, 53);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(136, 20);
			this.labelControl1.StyleController = this.layoutControl1;
			this.labelControl1.TabIndex = 5;
			this.labelControl1.Text = "Bar Width:";
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinEdit1.Location = new System.Drawing.Point(152, 53);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.Appearance.Options.UseTextOptions = true;
			this.spinEdit1.Properties.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new CYMENEX.Utils.SerializableAppearanceObject(), "", null, null, false)});
			this.spinEdit1.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.spinEdit1.Size = new System.Drawing.Size(136, 20);
			this.spinEdit1.StyleController = this.layoutControl1;
			this.spinEdit1.TabIndex = 6;
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.Options.UseTextOptions = true;
			this.labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl2.AutoEllipsis = true;
			this.labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl2.Location = new System.Drawing.Point(12, 79);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(136, 20);
			this.labelControl2.StyleController = this.layoutControl1;
			this.labelControl2.TabIndex = 7;
			this.labelControl2.Text = "Color Each:";
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(152, 79);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = "";
			this.checkEdit1.Size = new System.Drawing.Size(136, 19);
			this.checkEdit1.StyleController = this.layoutControl1;
			this.checkEdit1.TabIndex = 8;
			// 
			// titleElement2
			// 
			this.titleElement2.AllowHtmlString = true;
			this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleElement2.Appearance.Options.UseFont = true;
			this.titleElement2.Location = new System.Drawing.Point(12, 126);
			this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement2.Name = "titleElement2";
			this.titleElement2.Prefix = "VIEW: ";
			this.titleElement2.Size = new System.Drawing.Size(286, 13);
			this.titleElement2.StyleController = this.layoutControl1;
			this.titleElement2.TabIndex = 9;
			this.titleElement2.Text = "VIEW: LAYOUT";
			this.titleElement2.Title = "LAYOUT";
			// 
			// labelControl3
			// 
			this.labelControl3.Appearance.Options.UseTextOptions = true;
			this.labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl3.AutoEllipsis = true;
			this.labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl3.Location = new System.Drawing.Point(12, 155);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(136, 20);
			this.labelControl3.StyleController = this.layoutControl1;
			this.labelControl3.TabIndex = 10;
			this.labelControl3.Text = "Pane:";
			// 
			// paneControl1
			// 
			this.paneControl1.DiagramModel = null;
			this.paneControl1.Location = new System.Drawing.Point(152, 155);
			this.paneControl1.Name = "paneControl1";
			this.paneControl1.Pane = null;
			this.paneControl1.Size = new System.Drawing.Size(136, 20);
			this.paneControl1.TabIndex = 11;
			// 
			// labelControl4
			// 
			this.labelControl4.Appearance.Options.UseTextOptions = true;
			this.labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl4.AutoEllipsis = true;
			this.labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl4.Location = new System.Drawing.Point(12, 181);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(136, 20);
			this.labelControl4.StyleController = this.layoutControl1;
			this.labelControl4.TabIndex = 12;
			this.labelControl4.Text = "Axis X:";
			// 
			// axisControl1
			// 
			this.axisControl1.Axis = null;
			this.axisControl1.DiagramModel = null;
			this.axisControl1.IsArgumentAxis = true;
			this.axisControl1.Location = new System.Drawing.Point(152, 181);
			this.axisControl1.Name = "axisControl1";
			this.axisControl1.Size = new System.Drawing.Size(136, 20);
			this.axisControl1.TabIndex = 13;
			// 
			// labelControl5
			// 
			this.labelControl5.Appearance.Options.UseTextOptions = true;
			this.labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl5.AutoEllipsis = true;
			this.labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl5.Location = new System.Drawing.Point(12, 207);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(136, 20);
			this.labelControl5.StyleController = this.layoutControl1;
			this.labelControl5.TabIndex = 14;
			this.labelControl5.Text = "Axis Y:";
			// 
			// axisControl2
			// 
			this.axisControl2.Axis = null;
			this.axisControl2.DiagramModel = null;
			this.axisControl2.IsArgumentAxis = false;
			this.axisControl2.Location = new System.Drawing.Point(152, 207);
			this.axisControl2.Name = "axisControl2";
			this.axisControl2.Size = new System.Drawing.Size(136, 20);
			this.axisControl2.TabIndex = 15;
			// 
			// titleElement3
			// 
			this.titleElement3.AllowHtmlString = true;
			this.titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleElement3.Appearance.Options.UseFont = true;
			this.titleElement3.Location = new System.Drawing.Point(12, 254);
			this.titleElement3.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement3.Name = "titleElement3";
			this.titleElement3.Prefix = "VIEW: ";
			this.titleElement3.Size = new System.Drawing.Size(286, 13);
			this.titleElement3.StyleController = this.layoutControl1;
			this.titleElement3.TabIndex = 16;
			this.titleElement3.Text = "VIEW: BORDER";
			this.titleElement3.Title = "BORDER";
			// 
			// labelControl6
			// 
			this.labelControl6.Appearance.Options.UseTextOptions = true;
			this.labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl6.AutoEllipsis = true;
			this.labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl6.Location = new System.Drawing.Point(12, 283);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(136, 20);
			this.labelControl6.StyleController = this.layoutControl1;
			this.labelControl6.TabIndex = 17;
			this.labelControl6.Text = "Border Visibility:";
			// 
			// checkEdit2
			// 
			this.checkEdit2.Location = new System.Drawing.Point(152, 283);
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.AllowGrayed = true;
			this.checkEdit2.Properties.Caption = "";
			this.checkEdit2.Size = new System.Drawing.Size(136, 19);
			this.checkEdit2.StyleController = this.layoutControl1;
			this.checkEdit2.TabIndex = 18;
			// 
			// labelControl7
			// 
			this.labelControl7.Appearance.Options.UseTextOptions = true;
			this.labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl7.AutoEllipsis = true;
			this.labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl7.Location = new System.Drawing.Point(12, 309);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(136, 20);
			this.labelControl7.StyleController = this.layoutControl1;
			this.labelControl7.TabIndex = 19;
			this.labelControl7.Text = "Border Color:";
			// 
			// colorPickEdit1
			// 
			this.colorPickEdit1.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit1.Location = new System.Drawing.Point(152, 309);
			this.colorPickEdit1.Name = "colorPickEdit1";
			this.colorPickEdit1.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit1.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit1.StyleController = this.layoutControl1;
			this.colorPickEdit1.TabIndex = 20;
			// 
			// labelControl8
			// 
			this.labelControl8.Appearance.Options.UseTextOptions = true;
			this.labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl8.AutoEllipsis = true;
			this.labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl8.Location = new System.Drawing.Point(12, 335);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(136, 20);
			this.labelControl8.StyleController = this.layoutControl1;
			this.labelControl8.TabIndex = 21;
			this.labelControl8.Text = "Border Thickness:";
			// 
			// spinEdit2
			// 
			this.spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.spinEdit2.Location = new System.Drawing.Point(152, 335);
			this.spinEdit2.Name = "spinEdit2";
			this.spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new CYMENEX.Utils.SerializableAppearanceObject(), "", null, null, false)});
			this.spinEdit2.Properties.IsFloatValue = false;
			this.spinEdit2.Properties.Mask.EditMask = "N00";
			this.spinEdit2.Size = new System.Drawing.Size(136, 20);
			this.spinEdit2.StyleController = this.layoutControl1;
			this.spinEdit2.TabIndex = 22;
			// 
			// titleElement4
			// 
			this.titleElement4.AllowHtmlString = true;
			this.titleElement4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleElement4.Appearance.Options.UseFont = true;
			this.titleElement4.Location = new System.Drawing.Point(12, 382);
			this.titleElement4.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement4.Name = "titleElement4";
			this.titleElement4.Prefix = "VIEW: ";
			this.titleElement4.Size = new System.Drawing.Size(286, 13);
			this.titleElement4.StyleController = this.layoutControl1;
			this.titleElement4.TabIndex = 23;
			this.titleElement4.Text = "VIEW: APPEARANCE";
			this.titleElement4.Title = "APPEARANCE";
			// 
			// labelControl9
			// 
			this.labelControl9.Appearance.Options.UseTextOptions = true;
			this.labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl9.AutoEllipsis = true;
			this.labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl9.Location = new System.Drawing.Point(12, 411);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new System.Drawing.Size(136, 20);
			this.labelControl9.StyleController = this.layoutControl1;
			this.labelControl9.TabIndex = 24;
			this.labelControl9.Text = "Color:";
			// 
			// colorPickEdit2
			// 
			this.colorPickEdit2.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit2.Location = new System.Drawing.Point(152, 411);
			this.colorPickEdit2.Name = "colorPickEdit2";
			this.colorPickEdit2.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit2.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit2.StyleController = this.layoutControl1;
			this.colorPickEdit2.TabIndex = 25;
			// 
			// labelControl10
			// 
			this.labelControl10.Appearance.Options.UseTextOptions = true;
			this.labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl10.AutoEllipsis = true;
			this.labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl10.Location = new System.Drawing.Point(12, 437);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new System.Drawing.Size(136, 20);
			this.labelControl10.StyleController = this.layoutControl1;
			this.labelControl10.TabIndex = 26;
			this.labelControl10.Text = "Fill Mode:";
			// 
			// comboBoxEdit1
			// 
			var enumElementPresentation1 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation2 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation3 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation4 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			enumElementPresentation1.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
			enumElementPresentation1.Name = "Empty";
			enumElementPresentation1.Value = CYMENEX.XtraCharts.FillMode.Empty;
			this.comboBoxEdit1.EditValue = enumElementPresentation1;
			this.comboBoxEdit1.Location = new System.Drawing.Point(152, 437);
			this.comboBoxEdit1.Name = "comboBoxEdit1";
			this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
			enumElementPresentation2.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
			enumElementPresentation2.Name = "Solid";
			enumElementPresentation2.Value = CYMENEX.XtraCharts.FillMode.Solid;
			enumElementPresentation3.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
			enumElementPresentation3.Name = "Gradient";
			enumElementPresentation3.Value = CYMENEX.XtraCharts.FillMode.Gradient;
			enumElementPresentation4.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
			enumElementPresentation4.Name = "Hatch";
			enumElementPresentation4.Value = CYMENEX.XtraCharts.FillMode.Hatch;
			this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2,
            enumElementPresentation3,
            enumElementPresentation4});
			this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit1.StyleController = this.layoutControl1;
			this.comboBoxEdit1.TabIndex = 27;
			this.comboBoxEdit1.Tag = "FillMode";
			// 
			// labelControl11
			// 
			this.labelControl11.Appearance.Options.UseTextOptions = true;
			this.labelControl11.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl11.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl11.AutoEllipsis = true;
			this.labelControl11.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl11.Location = new System.Drawing.Point(12, 463);
			this.labelControl11.Name = "labelControl11";
			this.labelControl11.Size = new System.Drawing.Size(136, 20);
			this.labelControl11.StyleController = this.layoutControl1;
			this.labelControl11.TabIndex = 28;
			this.labelControl11.Text = "Hatch Style:";
			// 
			// comboBoxEdit2
			// 
			var enumElementPresentation5 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation6 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation7 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation8 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation9 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation10 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation11 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation12 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation13 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation14 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation15 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation16 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation17 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation18 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation19 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation20 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation21 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation22 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation23 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation24 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation25 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation26 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation27 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation28 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation29 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation30 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation31 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation32 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation33 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation34 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation35 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation36 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation37 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation38 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation39 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation40 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation41 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation42 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation43 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation44 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation45 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation46 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation47 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation48 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation49 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation50 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation51 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation52 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation53 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation54 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation55 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation56 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation57 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation58 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation59 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation60 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			enumElementPresentation5.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation5.Name = "Horizontal";
			enumElementPresentation5.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
			this.comboBoxEdit2.EditValue = enumElementPresentation5;
			this.comboBoxEdit2.Location = new System.Drawing.Point(152, 463);
			this.comboBoxEdit2.Name = "comboBoxEdit2";
			this.comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
			enumElementPresentation6.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation6.Name = "Horizontal";
			enumElementPresentation6.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
			enumElementPresentation7.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation7.Name = "Vertical";
			enumElementPresentation7.Value = System.Drawing.Drawing2D.HatchStyle.Vertical;
			enumElementPresentation8.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation8.Name = "ForwardDiagonal";
			enumElementPresentation8.Value = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal;
			enumElementPresentation9.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation9.Name = "BackwardDiagonal";
			enumElementPresentation9.Value = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
			enumElementPresentation10.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation10.Name = "LargeGrid";
			enumElementPresentation10.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
			enumElementPresentation11.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation11.Name = "LargeGrid";
			enumElementPresentation11.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
			enumElementPresentation12.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation12.Name = "LargeGrid";
			enumElementPresentation12.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
			enumElementPresentation13.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation13.Name = "DiagonalCross";
			enumElementPresentation13.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
			enumElementPresentation14.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation14.Name = "Percent05";
			enumElementPresentation14.Value = System.Drawing.Drawing2D.HatchStyle.Percent05;
			enumElementPresentation15.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation15.Name = "Percent10";
			enumElementPresentation15.Value = System.Drawing.Drawing2D.HatchStyle.Percent10;
			enumElementPresentation16.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation16.Name = "Percent20";
			enumElementPresentation16.Value = System.Drawing.Drawing2D.HatchStyle.Percent20;
			enumElementPresentation17.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation17.Name = "Percent25";
			enumElementPresentation17.Value = System.Drawing.Drawing2D.HatchStyle.Percent25;
			enumElementPresentation18.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation18.Name = "Percent30";
			enumElementPresentation18.Value = System.Drawing.Drawing2D.HatchStyle.Percent30;
			enumElementPresentation19.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation19.Name = "Percent40";
			enumElementPresentation19.Value = System.Drawing.Drawing2D.HatchStyle.Percent40;
			enumElementPresentation20.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation20.Name = "Percent50";
			enumElementPresentation20.Value = System.Drawing.Drawing2D.HatchStyle.Percent50;
			enumElementPresentation21.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation21.Name = "Percent60";
			enumElementPresentation21.Value = System.Drawing.Drawing2D.HatchStyle.Percent60;
			enumElementPresentation22.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation22.Name = "Percent70";
			enumElementPresentation22.Value = System.Drawing.Drawing2D.HatchStyle.Percent70;
			enumElementPresentation23.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation23.Name = "Percent75";
			enumElementPresentation23.Value = System.Drawing.Drawing2D.HatchStyle.Percent75;
			enumElementPresentation24.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation24.Name = "Percent80";
			enumElementPresentation24.Value = System.Drawing.Drawing2D.HatchStyle.Percent80;
			enumElementPresentation25.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation25.Name = "Percent90";
			enumElementPresentation25.Value = System.Drawing.Drawing2D.HatchStyle.Percent90;
			enumElementPresentation26.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation26.Name = "LightDownwardDiagonal";
			enumElementPresentation26.Value = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
			enumElementPresentation27.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation27.Name = "LightUpwardDiagonal";
			enumElementPresentation27.Value = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
			enumElementPresentation28.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation28.Name = "DarkDownwardDiagonal";
			enumElementPresentation28.Value = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
			enumElementPresentation29.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation29.Name = "DarkUpwardDiagonal";
			enumElementPresentation29.Value = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
			enumElementPresentation30.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation30.Name = "WideDownwardDiagonal";
			enumElementPresentation30.Value = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
			enumElementPresentation31.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation31.Name = "WideUpwardDiagonal";
			enumElementPresentation31.Value = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
			enumElementPresentation32.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation32.Name = "LightVertical";
			enumElementPresentation32.Value = System.Drawing.Drawing2D.HatchStyle.LightVertical;
			enumElementPresentation33.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation33.Name = "LightHorizontal";
			enumElementPresentation33.Value = System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
			enumElementPresentation34.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation34.Name = "NarrowVertical";
			enumElementPresentation34.Value = System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
			enumElementPresentation35.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation35.Name = "NarrowHorizontal";
			enumElementPresentation35.Value = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
			enumElementPresentation36.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation36.Name = "DarkVertical";
			enumElementPresentation36.Value = System.Drawing.Drawing2D.HatchStyle.DarkVertical;
			enumElementPresentation37.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation37.Name = "DarkHorizontal";
			enumElementPresentation37.Value = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
			enumElementPresentation38.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation38.Name = "DashedDownwardDiagonal";
			enumElementPresentation38.Value = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
			enumElementPresentation39.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation39.Name = "DashedUpwardDiagonal";
			enumElementPresentation39.Value = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
			enumElementPresentation40.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation40.Name = "DashedHorizontal";
			enumElementPresentation40.Value = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
			enumElementPresentation41.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation41.Name = "DashedVertical";
			enumElementPresentation41.Value = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
			enumElementPresentation42.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation42.Name = "SmallConfetti";
			enumElementPresentation42.Value = System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
			enumElementPresentation43.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation43.Name = "LargeConfetti";
			enumElementPresentation43.Value = System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
			enumElementPresentation44.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation44.Name = "ZigZag";
			enumElementPresentation44.Value = System.Drawing.Drawing2D.HatchStyle.ZigZag;
			enumElementPresentation45.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation45.Name = "Wave";
			enumElementPresentation45.Value = System.Drawing.Drawing2D.HatchStyle.Wave;
			enumElementPresentation46.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation46.Name = "DiagonalBrick";
			enumElementPresentation46.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
			enumElementPresentation47.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation47.Name = "HorizontalBrick";
			enumElementPresentation47.Value = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
			enumElementPresentation48.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation48.Name = "Weave";
			enumElementPresentation48.Value = System.Drawing.Drawing2D.HatchStyle.Weave;
			enumElementPresentation49.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation49.Name = "Plaid";
			enumElementPresentation49.Value = System.Drawing.Drawing2D.HatchStyle.Plaid;
			enumElementPresentation50.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation50.Name = "Divot";
			enumElementPresentation50.Value = System.Drawing.Drawing2D.HatchStyle.Divot;
			enumElementPresentation51.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation51.Name = "DottedGrid";
			enumElementPresentation51.Value = System.Drawing.Drawing2D.HatchStyle.DottedGrid;
			enumElementPresentation52.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation52.Name = "DottedDiamond";
			enumElementPresentation52.Value = System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
			enumElementPresentation53.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation53.Name = "Shingle";
			enumElementPresentation53.Value = System.Drawing.Drawing2D.HatchStyle.Shingle;
			enumElementPresentation54.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation54.Name = "Trellis";
			enumElementPresentation54.Value = System.Drawing.Drawing2D.HatchStyle.Trellis;
			enumElementPresentation55.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation55.Name = "Sphere";
			enumElementPresentation55.Value = System.Drawing.Drawing2D.HatchStyle.Sphere;
			enumElementPresentation56.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation56.Name = "SmallGrid";
			enumElementPresentation56.Value = System.Drawing.Drawing2D.HatchStyle.SmallGrid;
			enumElementPresentation57.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation57.Name = "SmallCheckerBoard";
			enumElementPresentation57.Value = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
			enumElementPresentation58.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation58.Name = "LargeCheckerBoard";
			enumElementPresentation58.Value = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
			enumElementPresentation59.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation59.Name = "OutlinedDiamond";
			enumElementPresentation59.Value = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
			enumElementPresentation60.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation60.Name = "SolidDiamond";
			enumElementPresentation60.Value = System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
			this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            enumElementPresentation5,
            enumElementPresentation6,
            enumElementPresentation7,
            enumElementPresentation8,
            enumElementPresentation9,
            enumElementPresentation10,
            enumElementPresentation11,
            enumElementPresentation12,
            enumElementPresentation13,
            enumElementPresentation14,
            enumElementPresentation15,
            enumElementPresentation16,
            enumElementPresentation17,
            enumElementPresentation18,
            enumElementPresentation19,
            enumElementPresentation20,
            enumElementPresentation21,
            enumElementPresentation22,
            enumElementPresentation23,
            enumElementPresentation24,
            enumElementPresentation25,
            enumElementPresentation26,
            enumElementPresentation27,
            enumElementPresentation28,
            enumElementPresentation29,
            enumElementPresentation30,
            enumElementPresentation31,
            enumElementPresentation32,
            enumElementPresentation33,
            enumElementPresentation34,
            enumElementPresentation35,
            enumElementPresentation36,
            enumElementPresentation37,
            enumElementPresentation38,
            enumElementPresentation39,
            enumElementPresentation40,
            enumElementPresentation41,
            enumElementPresentation42,
            enumElementPresentation43,
            enumElementPresentation44,
            enumElementPresentation45,
            enumElementPresentation46,
            enumElementPresentation47,
            enumElementPresentation48,
            enumElementPresentation49,
            enumElementPresentation50,
            enumElementPresentation51,
            enumElementPresentation52,
            enumElementPresentation53,
            enumElementPresentation54,
            enumElementPresentation55,
            enumElementPresentation56,
            enumElementPresentation57,
            enumElementPresentation58,
            enumElementPresentation59,
            enumElementPresentation60});
			this.comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit2.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit2.StyleController = this.layoutControl1;
			this.comboBoxEdit2.TabIndex = 29;
			this.comboBoxEdit2.Tag = "HatchStyle";
			// 
			// labelControl12
			// 
			this.labelControl12.Appearance.Options.UseTextOptions = true;
			this.labelControl12.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl12.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl12.AutoEllipsis = true;
			this.labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl12.Location = new System.Drawing.Point(12, 489);
			this.labelControl12.Name = "labelControl12";
			this.labelControl12.Size = new System.Drawing.Size(136, 20);
			this.labelControl12.StyleController = this.layoutControl1;
			this.labelControl12.TabIndex = 30;
			this.labelControl12.Text = "Color 2:";
			// 
			// colorPickEdit3
			// 
			this.colorPickEdit3.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit3.Location = new System.Drawing.Point(152, 489);
			this.colorPickEdit3.Name = "colorPickEdit3";
			this.colorPickEdit3.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit3.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit3.StyleController = this.layoutControl1;
			this.colorPickEdit3.TabIndex = 31;
			// 
			// labelControl13
			// 
			this.labelControl13.Appearance.Options.UseTextOptions = true;
			this.labelControl13.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl13.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl13.AutoEllipsis = true;
			this.labelControl13.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl13.Location = new System.Drawing.Point(12, 515);
			this.labelControl13.Name = "labelControl13";
			this.labelControl13.Size = new System.Drawing.Size(136, 20);
			this.labelControl13.StyleController = this.layoutControl1;
			this.labelControl13.TabIndex = 32;
			this.labelControl13.Text = "Gradient Mode:";
			// 
			// comboBoxEdit3
			// 
			var enumElementPresentation61 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation62 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation63 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation64 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation65 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation66 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation67 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation68 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation69 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation70 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation71 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation72 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			enumElementPresentation61.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation61.Name = "TopToBottom";
			enumElementPresentation61.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopToBottom;
			this.comboBoxEdit3.EditValue = enumElementPresentation61;
			this.comboBoxEdit3.Location = new System.Drawing.Point(152, 515);
			this.comboBoxEdit3.Name = "comboBoxEdit3";
			this.comboBoxEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
			enumElementPresentation62.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation62.Name = "BottomToTop";
			enumElementPresentation62.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomToTop;
			enumElementPresentation63.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation63.Name = "LeftToRight";
			enumElementPresentation63.Value = CYMENEX.XtraCharts.RectangleGradientMode.LeftToRight;
			enumElementPresentation64.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation64.Name = "RightToLeft";
			enumElementPresentation64.Value = CYMENEX.XtraCharts.RectangleGradientMode.RightToLeft;
			enumElementPresentation65.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation65.Name = "TopLeftToBottomRight";
			enumElementPresentation65.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopLeftToBottomRight;
			enumElementPresentation66.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation66.Name = "BottomRightToTopLeft";
			enumElementPresentation66.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomRightToTopLeft;
			enumElementPresentation67.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation67.Name = "TopRightToBottomLeft";
			enumElementPresentation67.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopRightToBottomLeft;
			enumElementPresentation68.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation68.Name = "BottomLeftToTopRight";
			enumElementPresentation68.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomLeftToTopRight;
			enumElementPresentation69.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation69.Name = "FromCenterHorizontal";
			enumElementPresentation69.Value = CYMENEX.XtraCharts.RectangleGradientMode.FromCenterHorizontal;
			enumElementPresentation70.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation70.Name = "ToCenterHorizontal";
			enumElementPresentation70.Value = CYMENEX.XtraCharts.RectangleGradientMode.ToCenterHorizontal;
			enumElementPresentation71.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation71.Name = "FromCenterVertical";
			enumElementPresentation71.Value = CYMENEX.XtraCharts.RectangleGradientMode.FromCenterVertical;
			enumElementPresentation72.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation72.Name = "ToCenterVertical";
			enumElementPresentation72.Value = CYMENEX.XtraCharts.RectangleGradientMode.ToCenterVertical;
			this.comboBoxEdit3.Properties.Items.AddRange(new object[] {
            enumElementPresentation61,
            enumElementPresentation62,
            enumElementPresentation63,
            enumElementPresentation64,
            enumElementPresentation65,
            enumElementPresentation66,
            enumElementPresentation67,
            enumElementPresentation68,
            enumElementPresentation69,
            enumElementPresentation70,
            enumElementPresentation71,
            enumElementPresentation72});
			this.comboBoxEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit3.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit3.StyleController = this.layoutControl1;
			this.comboBoxEdit3.TabIndex = 33;
			this.comboBoxEdit3.Tag = "GradientMode";
			// 
			// labelControl14
			// 
			this.labelControl14.Appearance.Options.UseTextOptions = true;
			this.labelControl14.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl14.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl14.AutoEllipsis = true;
			this.labelControl14.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl14.Location = new System.Drawing.Point(12, 541);
			this.labelControl14.Name = "labelControl14";
			this.labelControl14.Size = new System.Drawing.Size(136, 20);
			this.labelControl14.StyleController = this.layoutControl1;
			this.labelControl14.TabIndex = 34;
			this.labelControl14.Text = "Color 2:";
			// 
			// colorPickEdit4
			// 
			this.colorPickEdit4.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit4.Location = new System.Drawing.Point(152, 541);
			this.colorPickEdit4.Name = "colorPickEdit4";
			this.colorPickEdit4.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit4.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit4.StyleController = this.layoutControl1;
			this.colorPickEdit4.TabIndex = 35;
			// 
			// labelControl15
			// 
			this.labelControl15.Appearance.Options.UseTextOptions = true;
			this.labelControl15.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl15.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl15.AutoEllipsis = true;
			this.labelControl15.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl15.Location = new System.Drawing.Point(12, 567);
			this.labelControl15.Name = "labelControl15";
			this.labelControl15.Size = new System.Drawing.Size(136, 20);
			this.labelControl15.StyleController = this.layoutControl1;
			this.labelControl15.TabIndex = 36;
			this.labelControl15.Text = "Gradient Mode:";
			// 
			// comboBoxEdit4
			// 
			var enumElementPresentation73 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation74 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation75 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation76 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation77 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation78 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation79 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation80 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation81 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			var enumElementPresentation82 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			enumElementPresentation73.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation73.Name = "TopToBottom";
			enumElementPresentation73.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopToBottom;
			this.comboBoxEdit4.EditValue = enumElementPresentation73;
			this.comboBoxEdit4.Location = new System.Drawing.Point(152, 567);
			this.comboBoxEdit4.Name = "comboBoxEdit4";
			this.comboBoxEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
			enumElementPresentation74.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation74.Name = "BottomToTop";
			enumElementPresentation74.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomToTop;
			enumElementPresentation75.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation75.Name = "LeftToRight";
			enumElementPresentation75.Value = CYMENEX.XtraCharts.PolygonGradientMode.LeftToRight;
			enumElementPresentation76.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation76.Name = "RightToLeft";
			enumElementPresentation76.Value = CYMENEX.XtraCharts.PolygonGradientMode.RightToLeft;
			enumElementPresentation77.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation77.Name = "TopLeftToBottomRight";
			enumElementPresentation77.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopLeftToBottomRight;
			enumElementPresentation78.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation78.Name = "BottomRightToTopLeft";
			enumElementPresentation78.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomRightToTopLeft;
			enumElementPresentation79.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation79.Name = "TopRightToBottomLeft";
			enumElementPresentation79.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopRightToBottomLeft;
			enumElementPresentation80.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation80.Name = "BottomLeftToTopRight";
			enumElementPresentation80.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomLeftToTopRight;
			enumElementPresentation81.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation81.Name = "ToCenter";
			enumElementPresentation81.Value = CYMENEX.XtraCharts.PolygonGradientMode.ToCenter;
			enumElementPresentation82.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation82.Name = "FromCenter";
			enumElementPresentation82.Value = CYMENEX.XtraCharts.PolygonGradientMode.FromCenter;
			this.comboBoxEdit4.Properties.Items.AddRange(new object[] {
            enumElementPresentation73,
            enumElementPresentation74,
            enumElementPresentation75,
            enumElementPresentation76,
            enumElementPresentation77,
            enumElementPresentation78,
            enumElementPresentation79,
            enumElementPresentation80,
            enumElementPresentation81,
            enumElementPresentation82});
			this.comboBoxEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit4.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit4.StyleController = this.layoutControl1;
			this.comboBoxEdit4.TabIndex = 37;
			this.comboBoxEdit4.Tag = "GradientMode";
			// 
			// labelControl16
			// 
			this.labelControl16.Appearance.Options.UseTextOptions = true;
			this.labelControl16.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl16.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl16.AutoEllipsis = true;
			this.labelControl16.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl16.Location = new System.Drawing.Point(12, 593);
			this.labelControl16.Name = "labelControl16";
			this.labelControl16.Size = new System.Drawing.Size(136, 20);
			this.labelControl16.StyleController = this.layoutControl1;
			this.labelControl16.TabIndex = 38;
			this.labelControl16.Text = "Color 2:";
			// 
			// colorPickEdit5
			// 
			this.colorPickEdit5.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit5.Location = new System.Drawing.Point(152, 593);
			this.colorPickEdit5.Name = "colorPickEdit5";
			this.colorPickEdit5.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit5.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit5.StyleController = this.layoutControl1;
			this.colorPickEdit5.TabIndex = 39;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.GeneralGroup,
            this.LayoutGroup,
            this.BorderGroup,
            this.AppearanceGroup,
            this.emptySpaceItem1});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(300, 644);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// GeneralGroup
			// 
			this.GeneralGroup.GroupBordersVisible = false;
			this.GeneralGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5});
			this.GeneralGroup.Location = new System.Drawing.Point(0, 0);
			this.GeneralGroup.Name = "GeneralGroup";
			this.GeneralGroup.Size = new System.Drawing.Size(300, 102);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.titleElement1;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 39);
			this.layoutControlItem1.MinSize = new System.Drawing.Size(40, 39);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem1.Size = new System.Drawing.Size(300, 39);
			this.layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// simpleSeparator1
			// 
			this.simpleSeparator1.AllowHotTrack = false;
			this.simpleSeparator1.Location = new System.Drawing.Point(0, 39);
			this.simpleSeparator1.Name = "simpleSeparator1";
			this.simpleSeparator1.Size = new System.Drawing.Size(300, 11);
			this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.labelControl1;
			this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem2.FillControlToClientArea = false;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem2.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem2.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem2.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem2.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.spinEdit1;
			this.layoutControlItem3.Location = new System.Drawing.Point(150, 50);
			this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem3.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.labelControl2;
			this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem4.FillControlToClientArea = false;
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 76);
			this.layoutControlItem4.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem4.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem4.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.checkEdit1;
			this.layoutControlItem5.Location = new System.Drawing.Point(150, 76);
			this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem5.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// LayoutGroup
			// 
			this.LayoutGroup.GroupBordersVisible = false;
			this.LayoutGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.simpleSeparator2,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12});
			this.LayoutGroup.Location = new System.Drawing.Point(0, 102);
			this.LayoutGroup.Name = "LayoutGroup";
			this.LayoutGroup.Size = new System.Drawing.Size(300, 128);
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.titleElement2;
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 39);
			this.layoutControlItem6.MinSize = new System.Drawing.Size(40, 39);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem6.Size = new System.Drawing.Size(300, 39);
			this.layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// simpleSeparator2
			// 
			this.simpleSeparator2.AllowHotTrack = false;
			this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
			this.simpleSeparator2.Name = "simpleSeparator2";
			this.simpleSeparator2.Size = new System.Drawing.Size(300, 11);
			this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.labelControl3;
			this.layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem7.FillControlToClientArea = false;
			this.layoutControlItem7.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem7.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem7.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem7.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.paneControl1;
			this.layoutControlItem8.Location = new System.Drawing.Point(150, 50);
			this.layoutControlItem8.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem8.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem8.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.labelControl4;
			this.layoutControlItem9.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem9.FillControlToClientArea = false;
			this.layoutControlItem9.Location = new System.Drawing.Point(0, 76);
			this.layoutControlItem9.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem9.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem9.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem9.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			// 
			// layoutControlItem10
			// 
			this.layoutControlItem10.Control = this.axisControl1;
			this.layoutControlItem10.Location = new System.Drawing.Point(150, 76);
			this.layoutControlItem10.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem10.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem10.Name = "layoutControlItem10";
			this.layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem10.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem10.TextVisible = false;
			// 
			// layoutControlItem11
			// 
			this.layoutControlItem11.Control = this.labelControl5;
			this.layoutControlItem11.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem11.FillControlToClientArea = false;
			this.layoutControlItem11.Location = new System.Drawing.Point(0, 102);
			this.layoutControlItem11.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem11.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem11.Name = "layoutControlItem11";
			this.layoutControlItem11.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem11.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem11.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			// 
			// layoutControlItem12
			// 
			this.layoutControlItem12.Control = this.axisControl2;
			this.layoutControlItem12.Location = new System.Drawing.Point(150, 102);
			this.layoutControlItem12.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem12.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem12.Name = "layoutControlItem12";
			this.layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem12.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem12.TextVisible = false;
			// 
			// BorderGroup
			// 
			this.BorderGroup.GroupBordersVisible = false;
			this.BorderGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem13,
            this.simpleSeparator3,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.layoutControlItem19});
			this.BorderGroup.Location = new System.Drawing.Point(0, 230);
			this.BorderGroup.Name = "BorderGroup";
			this.BorderGroup.Size = new System.Drawing.Size(300, 128);
			// 
			// layoutControlItem13
			// 
			this.layoutControlItem13.Control = this.titleElement3;
			this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem13.MaxSize = new System.Drawing.Size(0, 39);
			this.layoutControlItem13.MinSize = new System.Drawing.Size(40, 39);
			this.layoutControlItem13.Name = "layoutControlItem13";
			this.layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem13.Size = new System.Drawing.Size(300, 39);
			this.layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem13.TextVisible = false;
			// 
			// simpleSeparator3
			// 
			this.simpleSeparator3.AllowHotTrack = false;
			this.simpleSeparator3.Location = new System.Drawing.Point(0, 39);
			this.simpleSeparator3.Name = "simpleSeparator3";
			this.simpleSeparator3.Size = new System.Drawing.Size(300, 11);
			this.simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// layoutControlItem14
			// 
			this.layoutControlItem14.Control = this.labelControl6;
			this.layoutControlItem14.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem14.FillControlToClientArea = false;
			this.layoutControlItem14.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem14.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem14.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem14.Name = "layoutControlItem14";
			this.layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem14.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem14.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem14.TextVisible = false;
			// 
			// layoutControlItem15
			// 
			this.layoutControlItem15.Control = this.checkEdit2;
			this.layoutControlItem15.Location = new System.Drawing.Point(150, 50);
			this.layoutControlItem15.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem15.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem15.Name = "layoutControlItem15";
			this.layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem15.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem15.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem15.TextVisible = false;
			// 
			// layoutControlItem16
			// 
			this.layoutControlItem16.Control = this.labelControl7;
			this.layoutControlItem16.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem16.FillControlToClientArea = false;
			this.layoutControlItem16.Location = new System.Drawing.Point(0, 76);
			this.layoutControlItem16.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem16.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem16.Name = "layoutControlItem16";
			this.layoutControlItem16.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem16.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem16.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem16.TextVisible = false;
			// 
			// layoutControlItem17
			// 
			this.layoutControlItem17.Control = this.colorPickEdit1;
			this.layoutControlItem17.Location = new System.Drawing.Point(150, 76);
			this.layoutControlItem17.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem17.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem17.Name = "layoutControlItem17";
			this.layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem17.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem17.TextVisible = false;
			// 
			// layoutControlItem18
			// 
			this.layoutControlItem18.Control = this.labelControl8;
			this.layoutControlItem18.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem18.FillControlToClientArea = false;
			this.layoutControlItem18.Location = new System.Drawing.Point(0, 102);
			this.layoutControlItem18.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem18.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem18.Name = "layoutControlItem18";
			this.layoutControlItem18.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem18.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem18.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem18.TextVisible = false;
			// 
			// layoutControlItem19
			// 
			this.layoutControlItem19.Control = this.spinEdit2;
			this.layoutControlItem19.Location = new System.Drawing.Point(150, 102);
			this.layoutControlItem19.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem19.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem19.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem19.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem19.TextVisible = false;
			// 
			// AppearanceGroup
			// 
			this.AppearanceGroup.GroupBordersVisible = false;
			this.AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem20,
            this.simpleSeparator4,
            this.layoutControlItem21,
            this.layoutControlItem22,
            this.layoutControlItem23,
            this.layoutControlItem24,
            this.layoutControlItem25,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem28,
            this.layoutControlItem29,
            this.layoutControlItem30,
            this.layoutControlItem31,
            this.layoutControlItem32,
            this.layoutControlItem33,
            this.layoutControlItem34,
            this.layoutControlItem35,
            this.layoutControlItem36});
			this.AppearanceGroup.Location = new System.Drawing.Point(0, 358);
			this.AppearanceGroup.Name = "AppearanceGroup";
			this.AppearanceGroup.Size = new System.Drawing.Size(300, 258);
			// 
			// layoutControlItem20
			// 
			this.layoutControlItem20.Control = this.titleElement4;
			this.layoutControlItem20.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem20.MaxSize = new System.Drawing.Size(0, 39);
			this.layoutControlItem20.MinSize = new System.Drawing.Size(40, 39);
			this.layoutControlItem20.Name = "layoutControlItem20";
			this.layoutControlItem20.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem20.Size = new System.Drawing.Size(300, 39);
			this.layoutControlItem20.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem20.TextVisible = false;
			// 
			// simpleSeparator4
			// 
			this.simpleSeparator4.AllowHotTrack = false;
			this.simpleSeparator4.Location = new System.Drawing.Point(0, 39);
			this.simpleSeparator4.Name = "simpleSeparator4";
			this.simpleSeparator4.Size = new System.Drawing.Size(300, 11);
			this.simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			// 
			// layoutControlItem21
			// 
			this.layoutControlItem21.Control = this.labelControl9;
			this.layoutControlItem21.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem21.FillControlToClientArea = false;
			this.layoutControlItem21.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem21.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem21.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem21.Name = "layoutControlItem21";
			this.layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem21.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem21.TextVisible = false;
			// 
			// layoutControlItem22
			// 
			this.layoutControlItem22.Control = this.colorPickEdit2;
			this.layoutControlItem22.Location = new System.Drawing.Point(150, 50);
			this.layoutControlItem22.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem22.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem22.Name = "layoutControlItem22";
			this.layoutControlItem22.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem22.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem22.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem22.TextVisible = false;
			// 
			// layoutControlItem23
			// 
			this.layoutControlItem23.Control = this.labelControl10;
			this.layoutControlItem23.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem23.FillControlToClientArea = false;
			this.layoutControlItem23.Location = new System.Drawing.Point(0, 76);
			this.layoutControlItem23.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem23.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem23.Name = "layoutControlItem23";
			this.layoutControlItem23.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem23.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem23.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem23.TextVisible = false;
			// 
			// layoutControlItem24
			// 
			this.layoutControlItem24.Control = this.comboBoxEdit1;
			this.layoutControlItem24.Location = new System.Drawing.Point(150, 76);
			this.layoutControlItem24.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem24.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem24.Name = "layoutControlItem24";
			this.layoutControlItem24.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem24.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem24.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem24.TextVisible = false;
			// 
			// layoutControlItem25
			// 
			this.layoutControlItem25.Control = this.labelControl11;
			this.layoutControlItem25.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem25.FillControlToClientArea = false;
			this.layoutControlItem25.Location = new System.Drawing.Point(0, 102);
			this.layoutControlItem25.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem25.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem25.Name = "layoutControlItem25";
			this.layoutControlItem25.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem25.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem25.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem25.TextVisible = false;
			// 
			// layoutControlItem26
			// 
			this.layoutControlItem26.Control = this.comboBoxEdit2;
			this.layoutControlItem26.Location = new System.Drawing.Point(150, 102);
			this.layoutControlItem26.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem26.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem26.Name = "layoutControlItem26";
			this.layoutControlItem26.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem26.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem26.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem26.TextVisible = false;
			// 
			// layoutControlItem27
			// 
			this.layoutControlItem27.Control = this.labelControl12;
			this.layoutControlItem27.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem27.FillControlToClientArea = false;
			this.layoutControlItem27.Location = new System.Drawing.Point(0, 128);
			this.layoutControlItem27.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem27.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem27.Name = "layoutControlItem27";
			this.layoutControlItem27.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem27.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem27.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem27.TextVisible = false;
			// 
			// layoutControlItem28
			// 
			this.layoutControlItem28.Control = this.colorPickEdit3;
			this.layoutControlItem28.Location = new System.Drawing.Point(150, 128);
			this.layoutControlItem28.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem28.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem28.Name = "layoutControlItem28";
			this.layoutControlItem28.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem28.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem28.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem28.TextVisible = false;
			// 
			// layoutControlItem29
			// 
			this.layoutControlItem29.Control = this.labelControl13;
			this.layoutControlItem29.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem29.FillControlToClientArea = false;
			this.layoutControlItem29.Location = new System.Drawing.Point(0, 154);
			this.layoutControlItem29.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem29.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem29.Name = "layoutControlItem29";
			this.layoutControlItem29.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem29.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem29.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem29.TextVisible = false;
			// 
			// layoutControlItem30
			// 
			this.layoutControlItem30.Control = this.comboBoxEdit3;
			this.layoutControlItem30.Location = new System.Drawing.Point(150, 154);
			this.layoutControlItem30.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem30.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem30.Name = "layoutControlItem30";
			this.layoutControlItem30.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem30.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem30.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem30.TextVisible = false;
			// 
			// layoutControlItem31
			// 
			this.layoutControlItem31.Control = this.labelControl14;
			this.layoutControlItem31.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem31.FillControlToClientArea = false;
			this.layoutControlItem31.Location = new System.Drawing.Point(0, 180);
			this.layoutControlItem31.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem31.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem31.Name = "layoutControlItem31";
			this.layoutControlItem31.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem31.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem31.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem31.TextVisible = false;
			// 
			// layoutControlItem32
			// 
			this.layoutControlItem32.Control = this.colorPickEdit4;
			this.layoutControlItem32.Location = new System.Drawing.Point(150, 180);
			this.layoutControlItem32.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem32.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem32.Name = "layoutControlItem32";
			this.layoutControlItem32.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem32.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem32.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem32.TextVisible = false;
			// 
			// layoutControlItem33
			// 
			this.layoutControlItem33.Control = this.labelControl15;
			this.layoutControlItem33.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem33.FillControlToClientArea = false;
			this.layoutControlItem33.Location = new System.Drawing.Point(0, 206);
			this.layoutControlItem33.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem33.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem33.Name = "layoutControlItem33";
			this.layoutControlItem33.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem33.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem33.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem33.TextVisible = false;
			// 
			// layoutControlItem34
			// 
			this.layoutControlItem34.Control = this.comboBoxEdit4;
			this.layoutControlItem34.Location = new System.Drawing.Point(150, 206);
			this.layoutControlItem34.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem34.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem34.Name = "layoutControlItem34";
			this.layoutControlItem34.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem34.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem34.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem34.TextVisible = false;
			// 
			// layoutControlItem35
			// 
			this.layoutControlItem35.Control = this.labelControl16;
			this.layoutControlItem35.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem35.FillControlToClientArea = false;
			this.layoutControlItem35.Location = new System.Drawing.Point(0, 232);
			this.layoutControlItem35.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem35.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem35.Name = "layoutControlItem35";
			this.layoutControlItem35.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem35.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem35.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem35.TextVisible = false;
			// 
			// layoutControlItem36
			// 
			this.layoutControlItem36.Control = this.colorPickEdit5;
			this.layoutControlItem36.Location = new System.Drawing.Point(150, 232);
			this.layoutControlItem36.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem36.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem36.Name = "layoutControlItem36";
			this.layoutControlItem36.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem36.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem36.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem36.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 616);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(300, 28);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// RangeBarSeriesViewOptionsControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(this.layoutControl1);
			this.Name = "RangeBarSeriesViewOptionsControl";
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.spinEdit1, PropertyName = "BarWidth", PropertyType = typeof(double), TitleControl = this.labelControl1 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.checkEdit2, PropertyFullName = new string[] {
            "Border",
            "Visibility"}, PropertyType = typeof(CYMENEX.Utils.DefaultBoolean), TitleControl = this.labelControl6 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.colorPickEdit1, PropertyFullName = new string[] {
            "Border",
            "Color"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl7 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.spinEdit2, PropertyFullName = new string[] {
            "Border",
            "Thickness"}, PropertyType = typeof(int), TitleControl = this.labelControl8 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.comboBoxEdit1, PropertyFullName = new string[] {
            "FillStyle",
            "FillMode"}, PropertyType = typeof(CYMENEX.XtraCharts.FillMode), TitleControl = this.labelControl10 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.comboBoxEdit2, PropertyFullName = new string[] {
            "FillStyle",
            "HatchFillOptionsModel",
            "HatchStyle"}, PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle), TitleControl = this.labelControl11 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.colorPickEdit3, PropertyFullName = new string[] {
            "FillStyle",
            "HatchFillOptionsModel",
            "Color2"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl12 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.comboBoxEdit3, PropertyFullName = new string[] {
            "FillStyle",
            "RectangleGradientFillOptionsModel",
            "GradientMode"}, PropertyType = typeof(CYMENEX.XtraCharts.RectangleGradientMode), TitleControl = this.labelControl13 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.colorPickEdit4, PropertyFullName = new string[] {
            "FillStyle",
            "RectangleGradientFillOptionsModel",
            "Color2"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl14 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.comboBoxEdit4, PropertyFullName = new string[] {
            "FillStyle",
            "PolygonGradientFillOptionsModel",
            "GradientMode"}, PropertyType = typeof(CYMENEX.XtraCharts.PolygonGradientMode), TitleControl = this.labelControl15 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.colorPickEdit5, PropertyFullName = new string[] {
            "FillStyle",
            "PolygonGradientFillOptionsModel",
            "Color2"}, PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl16 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.checkEdit1, PropertyName = "ColorEach", PropertyType = typeof(bool), TitleControl = this.labelControl2 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.colorPickEdit2, PropertyName = "Color", PropertyType = typeof(System.Drawing.Color), TitleControl = this.labelControl9 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.paneControl1, PropertyName = "Pane", PropertyType = typeof(CYMENEX.XtraCharts.Designer.Native.XYDiagramPaneBaseModel), TitleControl = this.labelControl3 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.axisControl1, PropertyName = "AxisX", PropertyType = typeof(CYMENEX.XtraCharts.Designer.Native.AxisXBaseModel), TitleControl = this.labelControl4 });
			this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink { Editor = this.axisControl2, PropertyName = "AxisY", PropertyType = typeof(CYMENEX.XtraCharts.Designer.Native.AxisYBaseModel), TitleControl = this.labelControl5 });
			this.Size = new System.Drawing.Size(300, 644);
this.Titles.Add(titleElement1);
this.Titles.Add(titleElement2);
this.Titles.Add(titleElement3);
this.Titles.Add(titleElement4);
			((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPickEdit5.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LayoutGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BorderGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			ResumeLayout(false);
		}

		#endregion

		CYMENEX.XtraLayout.LayoutControl layoutControl1;
		CYMENEX.XtraCharts.Designer.Native.TitleElement titleElement1;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
		CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
		CYMENEX.XtraEditors.LabelControl labelControl1;
		CYMENEX.XtraEditors.SpinEdit spinEdit1;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
		CYMENEX.XtraEditors.LabelControl labelControl2;
		CYMENEX.XtraEditors.CheckEdit checkEdit1;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
		CYMENEX.XtraCharts.Designer.Native.TitleElement titleElement2;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
		CYMENEX.XtraEditors.LabelControl labelControl3;
		CYMENEX.XtraCharts.Designer.Native.PaneControl paneControl1;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
		CYMENEX.XtraEditors.LabelControl labelControl4;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
		CYMENEX.XtraCharts.Designer.Native.AxisControl axisControl1;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
		CYMENEX.XtraEditors.LabelControl labelControl5;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
		CYMENEX.XtraCharts.Designer.Native.AxisControl axisControl2;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem12;
		CYMENEX.XtraCharts.Designer.Native.TitleElement titleElement3;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
		CYMENEX.XtraEditors.LabelControl labelControl6;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem14;
		CYMENEX.XtraEditors.CheckEdit checkEdit2;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem15;
		CYMENEX.XtraEditors.LabelControl labelControl7;
		CYMENEX.XtraEditors.ColorPickEdit colorPickEdit1;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem16;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem17;
		CYMENEX.XtraEditors.LabelControl labelControl8;
		CYMENEX.XtraEditors.SpinEdit spinEdit2;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem18;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem19;
		CYMENEX.XtraCharts.Designer.Native.TitleElement titleElement4;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem20;
		CYMENEX.XtraEditors.LabelControl labelControl9;
		CYMENEX.XtraEditors.ColorPickEdit colorPickEdit2;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem21;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem22;
		CYMENEX.XtraEditors.LabelControl labelControl10;
		CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem23;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem24;
		CYMENEX.XtraEditors.LabelControl labelControl11;
		CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem25;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem26;
		CYMENEX.XtraEditors.LabelControl labelControl12;
		CYMENEX.XtraEditors.ColorPickEdit colorPickEdit3;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem27;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem28;
		CYMENEX.XtraEditors.LabelControl labelControl13;
		CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit3;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem29;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem30;
		CYMENEX.XtraEditors.LabelControl labelControl14;
		CYMENEX.XtraEditors.ColorPickEdit colorPickEdit4;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem31;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem32;
		CYMENEX.XtraEditors.LabelControl labelControl15;
		CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit4;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem33;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem34;
		CYMENEX.XtraEditors.LabelControl labelControl16;
		CYMENEX.XtraEditors.ColorPickEdit colorPickEdit5;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem35;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem36;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		CYMENEX.XtraLayout.LayoutControlGroup GeneralGroup;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
		CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
		CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
		CYMENEX.XtraLayout.LayoutControlGroup LayoutGroup;
		CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
		CYMENEX.XtraLayout.LayoutControlGroup BorderGroup;
		CYMENEX.XtraLayout.SimpleSeparator simpleSeparator3;
		CYMENEX.XtraLayout.LayoutControlGroup AppearanceGroup;
		CYMENEX.XtraLayout.SimpleSeparator simpleSeparator4;

		private CYMENEX.XtraCharts.Designer.Native.UIOptionsBuilder uiOptionsBuilder1;
	}
}
