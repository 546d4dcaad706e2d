namespace CYMENEX.XtraCharts.Designer.Native {
    [global::CYMENEX.XtraCharts.Designer.Native.ModelBindingAttribute(typeof(global::CYMENEX.XtraCharts.Designer.Native.RegressionLineModel))]
    [global::System.ComponentModel.Design.Serialization.DesignerSerializerAttribute("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, " +
        "Culture=neutral")]
    [global::System.ComponentModel.ToolboxItem(false)]
    public class RegressionLineOptionsControl : global::CYMENEX.XtraCharts.Designer.Native.ElementsOptionsControlBase {
        private System.ComponentModel.IContainer components;

        private global::CYMENEX.XtraCharts.Designer.Native.UIOptionsBuilder uiOptionsBuilder1;
        private global::CYMENEX.XtraLayout.LayoutControl layoutControl1;
        private global::CYMENEX.XtraCharts.Designer.Native.TitleElement titleElement1;
        private global::CYMENEX.XtraEditors.LabelControl labelControl1;
        private global::CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private global::CYMENEX.XtraEditors.LabelControl labelControl2;
        private global::CYMENEX.XtraEditors.CheckEdit checkEdit1;
        private global::CYMENEX.XtraEditors.LabelControl labelControl3;
        private global::CYMENEX.XtraEditors.CheckEdit checkEdit2;
        private global::CYMENEX.XtraCharts.Designer.Native.TitleElement titleElement2;
        private global::CYMENEX.XtraEditors.LabelControl labelControl4;
        private global::CYMENEX.XtraEditors.TextEdit textEdit1;
        private global::CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private global::CYMENEX.XtraLayout.LayoutControlGroup BehaviorGroup;
        private global::CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        private global::CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
        private global::CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        private global::CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
        private global::CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
        private global::CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
        private global::CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
        private global::CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
        private global::CYMENEX.XtraLayout.LayoutControlGroup MiscGroup;
        private global::CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
        private global::CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        private global::CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
        private global::CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
        private global::CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;

        public RegressionLineOptionsControl() : 
                base() {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if ((this.components != null)) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation1 = new global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation2 = new global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation3 = new global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation4 = new global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation5 = new global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation6 = new global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation7 = new global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation8 = new global::CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            global::CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink1 = new global::CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            global::CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink2 = new global::CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            global::CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink3 = new global::CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            global::CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink4 = new global::CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            this.uiOptionsBuilder1 = new global::CYMENEX.XtraCharts.Designer.Native.UIOptionsBuilder();
            this.layoutControl1 = new global::CYMENEX.XtraLayout.LayoutControl();
            this.titleElement2 = new global::CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.labelControl4 = new global::CYMENEX.XtraEditors.LabelControl();
            this.textEdit1 = new global::CYMENEX.XtraEditors.TextEdit();
            this.titleElement1 = new global::CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.labelControl1 = new global::CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit1 = new global::CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new global::CYMENEX.XtraEditors.LabelControl();
            this.checkEdit1 = new global::CYMENEX.XtraEditors.CheckEdit();
            this.labelControl3 = new global::CYMENEX.XtraEditors.LabelControl();
            this.checkEdit2 = new global::CYMENEX.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new global::CYMENEX.XtraLayout.LayoutControlGroup();
            this.BehaviorGroup = new global::CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new global::CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new global::CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem2 = new global::CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new global::CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new global::CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new global::CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new global::CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new global::CYMENEX.XtraLayout.LayoutControlItem();
            this.MiscGroup = new global::CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem8 = new global::CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new global::CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem9 = new global::CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new global::CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new global::CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BehaviorGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MiscGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // uiOptionsBuilder1
            // 
            this.uiOptionsBuilder1.Owner = this;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.titleElement1);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.comboBoxEdit1);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.checkEdit1);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.titleElement2);
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.textEdit1);
            this.layoutControl1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new global::System.Drawing.Size(300, 280);
            this.layoutControl1.TabIndex = 0;
            // 
            // titleElement2
            // 
            this.titleElement2.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement2.Appearance.Options.UseFont = true;
            this.titleElement2.Location = new global::System.Drawing.Point(12, 140);
            this.titleElement2.Margin = new global::System.Windows.Forms.Padding(0);
            this.titleElement2.Name = "titleElement2";
            this.titleElement2.Size = new global::System.Drawing.Size(286, 13);
            this.titleElement2.StyleController = this.layoutControl1;
            this.titleElement2.TabIndex = 11;
            this.titleElement2.Text = "MISC";
            this.titleElement2.Title = "MISC";
            this.titleElement2.AllowHtmlString = true;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = global::CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl4.Appearance.TextOptions.VAlignment = global::CYMENEX.Utils.VertAlignment.Center;
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.AutoSizeMode = global::CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.Location = new global::System.Drawing.Point(12, 169);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new global::System.Drawing.Size(136, 20);
            this.labelControl4.StyleController = this.layoutControl1;
            this.labelControl4.TabIndex = 12;
            this.labelControl4.Text = "Name:";
            // 
            // textEdit1
            // 
            this.textEdit1.Location = new global::System.Drawing.Point(152, 169);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new global::System.Drawing.Size(136, 20);
            this.textEdit1.StyleController = this.layoutControl1;
            this.textEdit1.TabIndex = 13;
            // 
            // titleElement1
            // 
            this.titleElement1.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement1.Appearance.Options.UseFont = true;
            this.titleElement1.Location = new global::System.Drawing.Point(12, 12);
            this.titleElement1.Margin = new global::System.Windows.Forms.Padding(0);
            this.titleElement1.Name = "titleElement1";
            this.titleElement1.Size = new global::System.Drawing.Size(286, 13);
            this.titleElement1.StyleController = this.layoutControl1;
            this.titleElement1.TabIndex = 4;
            this.titleElement1.Text = "BEHAVIOR";
            this.titleElement1.Title = "BEHAVIOR";
            this.titleElement1.AllowHtmlString = true;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = global::CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl1.Appearance.TextOptions.VAlignment = global::CYMENEX.Utils.VertAlignment.Center;
            this.labelControl1.AutoEllipsis = true;
            this.labelControl1.AutoSizeMode = global::CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new global::System.Drawing.Point(12, 41);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new global::System.Drawing.Size(136, 20);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Value Level:";
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.EditValue = enumElementPresentation1;
            this.comboBoxEdit1.Location = new global::System.Drawing.Point(152, 41);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new global::CYMENEX.XtraEditors.Controls.EditorButton[] {
            new global::CYMENEX.XtraEditors.Controls.EditorButton(global::CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation1.EnumType = typeof(global::CYMENEX.XtraCharts.Designer.Native.ValueLevel);
            enumElementPresentation1.Name = "Value";
            enumElementPresentation1.Value = global::CYMENEX.XtraCharts.Designer.Native.ValueLevel.Value;
            enumElementPresentation2.EnumType = typeof(global::CYMENEX.XtraCharts.Designer.Native.ValueLevel);
            enumElementPresentation2.Name = "Value_1";
            enumElementPresentation2.Value = global::CYMENEX.XtraCharts.Designer.Native.ValueLevel.Value_1;
            enumElementPresentation3.EnumType = typeof(global::CYMENEX.XtraCharts.Designer.Native.ValueLevel);
            enumElementPresentation3.Name = "Value_2";
            enumElementPresentation3.Value = global::CYMENEX.XtraCharts.Designer.Native.ValueLevel.Value_2;
            enumElementPresentation4.EnumType = typeof(global::CYMENEX.XtraCharts.Designer.Native.ValueLevel);
            enumElementPresentation4.Name = "Low";
            enumElementPresentation4.Value = global::CYMENEX.XtraCharts.Designer.Native.ValueLevel.Low;
            enumElementPresentation5.EnumType = typeof(global::CYMENEX.XtraCharts.Designer.Native.ValueLevel);
            enumElementPresentation5.Name = "High";
            enumElementPresentation5.Value = global::CYMENEX.XtraCharts.Designer.Native.ValueLevel.High;
            enumElementPresentation6.EnumType = typeof(global::CYMENEX.XtraCharts.Designer.Native.ValueLevel);
            enumElementPresentation6.Name = "Open";
            enumElementPresentation6.Value = global::CYMENEX.XtraCharts.Designer.Native.ValueLevel.Open;
            enumElementPresentation7.EnumType = typeof(global::CYMENEX.XtraCharts.Designer.Native.ValueLevel);
            enumElementPresentation7.Name = "Close";
            enumElementPresentation7.Value = global::CYMENEX.XtraCharts.Designer.Native.ValueLevel.Close;
            enumElementPresentation8.EnumType = typeof(global::CYMENEX.XtraCharts.Designer.Native.ValueLevel);
            enumElementPresentation8.Name = "Weight";
            enumElementPresentation8.Value = global::CYMENEX.XtraCharts.Designer.Native.ValueLevel.Weight;
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2,
            enumElementPresentation3,
            enumElementPresentation4,
            enumElementPresentation5,
            enumElementPresentation6,
            enumElementPresentation7,
            enumElementPresentation8});
            this.comboBoxEdit1.Properties.TextEditStyle = global::CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new global::System.Drawing.Size(136, 20);
            this.comboBoxEdit1.StyleController = this.layoutControl1;
            this.comboBoxEdit1.TabIndex = 6;
            this.comboBoxEdit1.Tag = "ValueLevel";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = global::CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl2.Appearance.TextOptions.VAlignment = global::CYMENEX.Utils.VertAlignment.Center;
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.AutoSizeMode = global::CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new global::System.Drawing.Point(12, 67);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new global::System.Drawing.Size(136, 20);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Visible:";
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new global::System.Drawing.Point(152, 67);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "";
            this.checkEdit1.Size = new global::System.Drawing.Size(136, 19);
            this.checkEdit1.StyleController = this.layoutControl1;
            this.checkEdit1.TabIndex = 8;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = global::CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl3.Appearance.TextOptions.VAlignment = global::CYMENEX.Utils.VertAlignment.Center;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.AutoSizeMode = global::CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new global::System.Drawing.Point(12, 93);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new global::System.Drawing.Size(136, 20);
            this.labelControl3.StyleController = this.layoutControl1;
            this.labelControl3.TabIndex = 9;
            this.labelControl3.Text = "Show In Legend:";
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new global::System.Drawing.Point(152, 93);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "";
            this.checkEdit2.Size = new global::System.Drawing.Size(136, 19);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 10;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new global::CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.BehaviorGroup,
            this.MiscGroup,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new global::System.Drawing.Size(300, 280);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // BehaviorGroup
            // 
            this.BehaviorGroup.GroupBordersVisible = false;
            this.BehaviorGroup.Items.AddRange(new global::CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7});
            this.BehaviorGroup.Location = new global::System.Drawing.Point(0, 0);
            this.BehaviorGroup.Name = "BehaviorGroup";
            this.BehaviorGroup.Size = new global::System.Drawing.Size(300, 116);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.titleElement1;
            this.layoutControlItem1.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new global::System.Drawing.Size(0, 27);
            this.layoutControlItem1.MinSize = new global::System.Drawing.Size(40, 27);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
            this.layoutControlItem1.Size = new global::System.Drawing.Size(300, 27);
            this.layoutControlItem1.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new global::System.Drawing.Point(0, 27);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new global::System.Drawing.Size(300, 11);
            this.simpleSeparator1.Spacing = new global::CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControl1;
            this.layoutControlItem2.ControlAlignment = global::System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem2.FillControlToClientArea = false;
            this.layoutControlItem2.Location = new global::System.Drawing.Point(0, 38);
            this.layoutControlItem2.MaxSize = new global::System.Drawing.Size(150, 0);
            this.layoutControlItem2.MinSize = new global::System.Drawing.Size(150, 1);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem2.Size = new global::System.Drawing.Size(150, 26);
            this.layoutControlItem2.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.comboBoxEdit1;
            this.layoutControlItem3.Location = new global::System.Drawing.Point(150, 38);
            this.layoutControlItem3.MaxSize = new global::System.Drawing.Size(0, 26);
            this.layoutControlItem3.MinSize = new global::System.Drawing.Size(75, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem3.Size = new global::System.Drawing.Size(150, 26);
            this.layoutControlItem3.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.labelControl2;
            this.layoutControlItem4.ControlAlignment = global::System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem4.FillControlToClientArea = false;
            this.layoutControlItem4.Location = new global::System.Drawing.Point(0, 64);
            this.layoutControlItem4.MaxSize = new global::System.Drawing.Size(150, 0);
            this.layoutControlItem4.MinSize = new global::System.Drawing.Size(150, 1);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem4.Size = new global::System.Drawing.Size(150, 26);
            this.layoutControlItem4.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.checkEdit1;
            this.layoutControlItem5.Location = new global::System.Drawing.Point(150, 64);
            this.layoutControlItem5.MaxSize = new global::System.Drawing.Size(0, 26);
            this.layoutControlItem5.MinSize = new global::System.Drawing.Size(75, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem5.Size = new global::System.Drawing.Size(150, 26);
            this.layoutControlItem5.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.labelControl3;
            this.layoutControlItem6.ControlAlignment = global::System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem6.FillControlToClientArea = false;
            this.layoutControlItem6.Location = new global::System.Drawing.Point(0, 90);
            this.layoutControlItem6.MaxSize = new global::System.Drawing.Size(150, 0);
            this.layoutControlItem6.MinSize = new global::System.Drawing.Size(150, 1);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem6.Size = new global::System.Drawing.Size(150, 26);
            this.layoutControlItem6.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.checkEdit2;
            this.layoutControlItem7.Location = new global::System.Drawing.Point(150, 90);
            this.layoutControlItem7.MaxSize = new global::System.Drawing.Size(0, 26);
            this.layoutControlItem7.MinSize = new global::System.Drawing.Size(75, 26);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem7.Size = new global::System.Drawing.Size(150, 26);
            this.layoutControlItem7.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // MiscGroup
            // 
            this.MiscGroup.GroupBordersVisible = false;
            this.MiscGroup.Items.AddRange(new global::CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8,
            this.simpleSeparator2,
            this.layoutControlItem9,
            this.layoutControlItem10});
            this.MiscGroup.Location = new global::System.Drawing.Point(0, 116);
            this.MiscGroup.Name = "MiscGroup";
            this.MiscGroup.Size = new global::System.Drawing.Size(300, 76);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.titleElement2;
            this.layoutControlItem8.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControlItem8.MaxSize = new global::System.Drawing.Size(0, 39);
            this.layoutControlItem8.MinSize = new global::System.Drawing.Size(40, 39);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem8.Size = new global::System.Drawing.Size(300, 39);
            this.layoutControlItem8.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new global::System.Drawing.Point(0, 39);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new global::System.Drawing.Size(300, 11);
            this.simpleSeparator2.Spacing = new global::CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.labelControl4;
            this.layoutControlItem9.ControlAlignment = global::System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem9.FillControlToClientArea = false;
            this.layoutControlItem9.Location = new global::System.Drawing.Point(0, 50);
            this.layoutControlItem9.MaxSize = new global::System.Drawing.Size(150, 0);
            this.layoutControlItem9.MinSize = new global::System.Drawing.Size(150, 1);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem9.Size = new global::System.Drawing.Size(150, 26);
            this.layoutControlItem9.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.textEdit1;
            this.layoutControlItem10.Location = new global::System.Drawing.Point(150, 50);
            this.layoutControlItem10.MaxSize = new global::System.Drawing.Size(0, 26);
            this.layoutControlItem10.MinSize = new global::System.Drawing.Size(75, 26);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new global::CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem10.Size = new global::System.Drawing.Size(150, 26);
            this.layoutControlItem10.SizeConstraintsType = global::CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new global::System.Drawing.Point(0, 192);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new global::System.Drawing.Size(300, 88);
            this.emptySpaceItem1.TextSize = new global::System.Drawing.Size(0, 0);
            // 
            // RegressionLineOptionsControl
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "RegressionLineOptionsControl";
            propertyLink1.Editor = this.comboBoxEdit1;
            propertyLink1.PropertyName = "ValueLevel";
            propertyLink1.PropertyType = typeof(global::CYMENEX.XtraCharts.Designer.Native.ValueLevel);
            propertyLink1.TitleControl = this.labelControl1;
            propertyLink2.Editor = this.checkEdit1;
            propertyLink2.PropertyName = "Visible";
            propertyLink2.PropertyType = typeof(bool);
            propertyLink2.TitleControl = this.labelControl2;
            propertyLink3.Editor = this.textEdit1;
            propertyLink3.PropertyName = "Name";
            propertyLink3.PropertyType = typeof(string);
            propertyLink3.TitleControl = this.labelControl4;
            propertyLink4.Editor = this.checkEdit2;
            propertyLink4.PropertyName = "ShowInLegend";
            propertyLink4.PropertyType = typeof(bool);
            propertyLink4.TitleControl = this.labelControl3;
            this.PropertyLinks.Add(propertyLink1);
            this.PropertyLinks.Add(propertyLink2);
            this.PropertyLinks.Add(propertyLink3);
            this.PropertyLinks.Add(propertyLink4);
            this.Size = new global::System.Drawing.Size(300, 280);
            this.Titles.Add(this.titleElement1);
            this.Titles.Add(this.titleElement2);
            ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BehaviorGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MiscGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
