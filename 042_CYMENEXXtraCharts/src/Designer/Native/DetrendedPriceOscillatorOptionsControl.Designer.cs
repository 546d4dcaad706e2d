namespace CYMENEX.XtraCharts.Designer.Native {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using CYMENEX.XtraLayout;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraLayout.Converter;
    using CYMENEX.XtraLayout.Utils;

    [ModelBinding(typeof(DetrendedPriceOscillatorModel))]
    [System.ComponentModel.Design.Serialization.DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [System.ComponentModel.ToolboxItem(false)]
    public class DetrendedPriceOscillatorOptionsControl : SeparatePaneIndicatorControl {
        System.ComponentModel.IContainer components;
        UIOptionsBuilder uiOptionsBuilder1;
        CYMENEX.XtraLayout.LayoutControl layoutControl1;
        TitleElement titleElement1;
        CYMENEX.XtraEditors.LabelControl labelControl1;
        CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
        CYMENEX.XtraEditors.LabelControl labelControl2;
        CYMENEX.XtraEditors.SpinEdit spinEdit1;
        CYMENEX.XtraEditors.LabelControl labelControl3;
        CYMENEX.XtraEditors.CheckEdit checkEdit1;
        CYMENEX.XtraEditors.LabelControl labelControl4;
        CYMENEX.XtraEditors.CheckEdit checkEdit2;
        TitleElement titleElement2;
        CYMENEX.XtraEditors.LabelControl labelControl5;
        PaneControl paneControl1;
        CYMENEX.XtraEditors.LabelControl labelControl6;
        AxisControl axisControl1;
        TitleElement titleElement3;
        CYMENEX.XtraEditors.LabelControl labelControl7;
        CYMENEX.XtraEditors.TextEdit textEdit1;
        CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        CYMENEX.XtraLayout.LayoutControlGroup BehaviorGroup;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
        CYMENEX.XtraLayout.LayoutControlGroup LayoutGroup;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem12;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem14;
        CYMENEX.XtraLayout.LayoutControlGroup MiscGroup;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem15;
        CYMENEX.XtraLayout.SimpleSeparator simpleSeparator3;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem16;
        CYMENEX.XtraLayout.LayoutControlItem layoutControlItem17;
        CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        protected override PaneControl PaneControl { get { return paneControl1; } }
        protected override AxisControl AxisYControl { get { return axisControl1; } }
        public DetrendedPriceOscillatorOptionsControl() {
            InitializeComponent();
        }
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
            EnumElementPresentation valuePresentation = new EnumElementPresentation() { EnumType = typeof(ValueLevel), Name = "Value", Value = ValueLevel.Value };
            EnumElementPresentation value1Presentation = new EnumElementPresentation() { EnumType = typeof(ValueLevel), Name = "Value_1", Value = ValueLevel.Value_1 };
            EnumElementPresentation value2Presentation = new EnumElementPresentation() { EnumType = typeof(ValueLevel), Name = "Value_2", Value = ValueLevel.Value_2 };
            EnumElementPresentation lowPresentation = new EnumElementPresentation() { EnumType = typeof(ValueLevel), Name = "Low", Value = ValueLevel.Low };
            EnumElementPresentation highPresentation = new EnumElementPresentation() { EnumType = typeof(ValueLevel), Name = "High", Value = ValueLevel.High };
            EnumElementPresentation openPresentation = new EnumElementPresentation() { EnumType = typeof(ValueLevel), Name = "Open", Value = ValueLevel.Open };
            EnumElementPresentation closePresentation = new EnumElementPresentation() { EnumType = typeof(ValueLevel), Name = "Close", Value = ValueLevel.Close };
            EnumElementPresentation weightPresentation = new EnumElementPresentation() { EnumType = typeof(ValueLevel), Name = "Weight", Value = ValueLevel.Weight };
            uiOptionsBuilder1 = new UIOptionsBuilder();
            layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            BehaviorGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement1 = new TitleElement();
            layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
            comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
            labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
            checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            LayoutGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement2 = new TitleElement();
            layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            paneControl1 = new PaneControl();
            labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            axisControl1 = new AxisControl();
            labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
            MiscGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement3 = new TitleElement();
            layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
            textEdit1 = new CYMENEX.XtraEditors.TextEdit();
            labelControl7 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(uiOptionsBuilder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(BehaviorGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(MiscGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(titleElement1);
            layoutControl1.Controls.Add(labelControl1);
            layoutControl1.Controls.Add(comboBoxEdit1);
            layoutControl1.Controls.Add(labelControl2);
            layoutControl1.Controls.Add(spinEdit1);
            layoutControl1.Controls.Add(labelControl3);
            layoutControl1.Controls.Add(checkEdit1);
            layoutControl1.Controls.Add(labelControl4);
            layoutControl1.Controls.Add(checkEdit2);
            layoutControl1.Controls.Add(titleElement2);
            layoutControl1.Controls.Add(labelControl5);
            layoutControl1.Controls.Add(paneControl1);
            layoutControl1.Controls.Add(labelControl6);
            layoutControl1.Controls.Add(axisControl1);
            layoutControl1.Controls.Add(titleElement3);
            layoutControl1.Controls.Add(labelControl7);
            layoutControl1.Controls.Add(textEdit1);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(300, 423);
            layoutControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            BehaviorGroup,
            LayoutGroup,
            MiscGroup,
            emptySpaceItem1});
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(300, 423);
            layoutControlGroup1.TextVisible = false;
            // 
            // BehaviorGroup
            // 
            BehaviorGroup.GroupBordersVisible = false;
            BehaviorGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            layoutControlItem1,
            simpleSeparator1,
            layoutControlItem2,
            layoutControlItem3,
            layoutControlItem4,
            layoutControlItem5,
            layoutControlItem6,
            layoutControlItem7,
            layoutControlItem8,
            layoutControlItem9});
            BehaviorGroup.Location = new System.Drawing.Point(0, 0);
            BehaviorGroup.Name = "BehaviorGroup";
            BehaviorGroup.Size = new System.Drawing.Size(300, 142);
            // 
            // titleElement1
            // 
            titleElement1.AllowHtmlString = true;
            titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement1.Appearance.Options.UseFont = true;
            titleElement1.Location = new System.Drawing.Point(12, 12);
            titleElement1.Margin = new System.Windows.Forms.Padding(0);
            titleElement1.Name = "titleElement1";
            titleElement1.Size = new System.Drawing.Size(286, 13);
            titleElement1.StyleController = layoutControl1;
            titleElement1.TabIndex = 4;
            titleElement1.Text = "BEHAVIOR";
            titleElement1.Title = "BEHAVIOR";
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = titleElement1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.MaxSize = new System.Drawing.Size(0, 27);
            layoutControlItem1.MinSize = new System.Drawing.Size(40, 27);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
            layoutControlItem1.Size = new System.Drawing.Size(300, 27);
            layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            simpleSeparator1.AllowHotTrack = false;
            simpleSeparator1.Location = new System.Drawing.Point(0, 27);
            simpleSeparator1.Name = "simpleSeparator1";
            simpleSeparator1.Size = new System.Drawing.Size(300, 11);
            simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // comboBoxEdit1
            // 
            comboBoxEdit1.EditValue = valuePresentation;
            comboBoxEdit1.Location = new System.Drawing.Point(152, 41);
            comboBoxEdit1.Name = "comboBoxEdit1";
            comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            comboBoxEdit1.Properties.Items.AddRange(new object[] {
            valuePresentation,
            value1Presentation,
            value2Presentation,
            lowPresentation,
            highPresentation,
            openPresentation,
            closePresentation,
            weightPresentation});
            comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit1.StyleController = layoutControl1;
            comboBoxEdit1.TabIndex = 6;
            comboBoxEdit1.Tag = "ValueLevel";
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl1.AutoEllipsis = true;
            labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl1.Location = new System.Drawing.Point(12, 41);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(136, 20);
            labelControl1.StyleController = layoutControl1;
            labelControl1.TabIndex = 5;
            labelControl1.Text = "Value Level:";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = labelControl1;
            layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem2.FillControlToClientArea = false;
            layoutControlItem2.Location = new System.Drawing.Point(0, 38);
            layoutControlItem2.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem2.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem2.Size = new System.Drawing.Size(150, 26);
            layoutControlItem2.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = comboBoxEdit1;
            layoutControlItem3.Location = new System.Drawing.Point(150, 38);
            layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem3.Size = new System.Drawing.Size(150, 26);
            layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // spinEdit1
            // 
            spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            spinEdit1.Location = new System.Drawing.Point(152, 67);
            spinEdit1.Name = "spinEdit1";
            spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new CYMENEX.Utils.SerializableAppearanceObject(), "", null, null, false)});
            spinEdit1.Properties.IsFloatValue = false;
            spinEdit1.Properties.Mask.EditMask = "N00";
            spinEdit1.Size = new System.Drawing.Size(136, 20);
            spinEdit1.StyleController = layoutControl1;
            spinEdit1.TabIndex = 8;
            // 
            // labelControl2
            // 
            labelControl2.Appearance.Options.UseTextOptions = true;
            labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl2.AutoEllipsis = true;
            labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl2.Location = new System.Drawing.Point(12, 67);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(136, 20);
            labelControl2.StyleController = layoutControl1;
            labelControl2.TabIndex = 7;
            labelControl2.Text = "Points Count:";
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = labelControl2;
            layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem4.FillControlToClientArea = false;
            layoutControlItem4.Location = new System.Drawing.Point(0, 64);
            layoutControlItem4.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem4.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem4.Size = new System.Drawing.Size(150, 26);
            layoutControlItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = spinEdit1;
            layoutControlItem5.Location = new System.Drawing.Point(150, 64);
            layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem5.Size = new System.Drawing.Size(150, 26);
            layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // checkEdit1
            // 
            checkEdit1.Location = new System.Drawing.Point(152, 93);
            checkEdit1.Name = "checkEdit1";
            checkEdit1.Properties.Caption = "";
            checkEdit1.Size = new System.Drawing.Size(136, 19);
            checkEdit1.StyleController = layoutControl1;
            checkEdit1.TabIndex = 10;
            // 
            // labelControl3
            // 
            labelControl3.Appearance.Options.UseTextOptions = true;
            labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl3.AutoEllipsis = true;
            labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl3.Location = new System.Drawing.Point(12, 93);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(136, 20);
            labelControl3.StyleController = layoutControl1;
            labelControl3.TabIndex = 9;
            labelControl3.Text = "Visible:";
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = labelControl3;
            layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem6.FillControlToClientArea = false;
            layoutControlItem6.Location = new System.Drawing.Point(0, 90);
            layoutControlItem6.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem6.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem6.Size = new System.Drawing.Size(150, 26);
            layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = checkEdit1;
            layoutControlItem7.Location = new System.Drawing.Point(150, 90);
            layoutControlItem7.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem7.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem7.Size = new System.Drawing.Size(150, 26);
            layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // checkEdit2
            // 
            checkEdit2.Location = new System.Drawing.Point(152, 119);
            checkEdit2.Name = "checkEdit2";
            checkEdit2.Properties.Caption = "";
            checkEdit2.Size = new System.Drawing.Size(136, 19);
            checkEdit2.StyleController = layoutControl1;
            checkEdit2.TabIndex = 12;
            // 
            // labelControl4
            // 
            labelControl4.Appearance.Options.UseTextOptions = true;
            labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl4.AutoEllipsis = true;
            labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl4.Location = new System.Drawing.Point(12, 119);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(136, 20);
            labelControl4.StyleController = layoutControl1;
            labelControl4.TabIndex = 11;
            labelControl4.Text = "Show In Legend:";
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = labelControl4;
            layoutControlItem8.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem8.FillControlToClientArea = false;
            layoutControlItem8.Location = new System.Drawing.Point(0, 116);
            layoutControlItem8.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem8.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem8.Size = new System.Drawing.Size(150, 26);
            layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = checkEdit2;
            layoutControlItem9.Location = new System.Drawing.Point(150, 116);
            layoutControlItem9.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem9.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem9.Size = new System.Drawing.Size(150, 26);
            layoutControlItem9.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // LayoutGroup
            // 
            LayoutGroup.GroupBordersVisible = false;
            LayoutGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            layoutControlItem10,
            simpleSeparator2,
            layoutControlItem11,
            layoutControlItem12,
            layoutControlItem13,
            layoutControlItem14});
            LayoutGroup.Location = new System.Drawing.Point(0, 142);
            LayoutGroup.Name = "LayoutGroup";
            LayoutGroup.Size = new System.Drawing.Size(300, 102);
            // 
            // titleElement2
            // 
            titleElement2.AllowHtmlString = true;
            titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement2.Appearance.Options.UseFont = true;
            titleElement2.Location = new System.Drawing.Point(12, 166);
            titleElement2.Margin = new System.Windows.Forms.Padding(0);
            titleElement2.Name = "titleElement2";
            titleElement2.Size = new System.Drawing.Size(286, 13);
            titleElement2.StyleController = layoutControl1;
            titleElement2.TabIndex = 13;
            titleElement2.Text = "LAYOUT";
            titleElement2.Title = "LAYOUT";
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = titleElement2;
            layoutControlItem10.Location = new System.Drawing.Point(0, 0);
            layoutControlItem10.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem10.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem10.Size = new System.Drawing.Size(300, 39);
            layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            simpleSeparator2.AllowHotTrack = false;
            simpleSeparator2.Location = new System.Drawing.Point(0, 39);
            simpleSeparator2.Name = "simpleSeparator2";
            simpleSeparator2.Size = new System.Drawing.Size(300, 11);
            simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // paneControl1
            // 
            paneControl1.DiagramModel = null;
            paneControl1.Location = new System.Drawing.Point(152, 195);
            paneControl1.Name = "paneControl1";
            paneControl1.Pane = null;
            paneControl1.Size = new System.Drawing.Size(136, 20);
            paneControl1.TabIndex = 15;
            // 
            // labelControl5
            // 
            labelControl5.Appearance.Options.UseTextOptions = true;
            labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl5.AutoEllipsis = true;
            labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl5.Location = new System.Drawing.Point(12, 195);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(136, 20);
            labelControl5.StyleController = layoutControl1;
            labelControl5.TabIndex = 14;
            labelControl5.Text = "Pane:";
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = labelControl5;
            layoutControlItem11.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem11.FillControlToClientArea = false;
            layoutControlItem11.Location = new System.Drawing.Point(0, 50);
            layoutControlItem11.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem11.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem11.Size = new System.Drawing.Size(150, 26);
            layoutControlItem11.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = paneControl1;
            layoutControlItem12.Location = new System.Drawing.Point(150, 50);
            layoutControlItem12.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem12.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem12.Size = new System.Drawing.Size(150, 26);
            layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // axisControl1
            // 
            axisControl1.Axis = null;
            axisControl1.DiagramModel = null;
            axisControl1.IsArgumentAxis = false;
            axisControl1.Location = new System.Drawing.Point(152, 221);
            axisControl1.Name = "axisControl1";
            axisControl1.Size = new System.Drawing.Size(136, 20);
            axisControl1.TabIndex = 17;
            // 
            // labelControl6
            // 
            labelControl6.Appearance.Options.UseTextOptions = true;
            labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl6.AutoEllipsis = true;
            labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl6.Location = new System.Drawing.Point(12, 221);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new System.Drawing.Size(136, 20);
            labelControl6.StyleController = layoutControl1;
            labelControl6.TabIndex = 16;
            labelControl6.Text = "Axis Y:";
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = labelControl6;
            layoutControlItem13.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem13.FillControlToClientArea = false;
            layoutControlItem13.Location = new System.Drawing.Point(0, 76);
            layoutControlItem13.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem13.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem13.Size = new System.Drawing.Size(150, 26);
            layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = axisControl1;
            layoutControlItem14.Location = new System.Drawing.Point(150, 76);
            layoutControlItem14.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem14.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem14.Size = new System.Drawing.Size(150, 26);
            layoutControlItem14.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem14.TextVisible = false;
            // 
            // MiscGroup
            // 
            MiscGroup.GroupBordersVisible = false;
            MiscGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            layoutControlItem15,
            simpleSeparator3,
            layoutControlItem16,
            layoutControlItem17});
            MiscGroup.Location = new System.Drawing.Point(0, 244);
            MiscGroup.Name = "MiscGroup";
            MiscGroup.Size = new System.Drawing.Size(300, 76);
            // 
            // titleElement3
            // 
            titleElement3.AllowHtmlString = true;
            titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement3.Appearance.Options.UseFont = true;
            titleElement3.Location = new System.Drawing.Point(12, 268);
            titleElement3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            titleElement3.Name = "titleElement3";
            titleElement3.Size = new System.Drawing.Size(286, 13);
            titleElement3.StyleController = layoutControl1;
            titleElement3.TabIndex = 18;
            titleElement3.Text = "MISC";
            titleElement3.Title = "MISC";
            // 
            // layoutControlItem15
            // 
            layoutControlItem15.Control = titleElement3;
            layoutControlItem15.Location = new System.Drawing.Point(0, 0);
            layoutControlItem15.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem15.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem15.Size = new System.Drawing.Size(300, 39);
            layoutControlItem15.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem15.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            simpleSeparator3.AllowHotTrack = false;
            simpleSeparator3.Location = new System.Drawing.Point(0, 39);
            simpleSeparator3.Name = "simpleSeparator3";
            simpleSeparator3.Size = new System.Drawing.Size(300, 11);
            simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // textEdit1
            // 
            textEdit1.Location = new System.Drawing.Point(152, 297);
            textEdit1.Name = "textEdit1";
            textEdit1.Size = new System.Drawing.Size(136, 20);
            textEdit1.StyleController = layoutControl1;
            textEdit1.TabIndex = 20;
            // 
            // labelControl7
            // 
            labelControl7.Appearance.Options.UseTextOptions = true;
            labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl7.AutoEllipsis = true;
            labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl7.Location = new System.Drawing.Point(12, 297);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new System.Drawing.Size(136, 20);
            labelControl7.StyleController = layoutControl1;
            labelControl7.TabIndex = 19;
            labelControl7.Text = "Name:";
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = labelControl7;
            layoutControlItem16.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem16.FillControlToClientArea = false;
            layoutControlItem16.Location = new System.Drawing.Point(0, 50);
            layoutControlItem16.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem16.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem16.Name = "layoutControlItem16";
            layoutControlItem16.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem16.Size = new System.Drawing.Size(150, 26);
            layoutControlItem16.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            layoutControlItem17.Control = textEdit1;
            layoutControlItem17.Location = new System.Drawing.Point(150, 50);
            layoutControlItem17.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem17.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem17.Size = new System.Drawing.Size(150, 26);
            layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem17.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 320);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(300, 103);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DetrendedPriceOscillatorOptionsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "DetrendedPriceOscillatorOptionsControl";
            this.PropertyLinks.Add(new PropertyLink() { Editor = comboBoxEdit1, PropertyName = "ValueLevel", PropertyType = typeof(ValueLevel), TitleControl = labelControl1 });
            this.PropertyLinks.Add(new PropertyLink() { Editor = spinEdit1, PropertyName = "PointsCount", PropertyType = typeof(int), TitleControl = labelControl2 });
            this.PropertyLinks.Add(new PropertyLink() { Editor = paneControl1, PropertyName = "Pane", PropertyType = typeof(XYDiagramPaneBaseModel), TitleControl = labelControl5 });
            this.PropertyLinks.Add(new PropertyLink() { Editor = axisControl1, PropertyName = "AxisY", PropertyType = typeof(AxisYBaseModel), TitleControl = labelControl6 });
            this.PropertyLinks.Add(new PropertyLink() { Editor = checkEdit1, PropertyName = "Visible", PropertyType = typeof(bool), TitleControl = labelControl3 });
            this.PropertyLinks.Add(new PropertyLink() { Editor = textEdit1, PropertyName = "Name", PropertyType = typeof(string), TitleControl = labelControl7 });
            this.PropertyLinks.Add(new PropertyLink() { Editor = checkEdit2, PropertyName = "ShowInLegend", PropertyType = typeof(bool), TitleControl = labelControl4 });
            Size = new System.Drawing.Size(300, 423);
            Titles.Add(titleElement1);
            Titles.Add(titleElement2);
            Titles.Add(titleElement3);
            ((System.ComponentModel.ISupportInitialize)(uiOptionsBuilder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(BehaviorGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(MiscGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
