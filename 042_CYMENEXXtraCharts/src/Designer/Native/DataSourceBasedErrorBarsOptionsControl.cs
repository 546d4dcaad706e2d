/*
 * Builds the designer options panel for data-source-based error bars. Each row pairs a label with
 * an editor, and rows are grouped under APPEARANCE, BEHAVIOR and MISC titles. Each editor is added
 * to PropertyLinks together with a property name, a type and its label: Direction, EndStyle,
 * Visible, ShowInLegend and Name.
 */
using System;

namespace CYMENEX.XtraCharts.Designer.Native {
    /// <summary>
    /// ModelBinding ties the control to DataSourceBasedErrorBarsModel, and ToolboxItem(false) keeps
    /// it off the toolbox.
    /// </summary>
    [
    ModelBinding(typeof(DataSourceBasedErrorBarsModel)),
    System.ComponentModel.Design.Serialization.DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral"),
    System.ComponentModel.ToolboxItem(false)
    ]
    public class DataSourceBasedErrorBarsOptionsControl : ElementsOptionsControlBase {
        /// <summary>
        /// Released by Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private UIOptionsBuilder uiOptionsBuilder1;
        private CYMENEX.XtraLayout.LayoutControl layoutControl1;
        private TitleElement titleElement1;
        private CYMENEX.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Offers Both, Minus and Plus, with Both preselected; typing is disabled, so only listed
        /// values can be chosen.
        /// </summary>
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Offers Cap and NoCap, with Cap preselected.
        /// </summary>
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private TitleElement titleElement2;
        private CYMENEX.XtraEditors.LabelControl labelControl3;
        private CYMENEX.XtraEditors.CheckEdit checkEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl4;
        private CYMENEX.XtraEditors.CheckEdit checkEdit2;
        private TitleElement titleElement3;
        private CYMENEX.XtraEditors.LabelControl labelControl5;
        private CYMENEX.XtraEditors.TextEdit textEdit1;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private CYMENEX.XtraLayout.LayoutControlGroup AppearanceGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
        private CYMENEX.XtraLayout.LayoutControlGroup BehaviorGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
        private CYMENEX.XtraLayout.LayoutControlGroup MiscGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem12;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
        /// <summary>
        /// Takes up the 232 pixels left below the three groups, whose heights 90, 102 and 76 add up
        /// to 268 of the 500-pixel height.
        /// </summary>
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;

