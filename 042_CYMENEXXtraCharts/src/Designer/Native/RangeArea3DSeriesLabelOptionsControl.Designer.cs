using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using CYMENEX.Utils;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Designer;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;
using System.Collections.Generic;
using System.Drawing.Design;

namespace CYMENEX.XtraCharts.Designer.Native
{
    [ModelBinding(typeof(RangeArea3DSeriesLabelModel))]
    [DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [ToolboxItem(false)]
    public class RangeArea3DSeriesLabelOptionsControl : ElementsOptionsControlBase
    {
        private System.ComponentModel.IContainer components;
        private UIOptionsBuilder uiOptionsBuilder1;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private LabelControl labelControl8;
        private LabelControl labelControl9;
        private LabelControl labelControl10;
        private LabelControl labelControl11;
        private LabelControl labelControl12;
        private LabelControl labelControl13;
        private LabelControl labelControl14;
        private LabelControl labelControl15;
        private LabelControl labelControl16;
        private LabelControl labelControl17;
        private LabelControl labelControl18;
        private LabelControl labelControl19;
        private CheckEdit checkEdit1;
        private CheckEdit checkEdit2;
        private ComboBoxEdit comboBoxEdit1;
        private ComboBoxEdit comboBoxEdit2;
        private ComboBoxEdit comboBoxEdit3;
        private ComboBoxEdit comboBoxEdit4;
        private ComboBoxEdit comboBoxEdit5;
        private ComboBoxEdit comboBoxEdit6;
        private ComboBoxEdit comboBoxEdit7;
        private CheckEdit checkEdit3;
        private SpinEdit spinEdit1;
        private SpinEdit spinEdit2;
        private PatternControl patternControl1;
        private TitleElement titleElement1;
        private TitleElement titleElement2;
        private TitleElement titleElement3;
        private TitleElement titleElement4;
        private ColorPickEdit colorPickEdit1;
        private ColorPickEdit colorPickEdit2;
        private ColorPickEdit colorPickEdit3;
        private ColorPickEdit colorPickEdit4;
        private ColorPickEdit colorPickEdit5;
        private ColorPickEdit colorPickEdit6;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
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
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem10;
        private SimpleSeparator simpleSeparator2;
        private LayoutControlItem layoutControlItem11;
        private LayoutControlItem layoutControlItem12;
        private LayoutControlItem layoutControlItem13;
        private LayoutControlItem layoutControlItem14;
        private LayoutControlItem layoutControlItem15;
        private LayoutControlItem layoutControlItem16;
        private LayoutControlGroup AppearanceGroup;
        private LayoutControlItem layoutControlItem17;
        private SimpleSeparator simpleSeparator3;
        private LayoutControlItem layoutControlItem18;
        private LayoutControlItem layoutControlItem19;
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
        private LayoutControlGroup BorderGroup;
        private LayoutControlItem layoutControlItem36;
        private SimpleSeparator simpleSeparator4;
        private LayoutControlItem layoutControlItem37;
        private LayoutControlItem layoutControlItem38;
        private LayoutControlItem layoutControlItem39;
        private LayoutControlItem layoutControlItem40;
        private LayoutControlItem layoutControlItem41;
        private LayoutControlItem layoutControlItem42;
        private EmptySpaceItem emptySpaceItem1;

        RangeArea3DSeriesLabelModel Model {
            get { return ((RangeArea3DSeriesLabelModel)base.Model); }
        }

        public RangeArea3DSeriesLabelOptionsControl()
        {
            InitializeComponent();
            AddDependence<DefaultBoolean>("Border.Visibility", "Border.Color", visibility => visibility != DefaultBoolean.False && Model.LabelsVisibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("Border.Visibility", "Border.Thickness", visibility => visibility != DefaultBoolean.False && Model.LabelsVisibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("LabelsVisibility", "Kind", visibility => visibility==DefaultBoolean.True);
            AddDependence<DefaultBoolean>("LabelsVisibility", "TextColor", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("LabelsVisibility", "BackColor", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("LabelsVisibility", "LineVisibility", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("LabelsVisibility", "TextPattern", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("LabelsVisibility", "TextOrientation", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("LabelsVisibility", "TextAlignment", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("LabelsVisibility", "LineLength", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Visibility", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Color", visibility => visibility == DefaultBoolean.True && Model.Border.Visibility != DefaultBoolean.False);
            AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Thickness", visibility => visibility == DefaultBoolean.True && Model.Border.Visibility != DefaultBoolean.False);
            AddDependence<DefaultBoolean>("LabelsVisibility", "FillStyle.FillMode", visibility => visibility == DefaultBoolean.True);
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle", EditorActivity.Visible, fillMode => fillMode == FillMode.Hatch);
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2", EditorActivity.Visible, fillMode => fillMode == FillMode.Hatch);
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode", EditorActivity.Visible, fillMode => fillMode == FillMode.Gradient);
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2", EditorActivity.Visible, fillMode => fillMode == FillMode.Gradient);
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode", EditorActivity.Visible, fillMode => false);
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2", EditorActivity.Visible, fillMode => false);
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        private void InitializeComponent()
        {
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink1 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink2 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink3 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink4 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink5 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink6 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink7 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink8 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink9 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink10 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink11 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink12 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink13 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink14 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink15 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink16 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink17 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink18 = new CYMENEX.XtraCharts.Native.PropertyLink();
            CYMENEX.XtraCharts.Native.PropertyLink propertyLink19 = new CYMENEX.XtraCharts.Native.PropertyLink();
            EnumElementPresentation radioGroupItem1 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem2 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem3 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem4 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem5 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem6 = new EnumElementPresentation();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject = new CYMENEX.Utils.SerializableAppearanceObject();
            EnumElementPresentation radioGroupItem7 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem8 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem9 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem10 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem11 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem12 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem13 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem14 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem15 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem16 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem17 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem18 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem19 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem20 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem21 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem22 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem23 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem24 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem25 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem26 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem27 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem28 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem29 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem30 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem31 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem32 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem33 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem34 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem35 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem36 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem37 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem38 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem39 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem40 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem41 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem42 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem43 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem44 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem45 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem46 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem47 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem48 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem49 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem50 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem51 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem52 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem53 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem54 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem55 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem56 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem57 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem58 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem59 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem60 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem61 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem62 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem63 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem64 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem65 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem66 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem67 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem68 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem69 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem70 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem71 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem72 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem73 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem74 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem75 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem76 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem77 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem78 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem79 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem80 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem81 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem82 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem83 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem84 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem85 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem86 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem87 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem88 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem89 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem90 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem91 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem92 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem93 = new EnumElementPresentation();
            EnumElementPresentation radioGroupItem94 = new EnumElementPresentation();
            CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new CYMENEX.Utils.SerializableAppearanceObject();
            this.uiOptionsBuilder1 = new CYMENEX.XtraCharts.Designer.Native.UIOptionsBuilder();
            this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.GeneralGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.titleElement1 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.layoutControlItem1 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.checkEdit1 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl1 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.comboBoxEdit1 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem4 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.titleElement2 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.patternControl1 = new CYMENEX.XtraCharts.Designer.Native.PatternControl();
            this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.comboBoxEdit3 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl7 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.titleElement3 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl8 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem18 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem19 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl9 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem20 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem21 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.comboBoxEdit4 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl10 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem22 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem23 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.comboBoxEdit5 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl11 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem24 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem25 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.colorPickEdit3 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl12 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem26 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.comboBoxEdit6 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl13 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem28 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem29 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.colorPickEdit4 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl14 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem30 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem31 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.comboBoxEdit7 = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.labelControl15 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem32 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem33 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.colorPickEdit5 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl16 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem34 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem35 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.BorderGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.titleElement4 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
            this.layoutControlItem36 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
            this.checkEdit3 = new CYMENEX.XtraEditors.CheckEdit();
            this.labelControl17 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem37 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem38 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.colorPickEdit6 = new CYMENEX.XtraEditors.ColorPickEdit();
            this.labelControl18 = new CYMENEX.XtraEditors.LabelControl();
            this.layoutControlItem39 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.layoutControlItem40 = new CYMENEX.XtraLayout.LayoutControlItem();
            this.spinEdit2 = new CYMENEX.XtraEditors.SpinEdit();
            this.labelControl19 = new CYMENEX.XtraEditors.LabelControl();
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
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.patternControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit7.Properties)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).BeginInit();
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
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.labelControl4);
            this.layoutControl1.Controls.Add(this.spinEdit1);
            this.layoutControl1.Controls.Add(this.titleElement2);
            this.layoutControl1.Controls.Add(this.labelControl5);
            this.layoutControl1.Controls.Add(this.patternControl1);
            this.layoutControl1.Controls.Add(this.labelControl6);
            this.layoutControl1.Controls.Add(this.comboBoxEdit2);
            this.layoutControl1.Controls.Add(this.labelControl7);
            this.layoutControl1.Controls.Add(this.comboBoxEdit3);
            this.layoutControl1.Controls.Add(this.titleElement3);
            this.layoutControl1.Controls.Add(this.labelControl8);
            this.layoutControl1.Controls.Add(this.colorPickEdit1);
            this.layoutControl1.Controls.Add(this.labelControl9);
            this.layoutControl1.Controls.Add(this.colorPickEdit2);
            this.layoutControl1.Controls.Add(this.labelControl10);
            this.layoutControl1.Controls.Add(this.comboBoxEdit4);
            this.layoutControl1.Controls.Add(this.labelControl11);
            this.layoutControl1.Controls.Add(this.comboBoxEdit5);
            this.layoutControl1.Controls.Add(this.labelControl12);
            this.layoutControl1.Controls.Add(this.colorPickEdit3);
            this.layoutControl1.Controls.Add(this.labelControl13);
            this.layoutControl1.Controls.Add(this.comboBoxEdit6);
            this.layoutControl1.Controls.Add(this.labelControl14);
            this.layoutControl1.Controls.Add(this.colorPickEdit4);
            this.layoutControl1.Controls.Add(this.labelControl15);
            this.layoutControl1.Controls.Add(this.comboBoxEdit7);
            this.layoutControl1.Controls.Add(this.labelControl16);
            this.layoutControl1.Controls.Add(this.colorPickEdit5);
            this.layoutControl1.Controls.Add(this.titleElement4);
            this.layoutControl1.Controls.Add(this.labelControl17);
            this.layoutControl1.Controls.Add(this.checkEdit3);
            this.layoutControl1.Controls.Add(this.labelControl18);
            this.layoutControl1.Controls.Add(this.colorPickEdit6);
            this.layoutControl1.Controls.Add(this.labelControl19);
            this.layoutControl1.Controls.Add(this.spinEdit2);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(300, 696);
            this.layoutControl1.TabIndex = 0;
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
            this.layoutControlGroup1.Size = new System.Drawing.Size(300, 696);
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
            this.layoutControlItem9});
            this.GeneralGroup.Location = new System.Drawing.Point(0, 0);
            this.GeneralGroup.Name = "GeneralGroup";
            this.GeneralGroup.Size = new System.Drawing.Size(300, 142);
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
            this.layoutControlItem3.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem3.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // comboBoxEdit1
            // 
            radioGroupItem1.EnumType = typeof(CYMENEX.XtraCharts.RangeAreaLabelKind);
            radioGroupItem1.Name = "OneLabel";
            radioGroupItem1.Value = CYMENEX.XtraCharts.RangeAreaLabelKind.OneLabel;
            this.comboBoxEdit1.EditValue = radioGroupItem1;
            this.comboBoxEdit1.Location = new System.Drawing.Point(152, 67);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            radioGroupItem2.EnumType = typeof(CYMENEX.XtraCharts.RangeAreaLabelKind);
            radioGroupItem2.Name = "TwoLabels";
            radioGroupItem2.Value = CYMENEX.XtraCharts.RangeAreaLabelKind.TwoLabels;
            radioGroupItem3.EnumType = typeof(CYMENEX.XtraCharts.RangeAreaLabelKind);
            radioGroupItem3.Name = "MaxValueLabel";
            radioGroupItem3.Value = CYMENEX.XtraCharts.RangeAreaLabelKind.MaxValueLabel;
            radioGroupItem4.EnumType = typeof(CYMENEX.XtraCharts.RangeAreaLabelKind);
            radioGroupItem4.Name = "MinValueLabel";
            radioGroupItem4.Value = CYMENEX.XtraCharts.RangeAreaLabelKind.MinValueLabel;
            radioGroupItem5.EnumType = typeof(CYMENEX.XtraCharts.RangeAreaLabelKind);
            radioGroupItem5.Name = "Value1Label";
            radioGroupItem5.Value = CYMENEX.XtraCharts.RangeAreaLabelKind.Value1Label;
            radioGroupItem6.EnumType = typeof(CYMENEX.XtraCharts.RangeAreaLabelKind);
            radioGroupItem6.Name = "Value2Label";
            radioGroupItem6.Value = CYMENEX.XtraCharts.RangeAreaLabelKind.Value2Label;
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            radioGroupItem1,
            radioGroupItem2,
            radioGroupItem3,
            radioGroupItem4,
            radioGroupItem5,
            radioGroupItem6});
            this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit1.StyleController = this.layoutControl1;
            this.comboBoxEdit1.TabIndex = 8;
            this.comboBoxEdit1.Tag = "Kind";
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
            this.labelControl2.Text = "Kind:";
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
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(152, 93);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.AllowGrayed = true;
            this.checkEdit2.Properties.Caption = "";
            this.checkEdit2.Size = new System.Drawing.Size(136, 19);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 10;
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
            this.labelControl3.Text = "Line Visibility:";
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
            this.layoutControlItem7.Control = this.checkEdit2;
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
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new System.Drawing.Point(152, 119);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Default, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(null)), new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((CYMENEX.Utils.AppearanceObject)(serializableAppearanceObject)), "", ((object)(null)), ((CYMENEX.Utils.SuperToolTip)(null)), false)});
            this.spinEdit1.Properties.IsFloatValue = false;
            this.spinEdit1.Properties.Mask.EditMask = "N00";
            this.spinEdit1.Size = new System.Drawing.Size(136, 20);
            this.spinEdit1.StyleController = this.layoutControl1;
            this.spinEdit1.TabIndex = 12;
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
            this.labelControl4.Text = "Line Length:";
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
            this.layoutControlItem9.Control = this.spinEdit1;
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
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem10,
            this.simpleSeparator2,
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 142);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(300, 128);
            // 
            // titleElement2
            // 
            this.titleElement2.AllowHtmlString = true;
            this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleElement2.Appearance.Options.UseFont = true;
            this.titleElement2.Location = new System.Drawing.Point(12, 166);
            this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
            this.titleElement2.Name = "titleElement2";
            this.titleElement2.Size = new System.Drawing.Size(286, 13);
            this.titleElement2.StyleController = this.layoutControl1;
            this.titleElement2.TabIndex = 13;
            this.titleElement2.Text = "TEXT OPTIONS";
            this.titleElement2.Title = "TEXT OPTIONS";
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.titleElement2;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(0, 39);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(40, 39);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
            this.layoutControlItem10.Size = new System.Drawing.Size(300, 39);
            this.layoutControlItem10.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // simpleSeparator2
            // 
            this.simpleSeparator2.AllowHotTrack = false;
            this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
            this.simpleSeparator2.Name = "simpleSeparator2";
            this.simpleSeparator2.Size = new System.Drawing.Size(300, 11);
            this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
            // 
            // patternControl1
            // 
            this.patternControl1.EditValue = "";
            this.patternControl1.Location = new System.Drawing.Point(152, 195);
            this.patternControl1.Margin = new System.Windows.Forms.Padding(0);
            this.patternControl1.Name = "patternControl1";
            this.patternControl1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.patternControl1.Size = new System.Drawing.Size(136, 20);
            this.patternControl1.StyleController = this.layoutControl1;
            this.patternControl1.TabIndex = 15;
            this.patternControl1.Value = "";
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
            this.labelControl5.Text = "Text Pattern:";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.labelControl5;
            this.layoutControlItem11.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem11.FillControlToClientArea = false;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 50);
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
            this.layoutControlItem12.Control = this.patternControl1;
            this.layoutControlItem12.Location = new System.Drawing.Point(150, 50);
            this.layoutControlItem12.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem12.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem12.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem12.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // comboBoxEdit2
            // 
            radioGroupItem7.EnumType = typeof(CYMENEX.XtraCharts.TextOrientation);
            radioGroupItem7.Name = "Horizontal";
            radioGroupItem7.Value = CYMENEX.XtraCharts.TextOrientation.Horizontal;
            this.comboBoxEdit2.EditValue = radioGroupItem7;
            this.comboBoxEdit2.Location = new System.Drawing.Point(152, 221);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            radioGroupItem8.EnumType = typeof(CYMENEX.XtraCharts.TextOrientation);
            radioGroupItem8.Name = "TopToBottom";
            radioGroupItem8.Value = CYMENEX.XtraCharts.TextOrientation.TopToBottom;
            radioGroupItem9.EnumType = typeof(CYMENEX.XtraCharts.TextOrientation);
            radioGroupItem9.Name = "BottomToTop";
            radioGroupItem9.Value = CYMENEX.XtraCharts.TextOrientation.BottomToTop;
            this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            radioGroupItem7,
            radioGroupItem8,
            radioGroupItem9});
            this.comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit2.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit2.StyleController = this.layoutControl1;
            this.comboBoxEdit2.TabIndex = 17;
            this.comboBoxEdit2.Tag = "TextOrientation";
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
            this.labelControl6.Text = "Text Orientation:";
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.labelControl6;
            this.layoutControlItem13.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem13.FillControlToClientArea = false;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 76);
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
            this.layoutControlItem14.Control = this.comboBoxEdit2;
            this.layoutControlItem14.Location = new System.Drawing.Point(150, 76);
            this.layoutControlItem14.MaxSize = new System.Drawing.Size(0, 26);
            this.layoutControlItem14.MinSize = new System.Drawing.Size(75, 26);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
            this.layoutControlItem14.Size = new System.Drawing.Size(150, 26);
            this.layoutControlItem14.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // comboBoxEdit3
            // 
            radioGroupItem10.EnumType = typeof(System.Drawing.StringAlignment);
            radioGroupItem10.Name = "Near";
            radioGroupItem10.Value = System.Drawing.StringAlignment.Near;
            this.comboBoxEdit3.EditValue = radioGroupItem10;
            this.comboBoxEdit3.Location = new System.Drawing.Point(152, 247);
            this.comboBoxEdit3.Name = "comboBoxEdit3";
            this.comboBoxEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            radioGroupItem11.EnumType = typeof(System.Drawing.StringAlignment);
            radioGroupItem11.Name = "Center";
            radioGroupItem11.Value = System.Drawing.StringAlignment.Center;
            radioGroupItem12.EnumType = typeof(System.Drawing.StringAlignment);
            radioGroupItem12.Name = "Far";
            radioGroupItem12.Value = System.Drawing.StringAlignment.Far;
            this.comboBoxEdit3.Properties.Items.AddRange(new object[] {
            radioGroupItem10,
            radioGroupItem11,
            radioGroupItem12});
            this.comboBoxEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit3.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit3.StyleController = this.layoutControl1;
            this.comboBoxEdit3.TabIndex = 19;
            this.comboBoxEdit3.Tag = "TextAlignment";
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
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.labelControl7;
            this.layoutControlItem15.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.layoutControlItem15.FillControlToClientArea = false;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 102);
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
            this.layoutControlItem16.Control = this.comboBoxEdit3;
            this.layoutControlItem16.Location = new System.Drawing.Point(150, 102);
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
            // comboBoxEdit4
            // 
            radioGroupItem13.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
            radioGroupItem13.Name = "Empty";
            radioGroupItem13.Value = CYMENEX.XtraCharts.FillMode.Empty;
            this.comboBoxEdit4.EditValue = radioGroupItem13;
            this.comboBoxEdit4.Location = new System.Drawing.Point(152, 375);
            this.comboBoxEdit4.Name = "comboBoxEdit4";
            this.comboBoxEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            radioGroupItem14.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
            radioGroupItem14.Name = "Solid";
            radioGroupItem14.Value = CYMENEX.XtraCharts.FillMode.Solid;
            radioGroupItem15.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
            radioGroupItem15.Name = "Gradient";
            radioGroupItem15.Value = CYMENEX.XtraCharts.FillMode.Gradient;
            radioGroupItem16.EnumType = typeof(CYMENEX.XtraCharts.FillMode);
            radioGroupItem16.Name = "Hatch";
            radioGroupItem16.Value = CYMENEX.XtraCharts.FillMode.Hatch;
            this.comboBoxEdit4.Properties.Items.AddRange(new object[] {
            radioGroupItem13,
            radioGroupItem14,
            radioGroupItem15,
            radioGroupItem16});
            this.comboBoxEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit4.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit4.StyleController = this.layoutControl1;
            this.comboBoxEdit4.TabIndex = 26;
            this.comboBoxEdit4.Tag = "FillMode";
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
            this.layoutControlItem23.Control = this.comboBoxEdit4;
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
            // comboBoxEdit5
            // 
            radioGroupItem17.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem17.Name = "Horizontal";
            radioGroupItem17.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            this.comboBoxEdit5.EditValue = radioGroupItem17;
            this.comboBoxEdit5.Location = new System.Drawing.Point(152, 401);
            this.comboBoxEdit5.Name = "comboBoxEdit5";
            this.comboBoxEdit5.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            radioGroupItem18.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem18.Name = "Horizontal";
            radioGroupItem18.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
            radioGroupItem19.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem19.Name = "Vertical";
            radioGroupItem19.Value = System.Drawing.Drawing2D.HatchStyle.Vertical;
            radioGroupItem20.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem20.Name = "ForwardDiagonal";
            radioGroupItem20.Value = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal;
            radioGroupItem21.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem21.Name = "BackwardDiagonal";
            radioGroupItem21.Value = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
            radioGroupItem22.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem22.Name = "LargeGrid";
            radioGroupItem22.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            radioGroupItem23.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem23.Name = "LargeGrid";
            radioGroupItem23.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            radioGroupItem24.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem24.Name = "LargeGrid";
            radioGroupItem24.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
            radioGroupItem25.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem25.Name = "DiagonalCross";
            radioGroupItem25.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
            radioGroupItem26.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem26.Name = "Percent05";
            radioGroupItem26.Value = System.Drawing.Drawing2D.HatchStyle.Percent05;
            radioGroupItem27.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem27.Name = "Percent10";
            radioGroupItem27.Value = System.Drawing.Drawing2D.HatchStyle.Percent10;
            radioGroupItem28.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem28.Name = "Percent20";
            radioGroupItem28.Value = System.Drawing.Drawing2D.HatchStyle.Percent20;
            radioGroupItem29.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem29.Name = "Percent25";
            radioGroupItem29.Value = System.Drawing.Drawing2D.HatchStyle.Percent25;
            radioGroupItem30.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem30.Name = "Percent30";
            radioGroupItem30.Value = System.Drawing.Drawing2D.HatchStyle.Percent30;
            radioGroupItem31.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem31.Name = "Percent40";
            radioGroupItem31.Value = System.Drawing.Drawing2D.HatchStyle.Percent40;
            radioGroupItem32.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem32.Name = "Percent50";
            radioGroupItem32.Value = System.Drawing.Drawing2D.HatchStyle.Percent50;
            radioGroupItem33.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem33.Name = "Percent60";
            radioGroupItem33.Value = System.Drawing.Drawing2D.HatchStyle.Percent60;
            radioGroupItem34.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem34.Name = "Percent70";
            radioGroupItem34.Value = System.Drawing.Drawing2D.HatchStyle.Percent70;
            radioGroupItem35.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem35.Name = "Percent75";
            radioGroupItem35.Value = System.Drawing.Drawing2D.HatchStyle.Percent75;
            radioGroupItem36.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem36.Name = "Percent80";
            radioGroupItem36.Value = System.Drawing.Drawing2D.HatchStyle.Percent80;
            radioGroupItem37.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem37.Name = "Percent90";
            radioGroupItem37.Value = System.Drawing.Drawing2D.HatchStyle.Percent90;
            radioGroupItem38.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem38.Name = "LightDownwardDiagonal";
            radioGroupItem38.Value = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
            radioGroupItem39.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem39.Name = "LightUpwardDiagonal";
            radioGroupItem39.Value = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            radioGroupItem40.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem40.Name = "DarkDownwardDiagonal";
            radioGroupItem40.Value = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
            radioGroupItem41.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem41.Name = "DarkUpwardDiagonal";
            radioGroupItem41.Value = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
            radioGroupItem42.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem42.Name = "WideDownwardDiagonal";
            radioGroupItem42.Value = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
            radioGroupItem43.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem43.Name = "WideUpwardDiagonal";
            radioGroupItem43.Value = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
            radioGroupItem44.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem44.Name = "LightVertical";
            radioGroupItem44.Value = System.Drawing.Drawing2D.HatchStyle.LightVertical;
            radioGroupItem45.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem45.Name = "LightHorizontal";
            radioGroupItem45.Value = System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
            radioGroupItem46.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem46.Name = "NarrowVertical";
            radioGroupItem46.Value = System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
            radioGroupItem47.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem47.Name = "NarrowHorizontal";
            radioGroupItem47.Value = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
            radioGroupItem48.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem48.Name = "DarkVertical";
            radioGroupItem48.Value = System.Drawing.Drawing2D.HatchStyle.DarkVertical;
            radioGroupItem49.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem49.Name = "DarkHorizontal";
            radioGroupItem49.Value = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
            radioGroupItem50.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem50.Name = "DashedDownwardDiagonal";
            radioGroupItem50.Value = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
            radioGroupItem51.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem51.Name = "DashedUpwardDiagonal";
            radioGroupItem51.Value = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
            radioGroupItem52.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem52.Name = "DashedHorizontal";
            radioGroupItem52.Value = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
            radioGroupItem53.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem53.Name = "DashedVertical";
            radioGroupItem53.Value = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
            radioGroupItem54.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem54.Name = "SmallConfetti";
            radioGroupItem54.Value = System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
            radioGroupItem55.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem55.Name = "LargeConfetti";
            radioGroupItem55.Value = System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
            radioGroupItem56.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem56.Name = "ZigZag";
            radioGroupItem56.Value = System.Drawing.Drawing2D.HatchStyle.ZigZag;
            radioGroupItem57.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem57.Name = "Wave";
            radioGroupItem57.Value = System.Drawing.Drawing2D.HatchStyle.Wave;
            radioGroupItem58.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem58.Name = "DiagonalBrick";
            radioGroupItem58.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
            radioGroupItem59.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem59.Name = "HorizontalBrick";
            radioGroupItem59.Value = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
            radioGroupItem60.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem60.Name = "Weave";
            radioGroupItem60.Value = System.Drawing.Drawing2D.HatchStyle.Weave;
            radioGroupItem61.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem61.Name = "Plaid";
            radioGroupItem61.Value = System.Drawing.Drawing2D.HatchStyle.Plaid;
            radioGroupItem62.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem62.Name = "Divot";
            radioGroupItem62.Value = System.Drawing.Drawing2D.HatchStyle.Divot;
            radioGroupItem63.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem63.Name = "DottedGrid";
            radioGroupItem63.Value = System.Drawing.Drawing2D.HatchStyle.DottedGrid;
            radioGroupItem64.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem64.Name = "DottedDiamond";
            radioGroupItem64.Value = System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
            radioGroupItem65.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem65.Name = "Shingle";
            radioGroupItem65.Value = System.Drawing.Drawing2D.HatchStyle.Shingle;
            radioGroupItem66.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem66.Name = "Trellis";
            radioGroupItem66.Value = System.Drawing.Drawing2D.HatchStyle.Trellis;
            radioGroupItem67.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem67.Name = "Sphere";
            radioGroupItem67.Value = System.Drawing.Drawing2D.HatchStyle.Sphere;
            radioGroupItem68.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem68.Name = "SmallGrid";
            radioGroupItem68.Value = System.Drawing.Drawing2D.HatchStyle.SmallGrid;
            radioGroupItem69.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem69.Name = "SmallCheckerBoard";
            radioGroupItem69.Value = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
            radioGroupItem70.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem70.Name = "LargeCheckerBoard";
            radioGroupItem70.Value = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
            radioGroupItem71.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem71.Name = "OutlinedDiamond";
            radioGroupItem71.Value = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
            radioGroupItem72.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
            radioGroupItem72.Name = "SolidDiamond";
            radioGroupItem72.Value = System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
            this.comboBoxEdit5.Properties.Items.AddRange(new object[] {
            radioGroupItem17,
            radioGroupItem18,
            radioGroupItem19,
            radioGroupItem20,
            radioGroupItem21,
            radioGroupItem22,
            radioGroupItem23,
            radioGroupItem24,
            radioGroupItem25,
            radioGroupItem26,
            radioGroupItem27,
            radioGroupItem28,
            radioGroupItem29,
            radioGroupItem30,
            radioGroupItem31,
            radioGroupItem32,
            radioGroupItem33,
            radioGroupItem34,
            radioGroupItem35,
            radioGroupItem36,
            radioGroupItem37,
            radioGroupItem38,
            radioGroupItem39,
            radioGroupItem40,
            radioGroupItem41,
            radioGroupItem42,
            radioGroupItem43,
            radioGroupItem44,
            radioGroupItem45,
            radioGroupItem46,
            radioGroupItem47,
            radioGroupItem48,
            radioGroupItem49,
            radioGroupItem50,
            radioGroupItem51,
            radioGroupItem52,
            radioGroupItem53,
            radioGroupItem54,
            radioGroupItem55,
            radioGroupItem56,
            radioGroupItem57,
            radioGroupItem58,
            radioGroupItem59,
            radioGroupItem60,
            radioGroupItem61,
            radioGroupItem62,
            radioGroupItem63,
            radioGroupItem64,
            radioGroupItem65,
            radioGroupItem66,
            radioGroupItem67,
            radioGroupItem68,
            radioGroupItem69,
            radioGroupItem70,
            radioGroupItem71,
            radioGroupItem72});
            this.comboBoxEdit5.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit5.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit5.StyleController = this.layoutControl1;
            this.comboBoxEdit5.TabIndex = 28;
            this.comboBoxEdit5.Tag = "HatchStyle";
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
            this.layoutControlItem25.Control = this.comboBoxEdit5;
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
            // comboBoxEdit6
            // 
            radioGroupItem73.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem73.Name = "TopToBottom";
            radioGroupItem73.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopToBottom;
            this.comboBoxEdit6.EditValue = radioGroupItem73;
            this.comboBoxEdit6.Location = new System.Drawing.Point(152, 453);
            this.comboBoxEdit6.Name = "comboBoxEdit6";
            this.comboBoxEdit6.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            radioGroupItem74.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem74.Name = "BottomToTop";
            radioGroupItem74.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomToTop;
            radioGroupItem75.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem75.Name = "LeftToRight";
            radioGroupItem75.Value = CYMENEX.XtraCharts.RectangleGradientMode.LeftToRight;
            radioGroupItem76.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem76.Name = "RightToLeft";
            radioGroupItem76.Value = CYMENEX.XtraCharts.RectangleGradientMode.RightToLeft;
            radioGroupItem77.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem77.Name = "TopLeftToBottomRight";
            radioGroupItem77.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopLeftToBottomRight;
            radioGroupItem78.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem78.Name = "BottomRightToTopLeft";
            radioGroupItem78.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomRightToTopLeft;
            radioGroupItem79.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem79.Name = "TopRightToBottomLeft";
            radioGroupItem79.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopRightToBottomLeft;
            radioGroupItem80.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem80.Name = "BottomLeftToTopRight";
            radioGroupItem80.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomLeftToTopRight;
            radioGroupItem81.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem81.Name = "FromCenterHorizontal";
            radioGroupItem81.Value = CYMENEX.XtraCharts.RectangleGradientMode.FromCenterHorizontal;
            radioGroupItem82.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem82.Name = "ToCenterHorizontal";
            radioGroupItem82.Value = CYMENEX.XtraCharts.RectangleGradientMode.ToCenterHorizontal;
            radioGroupItem83.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem83.Name = "FromCenterVertical";
            radioGroupItem83.Value = CYMENEX.XtraCharts.RectangleGradientMode.FromCenterVertical;
            radioGroupItem84.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            radioGroupItem84.Name = "ToCenterVertical";
            radioGroupItem84.Value = CYMENEX.XtraCharts.RectangleGradientMode.ToCenterVertical;
            this.comboBoxEdit6.Properties.Items.AddRange(new object[] {
            radioGroupItem73,
            radioGroupItem74,
            radioGroupItem75,
            radioGroupItem76,
            radioGroupItem77,
            radioGroupItem78,
            radioGroupItem79,
            radioGroupItem80,
            radioGroupItem81,
            radioGroupItem82,
            radioGroupItem83,
            radioGroupItem84});
            this.comboBoxEdit6.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit6.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit6.StyleController = this.layoutControl1;
            this.comboBoxEdit6.TabIndex = 32;
            this.comboBoxEdit6.Tag = "GradientMode";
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
            this.layoutControlItem29.Control = this.comboBoxEdit6;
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
            // comboBoxEdit7
            // 
            radioGroupItem85.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            radioGroupItem85.Name = "TopToBottom";
            radioGroupItem85.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopToBottom;
            this.comboBoxEdit7.EditValue = radioGroupItem85;
            this.comboBoxEdit7.Location = new System.Drawing.Point(152, 505);
            this.comboBoxEdit7.Name = "comboBoxEdit7";
            this.comboBoxEdit7.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
            radioGroupItem86.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            radioGroupItem86.Name = "BottomToTop";
            radioGroupItem86.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomToTop;
            radioGroupItem87.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            radioGroupItem87.Name = "LeftToRight";
            radioGroupItem87.Value = CYMENEX.XtraCharts.PolygonGradientMode.LeftToRight;
            radioGroupItem88.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            radioGroupItem88.Name = "RightToLeft";
            radioGroupItem88.Value = CYMENEX.XtraCharts.PolygonGradientMode.RightToLeft;
            radioGroupItem89.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            radioGroupItem89.Name = "TopLeftToBottomRight";
            radioGroupItem89.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopLeftToBottomRight;
            radioGroupItem90.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            radioGroupItem90.Name = "BottomRightToTopLeft";
            radioGroupItem90.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomRightToTopLeft;
            radioGroupItem91.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            radioGroupItem91.Name = "TopRightToBottomLeft";
            radioGroupItem91.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopRightToBottomLeft;
            radioGroupItem92.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            radioGroupItem92.Name = "BottomLeftToTopRight";
            radioGroupItem92.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomLeftToTopRight;
            radioGroupItem93.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            radioGroupItem93.Name = "ToCenter";
            radioGroupItem93.Value = CYMENEX.XtraCharts.PolygonGradientMode.ToCenter;
            radioGroupItem94.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            radioGroupItem94.Name = "FromCenter";
            radioGroupItem94.Value = CYMENEX.XtraCharts.PolygonGradientMode.FromCenter;
            this.comboBoxEdit7.Properties.Items.AddRange(new object[] {
            radioGroupItem85,
            radioGroupItem86,
            radioGroupItem87,
            radioGroupItem88,
            radioGroupItem89,
            radioGroupItem90,
            radioGroupItem91,
            radioGroupItem92,
            radioGroupItem93,
            radioGroupItem94});
            this.comboBoxEdit7.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit7.Size = new System.Drawing.Size(136, 20);
            this.comboBoxEdit7.StyleController = this.layoutControl1;
            this.comboBoxEdit7.TabIndex = 36;
            this.comboBoxEdit7.Tag = "GradientMode";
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
            this.layoutControlItem33.Control = this.comboBoxEdit7;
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
            // spinEdit2
            // 
            this.spinEdit2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit2.Location = new System.Drawing.Point(152, 659);
            this.spinEdit2.Name = "spinEdit2";
            this.spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Default, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(null)), new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((CYMENEX.Utils.AppearanceObject)(serializableAppearanceObject2)), "", ((object)(null)), ((CYMENEX.Utils.SuperToolTip)(null)), false)});
            this.spinEdit2.Properties.IsFloatValue = false;
            this.spinEdit2.Properties.Mask.EditMask = "N00";
            this.spinEdit2.Size = new System.Drawing.Size(136, 20);
            this.spinEdit2.StyleController = this.layoutControl1;
            this.spinEdit2.TabIndex = 45;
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
            this.layoutControlItem42.Control = this.spinEdit2;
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
            this.emptySpaceItem1.Size = new System.Drawing.Size(300, 14);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // RangeArea3DSeriesLabelOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "RangeArea3DSeriesLabelOptionsControl";
            propertyLink1.Editor = this.comboBoxEdit1;
            propertyLink1.PropertyName = "Kind";
            propertyLink1.PropertyType = typeof(CYMENEX.XtraCharts.RangeAreaLabelKind);
            propertyLink1.TitleControl = this.labelControl2;
            propertyLink2.Editor = this.checkEdit1;
            propertyLink2.PropertyName = "LabelsVisibility";
            propertyLink2.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink2.TitleControl = this.labelControl1;
            propertyLink3.Editor = this.colorPickEdit1;
            propertyLink3.PropertyName = "TextColor";
            propertyLink3.PropertyType = typeof(System.Drawing.Color);
            propertyLink3.TitleControl = this.labelControl8;
            propertyLink4.Editor = this.colorPickEdit2;
            propertyLink4.PropertyName = "BackColor";
            propertyLink4.PropertyType = typeof(System.Drawing.Color);
            propertyLink4.TitleControl = this.labelControl9;
            propertyLink5.Editor = this.checkEdit3;
            propertyLink5.PropertyFullName = new string[] {
        "Border",
        "Visibility"};
            propertyLink5.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink5.TitleControl = this.labelControl17;
            propertyLink6.Editor = this.colorPickEdit6;
            propertyLink6.PropertyFullName = new string[] {
        "Border",
        "Color"};
            propertyLink6.PropertyType = typeof(System.Drawing.Color);
            propertyLink6.TitleControl = this.labelControl18;
            propertyLink7.Editor = this.spinEdit2;
            propertyLink7.PropertyFullName = new string[] {
        "Border",
        "Thickness"};
            propertyLink7.PropertyType = typeof(int);
            propertyLink7.TitleControl = this.labelControl19;
            propertyLink8.Editor = this.comboBoxEdit4;
            propertyLink8.PropertyFullName = new string[] {
        "FillStyle",
        "FillMode"};
            propertyLink8.PropertyType = typeof(CYMENEX.XtraCharts.FillMode);
            propertyLink8.TitleControl = this.labelControl10;
            propertyLink9.Editor = this.comboBoxEdit5;
            propertyLink9.PropertyFullName = new string[] {
        "FillStyle",
        "HatchFillOptionsModel",
        "HatchStyle"};
            propertyLink9.PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle);
            propertyLink9.TitleControl = this.labelControl11;
            propertyLink10.Editor = this.colorPickEdit3;
            propertyLink10.PropertyFullName = new string[] {
        "FillStyle",
        "HatchFillOptionsModel",
        "Color2"};
            propertyLink10.PropertyType = typeof(System.Drawing.Color);
            propertyLink10.TitleControl = this.labelControl12;
            propertyLink11.Editor = this.comboBoxEdit6;
            propertyLink11.PropertyFullName = new string[] {
        "FillStyle",
        "RectangleGradientFillOptionsModel",
        "GradientMode"};
            propertyLink11.PropertyType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
            propertyLink11.TitleControl = this.labelControl13;
            propertyLink12.Editor = this.colorPickEdit4;
            propertyLink12.PropertyFullName = new string[] {
        "FillStyle",
        "RectangleGradientFillOptionsModel",
        "Color2"};
            propertyLink12.PropertyType = typeof(System.Drawing.Color);
            propertyLink12.TitleControl = this.labelControl14;
            propertyLink13.Editor = this.comboBoxEdit7;
            propertyLink13.PropertyFullName = new string[] {
        "FillStyle",
        "PolygonGradientFillOptionsModel",
        "GradientMode"};
            propertyLink13.PropertyType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
            propertyLink13.TitleControl = this.labelControl15;
            propertyLink14.Editor = this.colorPickEdit5;
            propertyLink14.PropertyFullName = new string[] {
        "FillStyle",
        "PolygonGradientFillOptionsModel",
        "Color2"};
            propertyLink14.PropertyType = typeof(System.Drawing.Color);
            propertyLink14.TitleControl = this.labelControl16;
            propertyLink15.Editor = this.checkEdit2;
            propertyLink15.PropertyName = "LineVisibility";
            propertyLink15.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
            propertyLink15.TitleControl = this.labelControl3;
            propertyLink16.AdapterType = typeof(CYMENEX.XtraCharts.Designer.Native.PatternControlAdapter);
            propertyLink16.Editor = this.patternControl1;
            propertyLink16.PropertyName = "TextPattern";
            propertyLink16.PropertyType = typeof(string);
            propertyLink16.TitleControl = this.labelControl5;
            propertyLink17.Editor = this.comboBoxEdit2;
            propertyLink17.PropertyName = "TextOrientation";
            propertyLink17.PropertyType = typeof(CYMENEX.XtraCharts.TextOrientation);
            propertyLink17.TitleControl = this.labelControl6;
            propertyLink18.Editor = this.comboBoxEdit3;
            propertyLink18.PropertyName = "TextAlignment";
            propertyLink18.PropertyType = typeof(System.Drawing.StringAlignment);
            propertyLink18.TitleControl = this.labelControl7;
            propertyLink19.Editor = this.spinEdit1;
            propertyLink19.PropertyName = "LineLength";
            propertyLink19.PropertyType = typeof(int);
            propertyLink19.TitleControl = this.labelControl4;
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
            this.Size = new System.Drawing.Size(300, 696);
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
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.patternControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorPickEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit7.Properties)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
