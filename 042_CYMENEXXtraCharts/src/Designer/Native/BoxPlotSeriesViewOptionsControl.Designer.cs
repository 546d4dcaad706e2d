namespace CYMENEX.XtraCharts.Designer.Native {
    /// <summary>
    ///   <para>Represents a view options control, through which an end-user can specify the way data points are displayed using the box-plot view.</para>
    /// </summary>
    public partial class BoxPlotSeriesViewOptionsControl : ElementsOptionsControlBase {
        void InitializeComponent() {
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation1 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation2 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation3 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation4 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation5 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation6 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation7 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation8 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation9 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation10 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation11 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation12 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation13 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation14 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation15 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation16 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation17 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation18 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation19 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation20 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation21 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation22 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation23 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation24 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation25 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation26 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation27 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation28 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation29 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation30 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation31 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation32 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation33 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation34 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation35 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation36 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation37 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation38 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation39 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation40 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation41 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation42 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation43 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation44 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation45 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation46 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation47 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation48 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation49 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation50 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation51 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation52 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation53 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation54 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation55 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation56 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation57 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation58 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation59 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation60 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation61 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation62 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation63 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation64 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation65 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation66 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation67 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation68 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation69 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation70 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation71 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation72 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation73 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation74 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation75 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation76 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation77 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation78 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation79 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation80 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation81 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation82 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation83 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation84 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation85 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation86 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation87 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation88 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation89 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation90 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation91 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation92 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation93 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation94 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation95 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation96 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation97 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation98 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation99 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation100 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation101 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation102 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation103 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation104 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
            CYMENEX.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions5 = new CYMENEX.XtraEditors.Controls.EditorButtonImageOptions();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject18 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject19 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject20 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink1 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink2 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink3 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink4 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink5 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink6 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink7 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink8 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink9 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink10 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink11 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink12 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink13 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink14 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink15 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink16 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink17 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink18 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink19 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink20 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink21 = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
            this.uiOptionsBuilder1 = new UIOptionsBuilder();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            this.titleElement1 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            this.paneControl1 = new CYMENEX.XtraCharts.Designer.Native.PaneControl();
            this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            this.axisControl1 = new CYMENEX.XtraCharts.Designer.Native.AxisControl();
            this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            this.axisControl2 = new CYMENEX.XtraCharts.Designer.Native.AxisControl();
            this.titleElement2 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            this.titleElement3 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl7 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl8 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl9 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit3 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl10 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit3 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl11 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit4 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl12 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit4 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl13 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit2 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl14 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit3 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl15 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit5 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl16 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit4 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl17 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit6 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl18 = new CYMENEX.XtraEditors.LabelControl();
            this.titleElement4 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl19 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit5 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl20 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit5 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl21 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.GeneralGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.LayoutGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem18 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem19 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem20 = new CYMENEX.XtraLayout.LayoutControlItem();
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
            this.layoutControlItem37 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem38 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem39 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.BorderGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem40 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem41 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem42 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem43 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem44 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem45 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem46 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BorderGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.titleElement1);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.checkEdit1);
            this.layoutControl1.Controls.Add(this.titleElement2);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.paneControl1);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.axisControl1);
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.axisControl2);
            this.layoutControl1.Controls.Add(this.titleElement3);
            this.layoutControl1.Controls.Add(this.labelControl5);
            this.layoutControl1.Controls.Add(this.colorPickEdit1);
            this.layoutControl1.Controls.Add(this.labelControl6);
            this.layoutControl1.Controls.Add(this.spinEdit1);
            this.layoutControl1.Controls.Add(this.labelControl7);
            this.layoutControl1.Controls.Add(this.comboBoxEdit1);
            this.layoutControl1.Controls.Add(this.labelControl8);
            this.layoutControl1.Controls.Add(this.comboBoxEdit2);
            this.layoutControl1.Controls.Add(this.labelControl9);
            this.layoutControl1.Controls.Add(this.colorPickEdit2);
            this.layoutControl1.Controls.Add(this.labelControl10);
            this.layoutControl1.Controls.Add(this.comboBoxEdit3);
            this.layoutControl1.Controls.Add(this.labelControl11);
            this.layoutControl1.Controls.Add(this.colorPickEdit3);
            this.layoutControl1.Controls.Add(this.labelControl12);
            this.layoutControl1.Controls.Add(this.comboBoxEdit4);
            this.layoutControl1.Controls.Add(this.labelControl13);
            this.layoutControl1.Controls.Add(this.colorPickEdit4);
            this.layoutControl1.Controls.Add(this.labelControl14);
            this.layoutControl1.Controls.Add(this.spinEdit2);
            this.layoutControl1.Controls.Add(this.labelControl15);
            this.layoutControl1.Controls.Add(this.spinEdit3);
            this.layoutControl1.Controls.Add(this.labelControl16);
            this.layoutControl1.Controls.Add(this.comboBoxEdit5);
            this.layoutControl1.Controls.Add(this.labelControl17);
            this.layoutControl1.Controls.Add(this.spinEdit4);
            this.layoutControl1.Controls.Add(this.labelControl18);
            this.layoutControl1.Controls.Add(this.comboBoxEdit6);
            this.layoutControl1.Controls.Add(this.titleElement4);
            this.layoutControl1.Controls.Add(this.labelControl19);
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.labelControl20);
            this.layoutControl1.Controls.Add(this.colorPickEdit5);
            this.layoutControl1.Controls.Add(this.labelControl21);
            this.layoutControl1.Controls.Add(this.spinEdit5);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(300, 669);
            this.layoutControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.GeneralGroup,
            this.LayoutGroup,
            this.AppearanceGroup,
            this.BorderGroup,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(283, 752);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // GeneralGroup
            // 
            this.GeneralGroup.GroupBordersVisible = false;
            this.GeneralGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1,
            this.layoutControlItem2,
            this.layoutControlItem3});
            this.GeneralGroup.Location = new System.Drawing.Point(0, 0);
            this.GeneralGroup.Name = "GeneralGroup";
            this.GeneralGroup.Size = new System.Drawing.Size(283, 75);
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
            this.titleElement1.Size = new System.Drawing.Size(269, 13);
            this.titleElement1.StyleController = this.layoutControl1;
            this.titleElement1.TabIndex = 4;
            this.titleElement1.Text = "VIEW: GENERAL";
            this.titleElement1.Title = "GENERAL";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.titleElement1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(283, 10);
            this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(152, 52);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "";
            this.checkEdit1.Size = new System.Drawing.Size(119, 20);
            this.checkEdit1.StyleController = this.layoutControl1;
            this.checkEdit1.TabIndex = 6;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl1.AutoEllipsis = true;
            this.labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(12, 52);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(136, 20);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Color Each:";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControl1;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem2.FillControlToClientArea = false;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 49);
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
            this.layoutControlItem3.Location = new System.Drawing.Point(150, 49);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem3.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // LayoutGroup
            // 
            this.LayoutGroup.GroupBordersVisible = false;
            this.LayoutGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.simpleSeparator2,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10});
            this.LayoutGroup.Location = new System.Drawing.Point(0, 75);
            this.LayoutGroup.Name = "LayoutGroup";
            this.LayoutGroup.Size = new System.Drawing.Size(283, 127);
            // 
            // titleElement2
            // 
            this.titleElement2.AllowHtmlString = true;
            this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement2.Appearance.Options.UseFont = true;
            this.titleElement2.Location = new System.Drawing.Point(12, 99);
            this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement2.Name = "titleElement2";
            this.titleElement2.Prefix = "VIEW: ";
            this.titleElement2.Size = new System.Drawing.Size(269, 13);
            this.titleElement2.StyleController = this.layoutControl1;
            this.titleElement2.TabIndex = 7;
            this.titleElement2.Text = "VIEW: LAYOUT";
            this.titleElement2.Title = "LAYOUT";
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.titleElement2;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem4.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem4.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(283, 10);
            this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // paneControl1
            // 
            this.paneControl1.DiagramModel = null;
            this.paneControl1.Location = new System.Drawing.Point(152, 127);
            this.paneControl1.Name = "paneControl1";
            this.paneControl1.Pane = null;
            this.paneControl1.Size = new System.Drawing.Size(119, 20);
            this.paneControl1.TabIndex = 9;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(12, 127);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(136, 20);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 8;
            this.labelControl2.Text = "Pane:";
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.labelControl2;
            this.layoutControlItem5.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem5.FillControlToClientArea = false;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 49);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem5.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.paneControl1;
            this.layoutControlItem6.Location = new System.Drawing.Point(150, 49);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem6.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem6.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // axisControl1
            // 
            this.axisControl1.Axis = null;
            this.axisControl1.DiagramModel = null;
            this.axisControl1.IsArgumentAxis = true;
            this.axisControl1.Location = new System.Drawing.Point(152, 153);
            this.axisControl1.Name = "axisControl1";
            this.axisControl1.Size = new System.Drawing.Size(119, 20);
            this.axisControl1.TabIndex = 11;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.Location = new System.Drawing.Point(12, 153);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(136, 20);
            this.labelControl3.StyleController = this.layoutControl1;
            this.labelControl3.TabIndex = 10;
            this.labelControl3.Text = "Axis X:";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.labelControl3;
            this.layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem7.FillControlToClientArea = false;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 75);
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
            this.layoutControlItem8.Control = this.axisControl1;
            this.layoutControlItem8.Location = new System.Drawing.Point(150, 75);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem8.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // axisControl2
            // 
            this.axisControl2.Axis = null;
            this.axisControl2.DiagramModel = null;
            this.axisControl2.IsArgumentAxis = false;
            this.axisControl2.Location = new System.Drawing.Point(152, 179);
            this.axisControl2.Name = "axisControl2";
            this.axisControl2.Size = new System.Drawing.Size(119, 20);
            this.axisControl2.TabIndex = 13;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new System.Drawing.Point(12, 179);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(136, 20);
            this.labelControl4.StyleController = this.layoutControl1;
            this.labelControl4.TabIndex = 12;
            this.labelControl4.Text = "Axis Y:";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.labelControl4;
            this.layoutControlItem9.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem9.FillControlToClientArea = false;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 101);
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
            this.layoutControlItem10.Control = this.axisControl2;
            this.layoutControlItem10.Location = new System.Drawing.Point(150, 101);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem10.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // AppearanceGroup
            // 
            this.AppearanceGroup.GroupBordersVisible = false;
            this.AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11,
            this.simpleSeparator3,
            this.layoutControlItem12,
            this.layoutControlItem13,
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
            this.layoutControlItem27,
            this.layoutControlItem28,
            this.layoutControlItem29,
            this.layoutControlItem30,
            this.layoutControlItem31,
            this.layoutControlItem32,
            this.layoutControlItem33,
            this.layoutControlItem34,
            this.layoutControlItem35,
            this.layoutControlItem36,
            this.layoutControlItem37,
            this.layoutControlItem38,
            this.layoutControlItem39});
            this.AppearanceGroup.Location = new System.Drawing.Point(0, 202);
            this.AppearanceGroup.Name = "AppearanceGroup";
            this.AppearanceGroup.Size = new System.Drawing.Size(283, 413);
            // 
            // titleElement3
            // 
            this.titleElement3.AllowHtmlString = true;
            this.titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement3.Appearance.Options.UseFont = true;
            this.titleElement3.Location = new System.Drawing.Point(12, 226);
            this.titleElement3.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement3.Name = "titleElement3";
            this.titleElement3.Prefix = "VIEW: ";
            this.titleElement3.Size = new System.Drawing.Size(269, 13);
            this.titleElement3.StyleController = this.layoutControl1;
            this.titleElement3.TabIndex = 14;
            this.titleElement3.Text = "VIEW: APPEARANCE";
            this.titleElement3.Title = "APPEARANCE";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.titleElement3;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem11.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem11.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            this.simpleSeparator3.AllowHotTrack = false;
            this.simpleSeparator3.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator3.Name = "simpleSeparator3";
            this.simpleSeparator3.Size = new System.Drawing.Size(283, 10);
            this.simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // colorPickEdit1
            // 
            this.colorPickEdit1.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit1.Location = new System.Drawing.Point(152, 254);
            this.colorPickEdit1.Name = "colorPickEdit1";
            this.colorPickEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.colorPickEdit1.Size = new System.Drawing.Size(119, 20);
            this.colorPickEdit1.StyleController = this.layoutControl1;
            this.colorPickEdit1.TabIndex = 16;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl5.Location = new System.Drawing.Point(12, 254);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(136, 20);
            this.labelControl5.StyleController = this.layoutControl1;
            this.labelControl5.TabIndex = 15;
            this.labelControl5.Text = "Color:";
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.labelControl5;
            this.layoutControlItem12.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem12.FillControlToClientArea = false;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 49);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem12.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.colorPickEdit1;
            this.layoutControlItem13.Location = new System.Drawing.Point(150, 49);
            this.layoutControlItem13.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem13.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem13.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new System.Drawing.Point(152, 280);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Appearance.Options.UseTextOptions = true;
            this.spinEdit1.Properties.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            editorButtonImageOptions1.EnableTransparency = false;
            this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo, "0", -1, true, true, false, editorButtonImageOptions1, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
            this.spinEdit1.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinEdit1.Size = new System.Drawing.Size(119, 20);
            this.spinEdit1.StyleController = this.layoutControl1;
            this.spinEdit1.TabIndex = 18;
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl6.Location = new System.Drawing.Point(12, 280);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(136, 20);
            this.labelControl6.StyleController = this.layoutControl1;
            this.labelControl6.TabIndex = 17;
            this.labelControl6.Text = "Box Width:";
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.labelControl6;
            this.layoutControlItem14.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem14.FillControlToClientArea = false;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 75);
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
            this.layoutControlItem15.Location = new System.Drawing.Point(150, 75);
            this.layoutControlItem15.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem15.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem15.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem15.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // comboBoxEdit1
            // 
            enumElementPresentation1.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
            enumElementPresentation1.Name = "Empty";
            enumElementPresentation1.Value = CYMENEX.XtraCharts.FillMode.Empty;
            this.comboBoxEdit1.EditValue = enumElementPresentation1;
            this.comboBoxEdit1.Location = new System.Drawing.Point(152, 306);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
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
            this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(119, 20);
            this.comboBoxEdit1.StyleController = this.layoutControl1;
            this.comboBoxEdit1.TabIndex = 20;
            this.comboBoxEdit1.Tag = "FillMode";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl7.Location = new System.Drawing.Point(12, 306);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(136, 20);
            this.labelControl7.StyleController = this.layoutControl1;
            this.labelControl7.TabIndex = 19;
            this.labelControl7.Text = "Fill Mode:";
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.labelControl7;
            this.layoutControlItem16.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem16.FillControlToClientArea = false;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 101);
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
            this.layoutControlItem17.Control = this.comboBoxEdit1;
            this.layoutControlItem17.Location = new System.Drawing.Point(150, 101);
            this.layoutControlItem17.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem17.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem17.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextVisible = false;
            // 
            // comboBoxEdit2
            // 
            enumElementPresentation5.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation5.Name = "Horizontal";
            enumElementPresentation5.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            this.comboBoxEdit2.EditValue = enumElementPresentation5;
            this.comboBoxEdit2.Location = new System.Drawing.Point(152, 332);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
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
            this.comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit2.Size = new System.Drawing.Size(119, 20);
            this.comboBoxEdit2.StyleController = this.layoutControl1;
            this.comboBoxEdit2.TabIndex = 22;
            this.comboBoxEdit2.Tag = "HatchStyle";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl8.AutoEllipsis = true;
            this.labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl8.Location = new System.Drawing.Point(12, 332);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(136, 20);
            this.labelControl8.StyleController = this.layoutControl1;
            this.labelControl8.TabIndex = 21;
            this.labelControl8.Text = "Hatch Style:";
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.labelControl8;
            this.layoutControlItem18.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem18.FillControlToClientArea = false;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 127);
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
            this.layoutControlItem19.Control = this.comboBoxEdit2;
            this.layoutControlItem19.Location = new System.Drawing.Point(150, 127);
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
            this.colorPickEdit2.Location = new System.Drawing.Point(152, 358);
            this.colorPickEdit2.Name = "colorPickEdit2";
            this.colorPickEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.colorPickEdit2.Size = new System.Drawing.Size(119, 20);
            this.colorPickEdit2.StyleController = this.layoutControl1;
            this.colorPickEdit2.TabIndex = 24;
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl9.AutoEllipsis = true;
            this.labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl9.Location = new System.Drawing.Point(12, 358);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(136, 20);
            this.labelControl9.StyleController = this.layoutControl1;
            this.labelControl9.TabIndex = 23;
            this.labelControl9.Text = "Color 2:";
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.labelControl9;
            this.layoutControlItem20.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem20.FillControlToClientArea = false;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 153);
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
            this.layoutControlItem21.Location = new System.Drawing.Point(150, 153);
            this.layoutControlItem21.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem21.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem21.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextVisible = false;
            // 
            // comboBoxEdit3
            // 
            enumElementPresentation61.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            enumElementPresentation61.Name = "TopToBottom";
            enumElementPresentation61.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopToBottom;
            this.comboBoxEdit3.EditValue = enumElementPresentation61;
            this.comboBoxEdit3.Location = new System.Drawing.Point(152, 384);
            this.comboBoxEdit3.Name = "comboBoxEdit3";
            this.comboBoxEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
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
            this.comboBoxEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit3.Size = new System.Drawing.Size(119, 20);
            this.comboBoxEdit3.StyleController = this.layoutControl1;
            this.comboBoxEdit3.TabIndex = 26;
            this.comboBoxEdit3.Tag = "GradientMode";
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl10.AutoEllipsis = true;
            this.labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl10.Location = new System.Drawing.Point(12, 384);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(136, 20);
            this.labelControl10.StyleController = this.layoutControl1;
            this.labelControl10.TabIndex = 25;
            this.labelControl10.Text = "Gradient Mode:";
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.labelControl10;
            this.layoutControlItem22.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem22.FillControlToClientArea = false;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 179);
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
            this.layoutControlItem23.Control = this.comboBoxEdit3;
            this.layoutControlItem23.Location = new System.Drawing.Point(150, 179);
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
            this.colorPickEdit3.Location = new System.Drawing.Point(152, 410);
            this.colorPickEdit3.Name = "colorPickEdit3";
            this.colorPickEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.colorPickEdit3.Size = new System.Drawing.Size(119, 20);
            this.colorPickEdit3.StyleController = this.layoutControl1;
            this.colorPickEdit3.TabIndex = 28;
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl11.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl11.AutoEllipsis = true;
            this.labelControl11.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl11.Location = new System.Drawing.Point(12, 410);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(136, 20);
            this.labelControl11.StyleController = this.layoutControl1;
            this.labelControl11.TabIndex = 27;
            this.labelControl11.Text = "Color 2:";
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.labelControl11;
            this.layoutControlItem24.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem24.FillControlToClientArea = false;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 205);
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
            this.layoutControlItem25.Location = new System.Drawing.Point(150, 205);
            this.layoutControlItem25.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem25.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem25.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem25.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem25.TextVisible = false;
            // 
            // comboBoxEdit4
            // 
            enumElementPresentation73.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            enumElementPresentation73.Name = "TopToBottom";
            enumElementPresentation73.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopToBottom;
            this.comboBoxEdit4.EditValue = enumElementPresentation73;
            this.comboBoxEdit4.Location = new System.Drawing.Point(152, 436);
            this.comboBoxEdit4.Name = "comboBoxEdit4";
            this.comboBoxEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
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
            this.comboBoxEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit4.Size = new System.Drawing.Size(119, 20);
            this.comboBoxEdit4.StyleController = this.layoutControl1;
            this.comboBoxEdit4.TabIndex = 30;
            this.comboBoxEdit4.Tag = "GradientMode";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl12.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl12.AutoEllipsis = true;
            this.labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl12.Location = new System.Drawing.Point(12, 436);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(136, 20);
            this.labelControl12.StyleController = this.layoutControl1;
            this.labelControl12.TabIndex = 29;
            this.labelControl12.Text = "Gradient Mode:";
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.labelControl12;
            this.layoutControlItem26.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem26.FillControlToClientArea = false;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 231);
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
            this.layoutControlItem27.Control = this.comboBoxEdit4;
            this.layoutControlItem27.Location = new System.Drawing.Point(150, 231);
            this.layoutControlItem27.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem27.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem27.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem27.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // colorPickEdit4
            // 
            this.colorPickEdit4.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit4.Location = new System.Drawing.Point(152, 462);
            this.colorPickEdit4.Name = "colorPickEdit4";
            this.colorPickEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.colorPickEdit4.Size = new System.Drawing.Size(119, 20);
            this.colorPickEdit4.StyleController = this.layoutControl1;
            this.colorPickEdit4.TabIndex = 32;
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl13.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl13.AutoEllipsis = true;
            this.labelControl13.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl13.Location = new System.Drawing.Point(12, 462);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(136, 20);
            this.labelControl13.StyleController = this.layoutControl1;
            this.labelControl13.TabIndex = 31;
            this.labelControl13.Text = "Color 2:";
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.labelControl13;
            this.layoutControlItem28.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem28.FillControlToClientArea = false;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 257);
            this.layoutControlItem28.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem28.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem28.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem28.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Control = this.colorPickEdit4;
            this.layoutControlItem29.Location = new System.Drawing.Point(150, 257);
            this.layoutControlItem29.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem29.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem29.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem29.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem29.TextVisible = false;
            // 
            // spinEdit2
            // 
            this.spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit2.Location = new System.Drawing.Point(152, 488);
            this.spinEdit2.Name = "spinEdit2";
            editorButtonImageOptions2.EnableTransparency = false;
            this.spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo, "0", -1, true, true, false, editorButtonImageOptions2, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
            this.spinEdit2.Properties.IsFloatValue = false;
            this.spinEdit2.Properties.Mask.EditMask = "N00";
            this.spinEdit2.Size = new System.Drawing.Size(119, 20);
            this.spinEdit2.StyleController = this.layoutControl1;
            this.spinEdit2.TabIndex = 34;
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl14.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl14.AutoEllipsis = true;
            this.labelControl14.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl14.Location = new System.Drawing.Point(12, 488);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(136, 20);
            this.labelControl14.StyleController = this.layoutControl1;
            this.labelControl14.TabIndex = 33;
            this.labelControl14.Text = "Line Thickness:";
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.labelControl14;
            this.layoutControlItem30.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem30.FillControlToClientArea = false;
            this.layoutControlItem30.Location = new System.Drawing.Point(0, 283);
            this.layoutControlItem30.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem30.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem30.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem30.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem30.TextVisible = false;
            // 
            // layoutControlItem31
            // 
            this.layoutControlItem31.Control = this.spinEdit2;
            this.layoutControlItem31.Location = new System.Drawing.Point(150, 283);
            this.layoutControlItem31.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem31.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem31.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem31.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem31.TextVisible = false;
            // 
            // spinEdit3
            // 
            this.spinEdit3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit3.Location = new System.Drawing.Point(152, 514);
            this.spinEdit3.Name = "spinEdit3";
            editorButtonImageOptions3.EnableTransparency = false;
            this.spinEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo, "0", -1, true, true, false, editorButtonImageOptions3, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
            this.spinEdit3.Properties.IsFloatValue = false;
            this.spinEdit3.Properties.Mask.EditMask = "N00";
            this.spinEdit3.Size = new System.Drawing.Size(119, 20);
            this.spinEdit3.StyleController = this.layoutControl1;
            this.spinEdit3.TabIndex = 36;
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl15.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl15.AutoEllipsis = true;
            this.labelControl15.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl15.Location = new System.Drawing.Point(12, 514);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(136, 20);
            this.labelControl15.StyleController = this.layoutControl1;
            this.labelControl15.TabIndex = 35;
            this.labelControl15.Text = "Outlier Marker Size:";
            // 
            // layoutControlItem32
            // 
            this.layoutControlItem32.Control = this.labelControl15;
            this.layoutControlItem32.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem32.FillControlToClientArea = false;
            this.layoutControlItem32.Location = new System.Drawing.Point(0, 309);
            this.layoutControlItem32.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem32.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem32.Name = "layoutControlItem32";
            this.layoutControlItem32.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem32.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem32.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem32.TextVisible = false;
            // 
            // layoutControlItem33
            // 
            this.layoutControlItem33.Control = this.spinEdit3;
            this.layoutControlItem33.Location = new System.Drawing.Point(150, 309);
            this.layoutControlItem33.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem33.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem33.Name = "layoutControlItem33";
            this.layoutControlItem33.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem33.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem33.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem33.TextVisible = false;
            // 
            // comboBoxEdit5
            // 
            enumElementPresentation83.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation83.Name = "Square";
            enumElementPresentation83.Value = CYMENEX.XtraCharts.MarkerKind.Square;
            this.comboBoxEdit5.EditValue = enumElementPresentation83;
            this.comboBoxEdit5.Location = new System.Drawing.Point(152, 540);
            this.comboBoxEdit5.Name = "comboBoxEdit5";
            this.comboBoxEdit5.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            enumElementPresentation84.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation84.Name = "Diamond";
            enumElementPresentation84.Value = CYMENEX.XtraCharts.MarkerKind.Diamond;
            enumElementPresentation85.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation85.Name = "Triangle";
            enumElementPresentation85.Value = CYMENEX.XtraCharts.MarkerKind.Triangle;
            enumElementPresentation86.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation86.Name = "InvertedTriangle";
            enumElementPresentation86.Value = CYMENEX.XtraCharts.MarkerKind.InvertedTriangle;
            enumElementPresentation87.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation87.Name = "Circle";
            enumElementPresentation87.Value = CYMENEX.XtraCharts.MarkerKind.Circle;
            enumElementPresentation88.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation88.Name = "Plus";
            enumElementPresentation88.Value = CYMENEX.XtraCharts.MarkerKind.Plus;
            enumElementPresentation89.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation89.Name = "Cross";
            enumElementPresentation89.Value = CYMENEX.XtraCharts.MarkerKind.Cross;
            enumElementPresentation90.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation90.Name = "Star";
            enumElementPresentation90.Value = CYMENEX.XtraCharts.MarkerKind.Star;
            enumElementPresentation91.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation91.Name = "Pentagon";
            enumElementPresentation91.Value = CYMENEX.XtraCharts.MarkerKind.Pentagon;
            enumElementPresentation92.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation92.Name = "Hexagon";
            enumElementPresentation92.Value = CYMENEX.XtraCharts.MarkerKind.Hexagon;
            enumElementPresentation93.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation93.Name = "ThinCross";
            enumElementPresentation93.Value = CYMENEX.XtraCharts.MarkerKind.ThinCross;
            this.comboBoxEdit5.Properties.Items.AddRange(new object[] {
            enumElementPresentation83,
            enumElementPresentation84,
            enumElementPresentation85,
            enumElementPresentation86,
            enumElementPresentation87,
            enumElementPresentation88,
            enumElementPresentation89,
            enumElementPresentation90,
            enumElementPresentation91,
            enumElementPresentation92,
            enumElementPresentation93});
            this.comboBoxEdit5.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit5.Size = new System.Drawing.Size(119, 20);
            this.comboBoxEdit5.StyleController = this.layoutControl1;
            this.comboBoxEdit5.TabIndex = 38;
            this.comboBoxEdit5.Tag = "OutlierMarkerKind";
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl16.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl16.AutoEllipsis = true;
            this.labelControl16.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl16.Location = new System.Drawing.Point(12, 540);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(136, 20);
            this.labelControl16.StyleController = this.layoutControl1;
            this.labelControl16.TabIndex = 37;
            this.labelControl16.Text = "Outlier Marker Kind:";
            // 
            // layoutControlItem34
            // 
            this.layoutControlItem34.Control = this.labelControl16;
            this.layoutControlItem34.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem34.FillControlToClientArea = false;
            this.layoutControlItem34.Location = new System.Drawing.Point(0, 335);
            this.layoutControlItem34.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem34.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem34.Name = "layoutControlItem34";
            this.layoutControlItem34.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem34.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem34.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem35
            // 
            this.layoutControlItem35.Control = this.comboBoxEdit5;
            this.layoutControlItem35.Location = new System.Drawing.Point(150, 335);
            this.layoutControlItem35.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem35.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem35.Name = "layoutControlItem35";
            this.layoutControlItem35.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem35.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem35.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem35.TextVisible = false;
            // 
            // spinEdit4
            // 
            this.spinEdit4.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit4.Location = new System.Drawing.Point(152, 566);
            this.spinEdit4.Name = "spinEdit4";
            editorButtonImageOptions4.EnableTransparency = false;
            this.spinEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo, "0", -1, true, true, false, editorButtonImageOptions4, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
            this.spinEdit4.Properties.IsFloatValue = false;
            this.spinEdit4.Properties.Mask.EditMask = "N00";
            this.spinEdit4.Size = new System.Drawing.Size(119, 20);
            this.spinEdit4.StyleController = this.layoutControl1;
            this.spinEdit4.TabIndex = 40;
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl17.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl17.AutoEllipsis = true;
            this.labelControl17.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl17.Location = new System.Drawing.Point(12, 566);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(136, 20);
            this.labelControl17.StyleController = this.layoutControl1;
            this.labelControl17.TabIndex = 39;
            this.labelControl17.Text = "Mean Marker Size:";
            // 
            // layoutControlItem36
            // 
            this.layoutControlItem36.Control = this.labelControl17;
            this.layoutControlItem36.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem36.FillControlToClientArea = false;
            this.layoutControlItem36.Location = new System.Drawing.Point(0, 361);
            this.layoutControlItem36.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem36.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem36.Name = "layoutControlItem36";
            this.layoutControlItem36.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem36.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem36.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem36.TextVisible = false;
            // 
            // layoutControlItem37
            // 
            this.layoutControlItem37.Control = this.spinEdit4;
            this.layoutControlItem37.Location = new System.Drawing.Point(150, 361);
            this.layoutControlItem37.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem37.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem37.Name = "layoutControlItem37";
            this.layoutControlItem37.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem37.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem37.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem37.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem37.TextVisible = false;
            // 
            // comboBoxEdit6
            // 
            enumElementPresentation94.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation94.Name = "Square";
            enumElementPresentation94.Value = CYMENEX.XtraCharts.MarkerKind.Square;
            this.comboBoxEdit6.EditValue = enumElementPresentation94;
            this.comboBoxEdit6.Location = new System.Drawing.Point(152, 592);
            this.comboBoxEdit6.Name = "comboBoxEdit6";
            this.comboBoxEdit6.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            enumElementPresentation95.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation95.Name = "Diamond";
            enumElementPresentation95.Value = CYMENEX.XtraCharts.MarkerKind.Diamond;
            enumElementPresentation96.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation96.Name = "Triangle";
            enumElementPresentation96.Value = CYMENEX.XtraCharts.MarkerKind.Triangle;
            enumElementPresentation97.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation97.Name = "InvertedTriangle";
            enumElementPresentation97.Value = CYMENEX.XtraCharts.MarkerKind.InvertedTriangle;
            enumElementPresentation98.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation98.Name = "Circle";
            enumElementPresentation98.Value = CYMENEX.XtraCharts.MarkerKind.Circle;
            enumElementPresentation99.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation99.Name = "Plus";
            enumElementPresentation99.Value = CYMENEX.XtraCharts.MarkerKind.Plus;
            enumElementPresentation100.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation100.Name = "Cross";
            enumElementPresentation100.Value = CYMENEX.XtraCharts.MarkerKind.Cross;
            enumElementPresentation101.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation101.Name = "Star";
            enumElementPresentation101.Value = CYMENEX.XtraCharts.MarkerKind.Star;
            enumElementPresentation102.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation102.Name = "Pentagon";
            enumElementPresentation102.Value = CYMENEX.XtraCharts.MarkerKind.Pentagon;
            enumElementPresentation103.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation103.Name = "Hexagon";
            enumElementPresentation103.Value = CYMENEX.XtraCharts.MarkerKind.Hexagon;
            enumElementPresentation104.EnumType = typeof(CYMENEX.XtraCharts.MarkerKind);
            enumElementPresentation104.Name = "ThinCross";
            enumElementPresentation104.Value = CYMENEX.XtraCharts.MarkerKind.ThinCross;
            this.comboBoxEdit6.Properties.Items.AddRange(new object[] {
            enumElementPresentation94,
            enumElementPresentation95,
            enumElementPresentation96,
            enumElementPresentation97,
            enumElementPresentation98,
            enumElementPresentation99,
            enumElementPresentation100,
            enumElementPresentation101,
            enumElementPresentation102,
            enumElementPresentation103,
            enumElementPresentation104});
            this.comboBoxEdit6.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit6.Size = new System.Drawing.Size(119, 20);
            this.comboBoxEdit6.StyleController = this.layoutControl1;
            this.comboBoxEdit6.TabIndex = 42;
            this.comboBoxEdit6.Tag = "MeanMarkerKind";
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.Options.UseTextOptions = true;
            this.labelControl18.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl18.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl18.AutoEllipsis = true;
            this.labelControl18.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl18.Location = new System.Drawing.Point(12, 592);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(136, 20);
            this.labelControl18.StyleController = this.layoutControl1;
            this.labelControl18.TabIndex = 41;
            this.labelControl18.Text = "Mean Marker Kind:";
            // 
            // layoutControlItem38
            // 
            this.layoutControlItem38.Control = this.labelControl18;
            this.layoutControlItem38.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem38.FillControlToClientArea = false;
            this.layoutControlItem38.Location = new System.Drawing.Point(0, 387);
            this.layoutControlItem38.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem38.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem38.Name = "layoutControlItem38";
            this.layoutControlItem38.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem38.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem38.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem38.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem38.TextVisible = false;
            // 
            // layoutControlItem39
            // 
            this.layoutControlItem39.Control = this.comboBoxEdit6;
            this.layoutControlItem39.Location = new System.Drawing.Point(150, 387);
            this.layoutControlItem39.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem39.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem39.Name = "layoutControlItem39";
            this.layoutControlItem39.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem39.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem39.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem39.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem39.TextVisible = false;
            // 
            // BorderGroup
            // 
            this.BorderGroup.GroupBordersVisible = false;
            this.BorderGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem40,
            this.simpleSeparator4,
            this.layoutControlItem41,
            this.layoutControlItem42,
            this.layoutControlItem43,
            this.layoutControlItem44,
            this.layoutControlItem45,
            this.layoutControlItem46});
            this.BorderGroup.Location = new System.Drawing.Point(0, 615);
            this.BorderGroup.Name = "BorderGroup";
            this.BorderGroup.Size = new System.Drawing.Size(283, 127);
            // 
            // titleElement4
            // 
            this.titleElement4.AllowHtmlString = true;
            this.titleElement4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement4.Appearance.Options.UseFont = true;
            this.titleElement4.Location = new System.Drawing.Point(12, 639);
            this.titleElement4.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement4.Name = "titleElement4";
            this.titleElement4.Prefix = "VIEW: ";
            this.titleElement4.Size = new System.Drawing.Size(269, 13);
            this.titleElement4.StyleController = this.layoutControl1;
            this.titleElement4.TabIndex = 43;
            this.titleElement4.Text = "VIEW: BORDER";
            this.titleElement4.Title = "BORDER";
            // 
            // layoutControlItem40
            // 
            this.layoutControlItem40.Control = this.titleElement4;
            this.layoutControlItem40.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem40.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem40.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem40.Name = "layoutControlItem40";
            this.layoutControlItem40.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem40.Size = new System.Drawing.Size(283, 39);
            this.layoutControlItem40.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem40.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem40.TextVisible = false;
            // 
            // simpleSeparator4
            // 
            this.simpleSeparator4.AllowHotTrack = false;
            this.simpleSeparator4.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator4.Name = "simpleSeparator4";
            this.simpleSeparator4.Size = new System.Drawing.Size(283, 10);
            this.simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(152, 667);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.AllowGrayed = true;
            this.checkEdit2.Properties.Caption = "";
            this.checkEdit2.Size = new System.Drawing.Size(119, 20);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 45;
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl19.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl19.AutoEllipsis = true;
            this.labelControl19.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl19.Location = new System.Drawing.Point(12, 667);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(136, 20);
            this.labelControl19.StyleController = this.layoutControl1;
            this.labelControl19.TabIndex = 44;
            this.labelControl19.Text = "Border Visibility:";
            // 
            // layoutControlItem41
            // 
            this.layoutControlItem41.Control = this.labelControl19;
            this.layoutControlItem41.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem41.FillControlToClientArea = false;
            this.layoutControlItem41.Location = new System.Drawing.Point(0, 49);
            this.layoutControlItem41.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem41.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem41.Name = "layoutControlItem41";
            this.layoutControlItem41.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem41.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem41.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem41.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem41.TextVisible = false;
            // 
            // layoutControlItem42
            // 
            this.layoutControlItem42.Control = this.checkEdit2;
            this.layoutControlItem42.Location = new System.Drawing.Point(150, 49);
            this.layoutControlItem42.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem42.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem42.Name = "layoutControlItem42";
            this.layoutControlItem42.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem42.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem42.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem42.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem42.TextVisible = false;
            // 
            // colorPickEdit5
            // 
            this.colorPickEdit5.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit5.Location = new System.Drawing.Point(152, 693);
            this.colorPickEdit5.Name = "colorPickEdit5";
            this.colorPickEdit5.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.colorPickEdit5.Size = new System.Drawing.Size(119, 20);
            this.colorPickEdit5.StyleController = this.layoutControl1;
            this.colorPickEdit5.TabIndex = 47;
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl20.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl20.AutoEllipsis = true;
            this.labelControl20.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl20.Location = new System.Drawing.Point(12, 693);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(136, 20);
            this.labelControl20.StyleController = this.layoutControl1;
            this.labelControl20.TabIndex = 46;
            this.labelControl20.Text = "Border Color:";
            // 
            // layoutControlItem43
            // 
            this.layoutControlItem43.Control = this.labelControl20;
            this.layoutControlItem43.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem43.FillControlToClientArea = false;
            this.layoutControlItem43.Location = new System.Drawing.Point(0, 75);
            this.layoutControlItem43.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem43.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem43.Name = "layoutControlItem43";
            this.layoutControlItem43.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem43.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem43.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem43.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem43.TextVisible = false;
            // 
            // layoutControlItem44
            // 
            this.layoutControlItem44.Control = this.colorPickEdit5;
            this.layoutControlItem44.Location = new System.Drawing.Point(150, 75);
            this.layoutControlItem44.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem44.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem44.Name = "layoutControlItem44";
            this.layoutControlItem44.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem44.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem44.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem44.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem44.TextVisible = false;
            // 
            // spinEdit5
            // 
            this.spinEdit5.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit5.Location = new System.Drawing.Point(152, 719);
            this.spinEdit5.Name = "spinEdit5";
            editorButtonImageOptions5.EnableTransparency = false;
            this.spinEdit5.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo, "0", -1, true, true, false, editorButtonImageOptions5, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject17, serializableAppearanceObject18, serializableAppearanceObject19, serializableAppearanceObject20, "", null, null, CYMENEX.Utils.ToolTipAnchor.Default)});
            this.spinEdit5.Properties.IsFloatValue = false;
            this.spinEdit5.Properties.Mask.EditMask = "N00";
            this.spinEdit5.Size = new System.Drawing.Size(119, 20);
            this.spinEdit5.StyleController = this.layoutControl1;
            this.spinEdit5.TabIndex = 49;
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.Options.UseTextOptions = true;
            this.labelControl21.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.labelControl21.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl21.AutoEllipsis = true;
            this.labelControl21.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl21.Location = new System.Drawing.Point(12, 719);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(136, 20);
            this.labelControl21.StyleController = this.layoutControl1;
            this.labelControl21.TabIndex = 48;
            this.labelControl21.Text = "Border Thickness:";
            // 
            // layoutControlItem45
            // 
            this.layoutControlItem45.Control = this.labelControl21;
            this.layoutControlItem45.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem45.FillControlToClientArea = false;
            this.layoutControlItem45.Location = new System.Drawing.Point(0, 101);
            this.layoutControlItem45.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem45.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem45.Name = "layoutControlItem45";
            this.layoutControlItem45.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem45.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem45.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem45.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem45.TextVisible = false;
            // 
            // layoutControlItem46
            // 
            this.layoutControlItem46.Control = this.spinEdit5;
            this.layoutControlItem46.Location = new System.Drawing.Point(150, 101);
            this.layoutControlItem46.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem46.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem46.Name = "layoutControlItem46";
            this.layoutControlItem46.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem46.Size = new System.Drawing.Size(133, 26);
            this.layoutControlItem46.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem46.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem46.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 742);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(283, 10);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // BoxPlotSeriesViewOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.layoutControl1);
            this.Name = "BoxPlotSeriesViewOptionsControl";
            propertyLink1.Editor = this.spinEdit1;
            propertyLink1.PropertyName = "BoxWidth";
            propertyLink1.PropertyType = typeof(double);
            propertyLink1.TitleControl = this.labelControl6;
            propertyLink2.Editor = this.checkEdit2;
            propertyLink2.PropertyFullName = new string[] {
            "Border",
            "Visibility"};
            propertyLink2.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink2.TitleControl = this.labelControl19;
            propertyLink3.Editor = this.colorPickEdit5;
            propertyLink3.PropertyFullName = new string[] {
            "Border",
            "Color"};
            propertyLink3.PropertyType = typeof(System.Drawing.Color);
            propertyLink3.TitleControl = this.labelControl20;
            propertyLink4.Editor = this.spinEdit5;
            propertyLink4.PropertyFullName = new string[] {
            "Border",
            "Thickness"};
            propertyLink4.PropertyType = typeof(int);
            propertyLink4.TitleControl = this.labelControl21;
            propertyLink5.Editor = this.comboBoxEdit1;
            propertyLink5.PropertyFullName = new string[] {
            "FillStyle",
            "FillMode"};
            propertyLink5.PropertyType = typeof(CYMENEX.XtraCharts.FillMode);
            propertyLink5.TitleControl = this.labelControl7;
            propertyLink6.Editor = this.comboBoxEdit2;
            propertyLink6.PropertyFullName = new string[] {
            "FillStyle",
            "HatchFillOptionsModel",
            "HatchStyle"};
            propertyLink6.PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle);
            propertyLink6.TitleControl = this.labelControl8;
            propertyLink7.Editor = this.colorPickEdit2;
            propertyLink7.PropertyFullName = new string[] {
            "FillStyle",
            "HatchFillOptionsModel",
            "Color2"};
            propertyLink7.PropertyType = typeof(System.Drawing.Color);
            propertyLink7.TitleControl = this.labelControl9;
            propertyLink8.Editor = this.comboBoxEdit3;
            propertyLink8.PropertyFullName = new string[] {
            "FillStyle",
            "RectangleGradientFillOptionsModel",
            "GradientMode"};
            propertyLink8.PropertyType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            propertyLink8.TitleControl = this.labelControl10;
            propertyLink9.Editor = this.colorPickEdit3;
            propertyLink9.PropertyFullName = new string[] {
            "FillStyle",
            "RectangleGradientFillOptionsModel",
            "Color2"};
            propertyLink9.PropertyType = typeof(System.Drawing.Color);
            propertyLink9.TitleControl = this.labelControl11;
            propertyLink10.Editor = this.comboBoxEdit4;
            propertyLink10.PropertyFullName = new string[] {
            "FillStyle",
            "PolygonGradientFillOptionsModel",
            "GradientMode"};
            propertyLink10.PropertyType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            propertyLink10.TitleControl = this.labelControl12;
            propertyLink11.Editor = this.colorPickEdit4;
            propertyLink11.PropertyFullName = new string[] {
            "FillStyle",
            "PolygonGradientFillOptionsModel",
            "Color2"};
            propertyLink11.PropertyType = typeof(System.Drawing.Color);
            propertyLink11.TitleControl = this.labelControl13;
            propertyLink12.Editor = this.spinEdit2;
            propertyLink12.PropertyName = "LineThickness";
            propertyLink12.PropertyType = typeof(int);
            propertyLink12.TitleControl = this.labelControl14;
            propertyLink13.Editor = this.spinEdit3;
            propertyLink13.PropertyName = "OutlierMarkerSize";
            propertyLink13.PropertyType = typeof(int);
            propertyLink13.TitleControl = this.labelControl15;
            propertyLink14.Editor = this.comboBoxEdit5;
            propertyLink14.PropertyName = "OutlierMarkerKind";
            propertyLink14.PropertyType = typeof(CYMENEX.XtraCharts.MarkerKind);
            propertyLink14.TitleControl = this.labelControl16;
            propertyLink15.Editor = this.spinEdit4;
            propertyLink15.PropertyName = "MeanMarkerSize";
            propertyLink15.PropertyType = typeof(int);
            propertyLink15.TitleControl = this.labelControl17;
            propertyLink16.Editor = this.comboBoxEdit6;
            propertyLink16.PropertyName = "MeanMarkerKind";
            propertyLink16.PropertyType = typeof(CYMENEX.XtraCharts.MarkerKind);
            propertyLink16.TitleControl = this.labelControl18;
            propertyLink17.Editor = this.checkEdit1;
            propertyLink17.PropertyName = "ColorEach";
            propertyLink17.PropertyType = typeof(bool);
            propertyLink17.TitleControl = this.labelControl1;
            propertyLink18.Editor = this.colorPickEdit1;
            propertyLink18.PropertyName = "Color";
            propertyLink18.PropertyType = typeof(System.Drawing.Color);
            propertyLink18.TitleControl = this.labelControl5;
            propertyLink19.Editor = this.paneControl1;
            propertyLink19.PropertyName = "Pane";
            propertyLink19.PropertyType = typeof(CYMENEX.XtraCharts.Designer.Native.XYDiagramPaneBaseModel);
            propertyLink19.TitleControl = this.labelControl2;
            propertyLink20.Editor = this.axisControl1;
            propertyLink20.PropertyName = "AxisX";
            propertyLink20.PropertyType = typeof(CYMENEX.XtraCharts.Designer.Native.AxisXBaseModel);
            propertyLink20.TitleControl = this.labelControl3;
            propertyLink21.Editor = this.axisControl2;
            propertyLink21.PropertyName = "AxisY";
            propertyLink21.PropertyType = typeof(CYMENEX.XtraCharts.Designer.Native.AxisYBaseModel);
            propertyLink21.TitleControl = this.labelControl4;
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
            this.PropertyLinks.Add(propertyLink17);
            this.PropertyLinks.Add(propertyLink18);
            this.PropertyLinks.Add(propertyLink19);
            this.PropertyLinks.Add(propertyLink20);
            this.PropertyLinks.Add(propertyLink21);
            this.Size = new System.Drawing.Size(300, 669);
            this.Titles.Add(this.titleElement1);
            this.Titles.Add(this.titleElement2);
            this.Titles.Add(this.titleElement3);
            this.Titles.Add(this.titleElement4);
            ((System.ComponentModel.ISupportInitialize)(this.uiOptionsBuilder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BorderGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