        public DataSourceBasedErrorBarsOptionsControl() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every component is put into BeginInit and layout is suspended before any property is
        /// set, then all are resumed at the end, so the layout is not recalculated halfway through
        /// setup.
        /// </summary>
        private void InitializeComponent() {
            this.uiOptionsBuilder1 = new CYMENEX.XtraCharts.Designer.Native.UIOptionsBuilder();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.titleElement1 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            this.titleElement2 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            this.titleElement3 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            this.textEdit1 = new CYMENEX.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.BehaviorGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.MiscGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            (this.uiOptionsBuilder1 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControl1 as System.ComponentModel.ISupportInitialize).BeginInit();
            this.layoutControl1.SuspendLayout();
            (this.comboBoxEdit1.Properties as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.comboBoxEdit2.Properties as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.checkEdit1.Properties as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.checkEdit2.Properties as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.textEdit1.Properties as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlGroup1 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.AppearanceGroup as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem1 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.simpleSeparator1 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem2 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem3 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem4 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem5 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.BehaviorGroup as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem6 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.simpleSeparator2 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem7 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem8 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem9 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem10 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.MiscGroup as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem11 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.simpleSeparator3 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem12 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.layoutControlItem13 as System.ComponentModel.ISupportInitialize).BeginInit();
            (this.emptySpaceItem1 as System.ComponentModel.ISupportInitialize).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.titleElement1);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.comboBoxEdit1);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.comboBoxEdit2);
            this.layoutControl1.Controls.Add(this.titleElement2);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.checkEdit1);
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.titleElement3);
            this.layoutControl1.Controls.Add(this.labelControl5);
            this.layoutControl1.Controls.Add(this.textEdit1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(310, 500);
            this.layoutControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.AppearanceGroup,
            this.BehaviorGroup,
            this.MiscGroup,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(310, 500);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // AppearanceGroup
            // 
            this.AppearanceGroup.GroupBordersVisible = false;
            this.AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.AppearanceGroup.Location = new System.Drawing.Point(0, 0);
            this.AppearanceGroup.Name = "AppearanceGroup";
            this.AppearanceGroup.Size = new System.Drawing.Size(310, 90);
            // 
            // titleElement1
            // 
            this.titleElement1.AllowHtmlString = true;
            this.titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement1.Appearance.Options.UseFont = true;
            this.titleElement1.Location = new System.Drawing.Point(12, 12);
            this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement1.Name = "titleElement1";
            this.titleElement1.Size = new System.Drawing.Size(296, 13);
            this.titleElement1.StyleController = this.layoutControl1;
            this.titleElement1.TabIndex = 4;
            this.titleElement1.Text = "APPEARANCE";
            this.titleElement1.Title = "APPEARANCE";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.titleElement1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 27);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(40, 27);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(310, 27);
            this.layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 27);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(310, 11);
            this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // comboBoxEdit1
            // 
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation comboBoxEdit1Item = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            comboBoxEdit1Item.EnumType = typeof(CYMENEX.XtraCharts.ErrorBarDirection);
            comboBoxEdit1Item.Name = "Both";
            comboBoxEdit1Item.Value = CYMENEX.XtraCharts.ErrorBarDirection.Both;
            this.comboBoxEdit1.EditValue = comboBoxEdit1Item;
            this.comboBoxEdit1.Location = new System.Drawing.Point(157, 41);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation comboBoxEdit1Item1 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            comboBoxEdit1Item1.EnumType = typeof(CYMENEX.XtraCharts.ErrorBarDirection);
            comboBoxEdit1Item1.Name = "Minus";
            comboBoxEdit1Item1.Value = CYMENEX.XtraCharts.ErrorBarDirection.Minus;
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation comboBoxEdit1Item2 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            comboBoxEdit1Item2.EnumType = typeof(CYMENEX.XtraCharts.ErrorBarDirection);
            comboBoxEdit1Item2.Name = "Plus";
            comboBoxEdit1Item2.Value = CYMENEX.XtraCharts.ErrorBarDirection.Plus;
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            comboBoxEdit1Item,
            comboBoxEdit1Item1,
            comboBoxEdit1Item2});
            this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(141, 20);
            this.comboBoxEdit1.StyleController = this.layoutControl1;
            this.comboBoxEdit1.TabIndex = 6;
            this.comboBoxEdit1.Tag = "Direction";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl1.AutoEllipsis = true;
            this.labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(12, 41);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(141, 20);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Direction:";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControl1;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem2.FillControlToClientArea = false;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 38);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(155, 0);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(155, 1);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem2.Size = new System.Drawing.Size(155, 26);
            this.layoutControlItem2.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.comboBoxEdit1;
            this.layoutControlItem3.Location = new System.Drawing.Point(155, 38);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(77, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem3.Size = new System.Drawing.Size(155, 26);
            this.layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // comboBoxEdit2
            // 
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation comboBoxEdit2Item = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            comboBoxEdit2Item.EnumType = typeof(CYMENEX.XtraCharts.ErrorBarEndStyle);
            comboBoxEdit2Item.Name = "Cap";
            comboBoxEdit2Item.Value = CYMENEX.XtraCharts.ErrorBarEndStyle.Cap;
            this.comboBoxEdit2.EditValue = comboBoxEdit2Item;
            this.comboBoxEdit2.Location = new System.Drawing.Point(157, 67);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation comboBoxEdit2Item1 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            comboBoxEdit2Item1.EnumType = typeof(CYMENEX.XtraCharts.ErrorBarEndStyle);
            comboBoxEdit2Item1.Name = "NoCap";
            comboBoxEdit2Item1.Value = CYMENEX.XtraCharts.ErrorBarEndStyle.NoCap;
            this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            comboBoxEdit2Item,
            comboBoxEdit2Item1});
            this.comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit2.Size = new System.Drawing.Size(141, 20);
            this.comboBoxEdit2.StyleController = this.layoutControl1;
            this.comboBoxEdit2.TabIndex = 8;
            this.comboBoxEdit2.Tag = "EndStyle";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(12, 67);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(141, 20);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "End Style:";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.labelControl2;
            this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem4.FillControlToClientArea = false;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 64);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(155, 0);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(155, 1);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem4.Size = new System.Drawing.Size(155, 26);
            this.layoutControlItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.comboBoxEdit2;
            this.layoutControlItem5.Location = new System.Drawing.Point(155, 64);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(77, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem5.Size = new System.Drawing.Size(155, 26);
            this.layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // BehaviorGroup
            // 
            this.BehaviorGroup.GroupBordersVisible = false;
            this.BehaviorGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.simpleSeparator2,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10});
            this.BehaviorGroup.Location = new System.Drawing.Point(0, 90);
            this.BehaviorGroup.Name = "BehaviorGroup";
            this.BehaviorGroup.Size = new System.Drawing.Size(310, 102);
            // 
            // titleElement2
            // 
            this.titleElement2.AllowHtmlString = true;
            this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement2.Appearance.Options.UseFont = true;
            this.titleElement2.Location = new System.Drawing.Point(12, 114);
            this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement2.Name = "titleElement2";
            this.titleElement2.Size = new System.Drawing.Size(296, 13);
            this.titleElement2.StyleController = this.layoutControl1;
            this.titleElement2.TabIndex = 9;
            this.titleElement2.Text = "BEHAVIOR";
            this.titleElement2.Title = "BEHAVIOR";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.titleElement2;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem6.Size = new System.Drawing.Size(310, 39);
            this.layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(310, 11);
            this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(157, 143);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "";
            this.checkEdit1.Size = new System.Drawing.Size(141, 19);
            this.checkEdit1.StyleController = this.layoutControl1;
            this.checkEdit1.TabIndex = 11;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(12, 143);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(141, 20);
            this.labelControl3.StyleController = this.layoutControl1;
            this.labelControl3.TabIndex = 10;
            this.labelControl3.Text = "Visible:";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.labelControl3;
            this.layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem7.FillControlToClientArea = false;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(155, 0);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(155, 1);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem7.Size = new System.Drawing.Size(155, 26);
            this.layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.checkEdit1;
            this.layoutControlItem8.Location = new System.Drawing.Point(155, 50);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(77, 26);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem8.Size = new System.Drawing.Size(155, 26);
            this.layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(157, 169);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "";
            this.checkEdit2.Size = new System.Drawing.Size(141, 19);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 13;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.Location = new System.Drawing.Point(12, 169);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(141, 20);
            this.labelControl4.StyleController = this.layoutControl1;
            this.labelControl4.TabIndex = 12;
            this.labelControl4.Text = "Show In Legend:";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.labelControl4;
            this.layoutControlItem9.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem9.FillControlToClientArea = false;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(155, 0);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(155, 1);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem9.Size = new System.Drawing.Size(155, 26);
            this.layoutControlItem9.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.checkEdit2;
            this.layoutControlItem10.Location = new System.Drawing.Point(155, 76);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(77, 26);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem10.Size = new System.Drawing.Size(155, 26);
            this.layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // MiscGroup
            // 
            this.MiscGroup.GroupBordersVisible = false;
            this.MiscGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11,
            this.simpleSeparator3,
            this.layoutControlItem12,
            this.layoutControlItem13});
            this.MiscGroup.Location = new System.Drawing.Point(0, 192);
            this.MiscGroup.Name = "MiscGroup";
            this.MiscGroup.Size = new System.Drawing.Size(310, 76);
            // 
            // titleElement3
            // 
            this.titleElement3.AllowHtmlString = true;
            this.titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement3.Appearance.Options.UseFont = true;
            this.titleElement3.Location = new System.Drawing.Point(12, 216);
            this.titleElement3.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement3.Name = "titleElement3";
            this.titleElement3.Size = new System.Drawing.Size(296, 13);
            this.titleElement3.StyleController = this.layoutControl1;
            this.titleElement3.TabIndex = 14;
            this.titleElement3.Text = "MISC";
            this.titleElement3.Title = "MISC";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.titleElement3;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem11.Size = new System.Drawing.Size(310, 39);
            this.layoutControlItem11.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            this.simpleSeparator3.AllowHotTrack = false;
            this.simpleSeparator3.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator3.Name = "simpleSeparator3";
            this.simpleSeparator3.Size = new System.Drawing.Size(310, 11);
            this.simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new System.Drawing.Point(157, 245);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(141, 20);
            this.textEdit1.StyleController = this.layoutControl1;
            this.textEdit1.TabIndex = 16;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(12, 245);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(141, 20);
            this.labelControl5.StyleController = this.layoutControl1;
            this.labelControl5.TabIndex = 15;
            this.labelControl5.Text = "Name:";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.labelControl5;
            this.layoutControlItem12.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem12.FillControlToClientArea = false;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(155, 0);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(155, 1);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem12.Size = new System.Drawing.Size(155, 26);
            this.layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.textEdit1;
            this.layoutControlItem13.Location = new System.Drawing.Point(155, 50);
            this.layoutControlItem13.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem13.MinSize = new System.Drawing.Size(77, 26);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem13.Size = new System.Drawing.Size(155, 26);
            this.layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 268);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(310, 232);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DataSourceBasedErrorBarsOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "DataSourceBasedErrorBarsOptionsControl";
            this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink() { Editor = this.comboBoxEdit1, PropertyName = "Direction", PropertyType = typeof(CYMENEX.XtraCharts.ErrorBarDirection), TitleControl = this.labelControl1 });
            this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink() { Editor = this.comboBoxEdit2, PropertyName = "EndStyle", PropertyType = typeof(CYMENEX.XtraCharts.ErrorBarEndStyle), TitleControl = this.labelControl2 });
            this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink() { Editor = this.checkEdit1, PropertyName = "Visible", PropertyType = typeof(bool), TitleControl = this.labelControl3 });
            this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink() { Editor = this.textEdit1, PropertyName = "Name", PropertyType = typeof(string), TitleControl = this.labelControl5 });
            this.PropertyLinks.Add(new CYMENEX.XtraCharts.Designer.Native.PropertyLink() { Editor = this.checkEdit2, PropertyName = "ShowInLegend", PropertyType = typeof(bool), TitleControl = this.labelControl4 });
            this.Size = new System.Drawing.Size(310, 500);
            this.Titles.Add(this.titleElement1);
            this.Titles.Add(this.titleElement2);
            this.Titles.Add(this.titleElement3);
            (this.uiOptionsBuilder1 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControl1 as System.ComponentModel.ISupportInitialize).EndInit();
            this.layoutControl1.ResumeLayout(false);
            (this.comboBoxEdit1.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.comboBoxEdit2.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.checkEdit1.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.checkEdit2.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.textEdit1.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlGroup1 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.AppearanceGroup as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem1 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.simpleSeparator1 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem2 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem3 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem4 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem5 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.BehaviorGroup as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem6 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.simpleSeparator2 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem7 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem8 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem9 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem10 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.MiscGroup as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem11 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.simpleSeparator3 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem12 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.layoutControlItem13 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.emptySpaceItem1 as System.ComponentModel.ISupportInitialize).EndInit();
            this.ResumeLayout(false);

        }
    }
}
