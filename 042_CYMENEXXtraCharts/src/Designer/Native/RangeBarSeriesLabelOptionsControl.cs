/*
 * Provides a designer panel for editing range bar series label settings, laid out as rows of a
 * label beside an editor, with each editor bound to a property of the label model through a
 * property link. InitializeComponent builds the rows and links. The constructor then adds
 * dependence rules, so visibility and fill-mode values decide which dependent editors are active
 * or shown. Some rules read the Model property, so a model of the bound type is expected by the
 * time they are evaluated.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Utils;
    using CYMENEX.XtraCharts.Native;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraLayout;

    /// <summary>
    /// The control is kept out of the toolbox and serialized by the named chart item serializer.
    /// ModelBinding ties it to the range bar label model type, which is the type Model casts to.
    /// </summary>
    [ToolboxItem(false), DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [ModelBinding(typeof(RangeBarSeriesLabelModel))]
    public class RangeBarSeriesLabelOptionsControl : ElementsOptionsControlBase {
        private IContainer components;
        private UIOptionsBuilder uiOptionsBuilder1;
        private LayoutControl layoutControl1;
        private TitleElement titleElement1;
        private LabelControl labelControl1;
        private CheckEdit checkEdit1;
        private LabelControl labelControl2;
        private ComboBoxEdit comboBoxEdit1;
        private LabelControl labelControl3;
        private ComboBoxEdit comboBoxEdit2;
        private LabelControl labelControl4;
        private SpinEdit spinEdit1;
        private LabelControl labelControl5;
        private CheckEdit checkEdit2;
        private TitleElement titleElement2;
        private LabelControl labelControl6;
        private PatternControl patternControl1;
        private LabelControl labelControl7;
        private ComboBoxEdit comboBoxEdit3;
        private LabelControl labelControl8;
        private ComboBoxEdit comboBoxEdit4;
        private TitleElement titleElement3;
        private LabelControl labelControl9;
        private ColorPickEdit colorPickEdit1;
        private LabelControl labelControl10;
        private ColorPickEdit colorPickEdit2;
        private LabelControl labelControl11;
        private ComboBoxEdit comboBoxEdit5;
        private LabelControl labelControl12;
        private ComboBoxEdit comboBoxEdit6;
        private LabelControl labelControl13;
        private ColorPickEdit colorPickEdit3;
        private LabelControl labelControl14;
        private ComboBoxEdit comboBoxEdit7;
        private LabelControl labelControl15;
        private ColorPickEdit colorPickEdit4;
        private LabelControl labelControl16;
        private ComboBoxEdit comboBoxEdit8;
        private LabelControl labelControl17;
        private ColorPickEdit colorPickEdit5;
        private TitleElement titleElement4;
        private LabelControl labelControl18;
        private CheckEdit checkEdit3;
        private LabelControl labelControl19;
        private ColorPickEdit colorPickEdit6;
        private LabelControl labelControl20;
        private SpinEdit spinEdit2;
        /// <summary>
        /// Root of the layout tree: it stacks the four sections and a trailing empty space
        /// vertically, with zero padding.
        /// </summary>
        private LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// First section, 168 high: a 27-high title, an 11-high separator and five 26-high rows
        /// (27+11+130).
        /// </summary>
        private LayoutControlGroup GeneralGroup;
        private LayoutControlItem layoutControlItem1;
        private SimpleSeparator simpleSeparator1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlItem layoutControlItem11;
        /// <summary>
        /// Text options section, 128 high: a 39-high title row (24 pixels of top padding), an
        /// 11-high separator and three 26-high rows (39+11+78).
        /// </summary>
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem12;
        private SimpleSeparator simpleSeparator2;
        private LayoutControlItem layoutControlItem13;
        private LayoutControlItem layoutControlItem14;
        private LayoutControlItem layoutControlItem15;
        private LayoutControlItem layoutControlItem16;
        private LayoutControlItem layoutControlItem17;
        private LayoutControlItem layoutControlItem18;
        /// <summary>
        /// Appearance section, 284 high (39+11 plus nine 26-high rows); the fill-mode rules show or
        /// hide its hatch and gradient rows.
        /// </summary>
        private LayoutControlGroup AppearanceGroup;
        private LayoutControlItem layoutControlItem19;
        private SimpleSeparator simpleSeparator3;
        private LayoutControlItem layoutControlItem20;
        private LayoutControlItem layoutControlItem21;
        private LayoutControlItem layoutControlItem22;
        private LayoutControlItem layoutControlItem23;
        private LayoutControlItem layoutControlItem24;
        private LayoutControlItem layoutControlItem25;
        private LayoutControlItem layoutControlItem26;
        private LayoutControlItem layoutControlItem27;
        private LayoutControlItem layoutControlItem28;
        private LayoutControlItem layoutControlItem29;
        private LayoutControlItem layoutControlItem30;
        private LayoutControlItem layoutControlItem31;
        private LayoutControlItem layoutControlItem32;
        private LayoutControlItem layoutControlItem33;
        private LayoutControlItem layoutControlItem34;
        private LayoutControlItem layoutControlItem35;
        private LayoutControlItem layoutControlItem36;
        private LayoutControlItem layoutControlItem37;
        private LayoutControlGroup BorderGroup;
        private LayoutControlItem layoutControlItem38;
        private SimpleSeparator simpleSeparator4;
        private LayoutControlItem layoutControlItem39;
        private LayoutControlItem layoutControlItem40;
        private LayoutControlItem layoutControlItem41;
        private LayoutControlItem layoutControlItem42;
        private LayoutControlItem layoutControlItem43;
        private LayoutControlItem layoutControlItem44;
        /// <summary>
        /// Starts at y 708 and is 40 high, so the items cover the full 748-pixel root.
        /// </summary>
        private EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Casts the base model on every read: a model of another type throws InvalidCastException,
        /// and a null base model yields null.
        /// </summary>
        private RangeBarSeriesLabelModel Model { get { return (RangeBarSeriesLabelModel)base.Model; } }
        public RangeBarSeriesLabelOptionsControl() {
            // Runs first so the editors and property links exist before rules are added for their
            // property paths.
            InitializeComponent();
            // Border color and thickness each depend on two sources, so each gets a rule here and
            // another from LabelsVisibility below, and each predicate reads the other value from
            // Model. Either change then gives the same result. With labels True and border Default
            // the result is true; with border False, or labels Default, it is false.
            this.AddDependence<DefaultBoolean>("Border.Visibility", "Border.Color", visibility => visibility != DefaultBoolean.False && Model.LabelsVisibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("Border.Visibility", "Border.Thickness", visibility => visibility != DefaultBoolean.False && Model.LabelsVisibility == DefaultBoolean.True);
            // LabelsVisibility passes only when it is exactly True, so Default counts as off. The
            // border rules test against False, so for them Default counts as on.
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "Kind", visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "Position", visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "Indent", visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "TextColor", visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "BackColor", visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Visibility", visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Color", visibility => visibility == DefaultBoolean.True && Model.Border.Visibility != DefaultBoolean.False);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Thickness", visibility => visibility == DefaultBoolean.True && Model.Border.Visibility != DefaultBoolean.False);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "FillStyle.FillMode", visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "LineVisibility", visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "TextPattern", visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "TextOrientation", visibility => visibility == DefaultBoolean.True);
            this.AddDependence<DefaultBoolean>("LabelsVisibility", "TextAlignment", visibility => visibility == DefaultBoolean.True);
            // With EditorActivity.Visible the fill mode decides what is shown. Hatch shows the
            // hatch style and its second color, Gradient shows the rectangle gradient mode and its
            // second color, and Empty or Solid shows neither.
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle", EditorActivity.Visible, fillMode => fillMode == FillMode.Hatch);
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2", EditorActivity.Visible, fillMode => fillMode == FillMode.Hatch);
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode", EditorActivity.Visible, fillMode => fillMode == FillMode.Gradient);
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2", EditorActivity.Visible, fillMode => fillMode == FillMode.Gradient);
            // These predicates return false for every fill mode, including Gradient, so both
            // polygon gradient editors fail their condition.
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode", EditorActivity.Visible, fillMode => false);
            this.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2", EditorActivity.Visible, fillMode => false);
        }
        /// <summary>
        /// Disposes the container only on the explicit dispose path and only when one exists;
        /// base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Wraps all setup in BeginInit/EndInit and suspended layout, so layout runs once at the
        /// end. It places the sections at y 0, 168, 296 and 580. Each row pairs a 150-wide label
        /// item with a 150-wide editor item. It then links each editor to a property, given as a
        /// top-level name or as a path such as FillStyle, HatchFillOptionsModel, HatchStyle. These
        /// links go into PropertyLinks, and the four titles into Titles.
        /// </summary>
        private void InitializeComponent() {
            EnumElementPresentation kindPresentation1 = new EnumElementPresentation();
            EnumElementPresentation kindPresentation2 = new EnumElementPresentation();
            EnumElementPresentation kindPresentation3 = new EnumElementPresentation();
            EnumElementPresentation kindPresentation4 = new EnumElementPresentation();
            EnumElementPresentation positionPresentation1 = new EnumElementPresentation();
            EnumElementPresentation positionPresentation2 = new EnumElementPresentation();
            EnumElementPresentation positionPresentation3 = new EnumElementPresentation();
            SerializableAppearanceObject spinButtonAppearance1 = new SerializableAppearanceObject();
            EnumElementPresentation orientationPresentation1 = new EnumElementPresentation();
            EnumElementPresentation orientationPresentation2 = new EnumElementPresentation();
            EnumElementPresentation orientationPresentation3 = new EnumElementPresentation();
            EnumElementPresentation alignmentPresentation1 = new EnumElementPresentation();
            EnumElementPresentation alignmentPresentation2 = new EnumElementPresentation();
            EnumElementPresentation alignmentPresentation3 = new EnumElementPresentation();
            EnumElementPresentation fillModePresentation1 = new EnumElementPresentation();
            EnumElementPresentation fillModePresentation2 = new EnumElementPresentation();
            EnumElementPresentation fillModePresentation3 = new EnumElementPresentation();
            EnumElementPresentation fillModePresentation4 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation1 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation2 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation3 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation4 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation5 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation6 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation7 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation8 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation9 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation10 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation11 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation12 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation13 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation14 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation15 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation16 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation17 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation18 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation19 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation20 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation21 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation22 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation23 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation24 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation25 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation26 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation27 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation28 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation29 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation30 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation31 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation32 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation33 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation34 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation35 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation36 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation37 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation38 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation39 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation40 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation41 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation42 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation43 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation44 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation45 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation46 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation47 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation48 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation49 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation50 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation51 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation52 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation53 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation54 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation55 = new EnumElementPresentation();
            EnumElementPresentation hatchStylePresentation56 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation1 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation2 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation3 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation4 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation5 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation6 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation7 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation8 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation9 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation10 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation11 = new EnumElementPresentation();
            EnumElementPresentation rectangleGradientPresentation12 = new EnumElementPresentation();
            EnumElementPresentation polygonGradientPresentation1 = new EnumElementPresentation();
            EnumElementPresentation polygonGradientPresentation2 = new EnumElementPresentation();
            EnumElementPresentation polygonGradientPresentation3 = new EnumElementPresentation();
            EnumElementPresentation polygonGradientPresentation4 = new EnumElementPresentation();
            EnumElementPresentation polygonGradientPresentation5 = new EnumElementPresentation();
            EnumElementPresentation polygonGradientPresentation6 = new EnumElementPresentation();
            EnumElementPresentation polygonGradientPresentation7 = new EnumElementPresentation();
            EnumElementPresentation polygonGradientPresentation8 = new EnumElementPresentation();
            EnumElementPresentation polygonGradientPresentation9 = new EnumElementPresentation();
            EnumElementPresentation polygonGradientPresentation10 = new EnumElementPresentation();
            SerializableAppearanceObject spinButtonAppearance2 = new SerializableAppearanceObject();
            PropertyLink kindLink = new PropertyLink();
            PropertyLink positionLink = new PropertyLink();
            PropertyLink indentLink = new PropertyLink();
            PropertyLink labelsVisibilityLink = new PropertyLink();
            PropertyLink textColorLink = new PropertyLink();
            PropertyLink backColorLink = new PropertyLink();
            PropertyLink borderVisibilityLink = new PropertyLink();
            PropertyLink borderColorLink = new PropertyLink();
            PropertyLink borderThicknessLink = new PropertyLink();
            PropertyLink fillModeLink = new PropertyLink();
            PropertyLink hatchStyleLink = new PropertyLink();
            PropertyLink hatchColor2Link = new PropertyLink();
            PropertyLink rectangleGradientModeLink = new PropertyLink();
            PropertyLink rectangleColor2Link = new PropertyLink();
            PropertyLink polygonGradientModeLink = new PropertyLink();
            PropertyLink polygonColor2Link = new PropertyLink();
            PropertyLink lineVisibilityLink = new PropertyLink();
            PropertyLink textPatternLink = new PropertyLink();
            PropertyLink textOrientationLink = new PropertyLink();
            PropertyLink textAlignmentLink = new PropertyLink();
            uiOptionsBuilder1 = new UIOptionsBuilder();
            layoutControl1 = new LayoutControl();
            layoutControlGroup1 = new LayoutControlGroup();
            GeneralGroup = new LayoutControlGroup();
            titleElement1 = new TitleElement();
            layoutControlItem1 = new LayoutControlItem();
            simpleSeparator1 = new SimpleSeparator();
            checkEdit1 = new CheckEdit();
            labelControl1 = new LabelControl();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            comboBoxEdit1 = new ComboBoxEdit();
            labelControl2 = new LabelControl();
            layoutControlItem4 = new LayoutControlItem();
            layoutControlItem5 = new LayoutControlItem();
            comboBoxEdit2 = new ComboBoxEdit();
            labelControl3 = new LabelControl();
            layoutControlItem6 = new LayoutControlItem();
            layoutControlItem7 = new LayoutControlItem();
            spinEdit1 = new SpinEdit();
            labelControl4 = new LabelControl();
            layoutControlItem8 = new LayoutControlItem();
            layoutControlItem9 = new LayoutControlItem();
            checkEdit2 = new CheckEdit();
            labelControl5 = new LabelControl();
            layoutControlItem10 = new LayoutControlItem();
            layoutControlItem11 = new LayoutControlItem();
            layoutControlGroup2 = new LayoutControlGroup();
            titleElement2 = new TitleElement();
            layoutControlItem12 = new LayoutControlItem();
            simpleSeparator2 = new SimpleSeparator();
            patternControl1 = new PatternControl();
            labelControl6 = new LabelControl();
            layoutControlItem13 = new LayoutControlItem();
            layoutControlItem14 = new LayoutControlItem();
            comboBoxEdit3 = new ComboBoxEdit();
            labelControl7 = new LabelControl();
            layoutControlItem15 = new LayoutControlItem();
            layoutControlItem16 = new LayoutControlItem();
            comboBoxEdit4 = new ComboBoxEdit();
            labelControl8 = new LabelControl();
            layoutControlItem17 = new LayoutControlItem();
            layoutControlItem18 = new LayoutControlItem();
            AppearanceGroup = new LayoutControlGroup();
            titleElement3 = new TitleElement();
            layoutControlItem19 = new LayoutControlItem();
            simpleSeparator3 = new SimpleSeparator();
            colorPickEdit1 = new ColorPickEdit();
            labelControl9 = new LabelControl();
            layoutControlItem20 = new LayoutControlItem();
            layoutControlItem21 = new LayoutControlItem();
            colorPickEdit2 = new ColorPickEdit();
            labelControl10 = new LabelControl();
            layoutControlItem22 = new LayoutControlItem();
            layoutControlItem23 = new LayoutControlItem();
            comboBoxEdit5 = new ComboBoxEdit();
            labelControl11 = new LabelControl();
            layoutControlItem24 = new LayoutControlItem();
            layoutControlItem25 = new LayoutControlItem();
            comboBoxEdit6 = new ComboBoxEdit();
            labelControl12 = new LabelControl();
            layoutControlItem26 = new LayoutControlItem();
            layoutControlItem27 = new LayoutControlItem();
            colorPickEdit3 = new ColorPickEdit();
            labelControl13 = new LabelControl();
            layoutControlItem28 = new LayoutControlItem();
            layoutControlItem29 = new LayoutControlItem();
            comboBoxEdit7 = new ComboBoxEdit();
            labelControl14 = new LabelControl();
            layoutControlItem30 = new LayoutControlItem();
            layoutControlItem31 = new LayoutControlItem();
            colorPickEdit4 = new ColorPickEdit();
            labelControl15 = new LabelControl();
            layoutControlItem32 = new LayoutControlItem();
            layoutControlItem33 = new LayoutControlItem();
            comboBoxEdit8 = new ComboBoxEdit();
            labelControl16 = new LabelControl();
            layoutControlItem34 = new LayoutControlItem();
            layoutControlItem35 = new LayoutControlItem();
            colorPickEdit5 = new ColorPickEdit();
            labelControl17 = new LabelControl();
            layoutControlItem36 = new LayoutControlItem();
            layoutControlItem37 = new LayoutControlItem();
            BorderGroup = new LayoutControlGroup();
            titleElement4 = new TitleElement();
            layoutControlItem38 = new LayoutControlItem();
            simpleSeparator4 = new SimpleSeparator();
            checkEdit3 = new CheckEdit();
            labelControl18 = new LabelControl();
            layoutControlItem39 = new LayoutControlItem();
            layoutControlItem40 = new LayoutControlItem();
            colorPickEdit6 = new ColorPickEdit();
            labelControl19 = new LabelControl();
            layoutControlItem41 = new LayoutControlItem();
            layoutControlItem42 = new LayoutControlItem();
            spinEdit2 = new SpinEdit();
            labelControl20 = new LabelControl();
            layoutControlItem43 = new LayoutControlItem();
            layoutControlItem44 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            ((ISupportInitialize)uiOptionsBuilder1).BeginInit();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)GeneralGroup).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)simpleSeparator1).BeginInit();
            ((ISupportInitialize)checkEdit1.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)comboBoxEdit1.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            ((ISupportInitialize)comboBoxEdit2.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem6).BeginInit();
            ((ISupportInitialize)layoutControlItem7).BeginInit();
            ((ISupportInitialize)spinEdit1.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem8).BeginInit();
            ((ISupportInitialize)layoutControlItem9).BeginInit();
            ((ISupportInitialize)checkEdit2.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem10).BeginInit();
            ((ISupportInitialize)layoutControlItem11).BeginInit();
            ((ISupportInitialize)layoutControlGroup2).BeginInit();
            ((ISupportInitialize)layoutControlItem12).BeginInit();
            ((ISupportInitialize)simpleSeparator2).BeginInit();
            ((ISupportInitialize)patternControl1.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem13).BeginInit();
            ((ISupportInitialize)layoutControlItem14).BeginInit();
            ((ISupportInitialize)comboBoxEdit3.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem15).BeginInit();
            ((ISupportInitialize)layoutControlItem16).BeginInit();
            ((ISupportInitialize)comboBoxEdit4.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem17).BeginInit();
            ((ISupportInitialize)layoutControlItem18).BeginInit();
            ((ISupportInitialize)AppearanceGroup).BeginInit();
            ((ISupportInitialize)layoutControlItem19).BeginInit();
            ((ISupportInitialize)simpleSeparator3).BeginInit();
            ((ISupportInitialize)colorPickEdit1.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem20).BeginInit();
            ((ISupportInitialize)layoutControlItem21).BeginInit();
            ((ISupportInitialize)colorPickEdit2.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem22).BeginInit();
            ((ISupportInitialize)layoutControlItem23).BeginInit();
            ((ISupportInitialize)comboBoxEdit5.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem24).BeginInit();
            ((ISupportInitialize)layoutControlItem25).BeginInit();
            ((ISupportInitialize)comboBoxEdit6.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem26).BeginInit();
            ((ISupportInitialize)layoutControlItem27).BeginInit();
            ((ISupportInitialize)colorPickEdit3.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem28).BeginInit();
            ((ISupportInitialize)layoutControlItem29).BeginInit();
            ((ISupportInitialize)comboBoxEdit7.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem30).BeginInit();
            ((ISupportInitialize)layoutControlItem31).BeginInit();
            ((ISupportInitialize)colorPickEdit4.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem32).BeginInit();
            ((ISupportInitialize)layoutControlItem33).BeginInit();
            ((ISupportInitialize)comboBoxEdit8.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem34).BeginInit();
            ((ISupportInitialize)layoutControlItem35).BeginInit();
            ((ISupportInitialize)colorPickEdit5.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem36).BeginInit();
            ((ISupportInitialize)layoutControlItem37).BeginInit();
            ((ISupportInitialize)BorderGroup).BeginInit();
            ((ISupportInitialize)layoutControlItem38).BeginInit();
            ((ISupportInitialize)simpleSeparator4).BeginInit();
            ((ISupportInitialize)checkEdit3.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem39).BeginInit();
            ((ISupportInitialize)layoutControlItem40).BeginInit();
            ((ISupportInitialize)colorPickEdit6.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem41).BeginInit();
            ((ISupportInitialize)layoutControlItem42).BeginInit();
            ((ISupportInitialize)spinEdit2.Properties).BeginInit();
            ((ISupportInitialize)layoutControlItem43).BeginInit();
            ((ISupportInitialize)layoutControlItem44).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(titleElement1);
            layoutControl1.Controls.Add(labelControl1);
            layoutControl1.Controls.Add(checkEdit1);
            layoutControl1.Controls.Add(labelControl2);
            layoutControl1.Controls.Add(comboBoxEdit1);
            layoutControl1.Controls.Add(labelControl3);
            layoutControl1.Controls.Add(comboBoxEdit2);
            layoutControl1.Controls.Add(labelControl4);
            layoutControl1.Controls.Add(spinEdit1);
            layoutControl1.Controls.Add(labelControl5);
            layoutControl1.Controls.Add(checkEdit2);
            layoutControl1.Controls.Add(titleElement2);
            layoutControl1.Controls.Add(labelControl6);
            layoutControl1.Controls.Add(patternControl1);
            layoutControl1.Controls.Add(labelControl7);
            layoutControl1.Controls.Add(comboBoxEdit3);
            layoutControl1.Controls.Add(labelControl8);
            layoutControl1.Controls.Add(comboBoxEdit4);
            layoutControl1.Controls.Add(titleElement3);
            layoutControl1.Controls.Add(labelControl9);
            layoutControl1.Controls.Add(colorPickEdit1);
            layoutControl1.Controls.Add(labelControl10);
            layoutControl1.Controls.Add(colorPickEdit2);
            layoutControl1.Controls.Add(labelControl11);
            layoutControl1.Controls.Add(comboBoxEdit5);
            layoutControl1.Controls.Add(labelControl12);
            layoutControl1.Controls.Add(comboBoxEdit6);
            layoutControl1.Controls.Add(labelControl13);
            layoutControl1.Controls.Add(colorPickEdit3);
            layoutControl1.Controls.Add(labelControl14);
            layoutControl1.Controls.Add(comboBoxEdit7);
            layoutControl1.Controls.Add(labelControl15);
            layoutControl1.Controls.Add(colorPickEdit4);
            layoutControl1.Controls.Add(labelControl16);
            layoutControl1.Controls.Add(comboBoxEdit8);
            layoutControl1.Controls.Add(labelControl17);
            layoutControl1.Controls.Add(colorPickEdit5);
            layoutControl1.Controls.Add(titleElement4);
            layoutControl1.Controls.Add(labelControl18);
            layoutControl1.Controls.Add(checkEdit3);
            layoutControl1.Controls.Add(labelControl19);
            layoutControl1.Controls.Add(colorPickEdit6);
            layoutControl1.Controls.Add(labelControl20);
            layoutControl1.Controls.Add(spinEdit2);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(300, 748);
            layoutControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { GeneralGroup, layoutControlGroup2, AppearanceGroup, BorderGroup, emptySpaceItem1 });
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(300, 748);
            layoutControlGroup1.TextVisible = false;
            // 
            // GeneralGroup
            // 
            GeneralGroup.GroupBordersVisible = false;
            GeneralGroup.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, simpleSeparator1, layoutControlItem2, layoutControlItem3, layoutControlItem4, layoutControlItem5, layoutControlItem6, layoutControlItem7, layoutControlItem8, layoutControlItem9, layoutControlItem10, layoutControlItem11 });
            GeneralGroup.Location = new Point(0, 0);
            GeneralGroup.Name = "GeneralGroup";
            GeneralGroup.Size = new Size(300, 168);
            // 
            // titleElement1
            // 
            titleElement1.AllowHtmlString = true;
            titleElement1.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            titleElement1.Appearance.Options.UseFont = true;
            titleElement1.Location = new Point(12, 12);
            titleElement1.Margin = new System.Windows.Forms.Padding(0);
            titleElement1.Name = "titleElement1";
            titleElement1.Size = new Size(286, 13);
            titleElement1.StyleController = layoutControl1;
            titleElement1.TabIndex = 4;
            titleElement1.Text = "GENERAL";
            titleElement1.Title = "GENERAL";
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = titleElement1;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.MaxSize = new Size(0, 27);
            layoutControlItem1.MinSize = new Size(40, 27);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
            layoutControlItem1.Size = new Size(300, 27);
            layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            simpleSeparator1.AllowHotTrack = false;
            simpleSeparator1.Location = new Point(0, 27);
            simpleSeparator1.Name = "simpleSeparator1";
            simpleSeparator1.Size = new Size(300, 11);
            simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit1
            // 
            checkEdit1.Location = new Point(152, 41);
            checkEdit1.Name = "checkEdit1";
            checkEdit1.Properties.AllowGrayed = true;
            checkEdit1.Properties.Caption = "";
            checkEdit1.Size = new Size(136, 19);
            checkEdit1.StyleController = layoutControl1;
            checkEdit1.TabIndex = 6;
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl1.AutoEllipsis = true;
            labelControl1.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl1.Location = new Point(12, 41);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new Size(136, 20);
            labelControl1.StyleController = layoutControl1;
            labelControl1.TabIndex = 5;
            labelControl1.Text = "Visibility:";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = labelControl1;
            layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem2.FillControlToClientArea = false;
            layoutControlItem2.Location = new Point(0, 38);
            layoutControlItem2.MaxSize = new Size(150, 0);
            layoutControlItem2.MinSize = new Size(150, 1);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem2.Size = new Size(150, 26);
            layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = checkEdit1;
            layoutControlItem3.Location = new Point(150, 38);
            layoutControlItem3.MaxSize = new Size(0, 26);
            layoutControlItem3.MinSize = new Size(75, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem3.Size = new Size(150, 26);
            layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // comboBoxEdit1
            // 
            kindPresentation1.EnumType = typeof(RangeBarLabelKind);
            kindPresentation1.Name = "OneLabel";
            kindPresentation1.Value = RangeBarLabelKind.OneLabel;
            comboBoxEdit1.EditValue = kindPresentation1;
            comboBoxEdit1.Location = new Point(152, 67);
            comboBoxEdit1.Name = "comboBoxEdit1";
            comboBoxEdit1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            kindPresentation2.EnumType = typeof(RangeBarLabelKind);
            kindPresentation2.Name = "TwoLabels";
            kindPresentation2.Value = RangeBarLabelKind.TwoLabels;
            kindPresentation3.EnumType = typeof(RangeBarLabelKind);
            kindPresentation3.Name = "MaxValueLabel";
            kindPresentation3.Value = RangeBarLabelKind.MaxValueLabel;
            kindPresentation4.EnumType = typeof(RangeBarLabelKind);
            kindPresentation4.Name = "MinValueLabel";
            kindPresentation4.Value = RangeBarLabelKind.MinValueLabel;
            comboBoxEdit1.Properties.Items.AddRange(new object[] { kindPresentation1, kindPresentation2, kindPresentation3, kindPresentation4 });
            comboBoxEdit1.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            comboBoxEdit1.Size = new Size(136, 20);
            comboBoxEdit1.StyleController = layoutControl1;
            comboBoxEdit1.TabIndex = 8;
            comboBoxEdit1.Tag = "Kind";
            // 
            // labelControl2
            // 
            labelControl2.Appearance.Options.UseTextOptions = true;
            labelControl2.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl2.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl2.AutoEllipsis = true;
            labelControl2.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl2.Location = new Point(12, 67);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new Size(136, 20);
            labelControl2.StyleController = layoutControl1;
            labelControl2.TabIndex = 7;
            labelControl2.Text = "Kind:";
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = labelControl2;
            layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem4.FillControlToClientArea = false;
            layoutControlItem4.Location = new Point(0, 64);
            layoutControlItem4.MaxSize = new Size(150, 0);
            layoutControlItem4.MinSize = new Size(150, 1);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem4.Size = new Size(150, 26);
            layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = comboBoxEdit1;
            layoutControlItem5.Location = new Point(150, 64);
            layoutControlItem5.MaxSize = new Size(0, 26);
            layoutControlItem5.MinSize = new Size(75, 26);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem5.Size = new Size(150, 26);
            layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // comboBoxEdit2
            // 
            positionPresentation1.EnumType = typeof(RangeBarLabelPosition);
            positionPresentation1.Name = "Outside";
            positionPresentation1.Value = RangeBarLabelPosition.Outside;
            comboBoxEdit2.EditValue = positionPresentation1;
            comboBoxEdit2.Location = new Point(152, 93);
            comboBoxEdit2.Name = "comboBoxEdit2";
            comboBoxEdit2.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            positionPresentation2.EnumType = typeof(RangeBarLabelPosition);
            positionPresentation2.Name = "Inside";
            positionPresentation2.Value = RangeBarLabelPosition.Inside;
            positionPresentation3.EnumType = typeof(RangeBarLabelPosition);
            positionPresentation3.Name = "Center";
            positionPresentation3.Value = RangeBarLabelPosition.Center;
            comboBoxEdit2.Properties.Items.AddRange(new object[] { positionPresentation1, positionPresentation2, positionPresentation3 });
            comboBoxEdit2.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            comboBoxEdit2.Size = new Size(136, 20);
            comboBoxEdit2.StyleController = layoutControl1;
            comboBoxEdit2.TabIndex = 10;
            comboBoxEdit2.Tag = "Position";
            // 
            // labelControl3
            // 
            labelControl3.Appearance.Options.UseTextOptions = true;
            labelControl3.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl3.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl3.AutoEllipsis = true;
            labelControl3.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl3.Location = new Point(12, 93);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new Size(136, 20);
            labelControl3.StyleController = layoutControl1;
            labelControl3.TabIndex = 9;
            labelControl3.Text = "Position:";
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = labelControl3;
            layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem6.FillControlToClientArea = false;
            layoutControlItem6.Location = new Point(0, 90);
            layoutControlItem6.MaxSize = new Size(150, 0);
            layoutControlItem6.MinSize = new Size(150, 1);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem6.Size = new Size(150, 26);
            layoutControlItem6.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem6.TextSize = new Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = comboBoxEdit2;
            layoutControlItem7.Location = new Point(150, 90);
            layoutControlItem7.MaxSize = new Size(0, 26);
            layoutControlItem7.MinSize = new Size(75, 26);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem7.Size = new Size(150, 26);
            layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem7.TextSize = new Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // spinEdit1
            // 
            spinEdit1.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            spinEdit1.Location = new Point(152, 119);
            spinEdit1.Name = "spinEdit1";
            spinEdit1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Glyph, "0", -1, true, true, false, ImageLocation.MiddleCenter, (Image)null, new KeyShortcut(Keys.None), spinButtonAppearance1, "", (object)null, (SuperToolTip)null, false) });
            spinEdit1.Properties.IsFloatValue = false;
            spinEdit1.Properties.Mask.EditMask = "N00";
            spinEdit1.Size = new Size(136, 20);
            spinEdit1.StyleController = layoutControl1;
            spinEdit1.TabIndex = 12;
            // 
            // labelControl4
            // 
            labelControl4.Appearance.Options.UseTextOptions = true;
            labelControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl4.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl4.AutoEllipsis = true;
            labelControl4.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl4.Location = new Point(12, 119);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new Size(136, 20);
            labelControl4.StyleController = layoutControl1;
            labelControl4.TabIndex = 11;
            labelControl4.Text = "Indent:";
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = labelControl4;
            layoutControlItem8.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem8.FillControlToClientArea = false;
            layoutControlItem8.Location = new Point(0, 116);
            layoutControlItem8.MaxSize = new Size(150, 0);
            layoutControlItem8.MinSize = new Size(150, 1);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem8.Size = new Size(150, 26);
            layoutControlItem8.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem8.TextSize = new Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = spinEdit1;
            layoutControlItem9.Location = new Point(150, 116);
            layoutControlItem9.MaxSize = new Size(0, 26);
            layoutControlItem9.MinSize = new Size(75, 26);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem9.Size = new Size(150, 26);
            layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem9.TextSize = new Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // checkEdit2
            // 
            checkEdit2.Location = new Point(152, 145);
            checkEdit2.Name = "checkEdit2";
            checkEdit2.Properties.AllowGrayed = true;
            checkEdit2.Properties.Caption = "";
            checkEdit2.Size = new Size(136, 19);
            checkEdit2.StyleController = layoutControl1;
            checkEdit2.TabIndex = 14;
            // 
            // labelControl5
            // 
            labelControl5.Appearance.Options.UseTextOptions = true;
            labelControl5.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl5.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl5.AutoEllipsis = true;
            labelControl5.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl5.Location = new Point(12, 145);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new Size(136, 20);
            labelControl5.StyleController = layoutControl1;
            labelControl5.TabIndex = 13;
            labelControl5.Text = "Line Visibility:";
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = labelControl5;
            layoutControlItem10.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem10.FillControlToClientArea = false;
            layoutControlItem10.Location = new Point(0, 142);
            layoutControlItem10.MaxSize = new Size(150, 0);
            layoutControlItem10.MinSize = new Size(150, 1);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem10.Size = new Size(150, 26);
            layoutControlItem10.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem10.TextSize = new Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = checkEdit2;
            layoutControlItem11.Location = new Point(150, 142);
            layoutControlItem11.MaxSize = new Size(0, 26);
            layoutControlItem11.MinSize = new Size(75, 26);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem11.Size = new Size(150, 26);
            layoutControlItem11.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem11.TextSize = new Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { layoutControlItem12, simpleSeparator2, layoutControlItem13, layoutControlItem14, layoutControlItem15, layoutControlItem16, layoutControlItem17, layoutControlItem18 });
            layoutControlGroup2.Location = new Point(0, 168);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new Size(300, 128);
            // 
            // titleElement2
            // 
            titleElement2.AllowHtmlString = true;
            titleElement2.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            titleElement2.Appearance.Options.UseFont = true;
            titleElement2.Location = new Point(12, 192);
            titleElement2.Margin = new System.Windows.Forms.Padding(0);
            titleElement2.Name = "titleElement2";
            titleElement2.Size = new Size(286, 13);
            titleElement2.StyleController = layoutControl1;
            titleElement2.TabIndex = 15;
            titleElement2.Text = "TEXT OPTIONS";
            titleElement2.Title = "TEXT OPTIONS";
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = titleElement2;
            layoutControlItem12.Location = new Point(0, 0);
            layoutControlItem12.MaxSize = new Size(0, 39);
            layoutControlItem12.MinSize = new Size(40, 39);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem12.Size = new Size(300, 39);
            layoutControlItem12.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem12.TextSize = new Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            simpleSeparator2.AllowHotTrack = false;
            simpleSeparator2.Location = new Point(0, 39);
            simpleSeparator2.Name = "simpleSeparator2";
            simpleSeparator2.Size = new Size(300, 11);
            simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // patternControl1
            // 
            patternControl1.EditValue = "";
            patternControl1.Location = new Point(152, 221);
            patternControl1.Margin = new System.Windows.Forms.Padding(0);
            patternControl1.Name = "patternControl1";
            patternControl1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            patternControl1.Size = new Size(136, 20);
            patternControl1.StyleController = layoutControl1;
            patternControl1.TabIndex = 17;
            patternControl1.Value = "";
            // 
            // labelControl6
            // 
            labelControl6.Appearance.Options.UseTextOptions = true;
            labelControl6.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl6.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl6.AutoEllipsis = true;
            labelControl6.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl6.Location = new Point(12, 221);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new Size(136, 20);
            labelControl6.StyleController = layoutControl1;
            labelControl6.TabIndex = 16;
            labelControl6.Text = "Text Pattern:";
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = labelControl6;
            layoutControlItem13.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem13.FillControlToClientArea = false;
            layoutControlItem13.Location = new Point(0, 50);
            layoutControlItem13.MaxSize = new Size(150, 0);
            layoutControlItem13.MinSize = new Size(150, 1);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem13.Size = new Size(150, 26);
            layoutControlItem13.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem13.TextSize = new Size(0, 0);
            layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = patternControl1;
            layoutControlItem14.Location = new Point(150, 50);
            layoutControlItem14.MaxSize = new Size(0, 26);
            layoutControlItem14.MinSize = new Size(75, 26);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem14.Size = new Size(150, 26);
            layoutControlItem14.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem14.TextSize = new Size(0, 0);
            layoutControlItem14.TextVisible = false;
            // 
            // comboBoxEdit3
            // 
            orientationPresentation1.EnumType = typeof(TextOrientation);
            orientationPresentation1.Name = "Horizontal";
            orientationPresentation1.Value = TextOrientation.Horizontal;
            comboBoxEdit3.EditValue = orientationPresentation1;
            comboBoxEdit3.Location = new Point(152, 247);
            comboBoxEdit3.Name = "comboBoxEdit3";
            comboBoxEdit3.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            orientationPresentation2.EnumType = typeof(TextOrientation);
            orientationPresentation2.Name = "TopToBottom";
            orientationPresentation2.Value = TextOrientation.TopToBottom;
            orientationPresentation3.EnumType = typeof(TextOrientation);
            orientationPresentation3.Name = "BottomToTop";
            orientationPresentation3.Value = TextOrientation.BottomToTop;
            comboBoxEdit3.Properties.Items.AddRange(new object[] { orientationPresentation1, orientationPresentation2, orientationPresentation3 });
            comboBoxEdit3.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            comboBoxEdit3.Size = new Size(136, 20);
            comboBoxEdit3.StyleController = layoutControl1;
            comboBoxEdit3.TabIndex = 19;
            comboBoxEdit3.Tag = "TextOrientation";
            // 
            // labelControl7
            // 
            labelControl7.Appearance.Options.UseTextOptions = true;
            labelControl7.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl7.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl7.AutoEllipsis = true;
            labelControl7.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl7.Location = new Point(12, 247);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new Size(136, 20);
            labelControl7.StyleController = layoutControl1;
            labelControl7.TabIndex = 18;
            labelControl7.Text = "Text Orientation:";
            // 
            // layoutControlItem15
            // 
            layoutControlItem15.Control = labelControl7;
            layoutControlItem15.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem15.FillControlToClientArea = false;
            layoutControlItem15.Location = new Point(0, 76);
            layoutControlItem15.MaxSize = new Size(150, 0);
            layoutControlItem15.MinSize = new Size(150, 1);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem15.Size = new Size(150, 26);
            layoutControlItem15.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem15.TextSize = new Size(0, 0);
            layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = comboBoxEdit3;
            layoutControlItem16.Location = new Point(150, 76);
            layoutControlItem16.MaxSize = new Size(0, 26);
            layoutControlItem16.MinSize = new Size(75, 26);
            layoutControlItem16.Name = "layoutControlItem16";
            layoutControlItem16.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem16.Size = new Size(150, 26);
            layoutControlItem16.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem16.TextSize = new Size(0, 0);
            layoutControlItem16.TextVisible = false;
            // 
            // comboBoxEdit4
            // 
            alignmentPresentation1.EnumType = typeof(StringAlignment);
            alignmentPresentation1.Name = "Near";
            alignmentPresentation1.Value = StringAlignment.Near;
            comboBoxEdit4.EditValue = alignmentPresentation1;
            comboBoxEdit4.Location = new Point(152, 273);
            comboBoxEdit4.Name = "comboBoxEdit4";
            comboBoxEdit4.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            alignmentPresentation2.EnumType = typeof(StringAlignment);
            alignmentPresentation2.Name = "Center";
            alignmentPresentation2.Value = StringAlignment.Center;
            alignmentPresentation3.EnumType = typeof(StringAlignment);
            alignmentPresentation3.Name = "Far";
            alignmentPresentation3.Value = StringAlignment.Far;
            comboBoxEdit4.Properties.Items.AddRange(new object[] { alignmentPresentation1, alignmentPresentation2, alignmentPresentation3 });
            comboBoxEdit4.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            comboBoxEdit4.Size = new Size(136, 20);
            comboBoxEdit4.StyleController = layoutControl1;
            comboBoxEdit4.TabIndex = 21;
            comboBoxEdit4.Tag = "TextAlignment";
            // 
            // labelControl8
            // 
            labelControl8.Appearance.Options.UseTextOptions = true;
            labelControl8.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl8.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl8.AutoEllipsis = true;
            labelControl8.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl8.Location = new Point(12, 273);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new Size(136, 20);
            labelControl8.StyleController = layoutControl1;
            labelControl8.TabIndex = 20;
            labelControl8.Text = "Text Alignment:";
            // 
            // layoutControlItem17
            // 
            layoutControlItem17.Control = labelControl8;
            layoutControlItem17.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem17.FillControlToClientArea = false;
            layoutControlItem17.Location = new Point(0, 102);
            layoutControlItem17.MaxSize = new Size(150, 0);
            layoutControlItem17.MinSize = new Size(150, 1);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem17.Size = new Size(150, 26);
            layoutControlItem17.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem17.TextSize = new Size(0, 0);
            layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = comboBoxEdit4;
            layoutControlItem18.Location = new Point(150, 102);
            layoutControlItem18.MaxSize = new Size(0, 26);
            layoutControlItem18.MinSize = new Size(75, 26);
            layoutControlItem18.Name = "layoutControlItem18";
            layoutControlItem18.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem18.Size = new Size(150, 26);
            layoutControlItem18.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem18.TextSize = new Size(0, 0);
            layoutControlItem18.TextVisible = false;
            // 
            // AppearanceGroup
            // 
            AppearanceGroup.GroupBordersVisible = false;
            AppearanceGroup.Items.AddRange(new BaseLayoutItem[] { layoutControlItem19, simpleSeparator3, layoutControlItem20, layoutControlItem21, layoutControlItem22, layoutControlItem23, layoutControlItem24, layoutControlItem25, layoutControlItem26, layoutControlItem27, layoutControlItem28, layoutControlItem29, layoutControlItem30, layoutControlItem31, layoutControlItem32, layoutControlItem33, layoutControlItem34, layoutControlItem35, layoutControlItem36, layoutControlItem37 });
            AppearanceGroup.Location = new Point(0, 296);
            AppearanceGroup.Name = "AppearanceGroup";
            AppearanceGroup.Size = new Size(300, 284);
            // 
            // titleElement3
            // 
            titleElement3.AllowHtmlString = true;
            titleElement3.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            titleElement3.Appearance.Options.UseFont = true;
            titleElement3.Location = new Point(12, 320);
            titleElement3.Margin = new System.Windows.Forms.Padding(0);
            titleElement3.Name = "titleElement3";
            titleElement3.Size = new Size(286, 13);
            titleElement3.StyleController = layoutControl1;
            titleElement3.TabIndex = 22;
            titleElement3.Text = "APPEARANCE";
            titleElement3.Title = "APPEARANCE";
            // 
            // layoutControlItem19
            // 
            layoutControlItem19.Control = titleElement3;
            layoutControlItem19.Location = new Point(0, 0);
            layoutControlItem19.MaxSize = new Size(0, 39);
            layoutControlItem19.MinSize = new Size(40, 39);
            layoutControlItem19.Name = "layoutControlItem19";
            layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem19.Size = new Size(300, 39);
            layoutControlItem19.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem19.TextSize = new Size(0, 0);
            layoutControlItem19.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            simpleSeparator3.AllowHotTrack = false;
            simpleSeparator3.Location = new Point(0, 39);
            simpleSeparator3.Name = "simpleSeparator3";
            simpleSeparator3.Size = new Size(300, 11);
            simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // colorPickEdit1
            // 
            colorPickEdit1.EditValue = Color.Empty;
            colorPickEdit1.Location = new Point(152, 349);
            colorPickEdit1.Name = "colorPickEdit1";
            colorPickEdit1.Properties.AutomaticColor = Color.Empty;
            colorPickEdit1.Size = new Size(136, 20);
            colorPickEdit1.StyleController = layoutControl1;
            colorPickEdit1.TabIndex = 24;
            // 
            // labelControl9
            // 
            labelControl9.Appearance.Options.UseTextOptions = true;
            labelControl9.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl9.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl9.AutoEllipsis = true;
            labelControl9.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl9.Location = new Point(12, 349);
            labelControl9.Name = "labelControl9";
            labelControl9.Size = new Size(136, 20);
            labelControl9.StyleController = layoutControl1;
            labelControl9.TabIndex = 23;
            labelControl9.Text = "Text Color:";
            // 
            // layoutControlItem20
            // 
            layoutControlItem20.Control = labelControl9;
            layoutControlItem20.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem20.FillControlToClientArea = false;
            layoutControlItem20.Location = new Point(0, 50);
            layoutControlItem20.MaxSize = new Size(150, 0);
            layoutControlItem20.MinSize = new Size(150, 1);
            layoutControlItem20.Name = "layoutControlItem20";
            layoutControlItem20.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem20.Size = new Size(150, 26);
            layoutControlItem20.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem20.TextSize = new Size(0, 0);
            layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            layoutControlItem21.Control = colorPickEdit1;
            layoutControlItem21.Location = new Point(150, 50);
            layoutControlItem21.MaxSize = new Size(0, 26);
            layoutControlItem21.MinSize = new Size(75, 26);
            layoutControlItem21.Name = "layoutControlItem21";
            layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem21.Size = new Size(150, 26);
            layoutControlItem21.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem21.TextSize = new Size(0, 0);
            layoutControlItem21.TextVisible = false;
            // 
            // colorPickEdit2
            // 
            colorPickEdit2.EditValue = Color.Empty;
            colorPickEdit2.Location = new Point(152, 375);
            colorPickEdit2.Name = "colorPickEdit2";
            colorPickEdit2.Properties.AutomaticColor = Color.Empty;
            colorPickEdit2.Size = new Size(136, 20);
            colorPickEdit2.StyleController = layoutControl1;
            colorPickEdit2.TabIndex = 26;
            // 
            // labelControl10
            // 
            labelControl10.Appearance.Options.UseTextOptions = true;
            labelControl10.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl10.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl10.AutoEllipsis = true;
            labelControl10.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl10.Location = new Point(12, 375);
            labelControl10.Name = "labelControl10";
            labelControl10.Size = new Size(136, 20);
            labelControl10.StyleController = layoutControl1;
            labelControl10.TabIndex = 25;
            labelControl10.Text = "Back Color:";
            // 
            // layoutControlItem22
            // 
            layoutControlItem22.Control = labelControl10;
            layoutControlItem22.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem22.FillControlToClientArea = false;
            layoutControlItem22.Location = new Point(0, 76);
            layoutControlItem22.MaxSize = new Size(150, 0);
            layoutControlItem22.MinSize = new Size(150, 1);
            layoutControlItem22.Name = "layoutControlItem22";
            layoutControlItem22.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem22.Size = new Size(150, 26);
            layoutControlItem22.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem22.TextSize = new Size(0, 0);
            layoutControlItem22.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            layoutControlItem23.Control = colorPickEdit2;
            layoutControlItem23.Location = new Point(150, 76);
            layoutControlItem23.MaxSize = new Size(0, 26);
            layoutControlItem23.MinSize = new Size(75, 26);
            layoutControlItem23.Name = "layoutControlItem23";
            layoutControlItem23.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem23.Size = new Size(150, 26);
            layoutControlItem23.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem23.TextSize = new Size(0, 0);
            layoutControlItem23.TextVisible = false;
            // 
            // comboBoxEdit5
            // 
            fillModePresentation1.EnumType = typeof(FillMode);
            fillModePresentation1.Name = "Empty";
            fillModePresentation1.Value = FillMode.Empty;
            comboBoxEdit5.EditValue = fillModePresentation1;
            comboBoxEdit5.Location = new Point(152, 401);
            comboBoxEdit5.Name = "comboBoxEdit5";
            comboBoxEdit5.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            fillModePresentation2.EnumType = typeof(FillMode);
            fillModePresentation2.Name = "Solid";
            fillModePresentation2.Value = FillMode.Solid;
            fillModePresentation3.EnumType = typeof(FillMode);
            fillModePresentation3.Name = "Gradient";
            fillModePresentation3.Value = FillMode.Gradient;
            fillModePresentation4.EnumType = typeof(FillMode);
            fillModePresentation4.Name = "Hatch";
            fillModePresentation4.Value = FillMode.Hatch;
            comboBoxEdit5.Properties.Items.AddRange(new object[] { fillModePresentation1, fillModePresentation2, fillModePresentation3, fillModePresentation4 });
            comboBoxEdit5.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            comboBoxEdit5.Size = new Size(136, 20);
            comboBoxEdit5.StyleController = layoutControl1;
            comboBoxEdit5.TabIndex = 28;
            comboBoxEdit5.Tag = "FillMode";
            // 
            // labelControl11
            // 
            labelControl11.Appearance.Options.UseTextOptions = true;
            labelControl11.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl11.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl11.AutoEllipsis = true;
            labelControl11.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl11.Location = new Point(12, 401);
            labelControl11.Name = "labelControl11";
            labelControl11.Size = new Size(136, 20);
            labelControl11.StyleController = layoutControl1;
            labelControl11.TabIndex = 27;
            labelControl11.Text = "Fill Mode:";
            // 
            // layoutControlItem24
            // 
            layoutControlItem24.Control = labelControl11;
            layoutControlItem24.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem24.FillControlToClientArea = false;
            layoutControlItem24.Location = new Point(0, 102);
            layoutControlItem24.MaxSize = new Size(150, 0);
            layoutControlItem24.MinSize = new Size(150, 1);
            layoutControlItem24.Name = "layoutControlItem24";
            layoutControlItem24.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem24.Size = new Size(150, 26);
            layoutControlItem24.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem24.TextSize = new Size(0, 0);
            layoutControlItem24.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            layoutControlItem25.Control = comboBoxEdit5;
            layoutControlItem25.Location = new Point(150, 102);
            layoutControlItem25.MaxSize = new Size(0, 26);
            layoutControlItem25.MinSize = new Size(75, 26);
            layoutControlItem25.Name = "layoutControlItem25";
            layoutControlItem25.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem25.Size = new Size(150, 26);
            layoutControlItem25.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem25.TextSize = new Size(0, 0);
            layoutControlItem25.TextVisible = false;
            // 
            // comboBoxEdit6
            // 
            hatchStylePresentation1.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation1.Name = "Horizontal";
            hatchStylePresentation1.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            comboBoxEdit6.EditValue = hatchStylePresentation1;
            comboBoxEdit6.Location = new Point(152, 427);
            comboBoxEdit6.Name = "comboBoxEdit6";
            comboBoxEdit6.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            hatchStylePresentation2.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation2.Name = "Horizontal";
            hatchStylePresentation2.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            hatchStylePresentation3.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation3.Name = "Vertical";
            hatchStylePresentation3.Value = System.Drawing.Drawing2D.HatchStyle.Vertical;
            hatchStylePresentation4.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation4.Name = "ForwardDiagonal";
            hatchStylePresentation4.Value = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal;
            hatchStylePresentation5.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation5.Name = "BackwardDiagonal";
            hatchStylePresentation5.Value = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
            hatchStylePresentation6.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation6.Name = "LargeGrid";
            hatchStylePresentation6.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            hatchStylePresentation7.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation7.Name = "LargeGrid";
            hatchStylePresentation7.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            hatchStylePresentation8.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation8.Name = "LargeGrid";
            hatchStylePresentation8.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            hatchStylePresentation9.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation9.Name = "DiagonalCross";
            hatchStylePresentation9.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
            hatchStylePresentation10.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation10.Name = "Percent05";
            hatchStylePresentation10.Value = System.Drawing.Drawing2D.HatchStyle.Percent05;
            hatchStylePresentation11.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation11.Name = "Percent10";
            hatchStylePresentation11.Value = System.Drawing.Drawing2D.HatchStyle.Percent10;
            hatchStylePresentation12.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation12.Name = "Percent20";
            hatchStylePresentation12.Value = System.Drawing.Drawing2D.HatchStyle.Percent20;
            hatchStylePresentation13.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation13.Name = "Percent25";
            hatchStylePresentation13.Value = System.Drawing.Drawing2D.HatchStyle.Percent25;
            hatchStylePresentation14.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation14.Name = "Percent30";
            hatchStylePresentation14.Value = System.Drawing.Drawing2D.HatchStyle.Percent30;
            hatchStylePresentation15.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation15.Name = "Percent40";
            hatchStylePresentation15.Value = System.Drawing.Drawing2D.HatchStyle.Percent40;
            hatchStylePresentation16.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation16.Name = "Percent50";
            hatchStylePresentation16.Value = System.Drawing.Drawing2D.HatchStyle.Percent50;
            hatchStylePresentation17.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation17.Name = "Percent60";
            hatchStylePresentation17.Value = System.Drawing.Drawing2D.HatchStyle.Percent60;
            hatchStylePresentation18.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation18.Name = "Percent70";
            hatchStylePresentation18.Value = System.Drawing.Drawing2D.HatchStyle.Percent70;
            hatchStylePresentation19.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation19.Name = "Percent75";
            hatchStylePresentation19.Value = System.Drawing.Drawing2D.HatchStyle.Percent75;
            hatchStylePresentation20.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation20.Name = "Percent80";
            hatchStylePresentation20.Value = System.Drawing.Drawing2D.HatchStyle.Percent80;
            hatchStylePresentation21.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation21.Name = "Percent90";
            hatchStylePresentation21.Value = System.Drawing.Drawing2D.HatchStyle.Percent90;
            hatchStylePresentation22.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation22.Name = "LightDownwardDiagonal";
            hatchStylePresentation22.Value = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
            hatchStylePresentation23.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation23.Name = "LightUpwardDiagonal";
            hatchStylePresentation23.Value = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            hatchStylePresentation24.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation24.Name = "DarkDownwardDiagonal";
            hatchStylePresentation24.Value = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
            hatchStylePresentation25.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation25.Name = "DarkUpwardDiagonal";
            hatchStylePresentation25.Value = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
            hatchStylePresentation26.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation26.Name = "WideDownwardDiagonal";
            hatchStylePresentation26.Value = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
            hatchStylePresentation27.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation27.Name = "WideUpwardDiagonal";
            hatchStylePresentation27.Value = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
            hatchStylePresentation28.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation28.Name = "LightVertical";
            hatchStylePresentation28.Value = System.Drawing.Drawing2D.HatchStyle.LightVertical;
            hatchStylePresentation29.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation29.Name = "LightHorizontal";
            hatchStylePresentation29.Value = System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
            hatchStylePresentation30.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation30.Name = "NarrowVertical";
            hatchStylePresentation30.Value = System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
            hatchStylePresentation31.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation31.Name = "NarrowHorizontal";
            hatchStylePresentation31.Value = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
            hatchStylePresentation32.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation32.Name = "DarkVertical";
            hatchStylePresentation32.Value = System.Drawing.Drawing2D.HatchStyle.DarkVertical;
            hatchStylePresentation33.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation33.Name = "DarkHorizontal";
            hatchStylePresentation33.Value = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
            hatchStylePresentation34.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation34.Name = "DashedDownwardDiagonal";
            hatchStylePresentation34.Value = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
            hatchStylePresentation35.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation35.Name = "DashedUpwardDiagonal";
            hatchStylePresentation35.Value = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
            hatchStylePresentation36.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation36.Name = "DashedHorizontal";
            hatchStylePresentation36.Value = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
            hatchStylePresentation37.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation37.Name = "DashedVertical";
            hatchStylePresentation37.Value = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
            hatchStylePresentation38.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation38.Name = "SmallConfetti";
            hatchStylePresentation38.Value = System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
            hatchStylePresentation39.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation39.Name = "LargeConfetti";
            hatchStylePresentation39.Value = System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
            hatchStylePresentation40.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation40.Name = "ZigZag";
            hatchStylePresentation40.Value = System.Drawing.Drawing2D.HatchStyle.ZigZag;
            hatchStylePresentation41.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation41.Name = "Wave";
            hatchStylePresentation41.Value = System.Drawing.Drawing2D.HatchStyle.Wave;
            hatchStylePresentation42.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation42.Name = "DiagonalBrick";
            hatchStylePresentation42.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
            hatchStylePresentation43.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation43.Name = "HorizontalBrick";
            hatchStylePresentation43.Value = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
            hatchStylePresentation44.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation44.Name = "Weave";
            hatchStylePresentation44.Value = System.Drawing.Drawing2D.HatchStyle.Weave;
            hatchStylePresentation45.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation45.Name = "Plaid";
            hatchStylePresentation45.Value = System.Drawing.Drawing2D.HatchStyle.Plaid;
            hatchStylePresentation46.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation46.Name = "Divot";
            hatchStylePresentation46.Value = System.Drawing.Drawing2D.HatchStyle.Divot;
            hatchStylePresentation47.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation47.Name = "DottedGrid";
            hatchStylePresentation47.Value = System.Drawing.Drawing2D.HatchStyle.DottedGrid;
            hatchStylePresentation48.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation48.Name = "DottedDiamond";
            hatchStylePresentation48.Value = System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
            hatchStylePresentation49.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation49.Name = "Shingle";
            hatchStylePresentation49.Value = System.Drawing.Drawing2D.HatchStyle.Shingle;
            hatchStylePresentation50.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation50.Name = "Trellis";
            hatchStylePresentation50.Value = System.Drawing.Drawing2D.HatchStyle.Trellis;
            hatchStylePresentation51.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation51.Name = "Sphere";
            hatchStylePresentation51.Value = System.Drawing.Drawing2D.HatchStyle.Sphere;
            hatchStylePresentation52.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation52.Name = "SmallGrid";
            hatchStylePresentation52.Value = System.Drawing.Drawing2D.HatchStyle.SmallGrid;
            hatchStylePresentation53.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation53.Name = "SmallCheckerBoard";
            hatchStylePresentation53.Value = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
            hatchStylePresentation54.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation54.Name = "LargeCheckerBoard";
            hatchStylePresentation54.Value = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
            hatchStylePresentation55.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation55.Name = "OutlinedDiamond";
            hatchStylePresentation55.Value = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
            hatchStylePresentation56.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStylePresentation56.Name = "SolidDiamond";
            hatchStylePresentation56.Value = System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
            comboBoxEdit6.Properties.Items.AddRange(new object[] {
                hatchStylePresentation1, hatchStylePresentation2, hatchStylePresentation3, hatchStylePresentation4, hatchStylePresentation5, hatchStylePresentation6, hatchStylePresentation7, hatchStylePresentation8,
                hatchStylePresentation9, hatchStylePresentation10, hatchStylePresentation11, hatchStylePresentation12, hatchStylePresentation13, hatchStylePresentation14, hatchStylePresentation15, hatchStylePresentation16,
                hatchStylePresentation17, hatchStylePresentation18, hatchStylePresentation19, hatchStylePresentation20, hatchStylePresentation21, hatchStylePresentation22, hatchStylePresentation23, hatchStylePresentation24,
                hatchStylePresentation25, hatchStylePresentation26, hatchStylePresentation27, hatchStylePresentation28, hatchStylePresentation29, hatchStylePresentation30, hatchStylePresentation31, hatchStylePresentation32,
                hatchStylePresentation33, hatchStylePresentation34, hatchStylePresentation35, hatchStylePresentation36, hatchStylePresentation37, hatchStylePresentation38, hatchStylePresentation39, hatchStylePresentation40,
                hatchStylePresentation41, hatchStylePresentation42, hatchStylePresentation43, hatchStylePresentation44, hatchStylePresentation45, hatchStylePresentation46, hatchStylePresentation47, hatchStylePresentation48,
                hatchStylePresentation49, hatchStylePresentation50, hatchStylePresentation51, hatchStylePresentation52, hatchStylePresentation53, hatchStylePresentation54, hatchStylePresentation55, hatchStylePresentation56 });
            comboBoxEdit6.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            comboBoxEdit6.Size = new Size(136, 20);
            comboBoxEdit6.StyleController = layoutControl1;
            comboBoxEdit6.TabIndex = 30;
            comboBoxEdit6.Tag = "HatchStyle";
            // 
            // labelControl12
            // 
            labelControl12.Appearance.Options.UseTextOptions = true;
            labelControl12.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl12.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl12.AutoEllipsis = true;
            labelControl12.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl12.Location = new Point(12, 427);
            labelControl12.Name = "labelControl12";
            labelControl12.Size = new Size(136, 20);
            labelControl12.StyleController = layoutControl1;
            labelControl12.TabIndex = 29;
            labelControl12.Text = "Hatch Style:";
            // 
            // layoutControlItem26
            // 
            layoutControlItem26.Control = labelControl12;
            layoutControlItem26.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem26.FillControlToClientArea = false;
            layoutControlItem26.Location = new Point(0, 128);
            layoutControlItem26.MaxSize = new Size(150, 0);
            layoutControlItem26.MinSize = new Size(150, 1);
            layoutControlItem26.Name = "layoutControlItem26";
            layoutControlItem26.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem26.Size = new Size(150, 26);
            layoutControlItem26.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem26.TextSize = new Size(0, 0);
            layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            layoutControlItem27.Control = comboBoxEdit6;
            layoutControlItem27.Location = new Point(150, 128);
            layoutControlItem27.MaxSize = new Size(0, 26);
            layoutControlItem27.MinSize = new Size(75, 26);
            layoutControlItem27.Name = "layoutControlItem27";
            layoutControlItem27.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem27.Size = new Size(150, 26);
            layoutControlItem27.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem27.TextSize = new Size(0, 0);
            layoutControlItem27.TextVisible = false;
            // 
            // colorPickEdit3
            // 
            colorPickEdit3.EditValue = Color.Empty;
            colorPickEdit3.Location = new Point(152, 453);
            colorPickEdit3.Name = "colorPickEdit3";
            colorPickEdit3.Properties.AutomaticColor = Color.Empty;
            colorPickEdit3.Size = new Size(136, 20);
            colorPickEdit3.StyleController = layoutControl1;
            colorPickEdit3.TabIndex = 32;
            // 
            // labelControl13
            // 
            labelControl13.Appearance.Options.UseTextOptions = true;
            labelControl13.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl13.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl13.AutoEllipsis = true;
            labelControl13.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl13.Location = new Point(12, 453);
            labelControl13.Name = "labelControl13";
            labelControl13.Size = new Size(136, 20);
            labelControl13.StyleController = layoutControl1;
            labelControl13.TabIndex = 31;
            labelControl13.Text = "Color 2:";
            // 
            // layoutControlItem28
            // 
            layoutControlItem28.Control = labelControl13;
            layoutControlItem28.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem28.FillControlToClientArea = false;
            layoutControlItem28.Location = new Point(0, 154);
            layoutControlItem28.MaxSize = new Size(150, 0);
            layoutControlItem28.MinSize = new Size(150, 1);
            layoutControlItem28.Name = "layoutControlItem28";
            layoutControlItem28.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem28.Size = new Size(150, 26);
            layoutControlItem28.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem28.TextSize = new Size(0, 0);
            layoutControlItem28.TextVisible = false;
            // 
            // layoutControlItem29
            // 
            layoutControlItem29.Control = colorPickEdit3;
            layoutControlItem29.Location = new Point(150, 154);
            layoutControlItem29.MaxSize = new Size(0, 26);
            layoutControlItem29.MinSize = new Size(75, 26);
            layoutControlItem29.Name = "layoutControlItem29";
            layoutControlItem29.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem29.Size = new Size(150, 26);
            layoutControlItem29.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem29.TextSize = new Size(0, 0);
            layoutControlItem29.TextVisible = false;
            // 
            // comboBoxEdit7
            // 
            rectangleGradientPresentation1.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation1.Name = "TopToBottom";
            rectangleGradientPresentation1.Value = RectangleGradientMode.TopToBottom;
            comboBoxEdit7.EditValue = rectangleGradientPresentation1;
            comboBoxEdit7.Location = new Point(152, 479);
            comboBoxEdit7.Name = "comboBoxEdit7";
            comboBoxEdit7.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            rectangleGradientPresentation2.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation2.Name = "BottomToTop";
            rectangleGradientPresentation2.Value = RectangleGradientMode.BottomToTop;
            rectangleGradientPresentation3.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation3.Name = "LeftToRight";
            rectangleGradientPresentation3.Value = RectangleGradientMode.LeftToRight;
            rectangleGradientPresentation4.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation4.Name = "RightToLeft";
            rectangleGradientPresentation4.Value = RectangleGradientMode.RightToLeft;
            rectangleGradientPresentation5.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation5.Name = "TopLeftToBottomRight";
            rectangleGradientPresentation5.Value = RectangleGradientMode.TopLeftToBottomRight;
            rectangleGradientPresentation6.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation6.Name = "BottomRightToTopLeft";
            rectangleGradientPresentation6.Value = RectangleGradientMode.BottomRightToTopLeft;
            rectangleGradientPresentation7.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation7.Name = "TopRightToBottomLeft";
            rectangleGradientPresentation7.Value = RectangleGradientMode.TopRightToBottomLeft;
            rectangleGradientPresentation8.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation8.Name = "BottomLeftToTopRight";
            rectangleGradientPresentation8.Value = RectangleGradientMode.BottomLeftToTopRight;
            rectangleGradientPresentation9.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation9.Name = "FromCenterHorizontal";
            rectangleGradientPresentation9.Value = RectangleGradientMode.FromCenterHorizontal;
            rectangleGradientPresentation10.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation10.Name = "ToCenterHorizontal";
            rectangleGradientPresentation10.Value = RectangleGradientMode.ToCenterHorizontal;
            rectangleGradientPresentation11.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation11.Name = "FromCenterVertical";
            rectangleGradientPresentation11.Value = RectangleGradientMode.FromCenterVertical;
            rectangleGradientPresentation12.EnumType = typeof(RectangleGradientMode);
            rectangleGradientPresentation12.Name = "ToCenterVertical";
            rectangleGradientPresentation12.Value = RectangleGradientMode.ToCenterVertical;
            comboBoxEdit7.Properties.Items.AddRange(new object[] {
                rectangleGradientPresentation1, rectangleGradientPresentation2, rectangleGradientPresentation3, rectangleGradientPresentation4, rectangleGradientPresentation5, rectangleGradientPresentation6,
                rectangleGradientPresentation7, rectangleGradientPresentation8, rectangleGradientPresentation9, rectangleGradientPresentation10, rectangleGradientPresentation11, rectangleGradientPresentation12 });
            comboBoxEdit7.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            comboBoxEdit7.Size = new Size(136, 20);
            comboBoxEdit7.StyleController = layoutControl1;
            comboBoxEdit7.TabIndex = 34;
            comboBoxEdit7.Tag = "GradientMode";
            // 
            // labelControl14
            // 
            labelControl14.Appearance.Options.UseTextOptions = true;
            labelControl14.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl14.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl14.AutoEllipsis = true;
            labelControl14.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl14.Location = new Point(12, 479);
            labelControl14.Name = "labelControl14";
            labelControl14.Size = new Size(136, 20);
            labelControl14.StyleController = layoutControl1;
            labelControl14.TabIndex = 33;
            labelControl14.Text = "Gradient Mode:";
            // 
            // layoutControlItem30
            // 
            layoutControlItem30.Control = labelControl14;
            layoutControlItem30.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem30.FillControlToClientArea = false;
            layoutControlItem30.Location = new Point(0, 180);
            layoutControlItem30.MaxSize = new Size(150, 0);
            layoutControlItem30.MinSize = new Size(150, 1);
            layoutControlItem30.Name = "layoutControlItem30";
            layoutControlItem30.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem30.Size = new Size(150, 26);
            layoutControlItem30.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem30.TextSize = new Size(0, 0);
            layoutControlItem30.TextVisible = false;
            // 
            // layoutControlItem31
            // 
            layoutControlItem31.Control = comboBoxEdit7;
            layoutControlItem31.Location = new Point(150, 180);
            layoutControlItem31.MaxSize = new Size(0, 26);
            layoutControlItem31.MinSize = new Size(75, 26);
            layoutControlItem31.Name = "layoutControlItem31";
            layoutControlItem31.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem31.Size = new Size(150, 26);
            layoutControlItem31.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem31.TextSize = new Size(0, 0);
            layoutControlItem31.TextVisible = false;
            // 
            // colorPickEdit4
            // 
            colorPickEdit4.EditValue = Color.Empty;
            colorPickEdit4.Location = new Point(152, 505);
            colorPickEdit4.Name = "colorPickEdit4";
            colorPickEdit4.Properties.AutomaticColor = Color.Empty;
            colorPickEdit4.Size = new Size(136, 20);
            colorPickEdit4.StyleController = layoutControl1;
            colorPickEdit4.TabIndex = 36;
            // 
            // labelControl15
            // 
            labelControl15.Appearance.Options.UseTextOptions = true;
            labelControl15.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl15.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl15.AutoEllipsis = true;
            labelControl15.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl15.Location = new Point(12, 505);
            labelControl15.Name = "labelControl15";
            labelControl15.Size = new Size(136, 20);
            labelControl15.StyleController = layoutControl1;
            labelControl15.TabIndex = 35;
            labelControl15.Text = "Color 2:";
            // 
            // layoutControlItem32
            // 
            layoutControlItem32.Control = labelControl15;
            layoutControlItem32.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem32.FillControlToClientArea = false;
            layoutControlItem32.Location = new Point(0, 206);
            layoutControlItem32.MaxSize = new Size(150, 0);
            layoutControlItem32.MinSize = new Size(150, 1);
            layoutControlItem32.Name = "layoutControlItem32";
            layoutControlItem32.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem32.Size = new Size(150, 26);
            layoutControlItem32.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem32.TextSize = new Size(0, 0);
            layoutControlItem32.TextVisible = false;
            // 
            // layoutControlItem33
            // 
            layoutControlItem33.Control = colorPickEdit4;
            layoutControlItem33.Location = new Point(150, 206);
            layoutControlItem33.MaxSize = new Size(0, 26);
            layoutControlItem33.MinSize = new Size(75, 26);
            layoutControlItem33.Name = "layoutControlItem33";
            layoutControlItem33.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem33.Size = new Size(150, 26);
            layoutControlItem33.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem33.TextSize = new Size(0, 0);
            layoutControlItem33.TextVisible = false;
            // 
            // comboBoxEdit8
            // 
            polygonGradientPresentation1.EnumType = typeof(PolygonGradientMode);
            polygonGradientPresentation1.Name = "TopToBottom";
            polygonGradientPresentation1.Value = PolygonGradientMode.TopToBottom;
            comboBoxEdit8.EditValue = polygonGradientPresentation1;
            comboBoxEdit8.Location = new Point(152, 531);
            comboBoxEdit8.Name = "comboBoxEdit8";
            comboBoxEdit8.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            polygonGradientPresentation2.EnumType = typeof(PolygonGradientMode);
            polygonGradientPresentation2.Name = "BottomToTop";
            polygonGradientPresentation2.Value = PolygonGradientMode.BottomToTop;
            polygonGradientPresentation3.EnumType = typeof(PolygonGradientMode);
            polygonGradientPresentation3.Name = "LeftToRight";
            polygonGradientPresentation3.Value = PolygonGradientMode.LeftToRight;
            polygonGradientPresentation4.EnumType = typeof(PolygonGradientMode);
            polygonGradientPresentation4.Name = "RightToLeft";
            polygonGradientPresentation4.Value = PolygonGradientMode.RightToLeft;
            polygonGradientPresentation5.EnumType = typeof(PolygonGradientMode);
            polygonGradientPresentation5.Name = "TopLeftToBottomRight";
            polygonGradientPresentation5.Value = PolygonGradientMode.TopLeftToBottomRight;
            polygonGradientPresentation6.EnumType = typeof(PolygonGradientMode);
            polygonGradientPresentation6.Name = "BottomRightToTopLeft";
            polygonGradientPresentation6.Value = PolygonGradientMode.BottomRightToTopLeft;
            polygonGradientPresentation7.EnumType = typeof(PolygonGradientMode);
            polygonGradientPresentation7.Name = "TopRightToBottomLeft";
            polygonGradientPresentation7.Value = PolygonGradientMode.TopRightToBottomLeft;
            polygonGradientPresentation8.EnumType = typeof(PolygonGradientMode);
            polygonGradientPresentation8.Name = "BottomLeftToTopRight";
            polygonGradientPresentation8.Value = PolygonGradientMode.BottomLeftToTopRight;
            polygonGradientPresentation9.EnumType = typeof(PolygonGradientMode);
            polygonGradientPresentation9.Name = "ToCenter";
            polygonGradientPresentation9.Value = PolygonGradientMode.ToCenter;
            polygonGradientPresentation10.EnumType = typeof(PolygonGradientMode);
            polygonGradientPresentation10.Name = "FromCenter";
            polygonGradientPresentation10.Value = PolygonGradientMode.FromCenter;
            comboBoxEdit8.Properties.Items.AddRange(new object[] {
                polygonGradientPresentation1, polygonGradientPresentation2, polygonGradientPresentation3, polygonGradientPresentation4, polygonGradientPresentation5,
                polygonGradientPresentation6, polygonGradientPresentation7, polygonGradientPresentation8, polygonGradientPresentation9, polygonGradientPresentation10 });
            comboBoxEdit8.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            comboBoxEdit8.Size = new Size(136, 20);
            comboBoxEdit8.StyleController = layoutControl1;
            comboBoxEdit8.TabIndex = 38;
            comboBoxEdit8.Tag = "GradientMode";
            // 
            // labelControl16
            // 
            labelControl16.Appearance.Options.UseTextOptions = true;
            labelControl16.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl16.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl16.AutoEllipsis = true;
            labelControl16.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl16.Location = new Point(12, 531);
            labelControl16.Name = "labelControl16";
            labelControl16.Size = new Size(136, 20);
            labelControl16.StyleController = layoutControl1;
            labelControl16.TabIndex = 37;
            labelControl16.Text = "Gradient Mode:";
            // 
            // layoutControlItem34
            // 
            layoutControlItem34.Control = labelControl16;
            layoutControlItem34.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem34.FillControlToClientArea = false;
            layoutControlItem34.Location = new Point(0, 232);
            layoutControlItem34.MaxSize = new Size(150, 0);
            layoutControlItem34.MinSize = new Size(150, 1);
            layoutControlItem34.Name = "layoutControlItem34";
            layoutControlItem34.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem34.Size = new Size(150, 26);
            layoutControlItem34.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem34.TextSize = new Size(0, 0);
            layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem35
            // 
            layoutControlItem35.Control = comboBoxEdit8;
            layoutControlItem35.Location = new Point(150, 232);
            layoutControlItem35.MaxSize = new Size(0, 26);
            layoutControlItem35.MinSize = new Size(75, 26);
            layoutControlItem35.Name = "layoutControlItem35";
            layoutControlItem35.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem35.Size = new Size(150, 26);
            layoutControlItem35.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem35.TextSize = new Size(0, 0);
            layoutControlItem35.TextVisible = false;
            // 
            // colorPickEdit5
            // 
            colorPickEdit5.EditValue = Color.Empty;
            colorPickEdit5.Location = new Point(152, 557);
            colorPickEdit5.Name = "colorPickEdit5";
            colorPickEdit5.Properties.AutomaticColor = Color.Empty;
            colorPickEdit5.Size = new Size(136, 20);
            colorPickEdit5.StyleController = layoutControl1;
            colorPickEdit5.TabIndex = 40;
            // 
            // labelControl17
            // 
            labelControl17.Appearance.Options.UseTextOptions = true;
            labelControl17.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl17.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl17.AutoEllipsis = true;
            labelControl17.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl17.Location = new Point(12, 557);
            labelControl17.Name = "labelControl17";
            labelControl17.Size = new Size(136, 20);
            labelControl17.StyleController = layoutControl1;
            labelControl17.TabIndex = 39;
            labelControl17.Text = "Color 2:";
            // 
            // layoutControlItem36
            // 
            layoutControlItem36.Control = labelControl17;
            layoutControlItem36.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem36.FillControlToClientArea = false;
            layoutControlItem36.Location = new Point(0, 258);
            layoutControlItem36.MaxSize = new Size(150, 0);
            layoutControlItem36.MinSize = new Size(150, 1);
            layoutControlItem36.Name = "layoutControlItem36";
            layoutControlItem36.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem36.Size = new Size(150, 26);
            layoutControlItem36.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem36.TextSize = new Size(0, 0);
            layoutControlItem36.TextVisible = false;
            // 
            // layoutControlItem37
            // 
            layoutControlItem37.Control = colorPickEdit5;
            layoutControlItem37.Location = new Point(150, 258);
            layoutControlItem37.MaxSize = new Size(0, 26);
            layoutControlItem37.MinSize = new Size(75, 26);
            layoutControlItem37.Name = "layoutControlItem37";
            layoutControlItem37.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem37.Size = new Size(150, 26);
            layoutControlItem37.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem37.TextSize = new Size(0, 0);
            layoutControlItem37.TextVisible = false;
            // 
            // BorderGroup
            // 
            BorderGroup.GroupBordersVisible = false;
            BorderGroup.Items.AddRange(new BaseLayoutItem[] { layoutControlItem38, simpleSeparator4, layoutControlItem39, layoutControlItem40, layoutControlItem41, layoutControlItem42, layoutControlItem43, layoutControlItem44 });
            BorderGroup.Location = new Point(0, 580);
            BorderGroup.Name = "BorderGroup";
            BorderGroup.Size = new Size(300, 128);
            // 
            // titleElement4
            // 
            titleElement4.AllowHtmlString = true;
            titleElement4.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            titleElement4.Appearance.Options.UseFont = true;
            titleElement4.Location = new Point(12, 604);
            titleElement4.Margin = new System.Windows.Forms.Padding(0);
            titleElement4.Name = "titleElement4";
            titleElement4.Size = new Size(286, 13);
            titleElement4.StyleController = layoutControl1;
            titleElement4.TabIndex = 41;
            titleElement4.Text = "BORDER";
            titleElement4.Title = "BORDER";
            // 
            // layoutControlItem38
            // 
            layoutControlItem38.Control = titleElement4;
            layoutControlItem38.Location = new Point(0, 0);
            layoutControlItem38.MaxSize = new Size(0, 39);
            layoutControlItem38.MinSize = new Size(40, 39);
            layoutControlItem38.Name = "layoutControlItem38";
            layoutControlItem38.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem38.Size = new Size(300, 39);
            layoutControlItem38.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem38.TextSize = new Size(0, 0);
            layoutControlItem38.TextVisible = false;
            // 
            // simpleSeparator4
            // 
            simpleSeparator4.AllowHotTrack = false;
            simpleSeparator4.Location = new Point(0, 39);
            simpleSeparator4.Name = "simpleSeparator4";
            simpleSeparator4.Size = new Size(300, 11);
            simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit3
            // 
            checkEdit3.Location = new Point(152, 633);
            checkEdit3.Name = "checkEdit3";
            checkEdit3.Properties.AllowGrayed = true;
            checkEdit3.Properties.Caption = "";
            checkEdit3.Size = new Size(136, 19);
            checkEdit3.StyleController = layoutControl1;
            checkEdit3.TabIndex = 43;
            // 
            // labelControl18
            // 
            labelControl18.Appearance.Options.UseTextOptions = true;
            labelControl18.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl18.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl18.AutoEllipsis = true;
            labelControl18.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl18.Location = new Point(12, 633);
            labelControl18.Name = "labelControl18";
            labelControl18.Size = new Size(136, 20);
            labelControl18.StyleController = layoutControl1;
            labelControl18.TabIndex = 42;
            labelControl18.Text = "Border Visibility:";
            // 
            // layoutControlItem39
            // 
            layoutControlItem39.Control = labelControl18;
            layoutControlItem39.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem39.FillControlToClientArea = false;
            layoutControlItem39.Location = new Point(0, 50);
            layoutControlItem39.MaxSize = new Size(150, 0);
            layoutControlItem39.MinSize = new Size(150, 1);
            layoutControlItem39.Name = "layoutControlItem39";
            layoutControlItem39.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem39.Size = new Size(150, 26);
            layoutControlItem39.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem39.TextSize = new Size(0, 0);
            layoutControlItem39.TextVisible = false;
            // 
            // layoutControlItem40
            // 
            layoutControlItem40.Control = checkEdit3;
            layoutControlItem40.Location = new Point(150, 50);
            layoutControlItem40.MaxSize = new Size(0, 26);
            layoutControlItem40.MinSize = new Size(75, 26);
            layoutControlItem40.Name = "layoutControlItem40";
            layoutControlItem40.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem40.Size = new Size(150, 26);
            layoutControlItem40.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem40.TextSize = new Size(0, 0);
            layoutControlItem40.TextVisible = false;
            // 
            // colorPickEdit6
            // 
            colorPickEdit6.EditValue = Color.Empty;
            colorPickEdit6.Location = new Point(152, 659);
            colorPickEdit6.Name = "colorPickEdit6";
            colorPickEdit6.Properties.AutomaticColor = Color.Empty;
            colorPickEdit6.Size = new Size(136, 20);
            colorPickEdit6.StyleController = layoutControl1;
            colorPickEdit6.TabIndex = 45;
            // 
            // labelControl19
            // 
            labelControl19.Appearance.Options.UseTextOptions = true;
            labelControl19.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl19.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl19.AutoEllipsis = true;
            labelControl19.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl19.Location = new Point(12, 659);
            labelControl19.Name = "labelControl19";
            labelControl19.Size = new Size(136, 20);
            labelControl19.StyleController = layoutControl1;
            labelControl19.TabIndex = 44;
            labelControl19.Text = "Border Color:";
            // 
            // layoutControlItem41
            // 
            layoutControlItem41.Control = labelControl19;
            layoutControlItem41.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem41.FillControlToClientArea = false;
            layoutControlItem41.Location = new Point(0, 76);
            layoutControlItem41.MaxSize = new Size(150, 0);
            layoutControlItem41.MinSize = new Size(150, 1);
            layoutControlItem41.Name = "layoutControlItem41";
            layoutControlItem41.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem41.Size = new Size(150, 26);
            layoutControlItem41.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem41.TextSize = new Size(0, 0);
            layoutControlItem41.TextVisible = false;
            // 
            // layoutControlItem42
            // 
            layoutControlItem42.Control = colorPickEdit6;
            layoutControlItem42.Location = new Point(150, 76);
            layoutControlItem42.MaxSize = new Size(0, 26);
            layoutControlItem42.MinSize = new Size(75, 26);
            layoutControlItem42.Name = "layoutControlItem42";
            layoutControlItem42.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem42.Size = new Size(150, 26);
            layoutControlItem42.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem42.TextSize = new Size(0, 0);
            layoutControlItem42.TextVisible = false;
            // 
            // spinEdit2
            // 
            spinEdit2.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            spinEdit2.Location = new Point(152, 685);
            spinEdit2.Name = "spinEdit2";
            spinEdit2.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Glyph, "0", -1, true, true, false, ImageLocation.MiddleCenter, (Image)null, new KeyShortcut(Keys.None), spinButtonAppearance2, "", (object)null, (SuperToolTip)null, false) });
            spinEdit2.Properties.IsFloatValue = false;
            spinEdit2.Properties.Mask.EditMask = "N00";
            spinEdit2.Size = new Size(136, 20);
            spinEdit2.StyleController = layoutControl1;
            spinEdit2.TabIndex = 47;
            // 
            // labelControl20
            // 
            labelControl20.Appearance.Options.UseTextOptions = true;
            labelControl20.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            labelControl20.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            labelControl20.AutoEllipsis = true;
            labelControl20.AutoSizeMode = LabelAutoSizeMode.None;
            labelControl20.Location = new Point(12, 685);
            labelControl20.Name = "labelControl20";
            labelControl20.Size = new Size(136, 20);
            labelControl20.StyleController = layoutControl1;
            labelControl20.TabIndex = 46;
            labelControl20.Text = "Border Thickness:";
            // 
            // layoutControlItem43
            // 
            layoutControlItem43.Control = labelControl20;
            layoutControlItem43.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem43.FillControlToClientArea = false;
            layoutControlItem43.Location = new Point(0, 102);
            layoutControlItem43.MaxSize = new Size(150, 0);
            layoutControlItem43.MinSize = new Size(150, 1);
            layoutControlItem43.Name = "layoutControlItem43";
            layoutControlItem43.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem43.Size = new Size(150, 26);
            layoutControlItem43.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem43.TextSize = new Size(0, 0);
            layoutControlItem43.TextVisible = false;
            // 
            // layoutControlItem44
            // 
            layoutControlItem44.Control = spinEdit2;
            layoutControlItem44.Location = new Point(150, 102);
            layoutControlItem44.MaxSize = new Size(0, 26);
            layoutControlItem44.MinSize = new Size(75, 26);
            layoutControlItem44.Name = "layoutControlItem44";
            layoutControlItem44.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem44.Size = new Size(150, 26);
            layoutControlItem44.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem44.TextSize = new Size(0, 0);
            layoutControlItem44.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 708);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(300, 40);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // RangeBarSeriesLabelOptionsControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "RangeBarSeriesLabelOptionsControl";
            kindLink.Editor = comboBoxEdit1;
            kindLink.PropertyName = "Kind";
            kindLink.PropertyType = typeof(RangeBarLabelKind);
            kindLink.TitleControl = labelControl2;
            positionLink.Editor = comboBoxEdit2;
            positionLink.PropertyName = "Position";
            positionLink.PropertyType = typeof(RangeBarLabelPosition);
            positionLink.TitleControl = labelControl3;
            indentLink.Editor = spinEdit1;
            indentLink.PropertyName = "Indent";
            indentLink.PropertyType = typeof(int);
            indentLink.TitleControl = labelControl4;
            labelsVisibilityLink.Editor = checkEdit1;
            labelsVisibilityLink.PropertyName = "LabelsVisibility";
            labelsVisibilityLink.PropertyType = typeof(DefaultBoolean);
            labelsVisibilityLink.TitleControl = labelControl1;
            textColorLink.Editor = colorPickEdit1;
            textColorLink.PropertyName = "TextColor";
            textColorLink.PropertyType = typeof(Color);
            textColorLink.TitleControl = labelControl9;
            backColorLink.Editor = colorPickEdit2;
            backColorLink.PropertyName = "BackColor";
            backColorLink.PropertyType = typeof(Color);
            backColorLink.TitleControl = labelControl10;
            borderVisibilityLink.Editor = checkEdit3;
            borderVisibilityLink.PropertyFullName = new string[] { "Border", "Visibility" };
            borderVisibilityLink.PropertyType = typeof(DefaultBoolean);
            borderVisibilityLink.TitleControl = labelControl18;
            borderColorLink.Editor = colorPickEdit6;
            borderColorLink.PropertyFullName = new string[] { "Border", "Color" };
            borderColorLink.PropertyType = typeof(Color);
            borderColorLink.TitleControl = labelControl19;
            borderThicknessLink.Editor = spinEdit2;
            borderThicknessLink.PropertyFullName = new string[] { "Border", "Thickness" };
            borderThicknessLink.PropertyType = typeof(int);
            borderThicknessLink.TitleControl = labelControl20;
            fillModeLink.Editor = comboBoxEdit5;
            fillModeLink.PropertyFullName = new string[] { "FillStyle", "FillMode" };
            fillModeLink.PropertyType = typeof(FillMode);
            fillModeLink.TitleControl = labelControl11;
            hatchStyleLink.Editor = comboBoxEdit6;
            hatchStyleLink.PropertyFullName = new string[] { "FillStyle", "HatchFillOptionsModel", "HatchStyle" };
            hatchStyleLink.PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle);
            hatchStyleLink.TitleControl = labelControl12;
            hatchColor2Link.Editor = colorPickEdit3;
            hatchColor2Link.PropertyFullName = new string[] { "FillStyle", "HatchFillOptionsModel", "Color2" };
            hatchColor2Link.PropertyType = typeof(Color);
            hatchColor2Link.TitleControl = labelControl13;
            rectangleGradientModeLink.Editor = comboBoxEdit7;
            rectangleGradientModeLink.PropertyFullName = new string[] { "FillStyle", "RectangleGradientFillOptionsModel", "GradientMode" };
            rectangleGradientModeLink.PropertyType = typeof(RectangleGradientMode);
            rectangleGradientModeLink.TitleControl = labelControl14;
            rectangleColor2Link.Editor = colorPickEdit4;
            rectangleColor2Link.PropertyFullName = new string[] { "FillStyle", "RectangleGradientFillOptionsModel", "Color2" };
            rectangleColor2Link.PropertyType = typeof(Color);
            rectangleColor2Link.TitleControl = labelControl15;
            polygonGradientModeLink.Editor = comboBoxEdit8;
            polygonGradientModeLink.PropertyFullName = new string[] { "FillStyle", "PolygonGradientFillOptionsModel", "GradientMode" };
            polygonGradientModeLink.PropertyType = typeof(PolygonGradientMode);
            polygonGradientModeLink.TitleControl = labelControl16;
            polygonColor2Link.Editor = colorPickEdit5;
            polygonColor2Link.PropertyFullName = new string[] { "FillStyle", "PolygonGradientFillOptionsModel", "Color2" };
            polygonColor2Link.PropertyType = typeof(Color);
            polygonColor2Link.TitleControl = labelControl17;
            lineVisibilityLink.Editor = checkEdit2;
            lineVisibilityLink.PropertyName = "LineVisibility";
            lineVisibilityLink.PropertyType = typeof(DefaultBoolean);
            lineVisibilityLink.TitleControl = labelControl5;
            textPatternLink.AdapterType = typeof(PatternControlAdapter);
            textPatternLink.Editor = patternControl1;
            textPatternLink.PropertyName = "TextPattern";
            textPatternLink.PropertyType = typeof(string);
            textPatternLink.TitleControl = labelControl6;
            textOrientationLink.Editor = comboBoxEdit3;
            textOrientationLink.PropertyName = "TextOrientation";
            textOrientationLink.PropertyType = typeof(TextOrientation);
            textOrientationLink.TitleControl = labelControl7;
            textAlignmentLink.Editor = comboBoxEdit4;
            textAlignmentLink.PropertyName = "TextAlignment";
            textAlignmentLink.PropertyType = typeof(StringAlignment);
            textAlignmentLink.TitleControl = labelControl8;
            PropertyLinks.Add(kindLink);
            PropertyLinks.Add(positionLink);
            PropertyLinks.Add(indentLink);
            PropertyLinks.Add(labelsVisibilityLink);
            PropertyLinks.Add(textColorLink);
            PropertyLinks.Add(backColorLink);
            PropertyLinks.Add(borderVisibilityLink);
            PropertyLinks.Add(borderColorLink);
            PropertyLinks.Add(borderThicknessLink);
            PropertyLinks.Add(fillModeLink);
            PropertyLinks.Add(hatchStyleLink);
            PropertyLinks.Add(hatchColor2Link);
            PropertyLinks.Add(rectangleGradientModeLink);
            PropertyLinks.Add(rectangleColor2Link);
            PropertyLinks.Add(polygonGradientModeLink);
            PropertyLinks.Add(polygonColor2Link);
            PropertyLinks.Add(lineVisibilityLink);
            PropertyLinks.Add(textPatternLink);
            PropertyLinks.Add(textOrientationLink);
            PropertyLinks.Add(textAlignmentLink);
            Size = new Size(300, 748);
            Titles.Add(titleElement1);
            Titles.Add(titleElement2);
            Titles.Add(titleElement3);
            Titles.Add(titleElement4);
            ((ISupportInitialize)uiOptionsBuilder1).EndInit();
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)GeneralGroup).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)simpleSeparator1).EndInit();
            ((ISupportInitialize)checkEdit1.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)comboBoxEdit1.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)comboBoxEdit2.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem6).EndInit();
            ((ISupportInitialize)layoutControlItem7).EndInit();
            ((ISupportInitialize)spinEdit1.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem8).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)checkEdit2.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem10).EndInit();
            ((ISupportInitialize)layoutControlItem11).EndInit();
            ((ISupportInitialize)layoutControlGroup2).EndInit();
            ((ISupportInitialize)layoutControlItem12).EndInit();
            ((ISupportInitialize)simpleSeparator2).EndInit();
            ((ISupportInitialize)patternControl1.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem13).EndInit();
            ((ISupportInitialize)layoutControlItem14).EndInit();
            ((ISupportInitialize)comboBoxEdit3.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem15).EndInit();
            ((ISupportInitialize)layoutControlItem16).EndInit();
            ((ISupportInitialize)comboBoxEdit4.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem17).EndInit();
            ((ISupportInitialize)layoutControlItem18).EndInit();
            ((ISupportInitialize)AppearanceGroup).EndInit();
            ((ISupportInitialize)layoutControlItem19).EndInit();
            ((ISupportInitialize)simpleSeparator3).EndInit();
            ((ISupportInitialize)colorPickEdit1.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem20).EndInit();
            ((ISupportInitialize)layoutControlItem21).EndInit();
            ((ISupportInitialize)colorPickEdit2.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem22).EndInit();
            ((ISupportInitialize)layoutControlItem23).EndInit();
            ((ISupportInitialize)comboBoxEdit5.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem24).EndInit();
            ((ISupportInitialize)layoutControlItem25).EndInit();
            ((ISupportInitialize)comboBoxEdit6.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem26).EndInit();
            ((ISupportInitialize)layoutControlItem27).EndInit();
            ((ISupportInitialize)colorPickEdit3.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem28).EndInit();
            ((ISupportInitialize)layoutControlItem29).EndInit();
            ((ISupportInitialize)comboBoxEdit7.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem30).EndInit();
            ((ISupportInitialize)layoutControlItem31).EndInit();
            ((ISupportInitialize)colorPickEdit4.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem32).EndInit();
            ((ISupportInitialize)layoutControlItem33).EndInit();
            ((ISupportInitialize)comboBoxEdit8.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem34).EndInit();
            ((ISupportInitialize)layoutControlItem35).EndInit();
            ((ISupportInitialize)colorPickEdit5.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem36).EndInit();
            ((ISupportInitialize)layoutControlItem37).EndInit();
            ((ISupportInitialize)BorderGroup).EndInit();
            ((ISupportInitialize)layoutControlItem38).EndInit();
            ((ISupportInitialize)simpleSeparator4).EndInit();
            ((ISupportInitialize)checkEdit3.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem39).EndInit();
            ((ISupportInitialize)layoutControlItem40).EndInit();
            ((ISupportInitialize)colorPickEdit6.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem41).EndInit();
            ((ISupportInitialize)layoutControlItem42).EndInit();
            ((ISupportInitialize)spinEdit2.Properties).EndInit();
            ((ISupportInitialize)layoutControlItem43).EndInit();
            ((ISupportInitialize)layoutControlItem44).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ResumeLayout(false);
        }
   }
}
