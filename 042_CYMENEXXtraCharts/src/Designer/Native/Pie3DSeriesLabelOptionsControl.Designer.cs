namespace CYMENEX.XtraCharts.Designer.Native {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Windows.Forms;
    using CYMENEX.XtraLayout;
    using CYMENEX.XtraEditors;
    using CYMENEX.Utils;
    using System.Drawing.Drawing2D;
    using System.Drawing.Design;
    using System.Collections.Generic;
    using FillMode = CYMENEX.XtraCharts.FillMode;

    [
    DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral"),
    ToolboxItem(false),
    ModelBinding(typeof(Pie3DSeriesLabelModel)),
    ]
    public class Pie3DSeriesLabelOptionsControl: ElementsOptionsControlBase {
        Pie3DSeriesLabelModel Model { get { return ((Pie3DSeriesLabelModel)base.Model); } }
        public Pie3DSeriesLabelOptionsControl() {
            InitializeComponent();
            AddDependence<DefaultBoolean>("Border.Visibility", "Border.Color", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False && Model.LabelsVisibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("Border.Visibility", "Border.Thickness", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False && Model.LabelsVisibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "Position", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "ColumnIndent", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "TextColor", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "BackColor", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Visibility", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Color", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False && Model.Border.Visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Thickness", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False && Model.Border.Visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "FillStyle.FillMode", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "LineVisibility", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "TextPattern", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "TextAlignment", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False;
            });
            AddDependence<DefaultBoolean>("LabelsVisibility", "LineLength", delegate(DefaultBoolean visibility) {
                return visibility != DefaultBoolean.False;
            });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle", EditorActivity.Visible, delegate(FillMode fillMode) {
                return fillMode == FillMode.Hatch;
            });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2", EditorActivity.Visible, delegate(FillMode fillMode) {
                return fillMode == FillMode.Hatch;
            });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode", EditorActivity.Visible, delegate(FillMode fillMode) {
                return fillMode == FillMode.Gradient;
            });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2", EditorActivity.Visible, delegate(FillMode fillMode) {
                return fillMode == FillMode.Gradient;
            });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode", EditorActivity.Visible, delegate(FillMode fillMode) {
                return false;
            });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2", EditorActivity.Visible, delegate(FillMode fillMode) {
                return false;
            });
        }
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Fields
        private System.ComponentModel.IContainer components;
        private UIOptionsBuilder uiOptionsBuilder1;
        private CYMENEX.XtraLayout.LayoutControl layoutControl1;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private CYMENEX.XtraLayout.LayoutControlGroup GeneralGroup;
        private TitleElement titleElement1;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
        private CYMENEX.XtraEditors.CheckEdit checkEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl1;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
        private CYMENEX.XtraEditors.SpinEdit spinEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
        private CYMENEX.XtraEditors.CheckEdit checkEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem8;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem9;
        private CYMENEX.XtraEditors.SpinEdit spinEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl5;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem10;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem11;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private TitleElement titleElement2;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem12;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator2;
        private PatternControl patternControl1;
        private CYMENEX.XtraEditors.LabelControl labelControl6;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem14;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl7;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem15;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem16;
        private CYMENEX.XtraLayout.LayoutControlGroup AppearanceGroup;
        private TitleElement titleElement3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem17;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator3;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl8;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem18;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem19;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl9;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem20;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem21;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl10;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem22;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem23;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit4;
        private CYMENEX.XtraEditors.LabelControl labelControl11;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem24;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem25;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl12;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem26;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem27;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit5;
        private CYMENEX.XtraEditors.LabelControl labelControl13;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem28;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem29;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit4;
        private CYMENEX.XtraEditors.LabelControl labelControl14;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem30;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem31;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit6;
        private CYMENEX.XtraEditors.LabelControl labelControl15;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem32;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem33;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit5;
        private CYMENEX.XtraEditors.LabelControl labelControl16;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem34;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem35;
        private CYMENEX.XtraLayout.LayoutControlGroup BorderGroup;
        private TitleElement titleElement4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem36;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator4;
        private CYMENEX.XtraEditors.CheckEdit checkEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl17;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem37;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem38;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit6;
        private CYMENEX.XtraEditors.LabelControl labelControl18;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem39;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem40;
        private CYMENEX.XtraEditors.SpinEdit spinEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl19;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem41;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem42;
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
        #endregion Fields


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            EnumElementPresentation enumElementPresentation1 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation2 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation3 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation4 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation5 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation6 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation7 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation8 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation9 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation10 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation11 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation12 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation13 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation14 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation15 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation16 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation17 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation18 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation19 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation20 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation21 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation22 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation23 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation24 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation25 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation26 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation27 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation28 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation29 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation30 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation31 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation32 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation33 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation34 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation35 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation36 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation37 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation38 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation39 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation40 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation41 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation42 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation43 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation44 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation45 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation46 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation47 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation48 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation49 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation50 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation51 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation52 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation53 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation54 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation55 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation56 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation57 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation58 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation59 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation60 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation61 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation62 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation63 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation64 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation65 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation66 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation67 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation68 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation69 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation70 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation71 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation72 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation73 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation74 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation75 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation76 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation77 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation78 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation79 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation80 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation81 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation82 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation83 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation84 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation85 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation86 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation87 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation88 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation89 = new EnumElementPresentation();
            EnumElementPresentation enumElementPresentation90 = new EnumElementPresentation();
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
            PropertyLink propertyLink17 = new PropertyLink();
            PropertyLink propertyLink18 = new PropertyLink();
            PropertyLink propertyLink19 = new PropertyLink();
            this.uiOptionsBuilder1 = new UIOptionsBuilder();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.titleElement1 = new TitleElement();
            this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit2 = new CYMENEX.XtraEditors.SpinEdit();
            this.titleElement2 = new TitleElement();
            this.labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            this.patternControl1 = new PatternControl();
            this.labelControl7 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.titleElement3 = new TitleElement();
            this.labelControl8 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl9 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl10 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit3 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl11 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit4 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl12 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit3 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl13 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit5 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl14 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit4 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl15 = new CYMENEX.XtraEditors.LabelControl();
            this.comboBoxEdit6 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl16 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit5 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.titleElement4 = new TitleElement();
            this.labelControl17 = new CYMENEX.XtraEditors.LabelControl();
            this.checkEdit3 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl18 = new CYMENEX.XtraEditors.LabelControl();
            this.colorPickEdit6 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl19 = new CYMENEX.XtraEditors.LabelControl();
            this.spinEdit3 = new CYMENEX.XtraEditors.SpinEdit();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.GeneralGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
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
            this.BorderGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.layoutControlItem36 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.layoutControlItem37 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem38 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem39 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem40 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem41 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem42 = new CYMENEX.XtraLayout.LayoutControlItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.patternControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BorderGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).BeginInit();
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
            this.layoutControl1.Controls.Add(this.comboBoxEdit1);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.spinEdit1);
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.labelControl5);
            this.layoutControl1.Controls.Add(this.spinEdit2);
            this.layoutControl1.Controls.Add(this.titleElement2);
            this.layoutControl1.Controls.Add(this.labelControl6);
            this.layoutControl1.Controls.Add(this.patternControl1);
            this.layoutControl1.Controls.Add(this.labelControl7);
            this.layoutControl1.Controls.Add(this.comboBoxEdit2);
            this.layoutControl1.Controls.Add(this.titleElement3);
            this.layoutControl1.Controls.Add(this.labelControl8);
            this.layoutControl1.Controls.Add(this.colorPickEdit1);
            this.layoutControl1.Controls.Add(this.labelControl9);
            this.layoutControl1.Controls.Add(this.colorPickEdit2);
            this.layoutControl1.Controls.Add(this.labelControl10);
            this.layoutControl1.Controls.Add(this.comboBoxEdit3);
            this.layoutControl1.Controls.Add(this.labelControl11);
            this.layoutControl1.Controls.Add(this.comboBoxEdit4);
            this.layoutControl1.Controls.Add(this.labelControl12);
            this.layoutControl1.Controls.Add(this.colorPickEdit3);
            this.layoutControl1.Controls.Add(this.labelControl13);
            this.layoutControl1.Controls.Add(this.comboBoxEdit5);
            this.layoutControl1.Controls.Add(this.labelControl14);
            this.layoutControl1.Controls.Add(this.colorPickEdit4);
            this.layoutControl1.Controls.Add(this.labelControl15);
            this.layoutControl1.Controls.Add(this.comboBoxEdit6);
            this.layoutControl1.Controls.Add(this.labelControl16);
            this.layoutControl1.Controls.Add(this.colorPickEdit5);
            this.layoutControl1.Controls.Add(this.titleElement4);
            this.layoutControl1.Controls.Add(this.labelControl17);
            this.layoutControl1.Controls.Add(this.checkEdit3);
            this.layoutControl1.Controls.Add(this.labelControl18);
            this.layoutControl1.Controls.Add(this.colorPickEdit6);
            this.layoutControl1.Controls.Add(this.labelControl19);
            this.layoutControl1.Controls.Add(this.spinEdit3);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(300, 711);
            this.layoutControl1.TabIndex = 0;
            // 
            // titleElement1
            // 
            this.titleElement1.AllowHtmlString = true;
            this.titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement1.Appearance.Options.UseFont = true;
            this.titleElement1.Location = new System.Drawing.Point(12, 12);
            this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement1.Name = "titleElement1";
            this.titleElement1.Size = new System.Drawing.Size(286, 13);
            this.titleElement1.StyleController = this.layoutControl1;
            this.titleElement1.TabIndex = 4;
            this.titleElement1.Text = "GENERAL";
            this.titleElement1.Title = "GENERAL";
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
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(152, 41);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.AllowGrayed = true;
            this.checkEdit1.Properties.Caption = "";
            this.checkEdit1.Size = new System.Drawing.Size(136, 19);
            this.checkEdit1.StyleController = this.layoutControl1;
            this.checkEdit1.TabIndex = 6;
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
            this.labelControl2.Text = "Position:";
            // 
            // comboBoxEdit1
            // 
            enumElementPresentation1.EnumType = typeof(PieSeriesLabelPosition);
            enumElementPresentation1.Name = "Inside";
            enumElementPresentation1.Value = PieSeriesLabelPosition.Inside;
            this.comboBoxEdit1.EditValue = enumElementPresentation1;
            this.comboBoxEdit1.Location = new System.Drawing.Point(152, 67);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation2.EnumType = typeof(PieSeriesLabelPosition);
            enumElementPresentation2.Name = "Outside";
            enumElementPresentation2.Value = PieSeriesLabelPosition.Outside;
            enumElementPresentation3.EnumType = typeof(PieSeriesLabelPosition);
            enumElementPresentation3.Name = "TwoColumns";
            enumElementPresentation3.Value = PieSeriesLabelPosition.TwoColumns;
            enumElementPresentation4.EnumType = typeof(PieSeriesLabelPosition);
            enumElementPresentation4.Name = "Radial";
            enumElementPresentation4.Value = PieSeriesLabelPosition.Radial;
            enumElementPresentation5.EnumType = typeof(PieSeriesLabelPosition);
            enumElementPresentation5.Name = "Tangent";
            enumElementPresentation5.Value = PieSeriesLabelPosition.Tangent;
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2,
            enumElementPresentation3,
            enumElementPresentation4,
            enumElementPresentation5});
            this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit1.StyleController = this.layoutControl1;
            this.comboBoxEdit1.TabIndex = 8;
            this.comboBoxEdit1.Tag = "Position";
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
            this.labelControl3.Text = "Column Indent:";
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new System.Drawing.Point(152, 93);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new CYMENEX.Utils.SerializableAppearanceObject(), "", null, null, false)});
            this.spinEdit1.Properties.IsFloatValue = false;
            this.spinEdit1.Properties.Mask.EditMask = "N00";
            this.spinEdit1.Size = new System.Drawing.Size(136, 20);
            this.spinEdit1.StyleController = this.layoutControl1;
            this.spinEdit1.TabIndex = 10;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.Location = new System.Drawing.Point(12, 119);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(136, 20);
            this.labelControl4.StyleController = this.layoutControl1;
            this.labelControl4.TabIndex = 11;
            this.labelControl4.Text = "Line Visibility:";
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(152, 119);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.AllowGrayed = true;
            this.checkEdit2.Properties.Caption = "";
            this.checkEdit2.Size = new System.Drawing.Size(136, 19);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 12;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(12, 145);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(136, 20);
            this.labelControl5.StyleController = this.layoutControl1;
            this.labelControl5.TabIndex = 13;
            this.labelControl5.Text = "Line Length:";
            // 
            // spinEdit2
            // 
            this.spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit2.Location = new System.Drawing.Point(152, 145);
            this.spinEdit2.Name = "spinEdit2";
            this.spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new CYMENEX.Utils.SerializableAppearanceObject(), "", null, null, false)});
            this.spinEdit2.Properties.IsFloatValue = false;
            this.spinEdit2.Properties.Mask.EditMask = "N00";
            this.spinEdit2.Size = new System.Drawing.Size(136, 20);
            this.spinEdit2.StyleController = this.layoutControl1;
            this.spinEdit2.TabIndex = 14;
            // 
            // titleElement2
            // 
            this.titleElement2.AllowHtmlString = true;
            this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement2.Appearance.Options.UseFont = true;
            this.titleElement2.Location = new System.Drawing.Point(12, 192);
            this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement2.Name = "titleElement2";
            this.titleElement2.Size = new System.Drawing.Size(286, 13);
            this.titleElement2.StyleController = this.layoutControl1;
            this.titleElement2.TabIndex = 15;
            this.titleElement2.Text = "TEXT OPTIONS";
            this.titleElement2.Title = "TEXT OPTIONS";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl6.Location = new System.Drawing.Point(12, 221);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(136, 20);
            this.labelControl6.StyleController = this.layoutControl1;
            this.labelControl6.TabIndex = 16;
            this.labelControl6.Text = "Text Pattern:";
            // 
            // patternControl1
            // 
            this.patternControl1.EditValue = "";
            this.patternControl1.Location = new System.Drawing.Point(152, 221);
            this.patternControl1.Margin = new System.Windows.Forms.Padding(0);
            this.patternControl1.Name = "patternControl1";
            this.patternControl1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.patternControl1.Size = new System.Drawing.Size(136, 20);
            this.patternControl1.StyleController = this.layoutControl1;
            this.patternControl1.TabIndex = 17;
            this.patternControl1.Value = "";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl7.Location = new System.Drawing.Point(12, 247);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(136, 20);
            this.labelControl7.StyleController = this.layoutControl1;
            this.labelControl7.TabIndex = 18;
            this.labelControl7.Text = "Text Alignment:";
            // 
            // comboBoxEdit2
            // 
            enumElementPresentation6.EnumType = typeof(System.Drawing.StringAlignment);
            enumElementPresentation6.Name = "Near";
            enumElementPresentation6.Value = System.Drawing.StringAlignment.Near;
            this.comboBoxEdit2.EditValue = enumElementPresentation6;
            this.comboBoxEdit2.Location = new System.Drawing.Point(152, 247);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation7.EnumType = typeof(System.Drawing.StringAlignment);
            enumElementPresentation7.Name = "Center";
            enumElementPresentation7.Value = System.Drawing.StringAlignment.Center;
            enumElementPresentation8.EnumType = typeof(System.Drawing.StringAlignment);
            enumElementPresentation8.Name = "Far";
            enumElementPresentation8.Value = System.Drawing.StringAlignment.Far;
            this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            enumElementPresentation6,
            enumElementPresentation7,
            enumElementPresentation8});
            this.comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit2.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit2.StyleController = this.layoutControl1;
            this.comboBoxEdit2.TabIndex = 19;
            this.comboBoxEdit2.Tag = "TextAlignment";
            // 
            // titleElement3
            // 
            this.titleElement3.AllowHtmlString = true;
            this.titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement3.Appearance.Options.UseFont = true;
            this.titleElement3.Location = new System.Drawing.Point(12, 294);
            this.titleElement3.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement3.Name = "titleElement3";
            this.titleElement3.Size = new System.Drawing.Size(286, 13);
            this.titleElement3.StyleController = this.layoutControl1;
            this.titleElement3.TabIndex = 20;
            this.titleElement3.Text = "APPEARANCE";
            this.titleElement3.Title = "APPEARANCE";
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
            this.labelControl8.Text = "Text Color:";
            // 
            // colorPickEdit1
            // 
            this.colorPickEdit1.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit1.Location = new System.Drawing.Point(152, 323);
            this.colorPickEdit1.Name = "colorPickEdit1";
            this.colorPickEdit1.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit1.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit1.StyleController = this.layoutControl1;
            this.colorPickEdit1.TabIndex = 22;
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
            this.labelControl9.Text = "Back Color:";
            // 
            // colorPickEdit2
            // 
            this.colorPickEdit2.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit2.Location = new System.Drawing.Point(152, 349);
            this.colorPickEdit2.Name = "colorPickEdit2";
            this.colorPickEdit2.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit2.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit2.StyleController = this.layoutControl1;
            this.colorPickEdit2.TabIndex = 24;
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
            this.labelControl10.Text = "Fill Mode:";
            // 
            // comboBoxEdit3
            // 
            enumElementPresentation9.EnumType = typeof(FillMode);
            enumElementPresentation9.Name = "Empty";
            enumElementPresentation9.Value = FillMode.Empty;
            this.comboBoxEdit3.EditValue = enumElementPresentation9;
            this.comboBoxEdit3.Location = new System.Drawing.Point(152, 375);
            this.comboBoxEdit3.Name = "comboBoxEdit3";
            this.comboBoxEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation10.EnumType = typeof(FillMode);
            enumElementPresentation10.Name = "Solid";
            enumElementPresentation10.Value = FillMode.Solid;
            enumElementPresentation11.EnumType = typeof(FillMode);
            enumElementPresentation11.Name = "Gradient";
            enumElementPresentation11.Value = FillMode.Gradient;
            enumElementPresentation12.EnumType = typeof(FillMode);
            enumElementPresentation12.Name = "Hatch";
            enumElementPresentation12.Value = FillMode.Hatch;
            this.comboBoxEdit3.Properties.Items.AddRange(new object[] {
            enumElementPresentation9,
            enumElementPresentation10,
            enumElementPresentation11,
            enumElementPresentation12});
            this.comboBoxEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit3.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit3.StyleController = this.layoutControl1;
            this.comboBoxEdit3.TabIndex = 26;
            this.comboBoxEdit3.Tag = "FillMode";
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
            this.labelControl11.Text = "Hatch Style:";
            // 
            // comboBoxEdit4
            // 
            enumElementPresentation13.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation13.Name = "Horizontal";
            enumElementPresentation13.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            this.comboBoxEdit4.EditValue = enumElementPresentation13;
            this.comboBoxEdit4.Location = new System.Drawing.Point(152, 401);
            this.comboBoxEdit4.Name = "comboBoxEdit4";
            this.comboBoxEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation14.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation14.Name = "Horizontal";
            enumElementPresentation14.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            enumElementPresentation15.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation15.Name = "Vertical";
            enumElementPresentation15.Value = System.Drawing.Drawing2D.HatchStyle.Vertical;
            enumElementPresentation16.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation16.Name = "ForwardDiagonal";
            enumElementPresentation16.Value = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal;
            enumElementPresentation17.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation17.Name = "BackwardDiagonal";
            enumElementPresentation17.Value = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
            enumElementPresentation18.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation18.Name = "LargeGrid";
            enumElementPresentation18.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            enumElementPresentation19.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation19.Name = "LargeGrid";
            enumElementPresentation19.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            enumElementPresentation20.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation20.Name = "LargeGrid";
            enumElementPresentation20.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            enumElementPresentation21.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation21.Name = "DiagonalCross";
            enumElementPresentation21.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
            enumElementPresentation22.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation22.Name = "Percent05";
            enumElementPresentation22.Value = System.Drawing.Drawing2D.HatchStyle.Percent05;
            enumElementPresentation23.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation23.Name = "Percent10";
            enumElementPresentation23.Value = System.Drawing.Drawing2D.HatchStyle.Percent10;
            enumElementPresentation24.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation24.Name = "Percent20";
            enumElementPresentation24.Value = System.Drawing.Drawing2D.HatchStyle.Percent20;
            enumElementPresentation25.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation25.Name = "Percent25";
            enumElementPresentation25.Value = System.Drawing.Drawing2D.HatchStyle.Percent25;
            enumElementPresentation26.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation26.Name = "Percent30";
            enumElementPresentation26.Value = System.Drawing.Drawing2D.HatchStyle.Percent30;
            enumElementPresentation27.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation27.Name = "Percent40";
            enumElementPresentation27.Value = System.Drawing.Drawing2D.HatchStyle.Percent40;
            enumElementPresentation28.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation28.Name = "Percent50";
            enumElementPresentation28.Value = System.Drawing.Drawing2D.HatchStyle.Percent50;
            enumElementPresentation29.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation29.Name = "Percent60";
            enumElementPresentation29.Value = System.Drawing.Drawing2D.HatchStyle.Percent60;
            enumElementPresentation30.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation30.Name = "Percent70";
            enumElementPresentation30.Value = System.Drawing.Drawing2D.HatchStyle.Percent70;
            enumElementPresentation31.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation31.Name = "Percent75";
            enumElementPresentation31.Value = System.Drawing.Drawing2D.HatchStyle.Percent75;
            enumElementPresentation32.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation32.Name = "Percent80";
            enumElementPresentation32.Value = System.Drawing.Drawing2D.HatchStyle.Percent80;
            enumElementPresentation33.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation33.Name = "Percent90";
            enumElementPresentation33.Value = System.Drawing.Drawing2D.HatchStyle.Percent90;
            enumElementPresentation34.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation34.Name = "LightDownwardDiagonal";
            enumElementPresentation34.Value = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
            enumElementPresentation35.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation35.Name = "LightUpwardDiagonal";
            enumElementPresentation35.Value = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            enumElementPresentation36.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation36.Name = "DarkDownwardDiagonal";
            enumElementPresentation36.Value = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
            enumElementPresentation37.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation37.Name = "DarkUpwardDiagonal";
            enumElementPresentation37.Value = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
            enumElementPresentation38.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation38.Name = "WideDownwardDiagonal";
            enumElementPresentation38.Value = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
            enumElementPresentation39.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation39.Name = "WideUpwardDiagonal";
            enumElementPresentation39.Value = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
            enumElementPresentation40.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation40.Name = "LightVertical";
            enumElementPresentation40.Value = System.Drawing.Drawing2D.HatchStyle.LightVertical;
            enumElementPresentation41.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation41.Name = "LightHorizontal";
            enumElementPresentation41.Value = System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
            enumElementPresentation42.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation42.Name = "NarrowVertical";
            enumElementPresentation42.Value = System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
            enumElementPresentation43.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation43.Name = "NarrowHorizontal";
            enumElementPresentation43.Value = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
            enumElementPresentation44.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation44.Name = "DarkVertical";
            enumElementPresentation44.Value = System.Drawing.Drawing2D.HatchStyle.DarkVertical;
            enumElementPresentation45.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation45.Name = "DarkHorizontal";
            enumElementPresentation45.Value = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
            enumElementPresentation46.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation46.Name = "DashedDownwardDiagonal";
            enumElementPresentation46.Value = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
            enumElementPresentation47.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation47.Name = "DashedUpwardDiagonal";
            enumElementPresentation47.Value = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
            enumElementPresentation48.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation48.Name = "DashedHorizontal";
            enumElementPresentation48.Value = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
            enumElementPresentation49.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation49.Name = "DashedVertical";
            enumElementPresentation49.Value = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
            enumElementPresentation50.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation50.Name = "SmallConfetti";
            enumElementPresentation50.Value = System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
            enumElementPresentation51.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation51.Name = "LargeConfetti";
            enumElementPresentation51.Value = System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
            enumElementPresentation52.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation52.Name = "ZigZag";
            enumElementPresentation52.Value = System.Drawing.Drawing2D.HatchStyle.ZigZag;
            enumElementPresentation53.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation53.Name = "Wave";
            enumElementPresentation53.Value = System.Drawing.Drawing2D.HatchStyle.Wave;
            enumElementPresentation54.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation54.Name = "DiagonalBrick";
            enumElementPresentation54.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
            enumElementPresentation55.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation55.Name = "HorizontalBrick";
            enumElementPresentation55.Value = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
            enumElementPresentation56.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation56.Name = "Weave";
            enumElementPresentation56.Value = System.Drawing.Drawing2D.HatchStyle.Weave;
            enumElementPresentation57.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation57.Name = "Plaid";
            enumElementPresentation57.Value = System.Drawing.Drawing2D.HatchStyle.Plaid;
            enumElementPresentation58.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation58.Name = "Divot";
            enumElementPresentation58.Value = System.Drawing.Drawing2D.HatchStyle.Divot;
            enumElementPresentation59.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation59.Name = "DottedGrid";
            enumElementPresentation59.Value = System.Drawing.Drawing2D.HatchStyle.DottedGrid;
            enumElementPresentation60.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation60.Name = "DottedDiamond";
            enumElementPresentation60.Value = System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
            enumElementPresentation61.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation61.Name = "Shingle";
            enumElementPresentation61.Value = System.Drawing.Drawing2D.HatchStyle.Shingle;
            enumElementPresentation62.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation62.Name = "Trellis";
            enumElementPresentation62.Value = System.Drawing.Drawing2D.HatchStyle.Trellis;
            enumElementPresentation63.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation63.Name = "Sphere";
            enumElementPresentation63.Value = System.Drawing.Drawing2D.HatchStyle.Sphere;
            enumElementPresentation64.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation64.Name = "SmallGrid";
            enumElementPresentation64.Value = System.Drawing.Drawing2D.HatchStyle.SmallGrid;
            enumElementPresentation65.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation65.Name = "SmallCheckerBoard";
            enumElementPresentation65.Value = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
            enumElementPresentation66.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation66.Name = "LargeCheckerBoard";
            enumElementPresentation66.Value = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
            enumElementPresentation67.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation67.Name = "OutlinedDiamond";
            enumElementPresentation67.Value = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
            enumElementPresentation68.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation68.Name = "SolidDiamond";
            enumElementPresentation68.Value = System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
            this.comboBoxEdit4.Properties.Items.AddRange(new object[] {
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
            enumElementPresentation60,
            enumElementPresentation61,
            enumElementPresentation62,
            enumElementPresentation63,
            enumElementPresentation64,
            enumElementPresentation65,
            enumElementPresentation66,
            enumElementPresentation67,
            enumElementPresentation68});
            this.comboBoxEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit4.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit4.StyleController = this.layoutControl1;
            this.comboBoxEdit4.TabIndex = 28;
            this.comboBoxEdit4.Tag = "HatchStyle";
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
            this.labelControl12.Text = "Color 2:";
            // 
            // colorPickEdit3
            // 
            this.colorPickEdit3.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit3.Location = new System.Drawing.Point(152, 427);
            this.colorPickEdit3.Name = "colorPickEdit3";
            this.colorPickEdit3.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit3.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit3.StyleController = this.layoutControl1;
            this.colorPickEdit3.TabIndex = 30;
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl13.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl13.AutoEllipsis = true;
            this.labelControl13.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl13.Location = new System.Drawing.Point(12, 453);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(136, 20);
            this.labelControl13.StyleController = this.layoutControl1;
            this.labelControl13.TabIndex = 31;
            this.labelControl13.Text = "Gradient Mode:";
            // 
            // comboBoxEdit5
            // 
            enumElementPresentation69.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation69.Name = "TopToBottom";
            enumElementPresentation69.Value = RectangleGradientMode.TopToBottom;
            this.comboBoxEdit5.EditValue = enumElementPresentation69;
            this.comboBoxEdit5.Location = new System.Drawing.Point(152, 453);
            this.comboBoxEdit5.Name = "comboBoxEdit5";
            this.comboBoxEdit5.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation70.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation70.Name = "BottomToTop";
            enumElementPresentation70.Value = RectangleGradientMode.BottomToTop;
            enumElementPresentation71.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation71.Name = "LeftToRight";
            enumElementPresentation71.Value = RectangleGradientMode.LeftToRight;
            enumElementPresentation72.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation72.Name = "RightToLeft";
            enumElementPresentation72.Value = RectangleGradientMode.RightToLeft;
            enumElementPresentation73.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation73.Name = "TopLeftToBottomRight";
            enumElementPresentation73.Value = RectangleGradientMode.TopLeftToBottomRight;
            enumElementPresentation74.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation74.Name = "BottomRightToTopLeft";
            enumElementPresentation74.Value = RectangleGradientMode.BottomRightToTopLeft;
            enumElementPresentation75.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation75.Name = "TopRightToBottomLeft";
            enumElementPresentation75.Value = RectangleGradientMode.TopRightToBottomLeft;
            enumElementPresentation76.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation76.Name = "BottomLeftToTopRight";
            enumElementPresentation76.Value = RectangleGradientMode.BottomLeftToTopRight;
            enumElementPresentation77.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation77.Name = "FromCenterHorizontal";
            enumElementPresentation77.Value = RectangleGradientMode.FromCenterHorizontal;
            enumElementPresentation78.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation78.Name = "ToCenterHorizontal";
            enumElementPresentation78.Value = RectangleGradientMode.ToCenterHorizontal;
            enumElementPresentation79.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation79.Name = "FromCenterVertical";
            enumElementPresentation79.Value = RectangleGradientMode.FromCenterVertical;
            enumElementPresentation80.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation80.Name = "ToCenterVertical";
            enumElementPresentation80.Value = RectangleGradientMode.ToCenterVertical;
            this.comboBoxEdit5.Properties.Items.AddRange(new object[] {
            enumElementPresentation69,
            enumElementPresentation70,
            enumElementPresentation71,
            enumElementPresentation72,
            enumElementPresentation73,
            enumElementPresentation74,
            enumElementPresentation75,
            enumElementPresentation76,
            enumElementPresentation77,
            enumElementPresentation78,
            enumElementPresentation79,
            enumElementPresentation80});
            this.comboBoxEdit5.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit5.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit5.StyleController = this.layoutControl1;
            this.comboBoxEdit5.TabIndex = 32;
            this.comboBoxEdit5.Tag = "GradientMode";
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl14.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl14.AutoEllipsis = true;
            this.labelControl14.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl14.Location = new System.Drawing.Point(12, 479);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(136, 20);
            this.labelControl14.StyleController = this.layoutControl1;
            this.labelControl14.TabIndex = 33;
            this.labelControl14.Text = "Color 2:";
            // 
            // colorPickEdit4
            // 
            this.colorPickEdit4.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit4.Location = new System.Drawing.Point(152, 479);
            this.colorPickEdit4.Name = "colorPickEdit4";
            this.colorPickEdit4.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit4.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit4.StyleController = this.layoutControl1;
            this.colorPickEdit4.TabIndex = 34;
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl15.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl15.AutoEllipsis = true;
            this.labelControl15.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl15.Location = new System.Drawing.Point(12, 505);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(136, 20);
            this.labelControl15.StyleController = this.layoutControl1;
            this.labelControl15.TabIndex = 35;
            this.labelControl15.Text = "Gradient Mode:";
            // 
            // comboBoxEdit6
            // 
            enumElementPresentation81.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation81.Name = "TopToBottom";
            enumElementPresentation81.Value = PolygonGradientMode.TopToBottom;
            this.comboBoxEdit6.EditValue = enumElementPresentation81;
            this.comboBoxEdit6.Location = new System.Drawing.Point(152, 505);
            this.comboBoxEdit6.Name = "comboBoxEdit6";
            this.comboBoxEdit6.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation82.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation82.Name = "BottomToTop";
            enumElementPresentation82.Value = PolygonGradientMode.BottomToTop;
            enumElementPresentation83.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation83.Name = "LeftToRight";
            enumElementPresentation83.Value = PolygonGradientMode.LeftToRight;
            enumElementPresentation84.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation84.Name = "RightToLeft";
            enumElementPresentation84.Value = PolygonGradientMode.RightToLeft;
            enumElementPresentation85.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation85.Name = "TopLeftToBottomRight";
            enumElementPresentation85.Value = PolygonGradientMode.TopLeftToBottomRight;
            enumElementPresentation86.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation86.Name = "BottomRightToTopLeft";
            enumElementPresentation86.Value = PolygonGradientMode.BottomRightToTopLeft;
            enumElementPresentation87.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation87.Name = "TopRightToBottomLeft";
            enumElementPresentation87.Value = PolygonGradientMode.TopRightToBottomLeft;
            enumElementPresentation88.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation88.Name = "BottomLeftToTopRight";
            enumElementPresentation88.Value = PolygonGradientMode.BottomLeftToTopRight;
            enumElementPresentation89.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation89.Name = "ToCenter";
            enumElementPresentation89.Value = PolygonGradientMode.ToCenter;
            enumElementPresentation90.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation90.Name = "FromCenter";
            enumElementPresentation90.Value = PolygonGradientMode.FromCenter;
            this.comboBoxEdit6.Properties.Items.AddRange(new object[] {
            enumElementPresentation81,
            enumElementPresentation82,
            enumElementPresentation83,
            enumElementPresentation84,
            enumElementPresentation85,
            enumElementPresentation86,
            enumElementPresentation87,
            enumElementPresentation88,
            enumElementPresentation89,
            enumElementPresentation90});
            this.comboBoxEdit6.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit6.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit6.StyleController = this.layoutControl1;
            this.comboBoxEdit6.TabIndex = 36;
            this.comboBoxEdit6.Tag = "GradientMode";
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl16.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl16.AutoEllipsis = true;
            this.labelControl16.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl16.Location = new System.Drawing.Point(12, 531);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(136, 20);
            this.labelControl16.StyleController = this.layoutControl1;
            this.labelControl16.TabIndex = 37;
            this.labelControl16.Text = "Color 2:";
            // 
            // colorPickEdit5
            // 
            this.colorPickEdit5.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit5.Location = new System.Drawing.Point(152, 531);
            this.colorPickEdit5.Name = "colorPickEdit5";
            this.colorPickEdit5.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit5.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit5.StyleController = this.layoutControl1;
            this.colorPickEdit5.TabIndex = 38;
            // 
            // titleElement4
            // 
            this.titleElement4.AllowHtmlString = true;
            this.titleElement4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement4.Appearance.Options.UseFont = true;
            this.titleElement4.Location = new System.Drawing.Point(12, 578);
            this.titleElement4.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement4.Name = "titleElement4";
            this.titleElement4.Size = new System.Drawing.Size(286, 13);
            this.titleElement4.StyleController = this.layoutControl1;
            this.titleElement4.TabIndex = 39;
            this.titleElement4.Text = "BORDER";
            this.titleElement4.Title = "BORDER";
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl17.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl17.AutoEllipsis = true;
            this.labelControl17.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl17.Location = new System.Drawing.Point(12, 607);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(136, 20);
            this.labelControl17.StyleController = this.layoutControl1;
            this.labelControl17.TabIndex = 40;
            this.labelControl17.Text = "Border Visibility:";
            // 
            // checkEdit3
            // 
            this.checkEdit3.Location = new System.Drawing.Point(152, 607);
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.AllowGrayed = true;
            this.checkEdit3.Properties.Caption = "";
            this.checkEdit3.Size = new System.Drawing.Size(136, 19);
            this.checkEdit3.StyleController = this.layoutControl1;
            this.checkEdit3.TabIndex = 41;
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.Options.UseTextOptions = true;
            this.labelControl18.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl18.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl18.AutoEllipsis = true;
            this.labelControl18.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl18.Location = new System.Drawing.Point(12, 633);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(136, 20);
            this.labelControl18.StyleController = this.layoutControl1;
            this.labelControl18.TabIndex = 42;
            this.labelControl18.Text = "Border Color:";
            // 
            // colorPickEdit6
            // 
            this.colorPickEdit6.EditValue = System.Drawing.Color.Empty;
            this.colorPickEdit6.Location = new System.Drawing.Point(152, 633);
            this.colorPickEdit6.Name = "colorPickEdit6";
            this.colorPickEdit6.Properties.AutomaticColor = System.Drawing.Color.Empty;
            this.colorPickEdit6.Size = new System.Drawing.Size(136, 20);
            this.colorPickEdit6.StyleController = this.layoutControl1;
            this.colorPickEdit6.TabIndex = 43;
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl19.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl19.AutoEllipsis = true;
            this.labelControl19.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl19.Location = new System.Drawing.Point(12, 659);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(136, 20);
            this.labelControl19.StyleController = this.layoutControl1;
            this.labelControl19.TabIndex = 44;
            this.labelControl19.Text = "Border Thickness:";
            // 
            // spinEdit3
            // 
            this.spinEdit3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit3.Location = new System.Drawing.Point(152, 659);
            this.spinEdit3.Name = "spinEdit3";
            this.spinEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new CYMENEX.Utils.SerializableAppearanceObject(), "", null, null, false)});
            this.spinEdit3.Properties.IsFloatValue = false;
            this.spinEdit3.Properties.Mask.EditMask = "N00";
            this.spinEdit3.Size = new System.Drawing.Size(136, 20);
            this.spinEdit3.StyleController = this.layoutControl1;
            this.spinEdit3.TabIndex = 45;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.GeneralGroup,
            this.layoutControlGroup2,
            this.AppearanceGroup,
            this.BorderGroup,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(300, 711);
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
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11});
            this.GeneralGroup.Location = new System.Drawing.Point(0, 0);
            this.GeneralGroup.Name = "GeneralGroup";
            this.GeneralGroup.Size = new System.Drawing.Size(300, 168);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.titleElement1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 27);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(40, 27);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 12, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(300, 27);
            this.layoutControlItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 27);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(300, 11);
            this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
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
            this.layoutControlItem5.Control = this.comboBoxEdit1;
            this.layoutControlItem5.Location = new System.Drawing.Point(150, 64);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem5.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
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
            this.layoutControlItem7.Control = this.spinEdit1;
            this.layoutControlItem7.Location = new System.Drawing.Point(150, 90);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem7.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem7.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.labelControl4;
            this.layoutControlItem8.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem8.FillControlToClientArea = false;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 116);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem8.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.checkEdit2;
            this.layoutControlItem9.Location = new System.Drawing.Point(150, 116);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem9.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem9.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.labelControl5;
            this.layoutControlItem10.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem10.FillControlToClientArea = false;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 142);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem10.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.spinEdit2;
            this.layoutControlItem11.Location = new System.Drawing.Point(150, 142);
            this.layoutControlItem11.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem11.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem11.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem11.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.simpleSeparator2,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 168);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(300, 102);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.titleElement2;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem12.Size = new System.Drawing.Size(300, 39);
            this.layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(300, 11);
            this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.labelControl6;
            this.layoutControlItem13.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem13.FillControlToClientArea = false;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem13.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem13.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem13.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem13.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.patternControl1;
            this.layoutControlItem14.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem14.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem14.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem14.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem14.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.labelControl7;
            this.layoutControlItem15.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem15.FillControlToClientArea = false;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem15.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem15.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem15.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem15.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.comboBoxEdit2;
            this.layoutControlItem16.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem16.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem16.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem16.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem16.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // AppearanceGroup
            // 
            this.AppearanceGroup.GroupBordersVisible = false;
            this.AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem17,
            this.simpleSeparator3,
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
            this.layoutControlItem35});
            this.AppearanceGroup.Location = new System.Drawing.Point(0, 270);
            this.AppearanceGroup.Name = "AppearanceGroup";
            this.AppearanceGroup.Size = new System.Drawing.Size(300, 284);
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.titleElement3;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem17.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem17.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem17.Size = new System.Drawing.Size(300, 39);
            this.layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextVisible = false;
            // 
            // simpleSeparator3
            // 
            this.simpleSeparator3.AllowHotTrack = false;
            this.simpleSeparator3.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator3.Name = "simpleSeparator3";
            this.simpleSeparator3.Size = new System.Drawing.Size(300, 11);
            this.simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.labelControl8;
            this.layoutControlItem18.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem18.FillControlToClientArea = false;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 50);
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
            this.layoutControlItem19.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem19.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem19.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem19.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem19.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem19.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.labelControl9;
            this.layoutControlItem20.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem20.FillControlToClientArea = false;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 76);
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
            this.layoutControlItem21.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem21.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem21.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem21.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextVisible = false;
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.labelControl10;
            this.layoutControlItem22.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem22.FillControlToClientArea = false;
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 102);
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
            this.layoutControlItem23.Location = new System.Drawing.Point(150, 102);
            this.layoutControlItem23.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem23.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem23.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem23.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.labelControl11;
            this.layoutControlItem24.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem24.FillControlToClientArea = false;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 128);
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
            this.layoutControlItem25.Control = this.comboBoxEdit4;
            this.layoutControlItem25.Location = new System.Drawing.Point(150, 128);
            this.layoutControlItem25.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem25.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem25.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem25.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.labelControl12;
            this.layoutControlItem26.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem26.FillControlToClientArea = false;
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 154);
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
            this.layoutControlItem27.Control = this.colorPickEdit3;
            this.layoutControlItem27.Location = new System.Drawing.Point(150, 154);
            this.layoutControlItem27.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem27.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem27.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem27.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.labelControl13;
            this.layoutControlItem28.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem28.FillControlToClientArea = false;
            this.layoutControlItem28.Location = new System.Drawing.Point(0, 180);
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
            this.layoutControlItem29.Control = this.comboBoxEdit5;
            this.layoutControlItem29.Location = new System.Drawing.Point(150, 180);
            this.layoutControlItem29.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem29.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem29.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem29.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem29.TextVisible = false;
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.labelControl14;
            this.layoutControlItem30.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem30.FillControlToClientArea = false;
            this.layoutControlItem30.Location = new System.Drawing.Point(0, 206);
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
            this.layoutControlItem31.Control = this.colorPickEdit4;
            this.layoutControlItem31.Location = new System.Drawing.Point(150, 206);
            this.layoutControlItem31.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem31.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem31.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem31.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem31.TextVisible = false;
            // 
            // layoutControlItem32
            // 
            this.layoutControlItem32.Control = this.labelControl15;
            this.layoutControlItem32.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem32.FillControlToClientArea = false;
            this.layoutControlItem32.Location = new System.Drawing.Point(0, 232);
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
            this.layoutControlItem33.Control = this.comboBoxEdit6;
            this.layoutControlItem33.Location = new System.Drawing.Point(150, 232);
            this.layoutControlItem33.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem33.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem33.Name = "layoutControlItem33";
            this.layoutControlItem33.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem33.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem33.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem33.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            this.layoutControlItem34.Control = this.labelControl16;
            this.layoutControlItem34.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem34.FillControlToClientArea = false;
            this.layoutControlItem34.Location = new System.Drawing.Point(0, 258);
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
            this.layoutControlItem35.Control = this.colorPickEdit5;
            this.layoutControlItem35.Location = new System.Drawing.Point(150, 258);
            this.layoutControlItem35.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem35.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem35.Name = "layoutControlItem35";
            this.layoutControlItem35.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem35.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem35.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem35.TextVisible = false;
            // 
            // BorderGroup
            // 
            this.BorderGroup.GroupBordersVisible = false;
            this.BorderGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem36,
            this.simpleSeparator4,
            this.layoutControlItem37,
            this.layoutControlItem38,
            this.layoutControlItem39,
            this.layoutControlItem40,
            this.layoutControlItem41,
            this.layoutControlItem42});
            this.BorderGroup.Location = new System.Drawing.Point(0, 554);
            this.BorderGroup.Name = "BorderGroup";
            this.BorderGroup.Size = new System.Drawing.Size(300, 128);
            // 
            // layoutControlItem36
            // 
            this.layoutControlItem36.Control = this.titleElement4;
            this.layoutControlItem36.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem36.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem36.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem36.Name = "layoutControlItem36";
            this.layoutControlItem36.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem36.Size = new System.Drawing.Size(300, 39);
            this.layoutControlItem36.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem36.TextVisible = false;
            // 
            // simpleSeparator4
            // 
            this.simpleSeparator4.AllowHotTrack = false;
            this.simpleSeparator4.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator4.Name = "simpleSeparator4";
            this.simpleSeparator4.Size = new System.Drawing.Size(300, 11);
            this.simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // layoutControlItem37
            // 
            this.layoutControlItem37.Control = this.labelControl17;
            this.layoutControlItem37.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem37.FillControlToClientArea = false;
            this.layoutControlItem37.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem37.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem37.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem37.Name = "layoutControlItem37";
            this.layoutControlItem37.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem37.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem37.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem37.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem37.TextVisible = false;
            // 
            // layoutControlItem38
            // 
            this.layoutControlItem38.Control = this.checkEdit3;
            this.layoutControlItem38.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem38.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem38.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem38.Name = "layoutControlItem38";
            this.layoutControlItem38.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem38.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem38.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem38.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem38.TextVisible = false;
            // 
            // layoutControlItem39
            // 
            this.layoutControlItem39.Control = this.labelControl18;
            this.layoutControlItem39.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem39.FillControlToClientArea = false;
            this.layoutControlItem39.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem39.MaxSize = new System.Drawing.Size(150, 0);
            this.layoutControlItem39.MinSize = new System.Drawing.Size(150, 1);
            this.layoutControlItem39.Name = "layoutControlItem39";
            this.layoutControlItem39.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            this.layoutControlItem39.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem39.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem39.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem39.TextVisible = false;
            // 
            // layoutControlItem40
            // 
            this.layoutControlItem40.Control = this.colorPickEdit6;
            this.layoutControlItem40.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem40.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem40.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem40.Name = "layoutControlItem40";
            this.layoutControlItem40.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem40.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem40.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem40.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem40.TextVisible = false;
            // 
            // layoutControlItem41
            // 
            this.layoutControlItem41.Control = this.labelControl19;
            this.layoutControlItem41.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem41.FillControlToClientArea = false;
            this.layoutControlItem41.Location = new System.Drawing.Point(0, 102);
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
            this.layoutControlItem42.Control = this.spinEdit3;
            this.layoutControlItem42.Location = new System.Drawing.Point(150, 102);
            this.layoutControlItem42.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem42.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem42.Name = "layoutControlItem42";
            this.layoutControlItem42.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem42.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem42.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem42.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem42.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 682);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(300, 29);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // Pie3DSeriesLabelOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "Pie3DSeriesLabelOptionsControl";
            propertyLink1.Editor = this.comboBoxEdit1;
            propertyLink1.PropertyName = "Position";
            propertyLink1.PropertyType = typeof(PieSeriesLabelPosition);
            propertyLink1.TitleControl = this.labelControl2;
            propertyLink2.Editor = this.spinEdit1;
            propertyLink2.PropertyName = "ColumnIndent";
            propertyLink2.PropertyType = typeof(int);
            propertyLink2.TitleControl = this.labelControl3;
            propertyLink3.Editor = this.checkEdit1;
            propertyLink3.PropertyName = "LabelsVisibility";
            propertyLink3.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink3.TitleControl = this.labelControl1;
            propertyLink4.Editor = this.colorPickEdit1;
            propertyLink4.PropertyName = "TextColor";
            propertyLink4.PropertyType = typeof(Color);
            propertyLink4.TitleControl = this.labelControl8;
            propertyLink5.Editor = this.colorPickEdit2;
            propertyLink5.PropertyName = "BackColor";
            propertyLink5.PropertyType = typeof(Color);
            propertyLink5.TitleControl = this.labelControl9;
            propertyLink6.Editor = this.checkEdit3;
            propertyLink6.PropertyFullName = new string[] { "Border", "Visibility" };
            propertyLink6.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink6.TitleControl = this.labelControl17;
            propertyLink7.Editor = this.colorPickEdit6;
            propertyLink7.PropertyFullName = new string[] { "Border", "Color" };
            propertyLink7.PropertyType = typeof(Color);
            propertyLink7.TitleControl = this.labelControl18;
            propertyLink8.Editor = this.spinEdit3;
            propertyLink8.PropertyFullName = new string[] { "Border", "Thickness" };
            propertyLink8.PropertyType = typeof(int);
            propertyLink8.TitleControl = this.labelControl19;
            propertyLink9.Editor = this.comboBoxEdit3;
            propertyLink9.PropertyFullName = new string[] { "FillStyle", "FillMode" };
            propertyLink9.PropertyType = typeof(FillMode);
            propertyLink9.TitleControl = this.labelControl10;
            propertyLink10.Editor = this.comboBoxEdit4;
            propertyLink10.PropertyFullName = new string[] { "FillStyle", "HatchFillOptionsModel", "HatchStyle" };
            propertyLink10.PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle);
            propertyLink10.TitleControl = this.labelControl11;
            propertyLink11.Editor = this.colorPickEdit3;
            propertyLink11.PropertyFullName = new string[] { "FillStyle", "HatchFillOptionsModel", "Color2" };
            propertyLink11.PropertyType = typeof(Color);
            propertyLink11.TitleControl = this.labelControl12;
            propertyLink12.Editor = this.comboBoxEdit5;
            propertyLink12.PropertyFullName = new string[] { "FillStyle", "RectangleGradientFillOptionsModel", "GradientMode" };
            propertyLink12.PropertyType = typeof(RectangleGradientMode);
            propertyLink12.TitleControl = this.labelControl13;
            propertyLink13.Editor = this.colorPickEdit4;
            propertyLink13.PropertyFullName = new string[] { "FillStyle", "RectangleGradientFillOptionsModel", "Color2" };
            propertyLink13.PropertyType = typeof(Color);
            propertyLink13.TitleControl = this.labelControl14;
            propertyLink14.Editor = this.comboBoxEdit6;
            propertyLink14.PropertyFullName = new string[] { "FillStyle", "PolygonGradientFillOptionsModel", "GradientMode" };
            propertyLink14.PropertyType = typeof(PolygonGradientMode);
            propertyLink14.TitleControl = this.labelControl15;
            propertyLink15.Editor = this.colorPickEdit5;
            propertyLink15.PropertyFullName = new string[] { "FillStyle", "PolygonGradientFillOptionsModel", "Color2" };
            propertyLink15.PropertyType = typeof(Color);
            propertyLink15.TitleControl = this.labelControl16;
            propertyLink16.Editor = this.checkEdit2;
            propertyLink16.PropertyName = "LineVisibility";
            propertyLink16.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink16.TitleControl = this.labelControl4;
            propertyLink17.AdapterType = typeof(PatternControlAdapter);
            propertyLink17.Editor = this.patternControl1;
            propertyLink17.PropertyName = "TextPattern";
            propertyLink17.PropertyType = typeof(string);
            propertyLink17.TitleControl = this.labelControl6;
            propertyLink18.Editor = this.comboBoxEdit2;
            propertyLink18.PropertyName = "TextAlignment";
            propertyLink18.PropertyType = typeof(System.Drawing.StringAlignment);
            propertyLink18.TitleControl = this.labelControl7;
            propertyLink19.Editor = this.spinEdit2;
            propertyLink19.PropertyName = "LineLength";
            propertyLink19.PropertyType = typeof(int);
            propertyLink19.TitleControl = this.labelControl5;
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
            this.Size = new System.Drawing.Size(300, 711);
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
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.patternControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AppearanceGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BorderGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Component Designer generated code
    }
}
