namespace CYMENEX.XtraCharts.Designer.Native {
    using CYMENEX.XtraCharts.Design;
    using CYMENEX.XtraCharts.Native;

    [ModelBinding(typeof(LegendModel)), System.ComponentModel.Design.Serialization.DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral"), System.ComponentModel.ToolboxItem(false)]
    public class LegendOptionsControl : ElementsOptionsControlBase
    {
        private System.ComponentModel.IContainer components;
        private UIOptionsBuilder uiOptionsBuilder1;
        private CYMENEX.XtraLayout.LayoutControl layoutControl1;
        private TitleElement titleElement1;
        private CYMENEX.XtraEditors.LabelControl labelControl1;
        private CYMENEX.XtraEditors.CheckEdit checkEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl2;
        private CYMENEX.XtraEditors.CheckEdit checkEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl3;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private TitleElement titleElement2;
        private CYMENEX.XtraEditors.LabelControl labelControl4;
        private EnumGalleryControl enumGalleryControl1;
        private CYMENEX.XtraEditors.LabelControl labelControl5;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private TitleElement titleElement3;
        private CYMENEX.XtraEditors.LabelControl labelControl6;
        private CYMENEX.XtraEditors.SpinEdit spinEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl7;
        private CYMENEX.XtraEditors.SpinEdit spinEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl8;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl9;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl10;
        private CYMENEX.XtraEditors.CheckEdit checkEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl11;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl12;
        private CYMENEX.XtraEditors.SpinEdit spinEdit3;
        private TitleElement titleElement4;
        private CYMENEX.XtraEditors.LabelControl labelControl13;
        private CYMENEX.XtraEditors.CheckEdit checkEdit4;
        private CYMENEX.XtraEditors.LabelControl labelControl14;
        private CYMENEX.XtraEditors.TextEdit textEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl15;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit4;
        private CYMENEX.XtraEditors.LabelControl labelControl16;
        private CYMENEX.XtraEditors.CheckEdit checkEdit5;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private CYMENEX.XtraLayout.LayoutControlGroup GeneralGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
        private CYMENEX.XtraLayout.LayoutControlGroup LayoutGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem12;
        private CYMENEX.XtraLayout.LayoutControlGroup AppearanceGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem14;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem15;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem16;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem17;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem18;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem19;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem20;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem21;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem22;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem23;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem24;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem25;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem26;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem27;
        private CYMENEX.XtraLayout.LayoutControlGroup TitleGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem28;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem29;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem30;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem31;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem32;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem33;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem34;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem35;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem36;
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;

        public LegendOptionsControl() {
            this.InitializeComponent();
            this.UpdateColors();
            this.AddDependence("Visibility", "MarkerVisible", (CYMENEX.Utils.DefaultBoolean visibility) => (visibility != CYMENEX.Utils.DefaultBoolean.False));
            this.AddDependence("Visibility", "TextColor", (CYMENEX.Utils.DefaultBoolean visibility) => (visibility != CYMENEX.Utils.DefaultBoolean.False));
            this.AddDependence("Border.Visibility", "Border.Color", (CYMENEX.Utils.DefaultBoolean visibility) => (visibility != CYMENEX.Utils.DefaultBoolean.False));
            this.AddDependence("Border.Visibility", "Border.Thickness", (CYMENEX.Utils.DefaultBoolean visibility) => (visibility != CYMENEX.Utils.DefaultBoolean.False));
            this.AddDependence("TextVisible", "TextColor", (bool visibility) => (visibility));
            this.AddDependence("MarkerVisible", "MarkerSize", (bool visibility) => (visibility));
            this.AddDependence("Title.Visible", "Title.Text", (bool visibility) => (visibility));
            this.AddDependence("Title.Visible", "Title.TextColor", (bool visibility) => (visibility));
            this.AddDependence("Title.Visible", "Title.WordWrap", (bool visibility) => (visibility));
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        void InitializeComponent() {
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            PropertyLink propertyLink1 = new PropertyLink();
            PropertyLink propertyLink2 = new PropertyLink();
            PropertyLink propertyLink3 = new PropertyLink();
            PropertyLink propertyLink4 = new PropertyLink();
            PropertyLink propertyLink5 = new PropertyLink();
            PropertyLink propertyLink6 = new PropertyLink();
            PropertyLink propertyLink7 = new PropertyLink();
            PropertyLink propertyLink8 = new PropertyLink();
            PropertyLink propertyLink9 = new PropertyLink();
            PropertyLink propertyLink10 = new PropertyLink();
            PropertyLink propertyLink11 = new PropertyLink();
            PropertyLink propertyLink12 = new PropertyLink();
            PropertyLink propertyLink13 = new PropertyLink();
            PropertyLink propertyLink14 = new PropertyLink();
            PropertyLink propertyLink15 = new PropertyLink();
            PropertyLink propertyLink16 = new PropertyLink();
            EnumElementPresentation enumElementPresentation1 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation2 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation3 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation4 = new EnumElementPresentation();
            LegendAlignmentGalleryProvider legendAlignmentGalleryProvider1 = new LegendAlignmentGalleryProvider();
            EnumElementPresentation enumElementPresentation5 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation6 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation7 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation8 = new EnumElementPresentation();
            this.uiOptionsBuilder1 = new UIOptionsBuilder();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.GeneralGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.titleElement1 = new TitleElement();
            this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.LayoutGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.titleElement2 = new TitleElement();
            this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.enumGalleryControl1 = new EnumGalleryControl();
            this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.titleElement3 = new TitleElement();
            this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.spinEdit2 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl7 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl8 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem18 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem19 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl9 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem20 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem21 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.checkEdit3 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl10 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem22 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem23 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.colorPickEdit3 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl11 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem24 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem25 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.spinEdit3 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl12 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem26 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.TitleGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.titleElement4 = new TitleElement();
            this.layoutControlItem28 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.checkEdit4 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl13 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem29 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem30 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.textEdit1 = new CYMENEX.XtraEditors.TextEdit();
            this.labelControl14 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem31 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem32 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.colorPickEdit4 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl15 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem33 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem34 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.checkEdit5 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl16 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem35 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem36 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).BeginInit();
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
            this.layoutControl1.Controls.Add(this.checkEdit1);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.comboBoxEdit1);
            this.layoutControl1.Controls.Add(this.titleElement2);
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.enumGalleryControl1);
            this.layoutControl1.Controls.Add(this.labelControl5);
            this.layoutControl1.Controls.Add(this.comboBoxEdit2);
            this.layoutControl1.Controls.Add(this.titleElement3);
            this.layoutControl1.Controls.Add(this.labelControl6);
            this.layoutControl1.Controls.Add(this.spinEdit1);
            this.layoutControl1.Controls.Add(this.labelControl7);
            this.layoutControl1.Controls.Add(this.spinEdit2);
            this.layoutControl1.Controls.Add(this.labelControl8);
            this.layoutControl1.Controls.Add(this.colorPickEdit1);
            this.layoutControl1.Controls.Add(this.labelControl9);
            this.layoutControl1.Controls.Add(this.colorPickEdit2);
            this.layoutControl1.Controls.Add(this.labelControl10);
            this.layoutControl1.Controls.Add(this.checkEdit3);
            this.layoutControl1.Controls.Add(this.labelControl11);
            this.layoutControl1.Controls.Add(this.colorPickEdit3);
            this.layoutControl1.Controls.Add(this.labelControl12);
            this.layoutControl1.Controls.Add(this.spinEdit3);
            this.layoutControl1.Controls.Add(this.titleElement4);
            this.layoutControl1.Controls.Add(this.labelControl13);
            this.layoutControl1.Controls.Add(this.checkEdit4);
            this.layoutControl1.Controls.Add(this.labelControl14);
            this.layoutControl1.Controls.Add(this.textEdit1);
            this.layoutControl1.Controls.Add(this.labelControl15);
            this.layoutControl1.Controls.Add(this.colorPickEdit4);
            this.layoutControl1.Controls.Add(this.labelControl16);
            this.layoutControl1.Controls.Add(this.checkEdit5);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(300, 531);
            this.layoutControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.GeneralGroup,
            this.LayoutGroup,
            this.AppearanceGroup,
            this.TitleGroup,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(283, 614);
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
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7});
            this.GeneralGroup.Location = new System.Drawing.Point(0, 0);
            this.GeneralGroup.Name = "GeneralGroup";
            this.GeneralGroup.Size = new System.Drawing.Size(283, 116);
            // 
            // titleElement1
            // 
            this.titleElement1.AllowHtmlString = true;
            this.titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement1.Appearance.Options.UseFont = true;
            this.titleElement1.Location = new System.Drawing.Point(12, 12);
            this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement1.Name = "titleElement1";
            this.titleElement1.Size = new System.Drawing.Size(269, 13);
            this.titleElement1.StyleController = this.layoutControl1;
            this.titleElement1.TabIndex = 4;
            this.titleElement1.Text = "GENERAL";
            this.titleElement1.Title = "GENERAL";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.titleElement1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 27);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(40, 27);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(283, 27);
            this.layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 27);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(283, 11);
            this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(152, 41);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.AllowGrayed = true;
            this.checkEdit1.Properties.Caption = "";
            this.checkEdit1.Size = new System.Drawing.Size(119, 19);
            this.checkEdit1.StyleController = this.layoutControl1;
            this.checkEdit1.TabIndex = 6;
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
            this.labelControl1.Size = new System.Drawing.Size(136, 20);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Visibility:";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControl1;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem2.FillControlToClientArea = false;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 38);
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
            this.layoutControlItem3.Control = this.checkEdit1;
            this.layoutControlItem3.Location = new System.Drawing.Point(150, 38);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem3.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(152, 67);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "";
            this.checkEdit2.Size = new System.Drawing.Size(119, 19);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 8;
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
            this.labelControl2.Size = new System.Drawing.Size(136, 20);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Text Visible:";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.labelControl2;
            this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem4.FillControlToClientArea = false;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 64);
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
            this.layoutControlItem5.Control = this.checkEdit2;
            this.layoutControlItem5.Location = new System.Drawing.Point(150, 64);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem5.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // comboBoxEdit1
            // 
            enumElementPresentation1.EnumType = typeof(LegendMarkerMode);
            enumElementPresentation1.Name = "Marker";
            enumElementPresentation1.Value = LegendMarkerMode.Marker;
            this.comboBoxEdit1.EditValue = enumElementPresentation1;
            this.comboBoxEdit1.Location = new System.Drawing.Point(152, 93);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation2.EnumType = typeof(LegendMarkerMode);
            enumElementPresentation2.Name = "CheckBox";
            enumElementPresentation2.Value = LegendMarkerMode.CheckBox;
            enumElementPresentation3.EnumType = typeof(LegendMarkerMode);
            enumElementPresentation3.Name = "CheckBoxAndMarker";
            enumElementPresentation3.Value = LegendMarkerMode.CheckBoxAndMarker;
            enumElementPresentation4.EnumType = typeof(LegendMarkerMode);
            enumElementPresentation4.Name = "None";
            enumElementPresentation4.Value = LegendMarkerMode.None;
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2,
            enumElementPresentation3,
            enumElementPresentation4});
            this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(119, 20);
            this.comboBoxEdit1.StyleController = this.layoutControl1;
            this.comboBoxEdit1.TabIndex = 10;
            this.comboBoxEdit1.Tag = "MarkerMode";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(12, 93);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(136, 20);
            this.labelControl3.StyleController = this.layoutControl1;
            this.labelControl3.TabIndex = 9;
            this.labelControl3.Text = "Marker Mode:";
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.labelControl3;
            this.layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem6.FillControlToClientArea = false;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 90);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem6.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.comboBoxEdit1;
            this.layoutControlItem7.Location = new System.Drawing.Point(150, 90);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem7.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // LayoutGroup
            // 
            this.LayoutGroup.GroupBordersVisible = false;
            this.LayoutGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8,
            this.simpleSeparator2,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12});
            this.LayoutGroup.Location = new System.Drawing.Point(0, 116);
            this.LayoutGroup.Name = "LayoutGroup";
            this.LayoutGroup.Size = new System.Drawing.Size(283, 102);
            // 
            // titleElement2
            // 
            this.titleElement2.AllowHtmlString = true;
            this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement2.Appearance.Options.UseFont = true;
            this.titleElement2.Location = new System.Drawing.Point(12, 140);
            this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement2.Name = "titleElement2";
            this.titleElement2.Size = new System.Drawing.Size(269, 13);
            this.titleElement2.StyleController = this.layoutControl1;
            this.titleElement2.TabIndex = 11;
            this.titleElement2.Text = "LAYOUT";
            this.titleElement2.Title = "LAYOUT";
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.titleElement2;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem8.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(283, 11);
            this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // enumGalleryControl1
            // 
            this.enumGalleryControl1.Location = new System.Drawing.Point(152, 169);
            this.enumGalleryControl1.Name = "enumGalleryControl1";
            this.enumGalleryControl1.Provider = legendAlignmentGalleryProvider1;
            this.enumGalleryControl1.Size = new System.Drawing.Size(119, 20);
            this.enumGalleryControl1.TabIndex = 13;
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
            this.labelControl4.Size = new System.Drawing.Size(136, 20);
            this.labelControl4.StyleController = this.layoutControl1;
            this.labelControl4.TabIndex = 12;
            this.labelControl4.Text = "Alignment:";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.labelControl4;
            this.layoutControlItem9.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem9.FillControlToClientArea = false;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 50);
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
            this.layoutControlItem10.Control = this.enumGalleryControl1;
            this.layoutControlItem10.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem10.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // comboBoxEdit2
            // 
            enumElementPresentation5.EnumType = typeof(LegendDirection);
            enumElementPresentation5.Name = "TopToBottom";
            enumElementPresentation5.Value = LegendDirection.TopToBottom;
            this.comboBoxEdit2.EditValue = enumElementPresentation5;
            this.comboBoxEdit2.Location = new System.Drawing.Point(152, 195);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation6.EnumType = typeof(LegendDirection);
            enumElementPresentation6.Name = "BottomToTop";
            enumElementPresentation6.Value = LegendDirection.BottomToTop;
            enumElementPresentation7.EnumType = typeof(LegendDirection);
            enumElementPresentation7.Name = "LeftToRight";
            enumElementPresentation7.Value = LegendDirection.LeftToRight;
            enumElementPresentation8.EnumType = typeof(LegendDirection);
            enumElementPresentation8.Name = "RightToLeft";
            enumElementPresentation8.Value = LegendDirection.RightToLeft;
            this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            enumElementPresentation5,
            enumElementPresentation6,
            enumElementPresentation7,
            enumElementPresentation8});
            this.comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit2.Size = new System.Drawing.Size(119, 20);
            this.comboBoxEdit2.StyleController = this.layoutControl1;
            this.comboBoxEdit2.TabIndex = 15;
            this.comboBoxEdit2.Tag = "Direction";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(12, 195);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(136, 20);
            this.labelControl5.StyleController = this.layoutControl1;
            this.labelControl5.TabIndex = 14;
            this.labelControl5.Text = "Direction:";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.labelControl5;
            this.layoutControlItem11.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem11.FillControlToClientArea = false;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 76);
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
            this.layoutControlItem12.Control = this.comboBoxEdit2;
            this.layoutControlItem12.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem12.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // AppearanceGroup
            // 
            this.AppearanceGroup.GroupBordersVisible = false;
            this.AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem13,
            this.simpleSeparator3,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.layoutControlItem19,
            this.layoutControlItem20,
            this.layoutControlItem21,
            this.layoutControlItem22,
            this.layoutControlItem23,
            this.layoutControlItem24,
            this.layoutControlItem25,
            this.layoutControlItem26,
            this.layoutControlItem27});
            this.AppearanceGroup.Location = new System.Drawing.Point(0, 218);
            this.AppearanceGroup.Name = "AppearanceGroup";
            this.AppearanceGroup.Size = new System.Drawing.Size(283, 232);
            // 
            // titleElement3
            // 
            this.titleElement3.AllowHtmlString = true;
            this.titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement3.Appearance.Options.UseFont = true;
            this.titleElement3.Location = new System.Drawing.Point(12, 242);
            this.titleElement3.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement3.Name = "titleElement3";
            this.titleElement3.Size = new System.Drawing.Size(269, 13);
            this.titleElement3.StyleController = this.layoutControl1;
            this.titleElement3.TabIndex = 16;
            this.titleElement3.Text = "APPEARANCE";
            this.titleElement3.Title = "APPEARANCE";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.titleElement3;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem13.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem13.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem13.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            this.simpleSeparator3.AllowHotTrack = false;
            this.simpleSeparator3.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator3.Name = "simpleSeparator3";
            this.simpleSeparator3.Size = new System.Drawing.Size(283, 11);
            this.simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new System.Drawing.Point(152, 271);
            this.spinEdit1.Name = "spinEdit1";
            editorButtonImageOptions1.EnableTransparency = false;
            this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, editorButtonImageOptions1)});
            this.spinEdit1.Properties.IsFloatValue = false;
            this.spinEdit1.Properties.Mask.EditMask = "N00";
            this.spinEdit1.Size = new System.Drawing.Size(119, 20);
            this.spinEdit1.StyleController = this.layoutControl1;
            this.spinEdit1.TabIndex = 18;
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl6.Location = new System.Drawing.Point(12, 271);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(136, 20);
            this.labelControl6.StyleController = this.layoutControl1;
            this.labelControl6.TabIndex = 17;
            this.labelControl6.Text = "Marker Height:";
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
            this.layoutControlItem15.Control = this.spinEdit1;
            this.layoutControlItem15.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem15.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem15.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem15.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem15.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // spinEdit2
            // 
            this.spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit2.Location = new System.Drawing.Point(152, 297);
            this.spinEdit2.Name = "spinEdit2";
            editorButtonImageOptions2.EnableTransparency = false;
            this.spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, editorButtonImageOptions2)});
            this.spinEdit2.Properties.IsFloatValue = false;
            this.spinEdit2.Properties.Mask.EditMask = "N00";
            this.spinEdit2.Size = new System.Drawing.Size(119, 20);
            this.spinEdit2.StyleController = this.layoutControl1;
            this.spinEdit2.TabIndex = 20;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl7.Location = new System.Drawing.Point(12, 297);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(136, 20);
            this.labelControl7.StyleController = this.layoutControl1;
            this.labelControl7.TabIndex = 19;
            this.labelControl7.Text = "Marker Width:";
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
            this.layoutControlItem17.Control = this.spinEdit2;
            this.layoutControlItem17.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem17.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem17.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem17.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextVisible = false;
            // 
            // colorPickEdit1
            // 
            this.colorPickEdit1.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit1.Location = new System.Drawing.Point(152, 323);
            this.colorPickEdit1.Name = "colorPickEdit1";
            this.colorPickEdit1.Size = new System.Drawing.Size(119, 20);
            this.colorPickEdit1.StyleController = this.layoutControl1;
            this.colorPickEdit1.TabIndex = 22;
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl8.AutoEllipsis = true;
            this.labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl8.Location = new System.Drawing.Point(12, 323);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(136, 20);
            this.labelControl8.StyleController = this.layoutControl1;
            this.labelControl8.TabIndex = 21;
            this.labelControl8.Text = "Back Color:";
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
            this.layoutControlItem19.Control = this.colorPickEdit1;
            this.layoutControlItem19.Location = new System.Drawing.Point(150, 102);
            this.layoutControlItem19.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem19.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem19.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem19.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem19.TextVisible = false;
            // 
            // colorPickEdit2
            // 
            this.colorPickEdit2.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit2.Location = new System.Drawing.Point(152, 349);
            this.colorPickEdit2.Name = "colorPickEdit2";
            this.colorPickEdit2.Size = new System.Drawing.Size(119, 20);
            this.colorPickEdit2.StyleController = this.layoutControl1;
            this.colorPickEdit2.TabIndex = 24;
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl9.AutoEllipsis = true;
            this.labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl9.Location = new System.Drawing.Point(12, 349);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(136, 20);
            this.labelControl9.StyleController = this.layoutControl1;
            this.labelControl9.TabIndex = 23;
            this.labelControl9.Text = "Text Color:";
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.labelControl9;
            this.layoutControlItem20.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem20.FillControlToClientArea = false;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 128);
            this.layoutControlItem20.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem20.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem20.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem20.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.colorPickEdit2;
            this.layoutControlItem21.Location = new System.Drawing.Point(150, 128);
            this.layoutControlItem21.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem21.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem21.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextVisible = false;
            // 
            // checkEdit3
            // 
            this.checkEdit3.Location = new System.Drawing.Point(152, 375);
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.AllowGrayed = true;
            this.checkEdit3.Properties.Caption = "";
            this.checkEdit3.Size = new System.Drawing.Size(119, 19);
            this.checkEdit3.StyleController = this.layoutControl1;
            this.checkEdit3.TabIndex = 26;
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl10.AutoEllipsis = true;
            this.labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl10.Location = new System.Drawing.Point(12, 375);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(136, 20);
            this.labelControl10.StyleController = this.layoutControl1;
            this.labelControl10.TabIndex = 25;
            this.labelControl10.Text = "Border Visibility:";
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.labelControl10;
            this.layoutControlItem22.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem22.FillControlToClientArea = false;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 154);
            this.layoutControlItem22.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem22.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem22.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem22.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem22.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.checkEdit3;
            this.layoutControlItem23.Location = new System.Drawing.Point(150, 154);
            this.layoutControlItem23.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem23.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem23.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem23.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem23.TextVisible = false;
            // 
            // colorPickEdit3
            // 
            this.colorPickEdit3.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit3.Location = new System.Drawing.Point(152, 401);
            this.colorPickEdit3.Name = "colorPickEdit3";
            this.colorPickEdit3.Size = new System.Drawing.Size(119, 20);
            this.colorPickEdit3.StyleController = this.layoutControl1;
            this.colorPickEdit3.TabIndex = 28;
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl11.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl11.AutoEllipsis = true;
            this.labelControl11.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl11.Location = new System.Drawing.Point(12, 401);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(136, 20);
            this.labelControl11.StyleController = this.layoutControl1;
            this.labelControl11.TabIndex = 27;
            this.labelControl11.Text = "Border Color:";
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.labelControl11;
            this.layoutControlItem24.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem24.FillControlToClientArea = false;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 180);
            this.layoutControlItem24.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem24.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem24.Name = "layoutControlItem24";
            this.layoutControlItem24.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem24.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem24.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem24.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.colorPickEdit3;
            this.layoutControlItem25.Location = new System.Drawing.Point(150, 180);
            this.layoutControlItem25.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem25.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem25.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem25.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem25.TextVisible = false;
            // 
            // spinEdit3
            // 
            this.spinEdit3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit3.Location = new System.Drawing.Point(152, 427);
            this.spinEdit3.Name = "spinEdit3";
            editorButtonImageOptions3.EnableTransparency = false;
            this.spinEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, editorButtonImageOptions3)});
            this.spinEdit3.Properties.IsFloatValue = false;
            this.spinEdit3.Properties.Mask.EditMask = "N00";
            this.spinEdit3.Size = new System.Drawing.Size(119, 20);
            this.spinEdit3.StyleController = this.layoutControl1;
            this.spinEdit3.TabIndex = 30;
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl12.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl12.AutoEllipsis = true;
            this.labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl12.Location = new System.Drawing.Point(12, 427);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(136, 20);
            this.labelControl12.StyleController = this.layoutControl1;
            this.labelControl12.TabIndex = 29;
            this.labelControl12.Text = "Border Thickness:";
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.labelControl12;
            this.layoutControlItem26.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem26.FillControlToClientArea = false;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 206);
            this.layoutControlItem26.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem26.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem26.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem26.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.spinEdit3;
            this.layoutControlItem27.Location = new System.Drawing.Point(150, 206);
            this.layoutControlItem27.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem27.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem27.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem27.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // TitleGroup
            // 
            this.TitleGroup.GroupBordersVisible = false;
            this.TitleGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem28,
            this.simpleSeparator4,
            this.layoutControlItem29,
            this.layoutControlItem30,
            this.layoutControlItem31,
            this.layoutControlItem32,
            this.layoutControlItem33,
            this.layoutControlItem34,
            this.layoutControlItem35,
            this.layoutControlItem36});
            this.TitleGroup.Location = new System.Drawing.Point(0, 450);
            this.TitleGroup.Name = "TitleGroup";
            this.TitleGroup.Size = new System.Drawing.Size(283, 154);
            // 
            // titleElement4
            // 
            this.titleElement4.AllowHtmlString = true;
            this.titleElement4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement4.Appearance.Options.UseFont = true;
            this.titleElement4.Location = new System.Drawing.Point(12, 474);
            this.titleElement4.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement4.Name = "titleElement4";
            this.titleElement4.Size = new System.Drawing.Size(269, 13);
            this.titleElement4.StyleController = this.layoutControl1;
            this.titleElement4.TabIndex = 31;
            this.titleElement4.Text = "TITLE";
            this.titleElement4.Title = "TITLE";
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.titleElement4;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem28.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem28.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem28.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem28.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // simpleSeparator4
            // 
            this.simpleSeparator4.AllowHotTrack = false;
            this.simpleSeparator4.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator4.Name = "simpleSeparator4";
            this.simpleSeparator4.Size = new System.Drawing.Size(283, 11);
            this.simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit4
            // 
            this.checkEdit4.Location = new System.Drawing.Point(152, 503);
            this.checkEdit4.Name = "checkEdit4";
            this.checkEdit4.Properties.Caption = "";
            this.checkEdit4.Size = new System.Drawing.Size(119, 19);
            this.checkEdit4.StyleController = this.layoutControl1;
            this.checkEdit4.TabIndex = 33;
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl13.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl13.AutoEllipsis = true;
            this.labelControl13.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl13.Location = new System.Drawing.Point(12, 503);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(136, 20);
            this.labelControl13.StyleController = this.layoutControl1;
            this.labelControl13.TabIndex = 32;
            this.labelControl13.Text = "Visible:";
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Control = this.labelControl13;
            this.layoutControlItem29.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem29.FillControlToClientArea = false;
            this.layoutControlItem29.Location = new System.Drawing.Point(0, 50);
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
            this.layoutControlItem30.Control = this.checkEdit4;
            this.layoutControlItem30.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem30.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem30.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem30.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem30.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem30.TextVisible = false;
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new System.Drawing.Point(152, 529);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(119, 20);
            this.textEdit1.StyleController = this.layoutControl1;
            this.textEdit1.TabIndex = 35;
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl14.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl14.AutoEllipsis = true;
            this.labelControl14.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl14.Location = new System.Drawing.Point(12, 529);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(136, 20);
            this.labelControl14.StyleController = this.layoutControl1;
            this.labelControl14.TabIndex = 34;
            this.labelControl14.Text = "Text:";
            // 
            // layoutControlItem31
            // 
            this.layoutControlItem31.Control = this.labelControl14;
            this.layoutControlItem31.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem31.FillControlToClientArea = false;
            this.layoutControlItem31.Location = new System.Drawing.Point(0, 76);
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
            this.layoutControlItem32.Control = this.textEdit1;
            this.layoutControlItem32.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem32.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem32.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem32.Name = "layoutControlItem32";
            this.layoutControlItem32.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem32.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem32.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem32.TextVisible = false;
            // 
            // colorPickEdit4
            // 
            this.colorPickEdit4.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit4.Location = new System.Drawing.Point(152, 555);
            this.colorPickEdit4.Name = "colorPickEdit4";
            this.colorPickEdit4.Size = new System.Drawing.Size(119, 20);
            this.colorPickEdit4.StyleController = this.layoutControl1;
            this.colorPickEdit4.TabIndex = 37;
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl15.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl15.AutoEllipsis = true;
            this.labelControl15.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl15.Location = new System.Drawing.Point(12, 555);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(136, 20);
            this.labelControl15.StyleController = this.layoutControl1;
            this.labelControl15.TabIndex = 36;
            this.labelControl15.Text = "Text Color:";
            // 
            // layoutControlItem33
            // 
            this.layoutControlItem33.Control = this.labelControl15;
            this.layoutControlItem33.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem33.FillControlToClientArea = false;
            this.layoutControlItem33.Location = new System.Drawing.Point(0, 102);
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
            this.layoutControlItem34.Control = this.colorPickEdit4;
            this.layoutControlItem34.Location = new System.Drawing.Point(150, 102);
            this.layoutControlItem34.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem34.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem34.Name = "layoutControlItem34";
            this.layoutControlItem34.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem34.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem34.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem34.TextVisible = false;
            // 
            // checkEdit5
            // 
            this.checkEdit5.Location = new System.Drawing.Point(152, 581);
            this.checkEdit5.Name = "checkEdit5";
            this.checkEdit5.Properties.Caption = "";
            this.checkEdit5.Size = new System.Drawing.Size(119, 19);
            this.checkEdit5.StyleController = this.layoutControl1;
            this.checkEdit5.TabIndex = 39;
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl16.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl16.AutoEllipsis = true;
            this.labelControl16.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl16.Location = new System.Drawing.Point(12, 581);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(136, 20);
            this.labelControl16.StyleController = this.layoutControl1;
            this.labelControl16.TabIndex = 38;
            this.labelControl16.Text = "Word Wrap:";
            // 
            // layoutControlItem35
            // 
            this.layoutControlItem35.Control = this.labelControl16;
            this.layoutControlItem35.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem35.FillControlToClientArea = false;
            this.layoutControlItem35.Location = new System.Drawing.Point(0, 128);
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
            this.layoutControlItem36.Control = this.checkEdit5;
            this.layoutControlItem36.Location = new System.Drawing.Point(150, 128);
            this.layoutControlItem36.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem36.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem36.Name = "layoutControlItem36";
            this.layoutControlItem36.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem36.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem36.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem36.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 604);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(283, 10);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // LegendOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "LegendOptionsControl";
            propertyLink1.AdapterType = typeof(CYMENEX.XtraCharts.Designer.Native.EnumGalleryAdapter);
            propertyLink1.Editor = this.enumGalleryControl1;
            propertyLink1.PropertyName = "Alignment";
            propertyLink1.PropertyType = typeof(CYMENEX.XtraCharts.LegendAlignment);
            propertyLink1.TitleControl = this.labelControl4;
            propertyLink2.Editor = this.checkEdit1;
            propertyLink2.PropertyName = "Visibility";
            propertyLink2.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink2.TitleControl = this.labelControl1;
            propertyLink3.Editor = this.checkEdit2;
            propertyLink3.PropertyName = "TextVisible";
            propertyLink3.PropertyType = typeof(bool);
            propertyLink3.TitleControl = this.labelControl2;
            propertyLink4.Editor = this.comboBoxEdit2;
            propertyLink4.PropertyName = "Direction";
            propertyLink4.PropertyType = typeof(CYMENEX.XtraCharts.LegendDirection);
            propertyLink4.TitleControl = this.labelControl5;
            propertyLink5.Editor = this.spinEdit1;
            propertyLink5.PropertyName = "MarkerHeight";
            propertyLink5.PropertyType = typeof(int);
            propertyLink5.TitleControl = this.labelControl6;
            propertyLink6.Editor = this.spinEdit2;
            propertyLink6.PropertyName = "MarkerWidth";
            propertyLink6.PropertyType = typeof(int);
            propertyLink6.TitleControl = this.labelControl7;
            propertyLink7.Editor = this.colorPickEdit1;
            propertyLink7.PropertyName = "BackColor";
            propertyLink7.PropertyType = typeof(System.Drawing.Color);
            propertyLink7.TitleControl = this.labelControl8;
            propertyLink8.Editor = this.colorPickEdit2;
            propertyLink8.PropertyName = "TextColor";
            propertyLink8.PropertyType = typeof(System.Drawing.Color);
            propertyLink8.TitleControl = this.labelControl9;
            propertyLink9.Editor = this.comboBoxEdit1;
            propertyLink9.PropertyName = "MarkerMode";
            propertyLink9.PropertyType = typeof(CYMENEX.XtraCharts.LegendMarkerMode);
            propertyLink9.TitleControl = this.labelControl3;
            propertyLink10.Editor = this.checkEdit3;
            propertyLink10.PropertyFullName = new string[] {
        "Border",
        "Visibility"};
            propertyLink10.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink10.TitleControl = this.labelControl10;
            propertyLink11.Editor = this.colorPickEdit3;
            propertyLink11.PropertyFullName = new string[] {
        "Border",
        "Color"};
            propertyLink11.PropertyType = typeof(System.Drawing.Color);
            propertyLink11.TitleControl = this.labelControl11;
            propertyLink12.Editor = this.spinEdit3;
            propertyLink12.PropertyFullName = new string[] {
        "Border",
        "Thickness"};
            propertyLink12.PropertyType = typeof(int);
            propertyLink12.TitleControl = this.labelControl12;
            propertyLink13.Editor = this.checkEdit5;
            propertyLink13.PropertyFullName = new string[] {
        "Title",
        "WordWrap"};
            propertyLink13.PropertyType = typeof(bool);
            propertyLink13.TitleControl = this.labelControl16;
            propertyLink14.Editor = this.textEdit1;
            propertyLink14.PropertyFullName = new string[] {
        "Title",
        "Text"};
            propertyLink14.PropertyType = typeof(string);
            propertyLink14.TitleControl = this.labelControl14;
            propertyLink15.Editor = this.checkEdit4;
            propertyLink15.PropertyFullName = new string[] {
        "Title",
        "Visible"};
            propertyLink15.PropertyType = typeof(bool);
            propertyLink15.TitleControl = this.labelControl13;
            propertyLink16.Editor = this.colorPickEdit4;
            propertyLink16.PropertyFullName = new string[] {
        "Title",
        "TextColor"};
            propertyLink16.PropertyType = typeof(System.Drawing.Color);
            propertyLink16.TitleControl = this.labelControl15;
            this.PropertyLinks.Add(propertyLink1);
            this.PropertyLinks.Add(propertyLink2);
            this.PropertyLinks.Add(propertyLink3);
            this.PropertyLinks.Add(propertyLink4);
            this.PropertyLinks.Add(propertyLink5);
            this.PropertyLinks.Add(propertyLink6);
            this.PropertyLinks.Add(propertyLink7);
            this.PropertyLinks.Add(propertyLink8);
            this.PropertyLinks.Add(propertyLink9);
            this.PropertyLinks.Add(propertyLink10);
            this.PropertyLinks.Add(propertyLink11);
            this.PropertyLinks.Add(propertyLink12);
            this.PropertyLinks.Add(propertyLink13);
            this.PropertyLinks.Add(propertyLink14);
            this.PropertyLinks.Add(propertyLink15);
            this.PropertyLinks.Add(propertyLink16);
            this.Size = new System.Drawing.Size(300, 531);
            this.Titles.Add(this.titleElement1);
            this.Titles.Add(this.titleElement2);
            this.Titles.Add(this.titleElement3);
            this.Titles.Add(this.titleElement4);
            ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TitleGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
