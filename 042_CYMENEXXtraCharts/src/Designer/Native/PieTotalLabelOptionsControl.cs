/*
 * Designer panel that edits a pie total label model: InitializeComponent builds a three-section
 * layout of title labels and editors, then registers seven property links that bind each editor to
 * a model property path, with the matching label as its title. The constructor then registers
 * Border.Color and Border.Thickness as depending on Border.Visibility. Disposal releases the
 * component container, if any, before the base control.
 */
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Binding;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using XtraLayout = CYMENEX.XtraLayout;

namespace CYMENEX.XtraCharts.Designer.Native {
    [ModelBinding(typeof(PieTotalLabelModel))]
    [System.ComponentModel.Design.Serialization.DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [ToolboxItem(false)]
    public class PieTotalLabelOptionsControl : ElementsOptionsControlBase {
        private IContainer components;
        private UIOptionsBuilder uiOptionsBuilder1;
        private XtraLayout.LayoutControl layoutControl1;
        private TitleElement titleElement1;
        private LabelControl labelControl1;
        private PatternControl patternControl1;
        private LabelControl labelControl2;
        private CheckEdit checkEdit1;
        private TitleElement titleElement2;
        private LabelControl labelControl3;
        /// <summary>
        /// Allows a grayed third state because it edits Border.Visibility, a three-valued
        /// DefaultBoolean, while checkEdit1 edits a plain bool.
        /// </summary>
        private CheckEdit checkEdit2;
        private LabelControl labelControl4;
        private ColorPickEdit colorPickEdit1;
        private LabelControl labelControl5;
        /// <summary>
        /// Edits the int Border.Thickness, so IsFloatValue is off and the mask shows whole numbers
        /// only.
        /// </summary>
        private SpinEdit spinEdit1;
        private TitleElement titleElement3;
        private LabelControl labelControl6;
        private ColorPickEdit colorPickEdit2;
        private LabelControl labelControl7;
        private ColorPickEdit colorPickEdit3;
        /// <summary>
        /// Root group stacking General (y 0, height 90), Border (y 90, height 128), Appearance (y
        /// 218, height 102) and an empty item at y 320 sized 17, which sums to the 337 control
        /// height.
        /// </summary>
        private XtraLayout.LayoutControlGroup layoutControlGroup1;
        private XtraLayout.LayoutControlGroup GeneralGroup;
        private XtraLayout.LayoutControlItem layoutControlItem1;
        private XtraLayout.SimpleSeparator simpleSeparator1;
        private XtraLayout.LayoutControlItem layoutControlItem2;
        private XtraLayout.LayoutControlItem layoutControlItem3;
        private XtraLayout.LayoutControlItem layoutControlItem4;
        private XtraLayout.LayoutControlItem layoutControlItem5;
        private XtraLayout.LayoutControlGroup BorderGroup;
        private XtraLayout.LayoutControlItem layoutControlItem6;
        private XtraLayout.SimpleSeparator simpleSeparator2;
        private XtraLayout.LayoutControlItem layoutControlItem7;
        private XtraLayout.LayoutControlItem layoutControlItem8;
        private XtraLayout.LayoutControlItem layoutControlItem9;
        private XtraLayout.LayoutControlItem layoutControlItem10;
        private XtraLayout.LayoutControlItem layoutControlItem11;
        private XtraLayout.LayoutControlItem layoutControlItem12;
        private XtraLayout.LayoutControlGroup AppearanceGroup;
        private XtraLayout.LayoutControlItem layoutControlItem13;
        private XtraLayout.SimpleSeparator simpleSeparator3;
        private XtraLayout.LayoutControlItem layoutControlItem14;
        private XtraLayout.LayoutControlItem layoutControlItem15;
        private XtraLayout.LayoutControlItem layoutControlItem16;
        private XtraLayout.LayoutControlItem layoutControlItem17;
        private XtraLayout.EmptySpaceItem emptySpaceItem1;

        public PieTotalLabelOptionsControl() {
            // Runs first so the Border property links named by the dependencies are already in
            // PropertyLinks.
            InitializeComponent();
            // The predicate is false only for DefaultBoolean.False; True and Default both return
            // true.
            AddDependence<DefaultBoolean>("Border.Visibility", "Border.Color", visibility => visibility != DefaultBoolean.False);
            AddDependence<DefaultBoolean>("Border.Visibility", "Border.Thickness", visibility => visibility != DefaultBoolean.False);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            // Runs whether or not components exists, so the base control is always disposed.
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and SuspendLayout calls hold back initialization and layout until EndInit and
        /// ResumeLayout at the end. Each row pairs a label item fixed at 132 wide with an editor
        /// item whose maximum width is 0, which lets it take the rest of the row.
        /// </summary>
        private void InitializeComponent() {
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            PropertyLink propertyLink1 = new PropertyLink();
            PropertyLink propertyLink2 = new PropertyLink();
            PropertyLink propertyLink3 = new PropertyLink();
            PropertyLink propertyLink4 = new PropertyLink();
            PropertyLink propertyLink5 = new PropertyLink();
            PropertyLink propertyLink6 = new PropertyLink();
            PropertyLink propertyLink7 = new PropertyLink();
            this.uiOptionsBuilder1 = new UIOptionsBuilder();
            this.layoutControl1 = new XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new XtraLayout.LayoutControlGroup();
            this.GeneralGroup = new XtraLayout.LayoutControlGroup();
            this.titleElement1 = new TitleElement();
            this.layoutControlItem1 = new XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new XtraLayout.SimpleSeparator();
            this.patternControl1 = new PatternControl();
            this.labelControl1 = new LabelControl();
            this.layoutControlItem2 = new XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new XtraLayout.LayoutControlItem();
            this.checkEdit1 = new CheckEdit();
            this.labelControl2 = new LabelControl();
            this.layoutControlItem4 = new XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new XtraLayout.LayoutControlItem();
            this.BorderGroup = new XtraLayout.LayoutControlGroup();
            this.titleElement2 = new TitleElement();
            this.layoutControlItem6 = new XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new XtraLayout.SimpleSeparator();
            this.checkEdit2 = new CheckEdit();
            this.labelControl3 = new LabelControl();
            this.layoutControlItem7 = new XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new XtraLayout.LayoutControlItem();
            this.colorPickEdit1 = new ColorPickEdit();
            this.labelControl4 = new LabelControl();
            this.layoutControlItem9 = new XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new XtraLayout.LayoutControlItem();
            this.spinEdit1 = new SpinEdit();
            this.labelControl5 = new LabelControl();
            this.layoutControlItem11 = new XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new XtraLayout.LayoutControlItem();
            this.AppearanceGroup = new XtraLayout.LayoutControlGroup();
            this.titleElement3 = new TitleElement();
            this.layoutControlItem13 = new XtraLayout.LayoutControlItem();
            this.simpleSeparator3 = new XtraLayout.SimpleSeparator();
            this.colorPickEdit2 = new ColorPickEdit();
            this.labelControl6 = new LabelControl();
            this.layoutControlItem14 = new XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new XtraLayout.LayoutControlItem();
            this.colorPickEdit3 = new ColorPickEdit();
            this.labelControl7 = new LabelControl();
            this.layoutControlItem16 = new XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new XtraLayout.EmptySpaceItem();
            ((ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
            ((ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.GeneralGroup)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((ISupportInitialize)(this.patternControl1.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((ISupportInitialize)(this.BorderGroup)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((ISupportInitialize)(this.colorPickEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((ISupportInitialize)(this.AppearanceGroup)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((ISupportInitialize)(this.simpleSeparator3)).BeginInit();
            ((ISupportInitialize)(this.colorPickEdit2.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((ISupportInitialize)(this.colorPickEdit3.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.titleElement1);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.patternControl1);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.checkEdit1);
            this.layoutControl1.Controls.Add(this.titleElement2);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.colorPickEdit1);
            this.layoutControl1.Controls.Add(this.labelControl5);
            this.layoutControl1.Controls.Add(this.spinEdit1);
            this.layoutControl1.Controls.Add(this.titleElement3);
            this.layoutControl1.Controls.Add(this.labelControl6);
            this.layoutControl1.Controls.Add(this.colorPickEdit2);
            this.layoutControl1.Controls.Add(this.labelControl7);
            this.layoutControl1.Controls.Add(this.colorPickEdit3);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new Size(265, 337);
            this.layoutControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new XtraLayout.BaseLayoutItem[] {
            this.GeneralGroup,
            this.BorderGroup,
            this.AppearanceGroup,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new Size(265, 337);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // GeneralGroup
            // 
            this.GeneralGroup.GroupBordersVisible = false;
            this.GeneralGroup.Items.AddRange(new XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.GeneralGroup.Location = new Point(0, 0);
            this.GeneralGroup.Name = "GeneralGroup";
            this.GeneralGroup.Size = new Size(265, 90);
            // 
            // titleElement1
            // 
            this.titleElement1.AllowHtmlString = true;
            this.titleElement1.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.titleElement1.Appearance.Options.UseFont = true;
            this.titleElement1.Location = new Point(12, 12);
            this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement1.Name = "titleElement1";
            this.titleElement1.Size = new Size(251, 13);
            this.titleElement1.StyleController = this.layoutControl1;
            this.titleElement1.TabIndex = 4;
            this.titleElement1.Text = "GENERAL";
            this.titleElement1.Title = "GENERAL";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.titleElement1;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.MaxSize = new Size(0, 27);
            this.layoutControlItem1.MinSize = new Size(40, 27);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new XtraLayout.Utils.Padding(12, 2, 12, 2);
            this.layoutControlItem1.Size = new Size(265, 27);
            this.layoutControlItem1.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new Point(0, 27);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new Size(265, 11);
            this.simpleSeparator1.Spacing = new XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // patternControl1
            // 
            this.patternControl1.EditValue = "";
            this.patternControl1.Location = new Point(134, 41);
            this.patternControl1.Margin = new System.Windows.Forms.Padding(0);
            this.patternControl1.Name = "patternControl1";
            this.patternControl1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.patternControl1.Size = new Size(119, 20);
            this.patternControl1.StyleController = this.layoutControl1;
            this.patternControl1.TabIndex = 6;
            this.patternControl1.Value = "";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.labelControl1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl1.AutoEllipsis = true;
            this.labelControl1.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl1.Location = new Point(12, 41);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(118, 20);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Text Pattern:";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControl1;
            this.layoutControlItem2.ControlAlignment = ContentAlignment.MiddleRight;
            this.layoutControlItem2.FillControlToClientArea = false;
            this.layoutControlItem2.Location = new Point(0, 38);
            this.layoutControlItem2.MaxSize = new Size(132, 0);
            this.layoutControlItem2.MinSize = new Size(132, 1);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem2.Size = new Size(132, 26);
            this.layoutControlItem2.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.patternControl1;
            this.layoutControlItem3.Location = new Point(132, 38);
            this.layoutControlItem3.MaxSize = new Size(0, 26);
            this.layoutControlItem3.MinSize = new Size(66, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem3.Size = new Size(133, 26);
            this.layoutControlItem3.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new Point(134, 67);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "";
            this.checkEdit1.Size = new Size(119, 19);
            this.checkEdit1.StyleController = this.layoutControl1;
            this.checkEdit1.TabIndex = 8;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.labelControl2.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl2.Location = new Point(12, 67);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(118, 20);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Visible:";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.labelControl2;
            this.layoutControlItem4.ControlAlignment = ContentAlignment.MiddleRight;
            this.layoutControlItem4.FillControlToClientArea = false;
            this.layoutControlItem4.Location = new Point(0, 64);
            this.layoutControlItem4.MaxSize = new Size(132, 0);
            this.layoutControlItem4.MinSize = new Size(132, 1);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem4.Size = new Size(132, 26);
            this.layoutControlItem4.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.checkEdit1;
            this.layoutControlItem5.Location = new Point(132, 64);
            this.layoutControlItem5.MaxSize = new Size(0, 26);
            this.layoutControlItem5.MinSize = new Size(66, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem5.Size = new Size(133, 26);
            this.layoutControlItem5.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // BorderGroup
            // 
            this.BorderGroup.GroupBordersVisible = false;
            this.BorderGroup.Items.AddRange(new XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.simpleSeparator2,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12});
            this.BorderGroup.Location = new Point(0, 90);
            this.BorderGroup.Name = "BorderGroup";
            this.BorderGroup.Size = new Size(265, 128);
            // 
            // titleElement2
            // 
            this.titleElement2.AllowHtmlString = true;
            this.titleElement2.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.titleElement2.Appearance.Options.UseFont = true;
            this.titleElement2.Location = new Point(12, 114);
            this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement2.Name = "titleElement2";
            this.titleElement2.Size = new Size(251, 13);
            this.titleElement2.StyleController = this.layoutControl1;
            this.titleElement2.TabIndex = 9;
            this.titleElement2.Text = "BORDER";
            this.titleElement2.Title = "BORDER";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.titleElement2;
            this.layoutControlItem6.Location = new Point(0, 0);
            this.layoutControlItem6.MaxSize = new Size(0, 39);
            this.layoutControlItem6.MinSize = new Size(40, 39);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Padding = new XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem6.Size = new Size(265, 39);
            this.layoutControlItem6.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new Point(0, 39);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new Size(265, 11);
            this.simpleSeparator2.Spacing = new XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new Point(134, 143);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.AllowGrayed = true;
            this.checkEdit2.Properties.Caption = "";
            this.checkEdit2.Size = new Size(119, 19);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 11;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.labelControl3.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl3.Location = new Point(12, 143);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(118, 20);
            this.labelControl3.StyleController = this.layoutControl1;
            this.labelControl3.TabIndex = 10;
            this.labelControl3.Text = "Border Visibility:";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.labelControl3;
            this.layoutControlItem7.ControlAlignment = ContentAlignment.MiddleRight;
            this.layoutControlItem7.FillControlToClientArea = false;
            this.layoutControlItem7.Location = new Point(0, 50);
            this.layoutControlItem7.MaxSize = new Size(132, 0);
            this.layoutControlItem7.MinSize = new Size(132, 1);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem7.Size = new Size(132, 26);
            this.layoutControlItem7.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.checkEdit2;
            this.layoutControlItem8.Location = new Point(132, 50);
            this.layoutControlItem8.MaxSize = new Size(0, 26);
            this.layoutControlItem8.MinSize = new Size(66, 26);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem8.Size = new Size(133, 26);
            this.layoutControlItem8.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // colorPickEdit1
            // 
            this.colorPickEdit1.EditValue = Color.Empty;
            this.colorPickEdit1.Location = new Point(134, 169);
            this.colorPickEdit1.Name = "colorPickEdit1";
            this.colorPickEdit1.Size = new Size(119, 20);
            this.colorPickEdit1.StyleController = this.layoutControl1;
            this.colorPickEdit1.TabIndex = 13;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.labelControl4.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl4.Location = new Point(12, 169);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(118, 20);
            this.labelControl4.StyleController = this.layoutControl1;
            this.labelControl4.TabIndex = 12;
            this.labelControl4.Text = "Border Color:";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.labelControl4;
            this.layoutControlItem9.ControlAlignment = ContentAlignment.MiddleRight;
            this.layoutControlItem9.FillControlToClientArea = false;
            this.layoutControlItem9.Location = new Point(0, 76);
            this.layoutControlItem9.MaxSize = new Size(132, 0);
            this.layoutControlItem9.MinSize = new Size(132, 1);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem9.Size = new Size(132, 26);
            this.layoutControlItem9.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.colorPickEdit1;
            this.layoutControlItem10.Location = new Point(132, 76);
            this.layoutControlItem10.MaxSize = new Size(0, 26);
            this.layoutControlItem10.MinSize = new Size(66, 26);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem10.Size = new Size(133, 26);
            this.layoutControlItem10.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new Point(134, 195);
            this.spinEdit1.Name = "spinEdit1";
            editorButtonImageOptions1.EnableTransparency = false;
            this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo, "0", -1, true, true, false, editorButtonImageOptions1)});
            this.spinEdit1.Properties.IsFloatValue = false;
            this.spinEdit1.Properties.Mask.EditMask = "N00";
            this.spinEdit1.Size = new Size(119, 20);
            this.spinEdit1.StyleController = this.layoutControl1;
            this.spinEdit1.TabIndex = 15;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.labelControl5.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl5.Location = new Point(12, 195);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new Size(118, 20);
            this.labelControl5.StyleController = this.layoutControl1;
            this.labelControl5.TabIndex = 14;
            this.labelControl5.Text = "Border Thickness:";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.labelControl5;
            this.layoutControlItem11.ControlAlignment = ContentAlignment.MiddleRight;
            this.layoutControlItem11.FillControlToClientArea = false;
            this.layoutControlItem11.Location = new Point(0, 102);
            this.layoutControlItem11.MaxSize = new Size(132, 0);
            this.layoutControlItem11.MinSize = new Size(132, 1);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem11.Size = new Size(132, 26);
            this.layoutControlItem11.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.TextSize = new Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.spinEdit1;
            this.layoutControlItem12.Location = new Point(132, 102);
            this.layoutControlItem12.MaxSize = new Size(0, 26);
            this.layoutControlItem12.MinSize = new Size(66, 26);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem12.Size = new Size(133, 26);
            this.layoutControlItem12.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // AppearanceGroup
            // 
            this.AppearanceGroup.GroupBordersVisible = false;
            this.AppearanceGroup.Items.AddRange(new XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem13,
            this.simpleSeparator3,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17});
            this.AppearanceGroup.Location = new Point(0, 218);
            this.AppearanceGroup.Name = "AppearanceGroup";
            this.AppearanceGroup.Size = new Size(265, 102);
            // 
            // titleElement3
            // 
            this.titleElement3.AllowHtmlString = true;
            this.titleElement3.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.titleElement3.Appearance.Options.UseFont = true;
            this.titleElement3.Location = new Point(12, 242);
            this.titleElement3.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement3.Name = "titleElement3";
            this.titleElement3.Size = new Size(251, 13);
            this.titleElement3.StyleController = this.layoutControl1;
            this.titleElement3.TabIndex = 16;
            this.titleElement3.Text = "APPEARANCE";
            this.titleElement3.Title = "APPEARANCE";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.titleElement3;
            this.layoutControlItem13.Location = new Point(0, 0);
            this.layoutControlItem13.MaxSize = new Size(0, 39);
            this.layoutControlItem13.MinSize = new Size(40, 39);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Padding = new XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem13.Size = new Size(265, 39);
            this.layoutControlItem13.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            this.simpleSeparator3.AllowHotTrack = false;
            this.simpleSeparator3.Location = new Point(0, 39);
            this.simpleSeparator3.Name = "simpleSeparator3";
            this.simpleSeparator3.Size = new Size(265, 11);
            this.simpleSeparator3.Spacing = new XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // colorPickEdit2
            // 
            this.colorPickEdit2.EditValue = Color.Empty;
            this.colorPickEdit2.Location = new Point(134, 271);
            this.colorPickEdit2.Name = "colorPickEdit2";
            this.colorPickEdit2.Size = new Size(119, 20);
            this.colorPickEdit2.StyleController = this.layoutControl1;
            this.colorPickEdit2.TabIndex = 18;
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.labelControl6.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl6.Location = new Point(12, 271);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new Size(118, 20);
            this.labelControl6.StyleController = this.layoutControl1;
            this.labelControl6.TabIndex = 17;
            this.labelControl6.Text = "Back Color:";
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.labelControl6;
            this.layoutControlItem14.ControlAlignment = ContentAlignment.MiddleRight;
            this.layoutControlItem14.FillControlToClientArea = false;
            this.layoutControlItem14.Location = new Point(0, 50);
            this.layoutControlItem14.MaxSize = new Size(132, 0);
            this.layoutControlItem14.MinSize = new Size(132, 1);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem14.Size = new Size(132, 26);
            this.layoutControlItem14.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem14.TextSize = new Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.colorPickEdit2;
            this.layoutControlItem15.Location = new Point(132, 50);
            this.layoutControlItem15.MaxSize = new Size(0, 26);
            this.layoutControlItem15.MinSize = new Size(66, 26);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem15.Size = new Size(133, 26);
            this.layoutControlItem15.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem15.TextSize = new Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // colorPickEdit3
            // 
            this.colorPickEdit3.EditValue = Color.Empty;
            this.colorPickEdit3.Location = new Point(134, 297);
            this.colorPickEdit3.Name = "colorPickEdit3";
            this.colorPickEdit3.Size = new Size(119, 20);
            this.colorPickEdit3.StyleController = this.layoutControl1;
            this.colorPickEdit3.TabIndex = 20;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.labelControl7.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl7.Location = new Point(12, 297);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new Size(118, 20);
            this.labelControl7.StyleController = this.layoutControl1;
            this.labelControl7.TabIndex = 19;
            this.labelControl7.Text = "Text Color:";
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.labelControl7;
            this.layoutControlItem16.ControlAlignment = ContentAlignment.MiddleRight;
            this.layoutControlItem16.FillControlToClientArea = false;
            this.layoutControlItem16.Location = new Point(0, 76);
            this.layoutControlItem16.MaxSize = new Size(132, 0);
            this.layoutControlItem16.MinSize = new Size(132, 1);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Padding = new XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem16.Size = new Size(132, 26);
            this.layoutControlItem16.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem16.TextSize = new Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.colorPickEdit3;
            this.layoutControlItem17.Location = new Point(132, 76);
            this.layoutControlItem17.MaxSize = new Size(0, 26);
            this.layoutControlItem17.MinSize = new Size(66, 26);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Padding = new XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem17.Size = new Size(133, 26);
            this.layoutControlItem17.SizeConstraintsType = XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem17.TextSize = new Size(0, 0);
            this.layoutControlItem17.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(0, 320);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(265, 17);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // PieTotalLabelOptionsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.layoutControl1);
            this.Name = "PieTotalLabelOptionsControl";
            propertyLink1.Editor = this.colorPickEdit3;
            propertyLink1.PropertyName = "TextColor";
            propertyLink1.PropertyType = typeof(Color);
            propertyLink1.TitleControl = this.labelControl7;
            propertyLink2.Editor = this.colorPickEdit2;
            propertyLink2.PropertyName = "BackColor";
            propertyLink2.PropertyType = typeof(Color);
            propertyLink2.TitleControl = this.labelControl6;
            propertyLink3.Editor = this.checkEdit2;
            propertyLink3.PropertyFullName = new string[] {
        "Border",
        "Visibility"};
            propertyLink3.PropertyType = typeof(DefaultBoolean);
            propertyLink3.TitleControl = this.labelControl3;
            propertyLink4.Editor = this.colorPickEdit1;
            propertyLink4.PropertyFullName = new string[] {
        "Border",
        "Color"};
            propertyLink4.PropertyType = typeof(Color);
            propertyLink4.TitleControl = this.labelControl4;
            propertyLink5.Editor = this.spinEdit1;
            propertyLink5.PropertyFullName = new string[] {
        "Border",
        "Thickness"};
            propertyLink5.PropertyType = typeof(int);
            propertyLink5.TitleControl = this.labelControl5;
            propertyLink6.AdapterType = typeof(PatternControlAdapter);
            propertyLink6.Editor = this.patternControl1;
            propertyLink6.PropertyName = "TextPattern";
            propertyLink6.PropertyType = typeof(string);
            propertyLink6.TitleControl = this.labelControl1;
            propertyLink7.Editor = this.checkEdit1;
            propertyLink7.PropertyName = "Visible";
            propertyLink7.PropertyType = typeof(bool);
            propertyLink7.TitleControl = this.labelControl2;
            this.PropertyLinks.Add(propertyLink1);
            this.PropertyLinks.Add(propertyLink2);
            this.PropertyLinks.Add(propertyLink3);
            this.PropertyLinks.Add(propertyLink4);
            this.PropertyLinks.Add(propertyLink5);
            this.PropertyLinks.Add(propertyLink6);
            this.PropertyLinks.Add(propertyLink7);
            this.Size = new Size(265, 337);
            this.Titles.Add(this.titleElement1);
            this.Titles.Add(this.titleElement2);
            this.Titles.Add(this.titleElement3);
            ((ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
            ((ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.GeneralGroup)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((ISupportInitialize)(this.patternControl1.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((ISupportInitialize)(this.BorderGroup)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((ISupportInitialize)(this.colorPickEdit1.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((ISupportInitialize)(this.AppearanceGroup)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((ISupportInitialize)(this.simpleSeparator3)).EndInit();
            ((ISupportInitialize)(this.colorPickEdit2.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((ISupportInitialize)(this.colorPickEdit3.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
