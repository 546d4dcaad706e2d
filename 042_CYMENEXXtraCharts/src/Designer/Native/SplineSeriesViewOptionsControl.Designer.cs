namespace CYMENEX.XtraCharts.Designer.Native {
    [ModelBinding(typeof(SplineSeriesViewModel))]
    [System.ComponentModel.Design.Serialization.DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [System.ComponentModel.ToolboxItem(false)]
    public class SplineSeriesViewOptionsControl : ElementsOptionsControlBase {
        private System.ComponentModel.IContainer components = null;


        #region Component Designer generated code
        private CYMENEX.XtraLayout.LayoutControl layoutControl1;
        private TitleElement titleElement1;
        private CYMENEX.XtraEditors.LabelControl labelControl1;
        private CYMENEX.XtraEditors.SpinEdit spinEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl2;
        private CYMENEX.XtraEditors.CheckEdit checkEdit1;
        private TitleElement titleElement2;
        private CYMENEX.XtraEditors.LabelControl labelControl3;
        private PaneControl paneControl1;
        private CYMENEX.XtraEditors.LabelControl labelControl4;
        private AxisControl axisControl1;
        private CYMENEX.XtraEditors.LabelControl labelControl5;
        private AxisControl axisControl2;
        private TitleElement titleElement3;
        private CYMENEX.XtraEditors.LabelControl labelControl6;
        private CYMENEX.XtraEditors.CheckEdit checkEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl7;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl8;
        private CYMENEX.XtraEditors.SpinEdit spinEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl9;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private TitleElement titleElement4;
        private CYMENEX.XtraEditors.LabelControl labelControl10;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit2;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private CYMENEX.XtraLayout.LayoutControlGroup GeneralGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
        private CYMENEX.XtraLayout.LayoutControlGroup LayoutGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem12;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup2;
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
        private CYMENEX.XtraLayout.LayoutControlGroup AppearanceGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem22;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem23;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem24;
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private UIOptionsBuilder uiOptionsBuilder1;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl12;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem26;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem28;


        public SplineSeriesViewOptionsControl() {
            InitializeComponent();
            this.AddDependence<CYMENEX.Utils.DefaultBoolean>("MarkerVisibility", "LineMarkerOptions.Color", visibility => visibility == CYMENEX.Utils.DefaultBoolean.True);
            this.AddDependence<CYMENEX.Utils.DefaultBoolean>("MarkerVisibility", "LineMarkerOptions.Kind", visibility => visibility == CYMENEX.Utils.DefaultBoolean.True);
            this.AddDependence<CYMENEX.Utils.DefaultBoolean>("MarkerVisibility", "LineMarkerOptions.Size", visibility => visibility == CYMENEX.Utils.DefaultBoolean.True);
        }

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
            EnumElementPresentation enumItem19 = new EnumElementPresentation();
            EnumElementPresentation enumItem20 = new EnumElementPresentation();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new CYMENEX.Utils.SerializableAppearanceObject();
            EnumElementPresentation enumItem24 = new EnumElementPresentation();
            EnumElementPresentation enumItem25 = new EnumElementPresentation();
            EnumElementPresentation enumItem26 = new EnumElementPresentation();
            EnumElementPresentation enumItem27 = new EnumElementPresentation();
            EnumElementPresentation enumItem28 = new EnumElementPresentation();
            EnumElementPresentation enumItem29 = new EnumElementPresentation();
            EnumElementPresentation enumItem30 = new EnumElementPresentation();
            EnumElementPresentation enumItem31 = new EnumElementPresentation();
            EnumElementPresentation enumItem32 = new EnumElementPresentation();
            EnumElementPresentation enumItem33 = new EnumElementPresentation();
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
            comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
            layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            titleElement1 = new TitleElement();
            labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
            labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            titleElement2 = new TitleElement();
            labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            paneControl1 = new PaneControl();
            labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            axisControl1 = new AxisControl();
            labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            axisControl2 = new AxisControl();
            titleElement3 = new TitleElement();
            labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            labelControl7 = new CYMENEX.XtraEditors.LabelControl();
            colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl8 = new CYMENEX.XtraEditors.LabelControl();
            spinEdit2 = new CYMENEX.XtraEditors.SpinEdit();
            labelControl9 = new CYMENEX.XtraEditors.LabelControl();
            comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            titleElement4 = new TitleElement();
            labelControl10 = new CYMENEX.XtraEditors.LabelControl();
            colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl12 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            GeneralGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
            layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem26 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem28 = new CYMENEX.XtraLayout.LayoutControlItem();
            LayoutGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
            layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
            layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem18 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem19 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem20 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem21 = new CYMENEX.XtraLayout.LayoutControlItem();
            AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            layoutControlItem22 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
            layoutControlItem23 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem24 = new CYMENEX.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            uiOptionsBuilder1 = new UIOptionsBuilder();
            ((System.ComponentModel.ISupportInitialize)comboBoxEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spinEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)colorPickEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spinEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)comboBoxEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)colorPickEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)GeneralGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem26).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem28).BeginInit();
            ((System.ComponentModel.ISupportInitialize)LayoutGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem14).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem15).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem19).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem21).BeginInit();
            ((System.ComponentModel.ISupportInitialize)AppearanceGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem22).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem23).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem24).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)uiOptionsBuilder1).BeginInit();
            SuspendLayout();
            // 
            // comboBoxEdit2
            // 
            enumItem19.EnumType = typeof(SplineAlgorithm);
            enumItem19.Name = "StrictMinMax";
            enumItem19.Value = SplineAlgorithm.StrictMinMax;
            comboBoxEdit2.EditValue = enumItem19.Value;;
            comboBoxEdit2.Location = new System.Drawing.Point(152, 52);
            comboBoxEdit2.Name = "comboBoxEdit2";
            comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo) });
            enumItem20.EnumType = typeof(SplineAlgorithm);
            enumItem20.Name = "Cardinal";
            enumItem20.Value = SplineAlgorithm.Cardinal;
            comboBoxEdit2.Properties.Items.AddRange(new object[] { enumItem19, enumItem20 });
            comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit2.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit2.StyleController = layoutControl1;
            comboBoxEdit2.TabIndex = 29;
            comboBoxEdit2.Tag = "Kind";
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(comboBoxEdit2);
            layoutControl1.Controls.Add(titleElement1);
            layoutControl1.Controls.Add(labelControl1);
            layoutControl1.Controls.Add(spinEdit1);
            layoutControl1.Controls.Add(labelControl2);
            layoutControl1.Controls.Add(checkEdit1);
            layoutControl1.Controls.Add(titleElement2);
            layoutControl1.Controls.Add(labelControl3);
            layoutControl1.Controls.Add(paneControl1);
            layoutControl1.Controls.Add(labelControl4);
            layoutControl1.Controls.Add(axisControl1);
            layoutControl1.Controls.Add(labelControl5);
            layoutControl1.Controls.Add(axisControl2);
            layoutControl1.Controls.Add(titleElement3);
            layoutControl1.Controls.Add(labelControl6);
            layoutControl1.Controls.Add(checkEdit2);
            layoutControl1.Controls.Add(labelControl7);
            layoutControl1.Controls.Add(colorPickEdit1);
            layoutControl1.Controls.Add(labelControl8);
            layoutControl1.Controls.Add(spinEdit2);
            layoutControl1.Controls.Add(labelControl9);
            layoutControl1.Controls.Add(comboBoxEdit1);
            layoutControl1.Controls.Add(titleElement4);
            layoutControl1.Controls.Add(labelControl10);
            layoutControl1.Controls.Add(colorPickEdit2);
            layoutControl1.Controls.Add(labelControl12);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(300, 515);
            layoutControl1.TabIndex = 0;
            // 
            // titleElement1
            // 
            titleElement1.AllowHtmlString = true;
            titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement1.Appearance.Options.UseFont = true;
            titleElement1.Location = new System.Drawing.Point(12, 24);
            titleElement1.Margin = new System.Windows.Forms.Padding(0);
            titleElement1.Name = "titleElement1";
            titleElement1.Prefix = "VIEW: ";
            titleElement1.Size = new System.Drawing.Size(286, 13);
            titleElement1.StyleController = layoutControl1;
            titleElement1.TabIndex = 4;
            titleElement1.Text = "VIEW: GENERAL";
            titleElement1.Title = "GENERAL";
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl1.AutoEllipsis = true;
            labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl1.Location = new System.Drawing.Point(12, 81);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(136, 13);
            labelControl1.StyleController = layoutControl1;
            labelControl1.TabIndex = 5;
            labelControl1.Text = "Line Tension Percent:";
            // 
            // spinEdit1
            // 
            spinEdit1.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            spinEdit1.Location = new System.Drawing.Point(152, 78);
            spinEdit1.Name = "spinEdit1";
            editorButtonImageOptions3.EnableTransparency = false;
            spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, editorButtonImageOptions3, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default) });
            spinEdit1.Properties.IsFloatValue = false;
            spinEdit1.Properties.Mask.EditMask = "N00";
            spinEdit1.Size = new System.Drawing.Size(136, 20);
            spinEdit1.StyleController = layoutControl1;
            spinEdit1.TabIndex = 6;
            // 
            // labelControl2
            // 
            labelControl2.Appearance.Options.UseTextOptions = true;
            labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl2.AutoEllipsis = true;
            labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl2.Location = new System.Drawing.Point(12, 107);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(136, 13);
            labelControl2.StyleController = layoutControl1;
            labelControl2.TabIndex = 7;
            labelControl2.Text = "Color Each:";
            // 
            // checkEdit1
            // 
            checkEdit1.Location = new System.Drawing.Point(152, 104);
            checkEdit1.Name = "checkEdit1";
            checkEdit1.Properties.Caption = "";
            checkEdit1.Size = new System.Drawing.Size(136, 20);
            checkEdit1.StyleController = layoutControl1;
            checkEdit1.TabIndex = 8;
            // 
            // titleElement2
            // 
            titleElement2.AllowHtmlString = true;
            titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement2.Appearance.Options.UseFont = true;
            titleElement2.Location = new System.Drawing.Point(12, 151);
            titleElement2.Margin = new System.Windows.Forms.Padding(0);
            titleElement2.Name = "titleElement2";
            titleElement2.Prefix = "VIEW: ";
            titleElement2.Size = new System.Drawing.Size(286, 13);
            titleElement2.StyleController = layoutControl1;
            titleElement2.TabIndex = 9;
            titleElement2.Text = "VIEW: LAYOUT";
            titleElement2.Title = "LAYOUT";
            // 
            // labelControl3
            // 
            labelControl3.Appearance.Options.UseTextOptions = true;
            labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl3.AutoEllipsis = true;
            labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl3.Location = new System.Drawing.Point(12, 182);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(136, 13);
            labelControl3.StyleController = layoutControl1;
            labelControl3.TabIndex = 10;
            labelControl3.Text = "Pane:";
            // 
            // paneControl1
            // 
            paneControl1.DiagramModel = null;
            paneControl1.Location = new System.Drawing.Point(152, 179);
            paneControl1.Name = "paneControl1";
            paneControl1.Pane = null;
            paneControl1.Size = new System.Drawing.Size(136, 20);
            paneControl1.TabIndex = 11;
            // 
            // labelControl4
            // 
            labelControl4.Appearance.Options.UseTextOptions = true;
            labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl4.AutoEllipsis = true;
            labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl4.Location = new System.Drawing.Point(12, 208);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(136, 13);
            labelControl4.StyleController = layoutControl1;
            labelControl4.TabIndex = 12;
            labelControl4.Text = "Axis X:";
            // 
            // axisControl1
            // 
            axisControl1.Axis = null;
            axisControl1.DiagramModel = null;
            axisControl1.IsArgumentAxis = true;
            axisControl1.Location = new System.Drawing.Point(152, 205);
            axisControl1.Name = "axisControl1";
            axisControl1.Size = new System.Drawing.Size(136, 20);
            axisControl1.TabIndex = 13;
            // 
            // labelControl5
            // 
            labelControl5.Appearance.Options.UseTextOptions = true;
            labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl5.AutoEllipsis = true;
            labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl5.Location = new System.Drawing.Point(12, 234);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(136, 13);
            labelControl5.StyleController = layoutControl1;
            labelControl5.TabIndex = 14;
            labelControl5.Text = "Axis Y:";
            // 
            // axisControl2
            // 
            axisControl2.Axis = null;
            axisControl2.DiagramModel = null;
            axisControl2.IsArgumentAxis = false;
            axisControl2.Location = new System.Drawing.Point(152, 231);
            axisControl2.Name = "axisControl2";
            axisControl2.Size = new System.Drawing.Size(136, 20);
            axisControl2.TabIndex = 15;
            // 
            // titleElement3
            // 
            titleElement3.AllowHtmlString = true;
            titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement3.Appearance.Options.UseFont = true;
            titleElement3.Location = new System.Drawing.Point(12, 278);
            titleElement3.Margin = new System.Windows.Forms.Padding(0);
            titleElement3.Name = "titleElement3";
            titleElement3.Prefix = "VIEW: ";
            titleElement3.Size = new System.Drawing.Size(286, 13);
            titleElement3.StyleController = layoutControl1;
            titleElement3.TabIndex = 16;
            titleElement3.Text = "VIEW: MARKER OPTIONS";
            titleElement3.Title = "MARKER OPTIONS";
            // 
            // labelControl6
            // 
            labelControl6.Appearance.Options.UseTextOptions = true;
            labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl6.AutoEllipsis = true;
            labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl6.Location = new System.Drawing.Point(12, 309);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new System.Drawing.Size(136, 13);
            labelControl6.StyleController = layoutControl1;
            labelControl6.TabIndex = 17;
            labelControl6.Text = "Marker Visibility:";
            // 
            // checkEdit2
            // 
            checkEdit2.Location = new System.Drawing.Point(152, 306);
            checkEdit2.Name = "checkEdit2";
            checkEdit2.Properties.AllowGrayed = true;
            checkEdit2.Properties.Caption = "";
            checkEdit2.Size = new System.Drawing.Size(136, 20);
            checkEdit2.StyleController = layoutControl1;
            checkEdit2.TabIndex = 18;
            // 
            // labelControl7
            // 
            labelControl7.Appearance.Options.UseTextOptions = true;
            labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl7.AutoEllipsis = true;
            labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl7.Location = new System.Drawing.Point(12, 335);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new System.Drawing.Size(136, 13);
            labelControl7.StyleController = layoutControl1;
            labelControl7.TabIndex = 19;
            labelControl7.Text = "Color:";
            // 
            // colorPickEdit1
            // 
            colorPickEdit1.EditValue = System.Drawing.Color.Empty;
            colorPickEdit1.Location = new System.Drawing.Point(152, 332);
            colorPickEdit1.Name = "colorPickEdit1";
            colorPickEdit1.Properties.AutomaticColor = System.Drawing.Color.Black;
            colorPickEdit1.Size = new System.Drawing.Size(136, 20);
            colorPickEdit1.StyleController = layoutControl1;
            colorPickEdit1.TabIndex = 20;
            // 
            // labelControl8
            // 
            labelControl8.Appearance.Options.UseTextOptions = true;
            labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl8.AutoEllipsis = true;
            labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl8.Location = new System.Drawing.Point(12, 361);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new System.Drawing.Size(136, 13);
            labelControl8.StyleController = layoutControl1;
            labelControl8.TabIndex = 21;
            labelControl8.Text = "Size:";
            // 
            // spinEdit2
            // 
            spinEdit2.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            spinEdit2.Location = new System.Drawing.Point(152, 358);
            spinEdit2.Name = "spinEdit2";
            editorButtonImageOptions4.EnableTransparency = false;
            spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, editorButtonImageOptions4, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default) });
            spinEdit2.Properties.IsFloatValue = false;
            spinEdit2.Properties.Mask.EditMask = "N00";
            spinEdit2.Size = new System.Drawing.Size(136, 20);
            spinEdit2.StyleController = layoutControl1;
            spinEdit2.TabIndex = 22;
            // 
            // labelControl9
            // 
            labelControl9.Appearance.Options.UseTextOptions = true;
            labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl9.AutoEllipsis = true;
            labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl9.Location = new System.Drawing.Point(12, 387);
            labelControl9.Name = "labelControl9";
            labelControl9.Size = new System.Drawing.Size(136, 13);
            labelControl9.StyleController = layoutControl1;
            labelControl9.TabIndex = 23;
            labelControl9.Text = "Kind:";
            // 
            // comboBoxEdit1
            // 
            enumItem24.EnumType = typeof(MarkerKind);
            enumItem24.Name = "Square";
            enumItem24.Value = MarkerKind.Square;
            comboBoxEdit1.EditValue = enumItem24;;
            comboBoxEdit1.Location = new System.Drawing.Point(152, 384);
            comboBoxEdit1.Name = "comboBoxEdit1";
            comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] { new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo) });
            enumItem25.EnumType = typeof(MarkerKind);
            enumItem25.Name = "Diamond";
            enumItem25.Value = MarkerKind.Diamond;
            enumItem26.EnumType = typeof(MarkerKind);
            enumItem26.Name = "Triangle";
            enumItem26.Value = MarkerKind.Triangle;
            enumItem27.EnumType = typeof(MarkerKind);
            enumItem27.Name = "InvertedTriangle";
            enumItem27.Value = MarkerKind.InvertedTriangle;
            enumItem28.EnumType = typeof(MarkerKind);
            enumItem28.Name = "Circle";
            enumItem28.Value = MarkerKind.Circle;
            enumItem29.EnumType = typeof(MarkerKind);
            enumItem29.Name = "Plus";
            enumItem29.Value = MarkerKind.Plus;
            enumItem30.EnumType = typeof(MarkerKind);
            enumItem30.Name = "Cross";
            enumItem30.Value = MarkerKind.Cross;
            enumItem31.EnumType = typeof(MarkerKind);
            enumItem31.Name = "Star";
            enumItem31.Value = MarkerKind.Star;
            enumItem32.EnumType = typeof(MarkerKind);
            enumItem32.Name = "Pentagon";
            enumItem32.Value = MarkerKind.Pentagon;
            enumItem33.EnumType = typeof(MarkerKind);
            enumItem33.Name = "Hexagon";
            enumItem33.Value = MarkerKind.Hexagon;
            comboBoxEdit1.Properties.Items.AddRange(new object[] { enumItem24, enumItem25, enumItem26, enumItem27, enumItem28, enumItem29, enumItem30, enumItem31, enumItem32, enumItem33 });
            comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit1.StyleController = layoutControl1;
            comboBoxEdit1.TabIndex = 24;
            comboBoxEdit1.Tag = "Kind";
            // 
            // titleElement4
            // 
            titleElement4.AllowHtmlString = true;
            titleElement4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement4.Appearance.Options.UseFont = true;
            titleElement4.Location = new System.Drawing.Point(12, 431);
            titleElement4.Margin = new System.Windows.Forms.Padding(0);
            titleElement4.Name = "titleElement4";
            titleElement4.Prefix = "VIEW: ";
            titleElement4.Size = new System.Drawing.Size(286, 13);
            titleElement4.StyleController = layoutControl1;
            titleElement4.TabIndex = 25;
            titleElement4.Text = "VIEW: APPEARANCE";
            titleElement4.Title = "APPEARANCE";
            // 
            // labelControl10
            // 
            labelControl10.Appearance.Options.UseTextOptions = true;
            labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl10.AutoEllipsis = true;
            labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl10.Location = new System.Drawing.Point(12, 462);
            labelControl10.Name = "labelControl10";
            labelControl10.Size = new System.Drawing.Size(136, 13);
            labelControl10.StyleController = layoutControl1;
            labelControl10.TabIndex = 26;
            labelControl10.Text = "Color:";
            // 
            // colorPickEdit2
            // 
            colorPickEdit2.EditValue = System.Drawing.Color.Empty;
            colorPickEdit2.Location = new System.Drawing.Point(152, 459);
            colorPickEdit2.Name = "colorPickEdit2";
            colorPickEdit2.Properties.AutomaticColor = System.Drawing.Color.Black;
            colorPickEdit2.Size = new System.Drawing.Size(136, 20);
            colorPickEdit2.StyleController = layoutControl1;
            colorPickEdit2.TabIndex = 27;
            // 
            // labelControl12
            // 
            labelControl12.Appearance.Options.UseTextOptions = true;
            labelControl12.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl12.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl12.AutoEllipsis = true;
            labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl12.Location = new System.Drawing.Point(12, 52);
            labelControl12.Name = "labelControl12";
            labelControl12.Size = new System.Drawing.Size(136, 20);
            labelControl12.StyleController = layoutControl1;
            labelControl12.TabIndex = 5;
            labelControl12.Text = "Spline Algorithm:";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { GeneralGroup, LayoutGroup, layoutControlGroup2, AppearanceGroup, emptySpaceItem1 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(300, 515);
            layoutControlGroup1.TextVisible = false;
            // 
            // GeneralGroup
            // 
            GeneralGroup.GroupBordersVisible = false;
            GeneralGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { layoutControlItem1, simpleSeparator1, layoutControlItem3, layoutControlItem4, layoutControlItem5, layoutControlItem2, layoutControlItem26, layoutControlItem28 });
            GeneralGroup.Location = new System.Drawing.Point(0, 0);
            GeneralGroup.Name = "GeneralGroup";
            GeneralGroup.Size = new System.Drawing.Size(300, 127);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = titleElement1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem1.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem1.Size = new System.Drawing.Size(300, 39);
            layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            simpleSeparator1.AllowHotTrack = false;
            simpleSeparator1.Location = new System.Drawing.Point(0, 39);
            simpleSeparator1.Name = "simpleSeparator1";
            simpleSeparator1.Size = new System.Drawing.Size(300, 10);
            simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = spinEdit1;
            layoutControlItem3.Location = new System.Drawing.Point(150, 75);
            layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem3.Size = new System.Drawing.Size(150, 26);
            layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = labelControl2;
            layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem4.FillControlToClientArea = false;
            layoutControlItem4.Location = new System.Drawing.Point(0, 101);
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
            layoutControlItem5.Control = checkEdit1;
            layoutControlItem5.Location = new System.Drawing.Point(150, 101);
            layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem5.Size = new System.Drawing.Size(150, 26);
            layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = labelControl1;
            layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem2.FillControlToClientArea = false;
            layoutControlItem2.Location = new System.Drawing.Point(0, 75);
            layoutControlItem2.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem2.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem2.Size = new System.Drawing.Size(150, 26);
            layoutControlItem2.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            layoutControlItem26.Control = labelControl12;
            layoutControlItem26.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem26.CustomizationFormText = "layoutControlItem2";
            layoutControlItem26.Location = new System.Drawing.Point(0, 49);
            layoutControlItem26.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem26.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem26.Name = "layoutControlItem26";
            layoutControlItem26.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem26.Size = new System.Drawing.Size(150, 26);
            layoutControlItem26.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem26.Text = "layoutControlItem2";
            layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            layoutControlItem28.Control = comboBoxEdit2;
            layoutControlItem28.Location = new System.Drawing.Point(150, 49);
            layoutControlItem28.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem28.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem28.Name = "layoutControlItem28";
            layoutControlItem28.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem28.Size = new System.Drawing.Size(150, 26);
            layoutControlItem28.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem28.TextVisible = false;
            // 
            // LayoutGroup
            // 
            LayoutGroup.GroupBordersVisible = false;
            LayoutGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { layoutControlItem6, simpleSeparator2, layoutControlItem7, layoutControlItem8, layoutControlItem9, layoutControlItem10, layoutControlItem11, layoutControlItem12 });
            LayoutGroup.Location = new System.Drawing.Point(0, 127);
            LayoutGroup.Name = "LayoutGroup";
            LayoutGroup.Size = new System.Drawing.Size(300, 127);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = titleElement2;
            layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            layoutControlItem6.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem6.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem6.Size = new System.Drawing.Size(300, 39);
            layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            simpleSeparator2.AllowHotTrack = false;
            simpleSeparator2.Location = new System.Drawing.Point(0, 39);
            simpleSeparator2.Name = "simpleSeparator2";
            simpleSeparator2.Size = new System.Drawing.Size(300, 10);
            simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = labelControl3;
            layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem7.FillControlToClientArea = false;
            layoutControlItem7.Location = new System.Drawing.Point(0, 49);
            layoutControlItem7.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem7.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem7.Size = new System.Drawing.Size(150, 26);
            layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = paneControl1;
            layoutControlItem8.Location = new System.Drawing.Point(150, 49);
            layoutControlItem8.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem8.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem8.Size = new System.Drawing.Size(150, 26);
            layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = labelControl4;
            layoutControlItem9.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem9.FillControlToClientArea = false;
            layoutControlItem9.Location = new System.Drawing.Point(0, 75);
            layoutControlItem9.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem9.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem9.Size = new System.Drawing.Size(150, 26);
            layoutControlItem9.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = axisControl1;
            layoutControlItem10.Location = new System.Drawing.Point(150, 75);
            layoutControlItem10.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem10.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem10.Size = new System.Drawing.Size(150, 26);
            layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = labelControl5;
            layoutControlItem11.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem11.FillControlToClientArea = false;
            layoutControlItem11.Location = new System.Drawing.Point(0, 101);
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
            layoutControlItem12.Control = axisControl2;
            layoutControlItem12.Location = new System.Drawing.Point(150, 101);
            layoutControlItem12.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem12.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem12.Size = new System.Drawing.Size(150, 26);
            layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { layoutControlItem13, simpleSeparator3, layoutControlItem14, layoutControlItem15, layoutControlItem16, layoutControlItem17, layoutControlItem18, layoutControlItem19, layoutControlItem20, layoutControlItem21 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 254);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(300, 153);
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = titleElement3;
            layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            layoutControlItem13.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem13.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem13.Size = new System.Drawing.Size(300, 39);
            layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem13.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            simpleSeparator3.AllowHotTrack = false;
            simpleSeparator3.Location = new System.Drawing.Point(0, 39);
            simpleSeparator3.Name = "simpleSeparator3";
            simpleSeparator3.Size = new System.Drawing.Size(300, 10);
            simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = labelControl6;
            layoutControlItem14.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem14.FillControlToClientArea = false;
            layoutControlItem14.Location = new System.Drawing.Point(0, 49);
            layoutControlItem14.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem14.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem14.Size = new System.Drawing.Size(150, 26);
            layoutControlItem14.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            layoutControlItem15.Control = checkEdit2;
            layoutControlItem15.Location = new System.Drawing.Point(150, 49);
            layoutControlItem15.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem15.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem15.Size = new System.Drawing.Size(150, 26);
            layoutControlItem15.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = labelControl7;
            layoutControlItem16.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem16.FillControlToClientArea = false;
            layoutControlItem16.Location = new System.Drawing.Point(0, 75);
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
            layoutControlItem17.Control = colorPickEdit1;
            layoutControlItem17.Location = new System.Drawing.Point(150, 75);
            layoutControlItem17.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem17.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem17.Size = new System.Drawing.Size(150, 26);
            layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = labelControl8;
            layoutControlItem18.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem18.FillControlToClientArea = false;
            layoutControlItem18.Location = new System.Drawing.Point(0, 101);
            layoutControlItem18.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem18.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem18.Name = "layoutControlItem18";
            layoutControlItem18.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem18.Size = new System.Drawing.Size(150, 26);
            layoutControlItem18.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem18.TextVisible = false;
            // 
            // layoutControlItem19
            // 
            layoutControlItem19.Control = spinEdit2;
            layoutControlItem19.Location = new System.Drawing.Point(150, 101);
            layoutControlItem19.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem19.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem19.Name = "layoutControlItem19";
            layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem19.Size = new System.Drawing.Size(150, 26);
            layoutControlItem19.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem19.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            layoutControlItem20.Control = labelControl9;
            layoutControlItem20.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem20.FillControlToClientArea = false;
            layoutControlItem20.Location = new System.Drawing.Point(0, 127);
            layoutControlItem20.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem20.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem20.Name = "layoutControlItem20";
            layoutControlItem20.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem20.Size = new System.Drawing.Size(150, 26);
            layoutControlItem20.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            layoutControlItem21.Control = comboBoxEdit1;
            layoutControlItem21.Location = new System.Drawing.Point(150, 127);
            layoutControlItem21.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem21.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem21.Name = "layoutControlItem21";
            layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem21.Size = new System.Drawing.Size(150, 26);
            layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem21.TextVisible = false;
            // 
            // AppearanceGroup
            // 
            AppearanceGroup.GroupBordersVisible = false;
            AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] { layoutControlItem22, simpleSeparator4, layoutControlItem23, layoutControlItem24 });
            AppearanceGroup.Location = new System.Drawing.Point(0, 407);
            AppearanceGroup.Name = "AppearanceGroup";
            AppearanceGroup.Size = new System.Drawing.Size(300, 75);
            // 
            // layoutControlItem22
            // 
            layoutControlItem22.Control = titleElement4;
            layoutControlItem22.Location = new System.Drawing.Point(0, 0);
            layoutControlItem22.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem22.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem22.Name = "layoutControlItem22";
            layoutControlItem22.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem22.Size = new System.Drawing.Size(300, 39);
            layoutControlItem22.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem22.TextVisible = false;
            // 
            // simpleSeparator4
            // 
            simpleSeparator4.AllowHotTrack = false;
            simpleSeparator4.Location = new System.Drawing.Point(0, 39);
            simpleSeparator4.Name = "simpleSeparator4";
            simpleSeparator4.Size = new System.Drawing.Size(300, 10);
            simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem23
            // 
            layoutControlItem23.Control = labelControl10;
            layoutControlItem23.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem23.FillControlToClientArea = false;
            layoutControlItem23.Location = new System.Drawing.Point(0, 49);
            layoutControlItem23.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem23.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem23.Name = "layoutControlItem23";
            layoutControlItem23.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem23.Size = new System.Drawing.Size(150, 26);
            layoutControlItem23.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem24
            // 
            layoutControlItem24.Control = colorPickEdit2;
            layoutControlItem24.Location = new System.Drawing.Point(150, 49);
            layoutControlItem24.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem24.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem24.Name = "layoutControlItem24";
            layoutControlItem24.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem24.Size = new System.Drawing.Size(150, 26);
            layoutControlItem24.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem24.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 482);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(300, 33);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // SplineSeriesViewOptionsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "SplineSeriesViewOptionsControl";
            propertyLink1.Editor = comboBoxEdit2;
            propertyLink1.PropertyName = "SplineAlgorithm";
            propertyLink1.PropertyType = typeof(SplineAlgorithm);
            propertyLink1.TitleControl = labelControl12;
            propertyLink2.Editor = spinEdit1;
            propertyLink2.PropertyName = "LineTensionPercent";
            propertyLink2.PropertyType = typeof(int);
            propertyLink2.TitleControl = labelControl1;
            propertyLink3.Editor = checkEdit2;
            propertyLink3.PropertyName = "MarkerVisibility";
            propertyLink3.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink3.TitleControl = labelControl6;
            propertyLink4.Editor = colorPickEdit2;
            propertyLink4.PropertyName = "Color";
            propertyLink4.PropertyType = typeof(System.Drawing.Color);
            propertyLink4.TitleControl = labelControl10;
            propertyLink5.Editor = colorPickEdit1;
            propertyLink5.PropertyFullName = new string[] { "LineMarkerOptions", "Color" };
            propertyLink5.PropertyType = typeof(System.Drawing.Color);
            propertyLink5.TitleControl = labelControl7;
            propertyLink6.Editor = spinEdit2;
            propertyLink6.PropertyFullName = new string[] { "LineMarkerOptions", "Size" };
            propertyLink6.PropertyType = typeof(int);
            propertyLink6.TitleControl = labelControl8;
            propertyLink7.Editor = comboBoxEdit1;
            propertyLink7.PropertyFullName = new string[] { "LineMarkerOptions", "Kind" };
            propertyLink7.PropertyType = typeof(MarkerKind);
            propertyLink7.TitleControl = labelControl9;
            propertyLink8.Editor = checkEdit1;
            propertyLink8.PropertyName = "ColorEach";
            propertyLink8.PropertyType = typeof(bool);
            propertyLink8.TitleControl = labelControl2;
            propertyLink9.Editor = paneControl1;
            propertyLink9.PropertyName = "Pane";
            propertyLink9.PropertyType = typeof(XYDiagramPaneBaseModel);
            propertyLink9.TitleControl = labelControl3;
            propertyLink10.Editor = axisControl1;
            propertyLink10.PropertyName = "AxisX";
            propertyLink10.PropertyType = typeof(AxisXBaseModel);
            propertyLink10.TitleControl = labelControl4;
            propertyLink11.Editor = axisControl2;
            propertyLink11.PropertyName = "AxisY";
            propertyLink11.PropertyType = typeof(AxisYBaseModel);
            propertyLink11.TitleControl = labelControl5;
            PropertyLinks.Add(propertyLink1);
            PropertyLinks.Add(propertyLink2);
            PropertyLinks.Add(propertyLink3);
            PropertyLinks.Add(propertyLink4);
            PropertyLinks.Add(propertyLink5);
            PropertyLinks.Add(propertyLink6);
            PropertyLinks.Add(propertyLink7);
            PropertyLinks.Add(propertyLink8);
            PropertyLinks.Add(propertyLink9);
            PropertyLinks.Add(propertyLink10);
            PropertyLinks.Add(propertyLink11);
            Size = new System.Drawing.Size(300, 515);
            Titles.Add(titleElement1);
            Titles.Add(titleElement2);
            Titles.Add(titleElement3);
            Titles.Add(titleElement4);
            ((System.ComponentModel.ISupportInitialize)comboBoxEdit2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)spinEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)colorPickEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)spinEdit2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)comboBoxEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)colorPickEdit2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)GeneralGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem26).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem28).EndInit();
            ((System.ComponentModel.ISupportInitialize)LayoutGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem12).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).EndInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem14).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem15).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem16).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem19).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem21).EndInit();
            ((System.ComponentModel.ISupportInitialize)AppearanceGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem22).EndInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem23).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem24).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)uiOptionsBuilder1).EndInit();
            ResumeLayout(false);
		}
		#endregion		
    }
}
