/*
 * Builds a 300-by-669 options panel for a bar series view and ties each editor to a property of
 * the bound model. InitializeComponent creates label and editor pairs in four stacked layout
 * groups, then adds sixteen PropertyLinks that map each editor and its label to a property name or
 * nested path, with a type. The constructor calls InitializeComponent before AddDependence, so the
 * links exist when the rules are registered. Those rules gate border editors on border visibility,
 * the main color on ColorEach, and fill editors on the fill mode.
 */
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Popup;
using System;
using CYMENEX.Data;
using CYMENEX.XtraEditors;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace CYMENEX.XtraCharts.Designer.Native {
    /// <summary>
    /// The ModelBinding attribute binds the panel to BarSeriesViewModel, and ToolboxItem(false)
    /// keeps it out of the toolbox.
    /// </summary>
    [System.ComponentModel.Design.Serialization.DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [ModelBinding(typeof(BarSeriesViewModel))]
    [System.ComponentModel.ToolboxItem(false)]
    public class BarSeriesViewOptionsControl : ElementsOptionsControlBase {
        private System.ComponentModel.IContainer components;
        private UIOptionsBuilder uiOptionsBuilder1;
        private CYMENEX.XtraLayout.LayoutControl layoutControl1;
        /// <summary>
        /// The four TitleElement headers are added to the base Titles collection at the end of
        /// InitializeComponent, in group order.
        /// </summary>
        private TitleElement titleElement1;
        private CYMENEX.XtraEditors.LabelControl labelControl1;
        private CYMENEX.XtraEditors.SpinEdit spinEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl2;
        private CYMENEX.XtraEditors.CheckEdit checkEdit1;
        private TitleElement titleElement2;
        private CYMENEX.XtraEditors.LabelControl labelControl3;
        /// <summary>
        /// The pane and axis pickers start with null Pane, Axis and DiagramModel, so they show
        /// nothing until the base class supplies a model through their PropertyLinks.
        /// </summary>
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
        private TitleElement titleElement4;
        private CYMENEX.XtraEditors.LabelControl labelControl9;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl10;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private CYMENEX.XtraEditors.LabelControl labelControl11;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private CYMENEX.XtraEditors.LabelControl labelControl12;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl13;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit3;
        private CYMENEX.XtraEditors.LabelControl labelControl14;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit4;
        private CYMENEX.XtraEditors.LabelControl labelControl15;
        private CYMENEX.XtraEditors.ComboBoxEdit comboBoxEdit4;
        private CYMENEX.XtraEditors.LabelControl labelControl16;
        private CYMENEX.XtraEditors.ColorPickEdit colorPickEdit5;
        private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// The four groups have hidden borders and are stacked at y = 0, 102, 230 and 358; a
        /// group's height is 39 for the title, 11 for the separator and 26 per row, so General is
        /// 39 + 11 + 2 × 26 = 102.
        /// </summary>
        private CYMENEX.XtraLayout.LayoutControlGroup GeneralGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem1;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator1;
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
        private CYMENEX.XtraLayout.LayoutControlGroup BorderGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem13;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator3;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem14;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem15;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem16;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem17;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem18;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem19;
        private CYMENEX.XtraLayout.LayoutControlGroup AppearanceGroup;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem20;
        private CYMENEX.XtraLayout.SimpleSeparator simpleSeparator4;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem21;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem22;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem23;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem24;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem25;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem26;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem27;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem28;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem29;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem30;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem31;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem32;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem33;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem34;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem35;
        private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem36;
        /// <summary>
        /// Fills the space below the last group: 358 + 258 = 616, and 616 + 53 = 669, which is the
        /// control height.
        /// </summary>
        private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Disposes the components container only on an explicit dispose and only if it is
        /// non-null, then always calls the base.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        public BarSeriesViewOptionsControl() {
            InitializeComponent();
            // Each predicate gets the value at the first dotted path and returns whether the
            // editor at the second path is active. These paths spell the same members as the
            // PropertyFullName arrays in InitializeComponent, so renaming one side means renaming
            // the other. For visibility, any value other than False counts, so Default still
            // enables Border.Color.
            AddDependence<CYMENEX.Utils.DefaultBoolean>("Border.Visibility", "Border.Color", 
                delegate(CYMENEX.Utils.DefaultBoolean visibility) { return visibility != CYMENEX.Utils.DefaultBoolean.False; });
            AddDependence<CYMENEX.Utils.DefaultBoolean>("Border.Visibility", "Border.Thickness",
                delegate(CYMENEX.Utils.DefaultBoolean visibility) { return visibility != CYMENEX.Utils.DefaultBoolean.False; });
            // When ColorEach is true, the single Color editor is inactive, because each point gets
            // its own color.
            AddDependence<bool>("ColorEach", "Color",
                delegate(bool colorEach) { return !colorEach; });
            // These overloads pass EditorActivity.Visible, so hatch and rectangle-gradient rows
            // are shown or hidden rather than merely enabled. Hatch Style and its Color 2 appear
            // only for Hatch, and Gradient Mode and its Color 2 appear only for Gradient.
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle", EditorActivity.Visible,
                delegate(FillMode fillMode) { return fillMode == FillMode.Hatch; });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2", EditorActivity.Visible,
                delegate(FillMode fillMode) { return fillMode == FillMode.Hatch; });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode", EditorActivity.Visible,
                delegate(FillMode fillMode) { return fillMode == FillMode.Gradient; });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2", EditorActivity.Visible,
                delegate(FillMode fillMode) { return fillMode == FillMode.Gradient; });
            // The predicate ignores fillMode and returns false, so the polygon gradient rows stay
            // hidden whatever fill mode is chosen.
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode", EditorActivity.Visible,
                delegate(FillMode fillMode) { return false; });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2", EditorActivity.Visible,
                delegate(FillMode fillMode) { return false; });
        }

        /// <summary>
        /// BeginInit and SuspendLayout are called on every component before any property is set,
        /// and EndInit and ResumeLayout are called after, so layout is not recomputed on each
        /// assignment. Each row puts a label in a 150-wide item at x = 0 and its editor at x = 150.
        /// The spinEdit1 increment uses decimal bits {1, 0, 0, 65536}; the flags word 65536 sets
        /// scale 1, so the step is 0.1 for the double BarWidth. spinEdit2 sets IsFloatValue false
        /// and mask N00 because Thickness is linked as int. Each combo box starts on its first
        /// listed item and has text editing disabled, so only listed enum values can be chosen.
        /// </summary>
        private void InitializeComponent() {
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new CYMENEX.Utils.SerializableAppearanceObject();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new CYMENEX.Utils.SerializableAppearanceObject();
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
            uiOptionsBuilder1 = new UIOptionsBuilder();
            layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            GeneralGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement1 = new TitleElement();
            layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
            spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
            labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
            LayoutGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement2 = new TitleElement();
            layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            paneControl1 = new PaneControl();
            labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            axisControl1 = new AxisControl();
            labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            axisControl2 = new AxisControl();
            labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            BorderGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement3 = new TitleElement();
            layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
            checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
            colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl7 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
            spinEdit2 = new CYMENEX.XtraEditors.SpinEdit();
            labelControl8 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem18 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem19 = new CYMENEX.XtraLayout.LayoutControlItem();
            AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            titleElement4 = new TitleElement();
            layoutControlItem20 = new CYMENEX.XtraLayout.LayoutControlItem();
            simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
            colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl9 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem21 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem22 = new CYMENEX.XtraLayout.LayoutControlItem();
            comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            labelControl10 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem23 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem24 = new CYMENEX.XtraLayout.LayoutControlItem();
            comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
            labelControl11 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem25 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem26 = new CYMENEX.XtraLayout.LayoutControlItem();
            colorPickEdit3 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl12 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem27 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem28 = new CYMENEX.XtraLayout.LayoutControlItem();
            comboBoxEdit3 = new CYMENEX.XtraEditors.ComboBoxEdit();
            labelControl13 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem29 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem30 = new CYMENEX.XtraLayout.LayoutControlItem();
            colorPickEdit4 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl14 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem31 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem32 = new CYMENEX.XtraLayout.LayoutControlItem();
            comboBoxEdit4 = new CYMENEX.XtraEditors.ComboBoxEdit();
            labelControl15 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem33 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem34 = new CYMENEX.XtraLayout.LayoutControlItem();
            colorPickEdit5 = new CYMENEX.XtraEditors.ColorPickEdit();
            labelControl16 = new CYMENEX.XtraEditors.LabelControl();
            layoutControlItem35 = new CYMENEX.XtraLayout.LayoutControlItem();
            layoutControlItem36 = new CYMENEX.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(uiOptionsBuilder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(GeneralGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(BorderGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(colorPickEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(spinEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(AppearanceGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(colorPickEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(colorPickEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(colorPickEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(colorPickEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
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
            layoutControl1.Controls.Add(titleElement4);
            layoutControl1.Controls.Add(labelControl9);
            layoutControl1.Controls.Add(colorPickEdit2);
            layoutControl1.Controls.Add(labelControl10);
            layoutControl1.Controls.Add(comboBoxEdit1);
            layoutControl1.Controls.Add(labelControl11);
            layoutControl1.Controls.Add(comboBoxEdit2);
            layoutControl1.Controls.Add(labelControl12);
            layoutControl1.Controls.Add(colorPickEdit3);
            layoutControl1.Controls.Add(labelControl13);
            layoutControl1.Controls.Add(comboBoxEdit3);
            layoutControl1.Controls.Add(labelControl14);
            layoutControl1.Controls.Add(colorPickEdit4);
            layoutControl1.Controls.Add(labelControl15);
            layoutControl1.Controls.Add(comboBoxEdit4);
            layoutControl1.Controls.Add(labelControl16);
            layoutControl1.Controls.Add(colorPickEdit5);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(300, 669);
            layoutControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            GeneralGroup,
            LayoutGroup,
            BorderGroup,
            AppearanceGroup,
            emptySpaceItem1});
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(300, 669);
            layoutControlGroup1.TextVisible = false;
            // 
            // GeneralGroup
            // 
            GeneralGroup.GroupBordersVisible = false;
            GeneralGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            layoutControlItem1,
            simpleSeparator1,
            layoutControlItem2,
            layoutControlItem3,
            layoutControlItem4,
            layoutControlItem5});
            GeneralGroup.Location = new System.Drawing.Point(0, 0);
            GeneralGroup.Name = "GeneralGroup";
            GeneralGroup.Size = new System.Drawing.Size(300, 102);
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
            simpleSeparator1.Size = new System.Drawing.Size(300, 11);
            simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // spinEdit1
            // 
            spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            spinEdit1.Location = new System.Drawing.Point(152, 53);
            spinEdit1.Name = "spinEdit1";
            spinEdit1.Properties.Appearance.Options.UseTextOptions = true;
            spinEdit1.Properties.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Far;
            spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, false)});
            spinEdit1.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            spinEdit1.Size = new System.Drawing.Size(136, 20);
            spinEdit1.StyleController = layoutControl1;
            spinEdit1.TabIndex = 6;
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl1.AutoEllipsis = true;
            labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl1.Location = new System.Drawing.Point(12, 53);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(136, 20);
            labelControl1.StyleController = layoutControl1;
            labelControl1.TabIndex = 5;
            labelControl1.Text = "Bar Width:";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = labelControl1;
            layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem2.FillControlToClientArea = false;
            layoutControlItem2.Location = new System.Drawing.Point(0, 50);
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
            layoutControlItem3.Control = spinEdit1;
            layoutControlItem3.Location = new System.Drawing.Point(150, 50);
            layoutControlItem3.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem3.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem3.Size = new System.Drawing.Size(150, 26);
            layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // checkEdit1
            // 
            checkEdit1.Location = new System.Drawing.Point(152, 79);
            checkEdit1.Name = "checkEdit1";
            checkEdit1.Properties.Caption = "";
            checkEdit1.Size = new System.Drawing.Size(136, 19);
            checkEdit1.StyleController = layoutControl1;
            checkEdit1.TabIndex = 8;
            // 
            // labelControl2
            // 
            labelControl2.Appearance.Options.UseTextOptions = true;
            labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl2.AutoEllipsis = true;
            labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl2.Location = new System.Drawing.Point(12, 79);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(136, 20);
            labelControl2.StyleController = layoutControl1;
            labelControl2.TabIndex = 7;
            labelControl2.Text = "Color Each:";
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = labelControl2;
            layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem4.FillControlToClientArea = false;
            layoutControlItem4.Location = new System.Drawing.Point(0, 76);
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
            layoutControlItem5.Location = new System.Drawing.Point(150, 76);
            layoutControlItem5.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem5.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem5.Size = new System.Drawing.Size(150, 26);
            layoutControlItem5.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // LayoutGroup
            // 
            LayoutGroup.GroupBordersVisible = false;
            LayoutGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            layoutControlItem6,
            simpleSeparator2,
            layoutControlItem7,
            layoutControlItem8,
            layoutControlItem9,
            layoutControlItem10,
            layoutControlItem11,
            layoutControlItem12});
            LayoutGroup.Location = new System.Drawing.Point(0, 102);
            LayoutGroup.Name = "LayoutGroup";
            LayoutGroup.Size = new System.Drawing.Size(300, 128);
            // 
            // titleElement2
            // 
            titleElement2.AllowHtmlString = true;
            titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement2.Appearance.Options.UseFont = true;
            titleElement2.Location = new System.Drawing.Point(12, 126);
            titleElement2.Margin = new System.Windows.Forms.Padding(0);
            titleElement2.Name = "titleElement2";
            titleElement2.Prefix = "VIEW: ";
            titleElement2.Size = new System.Drawing.Size(286, 13);
            titleElement2.StyleController = layoutControl1;
            titleElement2.TabIndex = 9;
            titleElement2.Text = "VIEW: LAYOUT";
            titleElement2.Title = "LAYOUT";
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
            simpleSeparator2.Size = new System.Drawing.Size(300, 11);
            simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // paneControl1
            // 
            paneControl1.DiagramModel = null;
            paneControl1.Location = new System.Drawing.Point(152, 155);
            paneControl1.Name = "paneControl1";
            paneControl1.Pane = null;
            paneControl1.Size = new System.Drawing.Size(136, 20);
            paneControl1.TabIndex = 11;
            // 
            // labelControl3
            // 
            labelControl3.Appearance.Options.UseTextOptions = true;
            labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl3.AutoEllipsis = true;
            labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl3.Location = new System.Drawing.Point(12, 155);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(136, 20);
            labelControl3.StyleController = layoutControl1;
            labelControl3.TabIndex = 10;
            labelControl3.Text = "Pane:";
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = labelControl3;
            layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem7.FillControlToClientArea = false;
            layoutControlItem7.Location = new System.Drawing.Point(0, 50);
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
            layoutControlItem8.Location = new System.Drawing.Point(150, 50);
            layoutControlItem8.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem8.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem8.Size = new System.Drawing.Size(150, 26);
            layoutControlItem8.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // axisControl1
            // 
            axisControl1.Axis = null;
            axisControl1.DiagramModel = null;
            axisControl1.IsArgumentAxis = true;
            axisControl1.Location = new System.Drawing.Point(152, 181);
            axisControl1.Name = "axisControl1";
            axisControl1.Size = new System.Drawing.Size(136, 20);
            axisControl1.TabIndex = 13;
            // 
            // labelControl4
            // 
            labelControl4.Appearance.Options.UseTextOptions = true;
            labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl4.AutoEllipsis = true;
            labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl4.Location = new System.Drawing.Point(12, 181);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(136, 20);
            labelControl4.StyleController = layoutControl1;
            labelControl4.TabIndex = 12;
            labelControl4.Text = "Axis X:";
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = labelControl4;
            layoutControlItem9.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem9.FillControlToClientArea = false;
            layoutControlItem9.Location = new System.Drawing.Point(0, 76);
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
            layoutControlItem10.Location = new System.Drawing.Point(150, 76);
            layoutControlItem10.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem10.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem10.Size = new System.Drawing.Size(150, 26);
            layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // axisControl2
            // 
            axisControl2.Axis = null;
            axisControl2.DiagramModel = null;
            axisControl2.IsArgumentAxis = false;
            axisControl2.Location = new System.Drawing.Point(152, 207);
            axisControl2.Name = "axisControl2";
            axisControl2.Size = new System.Drawing.Size(136, 20);
            axisControl2.TabIndex = 15;
            // 
            // labelControl5
            // 
            labelControl5.Appearance.Options.UseTextOptions = true;
            labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl5.AutoEllipsis = true;
            labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl5.Location = new System.Drawing.Point(12, 207);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new System.Drawing.Size(136, 20);
            labelControl5.StyleController = layoutControl1;
            labelControl5.TabIndex = 14;
            labelControl5.Text = "Axis Y:";
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = labelControl5;
            layoutControlItem11.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem11.FillControlToClientArea = false;
            layoutControlItem11.Location = new System.Drawing.Point(0, 102);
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
            layoutControlItem12.Location = new System.Drawing.Point(150, 102);
            layoutControlItem12.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem12.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem12.Size = new System.Drawing.Size(150, 26);
            layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // BorderGroup
            // 
            BorderGroup.GroupBordersVisible = false;
            BorderGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            layoutControlItem13,
            simpleSeparator3,
            layoutControlItem14,
            layoutControlItem15,
            layoutControlItem16,
            layoutControlItem17,
            layoutControlItem18,
            layoutControlItem19});
            BorderGroup.Location = new System.Drawing.Point(0, 230);
            BorderGroup.Name = "BorderGroup";
            BorderGroup.Size = new System.Drawing.Size(300, 128);
            // 
            // titleElement3
            // 
            titleElement3.AllowHtmlString = true;
            titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement3.Appearance.Options.UseFont = true;
            titleElement3.Location = new System.Drawing.Point(12, 254);
            titleElement3.Margin = new System.Windows.Forms.Padding(0);
            titleElement3.Name = "titleElement3";
            titleElement3.Prefix = "VIEW: ";
            titleElement3.Size = new System.Drawing.Size(286, 13);
            titleElement3.StyleController = layoutControl1;
            titleElement3.TabIndex = 16;
            titleElement3.Text = "VIEW: BORDER";
            titleElement3.Title = "BORDER";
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
            simpleSeparator3.Size = new System.Drawing.Size(300, 11);
            simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // checkEdit2
            // 
            checkEdit2.Location = new System.Drawing.Point(152, 283);
            checkEdit2.Name = "checkEdit2";
            checkEdit2.Properties.AllowGrayed = true;
            checkEdit2.Properties.Caption = "";
            checkEdit2.Size = new System.Drawing.Size(136, 19);
            checkEdit2.StyleController = layoutControl1;
            checkEdit2.TabIndex = 18;
            // 
            // labelControl6
            // 
            labelControl6.Appearance.Options.UseTextOptions = true;
            labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl6.AutoEllipsis = true;
            labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl6.Location = new System.Drawing.Point(12, 283);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new System.Drawing.Size(136, 20);
            labelControl6.StyleController = layoutControl1;
            labelControl6.TabIndex = 17;
            labelControl6.Text = "Border Visibility:";
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = labelControl6;
            layoutControlItem14.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem14.FillControlToClientArea = false;
            layoutControlItem14.Location = new System.Drawing.Point(0, 50);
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
            layoutControlItem15.Location = new System.Drawing.Point(150, 50);
            layoutControlItem15.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem15.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem15.Size = new System.Drawing.Size(150, 26);
            layoutControlItem15.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem15.TextVisible = false;
            // 
            // colorPickEdit1
            // 
            colorPickEdit1.EditValue = System.Drawing.Color.Empty;
            colorPickEdit1.Location = new System.Drawing.Point(152, 309);
            colorPickEdit1.Name = "colorPickEdit1";
            colorPickEdit1.Properties.AutomaticColor = System.Drawing.Color.Empty;
            colorPickEdit1.Size = new System.Drawing.Size(136, 20);
            colorPickEdit1.StyleController = layoutControl1;
            colorPickEdit1.TabIndex = 20;
            // 
            // labelControl7
            // 
            labelControl7.Appearance.Options.UseTextOptions = true;
            labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl7.AutoEllipsis = true;
            labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl7.Location = new System.Drawing.Point(12, 309);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new System.Drawing.Size(136, 20);
            labelControl7.StyleController = layoutControl1;
            labelControl7.TabIndex = 19;
            labelControl7.Text = "Border Color:";
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = labelControl7;
            layoutControlItem16.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem16.FillControlToClientArea = false;
            layoutControlItem16.Location = new System.Drawing.Point(0, 76);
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
            layoutControlItem17.Location = new System.Drawing.Point(150, 76);
            layoutControlItem17.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem17.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem17.Size = new System.Drawing.Size(150, 26);
            layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem17.TextVisible = false;
            // 
            // spinEdit2
            // 
            spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            spinEdit2.Location = new System.Drawing.Point(152, 335);
            spinEdit2.Name = "spinEdit2";
            spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", null, null, false)});
            spinEdit2.Properties.IsFloatValue = false;
            spinEdit2.Properties.Mask.EditMask = "N00";
            spinEdit2.Size = new System.Drawing.Size(136, 20);
            spinEdit2.StyleController = layoutControl1;
            spinEdit2.TabIndex = 22;
            // 
            // labelControl8
            // 
            labelControl8.Appearance.Options.UseTextOptions = true;
            labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl8.AutoEllipsis = true;
            labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl8.Location = new System.Drawing.Point(12, 335);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new System.Drawing.Size(136, 20);
            labelControl8.StyleController = layoutControl1;
            labelControl8.TabIndex = 21;
            labelControl8.Text = "Border Thickness:";
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = labelControl8;
            layoutControlItem18.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem18.FillControlToClientArea = false;
            layoutControlItem18.Location = new System.Drawing.Point(0, 102);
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
            layoutControlItem19.Location = new System.Drawing.Point(150, 102);
            layoutControlItem19.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem19.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem19.Name = "layoutControlItem19";
            layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem19.Size = new System.Drawing.Size(150, 26);
            layoutControlItem19.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem19.TextVisible = false;
            // 
            // AppearanceGroup
            // 
            AppearanceGroup.GroupBordersVisible = false;
            AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            layoutControlItem20,
            simpleSeparator4,
            layoutControlItem21,
            layoutControlItem22,
            layoutControlItem23,
            layoutControlItem24,
            layoutControlItem25,
            layoutControlItem26,
            layoutControlItem27,
            layoutControlItem28,
            layoutControlItem29,
            layoutControlItem30,
            layoutControlItem31,
            layoutControlItem32,
            layoutControlItem33,
            layoutControlItem34,
            layoutControlItem35,
            layoutControlItem36});
            AppearanceGroup.Location = new System.Drawing.Point(0, 358);
            AppearanceGroup.Name = "AppearanceGroup";
            AppearanceGroup.Size = new System.Drawing.Size(300, 258);
            // 
            // titleElement4
            // 
            titleElement4.AllowHtmlString = true;
            titleElement4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleElement4.Appearance.Options.UseFont = true;
            titleElement4.Location = new System.Drawing.Point(12, 382);
            titleElement4.Margin = new System.Windows.Forms.Padding(0);
            titleElement4.Name = "titleElement4";
            titleElement4.Prefix = "VIEW: ";
            titleElement4.Size = new System.Drawing.Size(286, 13);
            titleElement4.StyleController = layoutControl1;
            titleElement4.TabIndex = 23;
            titleElement4.Text = "VIEW: APPEARANCE";
            titleElement4.Title = "APPEARANCE";
            // 
            // layoutControlItem20
            // 
            layoutControlItem20.Control = titleElement4;
            layoutControlItem20.Location = new System.Drawing.Point(0, 0);
            layoutControlItem20.MaxSize = new System.Drawing.Size(0, 39);
            layoutControlItem20.MinSize = new System.Drawing.Size(40, 39);
            layoutControlItem20.Name = "layoutControlItem20";
            layoutControlItem20.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            layoutControlItem20.Size = new System.Drawing.Size(300, 39);
            layoutControlItem20.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem20.TextVisible = false;
            // 
            // simpleSeparator4
            // 
            simpleSeparator4.AllowHotTrack = false;
            simpleSeparator4.Location = new System.Drawing.Point(0, 39);
            simpleSeparator4.Name = "simpleSeparator4";
            simpleSeparator4.Size = new System.Drawing.Size(300, 11);
            simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // colorPickEdit2
            // 
            colorPickEdit2.EditValue = System.Drawing.Color.Empty;
            colorPickEdit2.Location = new System.Drawing.Point(152, 411);
            colorPickEdit2.Name = "colorPickEdit2";
            colorPickEdit2.Properties.AutomaticColor = System.Drawing.Color.Empty;
            colorPickEdit2.Size = new System.Drawing.Size(136, 20);
            colorPickEdit2.StyleController = layoutControl1;
            colorPickEdit2.TabIndex = 25;
            // 
            // labelControl9
            // 
            labelControl9.Appearance.Options.UseTextOptions = true;
            labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl9.AutoEllipsis = true;
            labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl9.Location = new System.Drawing.Point(12, 411);
            labelControl9.Name = "labelControl9";
            labelControl9.Size = new System.Drawing.Size(136, 20);
            labelControl9.StyleController = layoutControl1;
            labelControl9.TabIndex = 24;
            labelControl9.Text = "Color:";
            // 
            // layoutControlItem21
            // 
            layoutControlItem21.Control = labelControl9;
            layoutControlItem21.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem21.FillControlToClientArea = false;
            layoutControlItem21.Location = new System.Drawing.Point(0, 50);
            layoutControlItem21.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem21.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem21.Name = "layoutControlItem21";
            layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem21.Size = new System.Drawing.Size(150, 26);
            layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem21.TextVisible = false;
            // 
            // layoutControlItem22
            // 
            layoutControlItem22.Control = colorPickEdit2;
            layoutControlItem22.Location = new System.Drawing.Point(150, 50);
            layoutControlItem22.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem22.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem22.Name = "layoutControlItem22";
            layoutControlItem22.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem22.Size = new System.Drawing.Size(150, 26);
            layoutControlItem22.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem22.TextVisible = false;
            // 
            // comboBoxEdit1
            // 
            enumElementPresentation1.EnumType = typeof(FillMode);
            enumElementPresentation1.Name = "Empty";
            enumElementPresentation1.Value = FillMode.Empty;
            comboBoxEdit1.EditValue = enumElementPresentation1;
            comboBoxEdit1.Location = new System.Drawing.Point(152, 437);
            comboBoxEdit1.Name = "comboBoxEdit1";
            comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation2.EnumType = typeof(FillMode);
            enumElementPresentation2.Name = "Solid";
            enumElementPresentation2.Value = FillMode.Solid;
            enumElementPresentation3.EnumType = typeof(FillMode);
            enumElementPresentation3.Name = "Gradient";
            enumElementPresentation3.Value = FillMode.Gradient;
            enumElementPresentation4.EnumType = typeof(FillMode);
            enumElementPresentation4.Name = "Hatch";
            enumElementPresentation4.Value = FillMode.Hatch;
            comboBoxEdit1.Properties.Items.AddRange(new object[] {
            enumElementPresentation1,
            enumElementPresentation2,
            enumElementPresentation3,
            enumElementPresentation4});
            comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit1.StyleController = layoutControl1;
            comboBoxEdit1.TabIndex = 27;
            comboBoxEdit1.Tag = "FillMode";
            // 
            // labelControl10
            // 
            labelControl10.Appearance.Options.UseTextOptions = true;
            labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl10.AutoEllipsis = true;
            labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl10.Location = new System.Drawing.Point(12, 437);
            labelControl10.Name = "labelControl10";
            labelControl10.Size = new System.Drawing.Size(136, 20);
            labelControl10.StyleController = layoutControl1;
            labelControl10.TabIndex = 26;
            labelControl10.Text = "Fill Mode:";
            // 
            // layoutControlItem23
            // 
            layoutControlItem23.Control = labelControl10;
            layoutControlItem23.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem23.FillControlToClientArea = false;
            layoutControlItem23.Location = new System.Drawing.Point(0, 76);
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
            layoutControlItem24.Control = comboBoxEdit1;
            layoutControlItem24.Location = new System.Drawing.Point(150, 76);
            layoutControlItem24.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem24.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem24.Name = "layoutControlItem24";
            layoutControlItem24.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem24.Size = new System.Drawing.Size(150, 26);
            layoutControlItem24.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem24.TextVisible = false;
            // 
            // comboBoxEdit2
            // 
            enumElementPresentation5.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            enumElementPresentation5.Name = "Horizontal";
            enumElementPresentation5.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            comboBoxEdit2.EditValue = enumElementPresentation5;
            comboBoxEdit2.Location = new System.Drawing.Point(152, 463);
            comboBoxEdit2.Name = "comboBoxEdit2";
            comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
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
            comboBoxEdit2.Properties.Items.AddRange(new object[] {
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
            comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit2.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit2.StyleController = layoutControl1;
            comboBoxEdit2.TabIndex = 29;
            comboBoxEdit2.Tag = "HatchStyle";
            // 
            // labelControl11
            // 
            labelControl11.Appearance.Options.UseTextOptions = true;
            labelControl11.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl11.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl11.AutoEllipsis = true;
            labelControl11.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl11.Location = new System.Drawing.Point(12, 463);
            labelControl11.Name = "labelControl11";
            labelControl11.Size = new System.Drawing.Size(136, 20);
            labelControl11.StyleController = layoutControl1;
            labelControl11.TabIndex = 28;
            labelControl11.Text = "Hatch Style:";
            // 
            // layoutControlItem25
            // 
            layoutControlItem25.Control = labelControl11;
            layoutControlItem25.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem25.FillControlToClientArea = false;
            layoutControlItem25.Location = new System.Drawing.Point(0, 102);
            layoutControlItem25.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem25.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem25.Name = "layoutControlItem25";
            layoutControlItem25.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem25.Size = new System.Drawing.Size(150, 26);
            layoutControlItem25.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            layoutControlItem26.Control = comboBoxEdit2;
            layoutControlItem26.Location = new System.Drawing.Point(150, 102);
            layoutControlItem26.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem26.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem26.Name = "layoutControlItem26";
            layoutControlItem26.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem26.Size = new System.Drawing.Size(150, 26);
            layoutControlItem26.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem26.TextVisible = false;
            // 
            // colorPickEdit3
            // 
            colorPickEdit3.EditValue = System.Drawing.Color.Empty;
            colorPickEdit3.Location = new System.Drawing.Point(152, 489);
            colorPickEdit3.Name = "colorPickEdit3";
            colorPickEdit3.Properties.AutomaticColor = System.Drawing.Color.Empty;
            colorPickEdit3.Size = new System.Drawing.Size(136, 20);
            colorPickEdit3.StyleController = layoutControl1;
            colorPickEdit3.TabIndex = 31;
            // 
            // labelControl12
            // 
            labelControl12.Appearance.Options.UseTextOptions = true;
            labelControl12.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl12.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl12.AutoEllipsis = true;
            labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl12.Location = new System.Drawing.Point(12, 489);
            labelControl12.Name = "labelControl12";
            labelControl12.Size = new System.Drawing.Size(136, 20);
            labelControl12.StyleController = layoutControl1;
            labelControl12.TabIndex = 30;
            labelControl12.Text = "Color 2:";
            // 
            // layoutControlItem27
            // 
            layoutControlItem27.Control = labelControl12;
            layoutControlItem27.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem27.FillControlToClientArea = false;
            layoutControlItem27.Location = new System.Drawing.Point(0, 128);
            layoutControlItem27.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem27.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem27.Name = "layoutControlItem27";
            layoutControlItem27.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem27.Size = new System.Drawing.Size(150, 26);
            layoutControlItem27.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            layoutControlItem28.Control = colorPickEdit3;
            layoutControlItem28.Location = new System.Drawing.Point(150, 128);
            layoutControlItem28.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem28.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem28.Name = "layoutControlItem28";
            layoutControlItem28.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem28.Size = new System.Drawing.Size(150, 26);
            layoutControlItem28.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem28.TextVisible = false;
            // 
            // comboBoxEdit3
            // 
            enumElementPresentation61.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation61.Name = "TopToBottom";
            enumElementPresentation61.Value = RectangleGradientMode.TopToBottom;
            comboBoxEdit3.EditValue = enumElementPresentation61;
            comboBoxEdit3.Location = new System.Drawing.Point(152, 515);
            comboBoxEdit3.Name = "comboBoxEdit3";
            comboBoxEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation62.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation62.Name = "BottomToTop";
            enumElementPresentation62.Value = RectangleGradientMode.BottomToTop;
            enumElementPresentation63.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation63.Name = "LeftToRight";
            enumElementPresentation63.Value = RectangleGradientMode.LeftToRight;
            enumElementPresentation64.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation64.Name = "RightToLeft";
            enumElementPresentation64.Value = RectangleGradientMode.RightToLeft;
            enumElementPresentation65.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation65.Name = "TopLeftToBottomRight";
            enumElementPresentation65.Value = RectangleGradientMode.TopLeftToBottomRight;
            enumElementPresentation66.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation66.Name = "BottomRightToTopLeft";
            enumElementPresentation66.Value = RectangleGradientMode.BottomRightToTopLeft;
            enumElementPresentation67.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation67.Name = "TopRightToBottomLeft";
            enumElementPresentation67.Value = RectangleGradientMode.TopRightToBottomLeft;
            enumElementPresentation68.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation68.Name = "BottomLeftToTopRight";
            enumElementPresentation68.Value = RectangleGradientMode.BottomLeftToTopRight;
            enumElementPresentation69.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation69.Name = "FromCenterHorizontal";
            enumElementPresentation69.Value = RectangleGradientMode.FromCenterHorizontal;
            enumElementPresentation70.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation70.Name = "ToCenterHorizontal";
            enumElementPresentation70.Value = RectangleGradientMode.ToCenterHorizontal;
            enumElementPresentation71.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation71.Name = "FromCenterVertical";
            enumElementPresentation71.Value = RectangleGradientMode.FromCenterVertical;
            enumElementPresentation72.EnumType = typeof(RectangleGradientMode);
            enumElementPresentation72.Name = "ToCenterVertical";
            enumElementPresentation72.Value = RectangleGradientMode.ToCenterVertical;
            comboBoxEdit3.Properties.Items.AddRange(new object[] {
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
            comboBoxEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit3.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit3.StyleController = layoutControl1;
            comboBoxEdit3.TabIndex = 33;
            comboBoxEdit3.Tag = "GradientMode";
            // 
            // labelControl13
            // 
            labelControl13.Appearance.Options.UseTextOptions = true;
            labelControl13.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl13.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl13.AutoEllipsis = true;
            labelControl13.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl13.Location = new System.Drawing.Point(12, 515);
            labelControl13.Name = "labelControl13";
            labelControl13.Size = new System.Drawing.Size(136, 20);
            labelControl13.StyleController = layoutControl1;
            labelControl13.TabIndex = 32;
            labelControl13.Text = "Gradient Mode:";
            // 
            // layoutControlItem29
            // 
            layoutControlItem29.Control = labelControl13;
            layoutControlItem29.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem29.FillControlToClientArea = false;
            layoutControlItem29.Location = new System.Drawing.Point(0, 154);
            layoutControlItem29.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem29.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem29.Name = "layoutControlItem29";
            layoutControlItem29.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem29.Size = new System.Drawing.Size(150, 26);
            layoutControlItem29.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem29.TextVisible = false;
            // 
            // layoutControlItem30
            // 
            layoutControlItem30.Control = comboBoxEdit3;
            layoutControlItem30.Location = new System.Drawing.Point(150, 154);
            layoutControlItem30.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem30.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem30.Name = "layoutControlItem30";
            layoutControlItem30.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem30.Size = new System.Drawing.Size(150, 26);
            layoutControlItem30.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem30.TextVisible = false;
            // 
            // colorPickEdit4
            // 
            colorPickEdit4.EditValue = System.Drawing.Color.Empty;
            colorPickEdit4.Location = new System.Drawing.Point(152, 541);
            colorPickEdit4.Name = "colorPickEdit4";
            colorPickEdit4.Properties.AutomaticColor = System.Drawing.Color.Empty;
            colorPickEdit4.Size = new System.Drawing.Size(136, 20);
            colorPickEdit4.StyleController = layoutControl1;
            colorPickEdit4.TabIndex = 35;
            // 
            // labelControl14
            // 
            labelControl14.Appearance.Options.UseTextOptions = true;
            labelControl14.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl14.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl14.AutoEllipsis = true;
            labelControl14.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl14.Location = new System.Drawing.Point(12, 541);
            labelControl14.Name = "labelControl14";
            labelControl14.Size = new System.Drawing.Size(136, 20);
            labelControl14.StyleController = layoutControl1;
            labelControl14.TabIndex = 34;
            labelControl14.Text = "Color 2:";
            // 
            // layoutControlItem31
            // 
            layoutControlItem31.Control = labelControl14;
            layoutControlItem31.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem31.FillControlToClientArea = false;
            layoutControlItem31.Location = new System.Drawing.Point(0, 180);
            layoutControlItem31.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem31.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem31.Name = "layoutControlItem31";
            layoutControlItem31.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem31.Size = new System.Drawing.Size(150, 26);
            layoutControlItem31.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem31.TextVisible = false;
            // 
            // layoutControlItem32
            // 
            layoutControlItem32.Control = colorPickEdit4;
            layoutControlItem32.Location = new System.Drawing.Point(150, 180);
            layoutControlItem32.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem32.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem32.Name = "layoutControlItem32";
            layoutControlItem32.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem32.Size = new System.Drawing.Size(150, 26);
            layoutControlItem32.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem32.TextVisible = false;
            // 
            // comboBoxEdit4
            // 
            enumElementPresentation73.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation73.Name = "TopToBottom";
            enumElementPresentation73.Value = PolygonGradientMode.TopToBottom;
            comboBoxEdit4.EditValue = enumElementPresentation73;
            comboBoxEdit4.Location = new System.Drawing.Point(152, 567);
            comboBoxEdit4.Name = "comboBoxEdit4";
            comboBoxEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            enumElementPresentation74.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation74.Name = "BottomToTop";
            enumElementPresentation74.Value = PolygonGradientMode.BottomToTop;
            enumElementPresentation75.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation75.Name = "LeftToRight";
            enumElementPresentation75.Value = PolygonGradientMode.LeftToRight;
            enumElementPresentation76.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation76.Name = "RightToLeft";
            enumElementPresentation76.Value = PolygonGradientMode.RightToLeft;
            enumElementPresentation77.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation77.Name = "TopLeftToBottomRight";
            enumElementPresentation77.Value = PolygonGradientMode.TopLeftToBottomRight;
            enumElementPresentation78.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation78.Name = "BottomRightToTopLeft";
            enumElementPresentation78.Value = PolygonGradientMode.BottomRightToTopLeft;
            enumElementPresentation79.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation79.Name = "TopRightToBottomLeft";
            enumElementPresentation79.Value = PolygonGradientMode.TopRightToBottomLeft;
            enumElementPresentation80.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation80.Name = "BottomLeftToTopRight";
            enumElementPresentation80.Value = PolygonGradientMode.BottomLeftToTopRight;
            enumElementPresentation81.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation81.Name = "ToCenter";
            enumElementPresentation81.Value = PolygonGradientMode.ToCenter;
            enumElementPresentation82.EnumType = typeof(PolygonGradientMode);
            enumElementPresentation82.Name = "FromCenter";
            enumElementPresentation82.Value = PolygonGradientMode.FromCenter;
            comboBoxEdit4.Properties.Items.AddRange(new object[] {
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
            comboBoxEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            comboBoxEdit4.Size = new System.Drawing.Size(136, 20);
            comboBoxEdit4.StyleController = layoutControl1;
            comboBoxEdit4.TabIndex = 37;
            comboBoxEdit4.Tag = "GradientMode";
            // 
            // labelControl15
            // 
            labelControl15.Appearance.Options.UseTextOptions = true;
            labelControl15.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl15.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl15.AutoEllipsis = true;
            labelControl15.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl15.Location = new System.Drawing.Point(12, 567);
            labelControl15.Name = "labelControl15";
            labelControl15.Size = new System.Drawing.Size(136, 20);
            labelControl15.StyleController = layoutControl1;
            labelControl15.TabIndex = 36;
            labelControl15.Text = "Gradient Mode:";
            // 
            // layoutControlItem33
            // 
            layoutControlItem33.Control = labelControl15;
            layoutControlItem33.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem33.FillControlToClientArea = false;
            layoutControlItem33.Location = new System.Drawing.Point(0, 206);
            layoutControlItem33.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem33.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem33.Name = "layoutControlItem33";
            layoutControlItem33.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem33.Size = new System.Drawing.Size(150, 26);
            layoutControlItem33.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem33.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            layoutControlItem34.Control = comboBoxEdit4;
            layoutControlItem34.Location = new System.Drawing.Point(150, 206);
            layoutControlItem34.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem34.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem34.Name = "layoutControlItem34";
            layoutControlItem34.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem34.Size = new System.Drawing.Size(150, 26);
            layoutControlItem34.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem34.TextVisible = false;
            // 
            // colorPickEdit5
            // 
            colorPickEdit5.EditValue = System.Drawing.Color.Empty;
            colorPickEdit5.Location = new System.Drawing.Point(152, 593);
            colorPickEdit5.Name = "colorPickEdit5";
            colorPickEdit5.Properties.AutomaticColor = System.Drawing.Color.Empty;
            colorPickEdit5.Size = new System.Drawing.Size(136, 20);
            colorPickEdit5.StyleController = layoutControl1;
            colorPickEdit5.TabIndex = 39;
            // 
            // labelControl16
            // 
            labelControl16.Appearance.Options.UseTextOptions = true;
            labelControl16.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            labelControl16.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            labelControl16.AutoEllipsis = true;
            labelControl16.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            labelControl16.Location = new System.Drawing.Point(12, 593);
            labelControl16.Name = "labelControl16";
            labelControl16.Size = new System.Drawing.Size(136, 20);
            labelControl16.StyleController = layoutControl1;
            labelControl16.TabIndex = 38;
            labelControl16.Text = "Color 2:";
            // 
            // layoutControlItem35
            // 
            layoutControlItem35.Control = labelControl16;
            layoutControlItem35.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            layoutControlItem35.FillControlToClientArea = false;
            layoutControlItem35.Location = new System.Drawing.Point(0, 232);
            layoutControlItem35.MaxSize = new System.Drawing.Size(150, 0);
            layoutControlItem35.MinSize = new System.Drawing.Size(150, 1);
            layoutControlItem35.Name = "layoutControlItem35";
            layoutControlItem35.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
            layoutControlItem35.Size = new System.Drawing.Size(150, 26);
            layoutControlItem35.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem35.TextVisible = false;
            // 
            // layoutControlItem36
            // 
            layoutControlItem36.Control = colorPickEdit5;
            layoutControlItem36.Location = new System.Drawing.Point(150, 232);
            layoutControlItem36.MaxSize = new System.Drawing.Size(0, 26);
            layoutControlItem36.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem36.Name = "layoutControlItem36";
            layoutControlItem36.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            layoutControlItem36.Size = new System.Drawing.Size(150, 26);
            layoutControlItem36.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem36.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 616);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(300, 53);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // BarSeriesViewOptionsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(layoutControl1);
            Name = "BarSeriesViewOptionsControl";
            propertyLink1.Editor = spinEdit1;
            propertyLink1.PropertyName = "BarWidth";
            propertyLink1.PropertyType = typeof(double);
            propertyLink1.TitleControl = labelControl1;
            propertyLink2.Editor = checkEdit2;
            propertyLink2.PropertyFullName = new string[] {
            "Border",
            "Visibility"};
            propertyLink2.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink2.TitleControl = labelControl6;
            propertyLink3.Editor = colorPickEdit1;
            propertyLink3.PropertyFullName = new string[] {
            "Border",
            "Color"};
            propertyLink3.PropertyType = typeof(System.Drawing.Color);
            propertyLink3.TitleControl = labelControl7;
            propertyLink4.Editor = spinEdit2;
            propertyLink4.PropertyFullName = new string[] {
            "Border",
            "Thickness"};
            propertyLink4.PropertyType = typeof(int);
            propertyLink4.TitleControl = labelControl8;
            propertyLink5.Editor = comboBoxEdit1;
            propertyLink5.PropertyFullName = new string[] {
            "FillStyle",
            "FillMode"};
            propertyLink5.PropertyType = typeof(FillMode);
            propertyLink5.TitleControl = labelControl10;
            propertyLink6.Editor = comboBoxEdit2;
            propertyLink6.PropertyFullName = new string[] {
            "FillStyle",
            "HatchFillOptionsModel",
            "HatchStyle"};
            propertyLink6.PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle);
            propertyLink6.TitleControl = labelControl11;
            propertyLink7.Editor = colorPickEdit3;
            propertyLink7.PropertyFullName = new string[] {
            "FillStyle",
            "HatchFillOptionsModel",
            "Color2"};
            propertyLink7.PropertyType = typeof(System.Drawing.Color);
            propertyLink7.TitleControl = labelControl12;
            propertyLink8.Editor = comboBoxEdit3;
            propertyLink8.PropertyFullName = new string[] {
            "FillStyle",
            "RectangleGradientFillOptionsModel",
            "GradientMode"};
            propertyLink8.PropertyType = typeof(RectangleGradientMode);
            propertyLink8.TitleControl = labelControl13;
            propertyLink9.Editor = colorPickEdit4;
            propertyLink9.PropertyFullName = new string[] {
            "FillStyle",
            "RectangleGradientFillOptionsModel",
            "Color2"};
            propertyLink9.PropertyType = typeof(System.Drawing.Color);
            propertyLink9.TitleControl = labelControl14;
            propertyLink10.Editor = comboBoxEdit4;
            propertyLink10.PropertyFullName = new string[] {
            "FillStyle",
            "PolygonGradientFillOptionsModel",
            "GradientMode"};
            propertyLink10.PropertyType = typeof(PolygonGradientMode);
            propertyLink10.TitleControl = labelControl15;
            propertyLink11.Editor = colorPickEdit5;
            propertyLink11.PropertyFullName = new string[] {
            "FillStyle",
            "PolygonGradientFillOptionsModel",
            "Color2"};
            propertyLink11.PropertyType = typeof(System.Drawing.Color);
            propertyLink11.TitleControl = labelControl16;
            propertyLink12.Editor = checkEdit1;
            propertyLink12.PropertyName = "ColorEach";
            propertyLink12.PropertyType = typeof(bool);
            propertyLink12.TitleControl = labelControl2;
            propertyLink13.Editor = colorPickEdit2;
            propertyLink13.PropertyName = "Color";
            propertyLink13.PropertyType = typeof(System.Drawing.Color);
            propertyLink13.TitleControl = labelControl9;
            propertyLink14.Editor = paneControl1;
            propertyLink14.PropertyName = "Pane";
            propertyLink14.PropertyType = typeof(XYDiagramPaneBaseModel);
            propertyLink14.TitleControl = labelControl3;
            propertyLink15.Editor = axisControl1;
            propertyLink15.PropertyName = "AxisX";
            propertyLink15.PropertyType = typeof(AxisXBaseModel);
            propertyLink15.TitleControl = labelControl4;
            propertyLink16.Editor = axisControl2;
            propertyLink16.PropertyName = "AxisY";
            propertyLink16.PropertyType = typeof(AxisYBaseModel);
            propertyLink16.TitleControl = labelControl5;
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
            PropertyLinks.Add(propertyLink12);
            PropertyLinks.Add(propertyLink13);
            PropertyLinks.Add(propertyLink14);
            PropertyLinks.Add(propertyLink15);
            PropertyLinks.Add(propertyLink16);
            Size = new System.Drawing.Size(300, 669);
            Titles.Add(titleElement1);
            Titles.Add(titleElement2);
            Titles.Add(titleElement3);
            Titles.Add(titleElement4);
            ((System.ComponentModel.ISupportInitialize)(uiOptionsBuilder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(GeneralGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(LayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(BorderGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(colorPickEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(spinEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(AppearanceGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(simpleSeparator4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(colorPickEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(colorPickEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(colorPickEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(colorPickEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ResumeLayout(false);
        }
    }
}
