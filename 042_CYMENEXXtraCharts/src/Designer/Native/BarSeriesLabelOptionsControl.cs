/*
 * Builds the property panel for a bar-series label model and decides which editors are enabled or
 * visible from the model's current values. InitializeComponent lays out four stacked groups of
 * label–editor rows and binds 20 editors to model properties through PropertyLinks. The
 * constructor must call it first, then register AddDependence rules keyed by the same dotted
 * property paths those links use. Each rule reads the value of a source property and returns
 * whether a target editor is active. Some rules also read Model directly, so they depend on the
 * base Model being set when they run.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;

namespace CYMENEX.XtraCharts.Designer.Native
{
	[ModelBinding(typeof(BarSeriesLabelModel))]
	[DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	[ToolboxItem(false)]
	public class BarSeriesLabelOptionsControl : ElementsOptionsControlBase
	{
		/// <summary>
		/// Only disposed in Dispose, and only when non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private UIOptionsBuilder uiOptionsBuilder1;

		private LayoutControl layoutControl1;

		private LayoutControlGroup layoutControlGroup1;

		private LayoutControlGroup GeneralGroup;

		private TitleElement titleElement1;

		private LayoutControlItem layoutControlItem1;

		private SimpleSeparator simpleSeparator1;

		/// <summary>
		/// Editor for LabelsVisibility; AllowGrayed gives it a third state that matches the third
		/// DefaultBoolean value.
		/// </summary>
		private CheckEdit checkEdit1;

		private CYMENEX.XtraEditors.LabelControl labelControl1;

		private LayoutControlItem layoutControlItem2;

		private LayoutControlItem layoutControlItem3;

		private ComboBoxEdit comboBoxEdit1;

		private CYMENEX.XtraEditors.LabelControl labelControl2;

		private LayoutControlItem layoutControlItem4;

		private LayoutControlItem layoutControlItem5;

		/// <summary>
		/// Integer spinner for Indent (IsFloatValue false, mask N00); spinEdit2 and spinEdit3 are
		/// set up the same way for LineLength and Border.Thickness.
		/// </summary>
		private SpinEdit spinEdit1;

		private CYMENEX.XtraEditors.LabelControl labelControl3;

		private LayoutControlItem layoutControlItem6;

		private LayoutControlItem layoutControlItem7;

		private CheckEdit checkEdit2;

		private CYMENEX.XtraEditors.LabelControl labelControl4;

		private LayoutControlItem layoutControlItem8;

		private LayoutControlItem layoutControlItem9;

		private SpinEdit spinEdit2;

		private CYMENEX.XtraEditors.LabelControl labelControl5;

		private LayoutControlItem layoutControlItem10;

		private LayoutControlItem layoutControlItem11;

		private LayoutControlGroup layoutControlGroup2;

		private TitleElement titleElement2;

		private LayoutControlItem layoutControlItem12;

		private SimpleSeparator simpleSeparator2;

		/// <summary>
		/// Editor for TextPattern; its link uses PatternControlAdapter in place of a direct value
		/// binding.
		/// </summary>
		private PatternControl patternControl1;

		private CYMENEX.XtraEditors.LabelControl labelControl6;

		private LayoutControlItem layoutControlItem13;

		private LayoutControlItem layoutControlItem14;

		private ComboBoxEdit comboBoxEdit2;

		private CYMENEX.XtraEditors.LabelControl labelControl7;

		private LayoutControlItem layoutControlItem15;

		private LayoutControlItem layoutControlItem16;

		private ComboBoxEdit comboBoxEdit3;

		private CYMENEX.XtraEditors.LabelControl labelControl8;

		private LayoutControlItem layoutControlItem17;

		private LayoutControlItem layoutControlItem18;

		/// <summary>
		/// Holds the fill rows; the hatch and gradient rows in this group are the targets of the
		/// FillMode visibility rules.
		/// </summary>
		private LayoutControlGroup AppearanceGroup;

		private TitleElement titleElement3;

		private LayoutControlItem layoutControlItem19;

		private SimpleSeparator simpleSeparator3;

		private ColorPickEdit colorPickEdit1;

		private CYMENEX.XtraEditors.LabelControl labelControl9;

		private LayoutControlItem layoutControlItem20;

		private LayoutControlItem layoutControlItem21;

		private ColorPickEdit colorPickEdit2;

		private CYMENEX.XtraEditors.LabelControl labelControl10;

		private LayoutControlItem layoutControlItem22;

		private LayoutControlItem layoutControlItem23;

		private ComboBoxEdit comboBoxEdit4;

		private CYMENEX.XtraEditors.LabelControl labelControl11;

		private LayoutControlItem layoutControlItem24;

		private LayoutControlItem layoutControlItem25;

		private ComboBoxEdit comboBoxEdit5;

		private CYMENEX.XtraEditors.LabelControl labelControl12;

		private LayoutControlItem layoutControlItem26;

		private LayoutControlItem layoutControlItem27;

		private ColorPickEdit colorPickEdit3;

		private CYMENEX.XtraEditors.LabelControl labelControl13;

		private LayoutControlItem layoutControlItem28;

		private LayoutControlItem layoutControlItem29;

		private ComboBoxEdit comboBoxEdit6;

		private CYMENEX.XtraEditors.LabelControl labelControl14;

		private LayoutControlItem layoutControlItem30;

		private LayoutControlItem layoutControlItem31;

		private ColorPickEdit colorPickEdit4;

		private CYMENEX.XtraEditors.LabelControl labelControl15;

		private LayoutControlItem layoutControlItem32;

		private LayoutControlItem layoutControlItem33;

		private ComboBoxEdit comboBoxEdit7;

		private CYMENEX.XtraEditors.LabelControl labelControl16;

		private LayoutControlItem layoutControlItem34;

		private LayoutControlItem layoutControlItem35;

		private ColorPickEdit colorPickEdit5;

		private CYMENEX.XtraEditors.LabelControl labelControl17;

		private LayoutControlItem layoutControlItem36;

		private LayoutControlItem layoutControlItem37;

		/// <summary>
		/// Holds the Border.Visibility, Border.Color and Border.Thickness rows, which the first two
		/// constructor rules govern.
		/// </summary>
		private LayoutControlGroup BorderGroup;

		private TitleElement titleElement4;

		private LayoutControlItem layoutControlItem38;

		private SimpleSeparator simpleSeparator4;

		private CheckEdit checkEdit3;

		private CYMENEX.XtraEditors.LabelControl labelControl18;

		private LayoutControlItem layoutControlItem39;

		private LayoutControlItem layoutControlItem40;

		private ColorPickEdit colorPickEdit6;

		private CYMENEX.XtraEditors.LabelControl labelControl19;

		private LayoutControlItem layoutControlItem41;

		private LayoutControlItem layoutControlItem42;

		private SpinEdit spinEdit3;

		private CYMENEX.XtraEditors.LabelControl labelControl20;

		private LayoutControlItem layoutControlItem43;

		private LayoutControlItem layoutControlItem44;

		/// <summary>
		/// Fills the space below the last group (y 708, height 35) so the 743-high root is fully
		/// covered.
		/// </summary>
		private EmptySpaceItem emptySpaceItem1;

		/// <summary>
		/// Casts the base model, so the cast throws if the base holds any other model type.
		/// </summary>
		private BarSeriesLabelModel Model => (BarSeriesLabelModel)base.Model;

		public BarSeriesLabelOptionsControl()
		{
			// Must run before the AddDependence calls so that every editor and PropertyLink named
			// by those paths already exists.
			this.InitializeComponent();
			// Border.Color and Border.Thickness are each registered twice, once keyed on
			// Border.Visibility and once on LabelsVisibility. Each rule reads the other value from
			// Model, so both keys compute the same condition. Example: labels True and border
			// Default gives Default != False, so the editor is active. Border False disables it
			// whatever the labels value is.
			base.AddDependence<DefaultBoolean>("Border.Visibility", "Border.Color", delegate(DefaultBoolean visibility)
			{
				return visibility != DefaultBoolean.False && Model.LabelsVisibility == DefaultBoolean.True;
			});
			base.AddDependence<DefaultBoolean>("Border.Visibility", "Border.Thickness", delegate(DefaultBoolean visibility)
			{
				return visibility != DefaultBoolean.False && Model.LabelsVisibility == DefaultBoolean.True;
			});
			// Each editor keyed on LabelsVisibility is active only for True; Default and False
			// both turn it off.
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "Position", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "Indent", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "TextColor", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "BackColor", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Visibility", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			// The paired rule for the LabelsVisibility side: labels must be True and
			// Border.Visibility must not be False.
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Color", delegate(DefaultBoolean visibility)
			{
				return visibility == DefaultBoolean.True && Model.Border.Visibility != DefaultBoolean.False;
			});
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Thickness", delegate(DefaultBoolean visibility)
			{
				return visibility == DefaultBoolean.True && Model.Border.Visibility != DefaultBoolean.False;
			});
			// The fill mode editor follows label visibility, and the rules below then choose which
			// fill sub-editors appear for the chosen mode.
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "FillStyle.FillMode", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "LineVisibility", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "TextPattern", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "TextOrientation", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "TextAlignment", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			base.AddDependence<DefaultBoolean>("LabelsVisibility", "LineLength", (DefaultBoolean visibility) => visibility == DefaultBoolean.True);
			// These rules pass EditorActivity.Visible, so they govern visibility and not the
			// default activity. The hatch rows are shown only for Hatch, and the
			// rectangle-gradient rows only for Gradient.
			base.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle", EditorActivity.Visible, (FillMode fillMode) => fillMode == FillMode.Hatch);
			base.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2", EditorActivity.Visible, (FillMode fillMode) => fillMode == FillMode.Hatch);
			base.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode", EditorActivity.Visible, (FillMode fillMode) => fillMode == FillMode.Gradient);
			base.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2", EditorActivity.Visible, (FillMode fillMode) => fillMode == FillMode.Gradient);
			// These predicates ignore fillMode and return false, so the polygon-gradient rows are
			// hidden for every fill mode.
			base.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode", EditorActivity.Visible, (FillMode fillMode) => false);
			base.AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2", EditorActivity.Visible, (FillMode fillMode) => false);
		}

		/// <summary>
		/// Disposes the container's components only on an explicit dispose; the base call runs in
		/// both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates every control inside BeginInit/EndInit and Suspend/ResumeLayout so that settings
		/// apply together. Layout items pin labels to 150 px and let editors stretch. Combo boxes
		/// list EnumElementPresentation items with text editing disabled. PropertyLinks bind each
		/// editor to a property name or path and a type, with its label as the title. The four
		/// title elements are added to Titles.
		/// </summary>
		private void InitializeComponent()
		{
			CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation2 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation3 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation4 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation enumElementPresentation5 = new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new CYMENEX.Utils.SerializableAppearanceObject();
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
			CYMENEX.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new CYMENEX.Utils.SerializableAppearanceObject();
			CYMENEX.XtraCharts.Designer.Native.PropertyLink propertyLink = new CYMENEX.XtraCharts.Designer.Native.PropertyLink();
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
			this.spinEdit1 = new CYMENEX.XtraEditors.SpinEdit();
			this.labelControl3 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.checkEdit2 = new CYMENEX.XtraEditors.CheckEdit();
			this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem8 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem9 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.spinEdit2 = new CYMENEX.XtraEditors.SpinEdit();
			this.labelControl5 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem10 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem11 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.titleElement2 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
			this.layoutControlItem12 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.simpleSeparator2 = new CYMENEX.XtraLayout.SimpleSeparator();
			this.patternControl1 = new CYMENEX.XtraCharts.Designer.Native.PatternControl();
			this.labelControl6 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem13 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem14 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.comboBoxEdit2 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl7 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem15 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem16 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.comboBoxEdit3 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl8 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem17 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem18 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.AppearanceGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.titleElement3 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
			this.layoutControlItem19 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.simpleSeparator3 = new CYMENEX.XtraLayout.SimpleSeparator();
			this.colorPickEdit1 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl9 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem20 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem21 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.colorPickEdit2 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl10 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem22 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem23 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.comboBoxEdit4 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl11 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem24 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem25 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.comboBoxEdit5 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl12 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem26 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem27 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.colorPickEdit3 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl13 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem28 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem29 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.comboBoxEdit6 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl14 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem30 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem31 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.colorPickEdit4 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl15 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem32 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem33 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.comboBoxEdit7 = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.labelControl16 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem34 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem35 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.colorPickEdit5 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl17 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem36 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem37 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.BorderGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.titleElement4 = new CYMENEX.XtraCharts.Designer.Native.TitleElement();
			this.layoutControlItem38 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.simpleSeparator4 = new CYMENEX.XtraLayout.SimpleSeparator();
			this.checkEdit3 = new CYMENEX.XtraEditors.CheckEdit();
			this.labelControl18 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem39 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem40 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.colorPickEdit6 = new CYMENEX.XtraEditors.ColorPickEdit();
			this.labelControl19 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem41 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem42 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.spinEdit3 = new CYMENEX.XtraEditors.SpinEdit();
			this.labelControl20 = new CYMENEX.XtraEditors.LabelControl();
			this.layoutControlItem43 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem44 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)this.uiOptionsBuilder1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControl1).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.GeneralGroup).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.simpleSeparator1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.checkEdit1.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem3).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit1.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem4).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem5).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.spinEdit1.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem6).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem7).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.checkEdit2.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem8).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem9).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.spinEdit2.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem10).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem11).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroup2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem12).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.simpleSeparator2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.patternControl1.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem13).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem14).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit2.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem15).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem16).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit3.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem17).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem18).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.AppearanceGroup).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem19).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.simpleSeparator3).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit1.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem20).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem21).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit2.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem22).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem23).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit4.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem24).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem25).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit5.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem26).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem27).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit3.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem28).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem29).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit6.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem30).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem31).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit4.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem32).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem33).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit7.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem34).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem35).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit5.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem36).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem37).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.BorderGroup).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem38).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.simpleSeparator4).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.checkEdit3.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem39).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem40).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit6.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem41).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem42).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.spinEdit3.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem43).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem44).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).BeginInit();
			base.SuspendLayout();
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
			this.layoutControl1.Controls.Add(this.labelControl8);
			this.layoutControl1.Controls.Add(this.comboBoxEdit3);
			this.layoutControl1.Controls.Add(this.titleElement3);
			this.layoutControl1.Controls.Add(this.labelControl9);
			this.layoutControl1.Controls.Add(this.colorPickEdit1);
			this.layoutControl1.Controls.Add(this.labelControl10);
			this.layoutControl1.Controls.Add(this.colorPickEdit2);
			this.layoutControl1.Controls.Add(this.labelControl11);
			this.layoutControl1.Controls.Add(this.comboBoxEdit4);
			this.layoutControl1.Controls.Add(this.labelControl12);
			this.layoutControl1.Controls.Add(this.comboBoxEdit5);
			this.layoutControl1.Controls.Add(this.labelControl13);
			this.layoutControl1.Controls.Add(this.colorPickEdit3);
			this.layoutControl1.Controls.Add(this.labelControl14);
			this.layoutControl1.Controls.Add(this.comboBoxEdit6);
			this.layoutControl1.Controls.Add(this.labelControl15);
			this.layoutControl1.Controls.Add(this.colorPickEdit4);
			this.layoutControl1.Controls.Add(this.labelControl16);
			this.layoutControl1.Controls.Add(this.comboBoxEdit7);
			this.layoutControl1.Controls.Add(this.labelControl17);
			this.layoutControl1.Controls.Add(this.colorPickEdit5);
			this.layoutControl1.Controls.Add(this.titleElement4);
			this.layoutControl1.Controls.Add(this.labelControl18);
			this.layoutControl1.Controls.Add(this.checkEdit3);
			this.layoutControl1.Controls.Add(this.labelControl19);
			this.layoutControl1.Controls.Add(this.colorPickEdit6);
			this.layoutControl1.Controls.Add(this.labelControl20);
			this.layoutControl1.Controls.Add(this.spinEdit3);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(300, 743);
			this.layoutControl1.TabIndex = 0;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[5]
			{
				this.GeneralGroup,
				this.layoutControlGroup2,
				this.AppearanceGroup,
				this.BorderGroup,
				this.emptySpaceItem1
			});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(300, 743);
			this.layoutControlGroup1.TextVisible = false;
			this.GeneralGroup.GroupBordersVisible = false;
			this.GeneralGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[12]
			{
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
				this.layoutControlItem11
			});
			this.GeneralGroup.Location = new System.Drawing.Point(0, 0);
			this.GeneralGroup.Name = "GeneralGroup";
			this.GeneralGroup.Size = new System.Drawing.Size(300, 168);
			this.titleElement1.AllowHtmlString = true;
			this.titleElement1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.titleElement1.Appearance.Options.UseFont = true;
			this.titleElement1.Location = new System.Drawing.Point(12, 12);
			this.titleElement1.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement1.Name = "titleElement1";
			this.titleElement1.Size = new System.Drawing.Size(286, 13);
			this.titleElement1.StyleController = this.layoutControl1;
			this.titleElement1.TabIndex = 4;
			this.titleElement1.Text = "GENERAL";
			this.titleElement1.Title = "GENERAL";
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
			this.simpleSeparator1.AllowHotTrack = false;
			this.simpleSeparator1.Location = new System.Drawing.Point(0, 27);
			this.simpleSeparator1.Name = "simpleSeparator1";
			this.simpleSeparator1.Size = new System.Drawing.Size(300, 11);
			this.simpleSeparator1.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			this.checkEdit1.Location = new System.Drawing.Point(152, 41);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.AllowGrayed = true;
			this.checkEdit1.Properties.Caption = "";
			this.checkEdit1.Size = new System.Drawing.Size(136, 19);
			this.checkEdit1.StyleController = this.layoutControl1;
			this.checkEdit1.TabIndex = 6;
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl1.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl1.AutoEllipsis = true;
			this.labelControl1.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl1.Location = new System.Drawing.Point(12, 41);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(136, 20);
			this.labelControl1.StyleController = this.layoutControl1;
			this.labelControl1.TabIndex = 5;
			this.labelControl1.Text = "Visibility:";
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
			enumElementPresentation.EnumType = typeof(CYMENEX.XtraCharts.BarSeriesLabelPosition);
			enumElementPresentation.Name = "Auto";
			enumElementPresentation.Value = CYMENEX.XtraCharts.BarSeriesLabelPosition.Auto;
			this.comboBoxEdit1.EditValue = enumElementPresentation;
			this.comboBoxEdit1.Location = new System.Drawing.Point(152, 67);
			this.comboBoxEdit1.Name = "comboBoxEdit1";
			this.comboBoxEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			enumElementPresentation2.EnumType = typeof(CYMENEX.XtraCharts.BarSeriesLabelPosition);
			enumElementPresentation2.Name = "Top";
			enumElementPresentation2.Value = CYMENEX.XtraCharts.BarSeriesLabelPosition.Top;
			enumElementPresentation3.EnumType = typeof(CYMENEX.XtraCharts.BarSeriesLabelPosition);
			enumElementPresentation3.Name = "Center";
			enumElementPresentation3.Value = CYMENEX.XtraCharts.BarSeriesLabelPosition.Center;
			enumElementPresentation4.EnumType = typeof(CYMENEX.XtraCharts.BarSeriesLabelPosition);
			enumElementPresentation4.Name = "TopInside";
			enumElementPresentation4.Value = CYMENEX.XtraCharts.BarSeriesLabelPosition.TopInside;
			enumElementPresentation5.EnumType = typeof(CYMENEX.XtraCharts.BarSeriesLabelPosition);
			enumElementPresentation5.Name = "BottomInside";
			enumElementPresentation5.Value = CYMENEX.XtraCharts.BarSeriesLabelPosition.BottomInside;
			this.comboBoxEdit1.Properties.Items.AddRange(new object[5]
			{
				enumElementPresentation,
				enumElementPresentation2,
				enumElementPresentation3,
				enumElementPresentation4,
				enumElementPresentation5
			});
			this.comboBoxEdit1.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit1.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit1.StyleController = this.layoutControl1;
			this.comboBoxEdit1.TabIndex = 8;
			this.comboBoxEdit1.Tag = "Position";
			this.labelControl2.Appearance.Options.UseTextOptions = true;
			this.labelControl2.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl2.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl2.AutoEllipsis = true;
			this.labelControl2.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl2.Location = new System.Drawing.Point(12, 67);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(136, 20);
			this.labelControl2.StyleController = this.layoutControl1;
			this.labelControl2.TabIndex = 7;
			this.labelControl2.Text = "Position:";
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
			this.spinEdit1.EditValue = new decimal(new int[4]);
			this.spinEdit1.Location = new System.Drawing.Point(152, 93);
			this.spinEdit1.Name = "spinEdit1";
			this.spinEdit1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject, "", null, null, false)
			});
			this.spinEdit1.Properties.IsFloatValue = false;
			this.spinEdit1.Properties.Mask.EditMask = "N00";
			this.spinEdit1.Size = new System.Drawing.Size(136, 20);
			this.spinEdit1.StyleController = this.layoutControl1;
			this.spinEdit1.TabIndex = 10;
			this.labelControl3.Appearance.Options.UseTextOptions = true;
			this.labelControl3.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl3.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl3.AutoEllipsis = true;
			this.labelControl3.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl3.Location = new System.Drawing.Point(12, 93);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(136, 20);
			this.labelControl3.StyleController = this.layoutControl1;
			this.labelControl3.TabIndex = 9;
			this.labelControl3.Text = "Indent:";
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
			this.checkEdit2.Location = new System.Drawing.Point(152, 119);
			this.checkEdit2.Name = "checkEdit2";
			this.checkEdit2.Properties.AllowGrayed = true;
			this.checkEdit2.Properties.Caption = "";
			this.checkEdit2.Size = new System.Drawing.Size(136, 19);
			this.checkEdit2.StyleController = this.layoutControl1;
			this.checkEdit2.TabIndex = 12;
			this.labelControl4.Appearance.Options.UseTextOptions = true;
			this.labelControl4.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl4.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl4.AutoEllipsis = true;
			this.labelControl4.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl4.Location = new System.Drawing.Point(12, 119);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(136, 20);
			this.labelControl4.StyleController = this.layoutControl1;
			this.labelControl4.TabIndex = 11;
			this.labelControl4.Text = "Line Visibility:";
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
			this.spinEdit2.EditValue = new decimal(new int[4]);
			this.spinEdit2.Location = new System.Drawing.Point(152, 145);
			this.spinEdit2.Name = "spinEdit2";
			this.spinEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", null, null, false)
			});
			this.spinEdit2.Properties.IsFloatValue = false;
			this.spinEdit2.Properties.Mask.EditMask = "N00";
			this.spinEdit2.Size = new System.Drawing.Size(136, 20);
			this.spinEdit2.StyleController = this.layoutControl1;
			this.spinEdit2.TabIndex = 14;
			this.labelControl5.Appearance.Options.UseTextOptions = true;
			this.labelControl5.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl5.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl5.AutoEllipsis = true;
			this.labelControl5.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl5.Location = new System.Drawing.Point(12, 145);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(136, 20);
			this.labelControl5.StyleController = this.layoutControl1;
			this.labelControl5.TabIndex = 13;
			this.labelControl5.Text = "Line Length:";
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
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[8]
			{
				this.layoutControlItem12,
				this.simpleSeparator2,
				this.layoutControlItem13,
				this.layoutControlItem14,
				this.layoutControlItem15,
				this.layoutControlItem16,
				this.layoutControlItem17,
				this.layoutControlItem18
			});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 168);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Size = new System.Drawing.Size(300, 128);
			this.titleElement2.AllowHtmlString = true;
			this.titleElement2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.titleElement2.Appearance.Options.UseFont = true;
			this.titleElement2.Location = new System.Drawing.Point(12, 192);
			this.titleElement2.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement2.Name = "titleElement2";
			this.titleElement2.Size = new System.Drawing.Size(286, 13);
			this.titleElement2.StyleController = this.layoutControl1;
			this.titleElement2.TabIndex = 15;
			this.titleElement2.Text = "TEXT OPTIONS";
			this.titleElement2.Title = "TEXT OPTIONS";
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
			this.simpleSeparator2.AllowHotTrack = false;
			this.simpleSeparator2.Location = new System.Drawing.Point(0, 39);
			this.simpleSeparator2.Name = "simpleSeparator2";
			this.simpleSeparator2.Size = new System.Drawing.Size(300, 11);
			this.simpleSeparator2.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			this.patternControl1.EditValue = "";
			this.patternControl1.Location = new System.Drawing.Point(152, 221);
			this.patternControl1.Margin = new System.Windows.Forms.Padding(0);
			this.patternControl1.Name = "patternControl1";
			this.patternControl1.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton()
			});
			this.patternControl1.Size = new System.Drawing.Size(136, 20);
			this.patternControl1.StyleController = this.layoutControl1;
			this.patternControl1.TabIndex = 17;
			this.patternControl1.Value = "";
			this.labelControl6.Appearance.Options.UseTextOptions = true;
			this.labelControl6.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl6.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl6.AutoEllipsis = true;
			this.labelControl6.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl6.Location = new System.Drawing.Point(12, 221);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(136, 20);
			this.labelControl6.StyleController = this.layoutControl1;
			this.labelControl6.TabIndex = 16;
			this.labelControl6.Text = "Text Pattern:";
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
			enumElementPresentation6.EnumType = typeof(CYMENEX.XtraCharts.TextOrientation);
			enumElementPresentation6.Name = "Horizontal";
			enumElementPresentation6.Value = CYMENEX.XtraCharts.TextOrientation.Horizontal;
			this.comboBoxEdit2.EditValue = enumElementPresentation6;
			this.comboBoxEdit2.Location = new System.Drawing.Point(152, 247);
			this.comboBoxEdit2.Name = "comboBoxEdit2";
			this.comboBoxEdit2.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			enumElementPresentation7.EnumType = typeof(CYMENEX.XtraCharts.TextOrientation);
			enumElementPresentation7.Name = "TopToBottom";
			enumElementPresentation7.Value = CYMENEX.XtraCharts.TextOrientation.TopToBottom;
			enumElementPresentation8.EnumType = typeof(CYMENEX.XtraCharts.TextOrientation);
			enumElementPresentation8.Name = "BottomToTop";
			enumElementPresentation8.Value = CYMENEX.XtraCharts.TextOrientation.BottomToTop;
			this.comboBoxEdit2.Properties.Items.AddRange(new object[3]
			{
				enumElementPresentation6,
				enumElementPresentation7,
				enumElementPresentation8
			});
			this.comboBoxEdit2.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit2.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit2.StyleController = this.layoutControl1;
			this.comboBoxEdit2.TabIndex = 19;
			this.comboBoxEdit2.Tag = "TextOrientation";
			this.labelControl7.Appearance.Options.UseTextOptions = true;
			this.labelControl7.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl7.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl7.AutoEllipsis = true;
			this.labelControl7.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl7.Location = new System.Drawing.Point(12, 247);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(136, 20);
			this.labelControl7.StyleController = this.layoutControl1;
			this.labelControl7.TabIndex = 18;
			this.labelControl7.Text = "Text Orientation:";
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
			enumElementPresentation9.EnumType = typeof(System.Drawing.StringAlignment);
			enumElementPresentation9.Name = "Near";
			enumElementPresentation9.Value = System.Drawing.StringAlignment.Near;
			this.comboBoxEdit3.EditValue = enumElementPresentation9;
			this.comboBoxEdit3.Location = new System.Drawing.Point(152, 273);
			this.comboBoxEdit3.Name = "comboBoxEdit3";
			this.comboBoxEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			enumElementPresentation10.EnumType = typeof(System.Drawing.StringAlignment);
			enumElementPresentation10.Name = "Center";
			enumElementPresentation10.Value = System.Drawing.StringAlignment.Center;
			enumElementPresentation11.EnumType = typeof(System.Drawing.StringAlignment);
			enumElementPresentation11.Name = "Far";
			enumElementPresentation11.Value = System.Drawing.StringAlignment.Far;
			this.comboBoxEdit3.Properties.Items.AddRange(new object[3]
			{
				enumElementPresentation9,
				enumElementPresentation10,
				enumElementPresentation11
			});
			this.comboBoxEdit3.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit3.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit3.StyleController = this.layoutControl1;
			this.comboBoxEdit3.TabIndex = 21;
			this.comboBoxEdit3.Tag = "TextAlignment";
			this.labelControl8.Appearance.Options.UseTextOptions = true;
			this.labelControl8.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl8.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl8.AutoEllipsis = true;
			this.labelControl8.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl8.Location = new System.Drawing.Point(12, 273);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(136, 20);
			this.labelControl8.StyleController = this.layoutControl1;
			this.labelControl8.TabIndex = 20;
			this.labelControl8.Text = "Text Alignment:";
			this.layoutControlItem17.Control = this.labelControl8;
			this.layoutControlItem17.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem17.FillControlToClientArea = false;
			this.layoutControlItem17.Location = new System.Drawing.Point(0, 102);
			this.layoutControlItem17.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem17.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem17.Name = "layoutControlItem17";
			this.layoutControlItem17.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem17.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem17.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem17.TextVisible = false;
			this.layoutControlItem18.Control = this.comboBoxEdit3;
			this.layoutControlItem18.Location = new System.Drawing.Point(150, 102);
			this.layoutControlItem18.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem18.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem18.Name = "layoutControlItem18";
			this.layoutControlItem18.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem18.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem18.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem18.TextVisible = false;
			this.AppearanceGroup.GroupBordersVisible = false;
			this.AppearanceGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[20]
			{
				this.layoutControlItem19,
				this.simpleSeparator3,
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
				this.layoutControlItem37
			});
			this.AppearanceGroup.Location = new System.Drawing.Point(0, 296);
			this.AppearanceGroup.Name = "AppearanceGroup";
			this.AppearanceGroup.Size = new System.Drawing.Size(300, 284);
			this.titleElement3.AllowHtmlString = true;
			this.titleElement3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.titleElement3.Appearance.Options.UseFont = true;
			this.titleElement3.Location = new System.Drawing.Point(12, 320);
			this.titleElement3.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement3.Name = "titleElement3";
			this.titleElement3.Size = new System.Drawing.Size(286, 13);
			this.titleElement3.StyleController = this.layoutControl1;
			this.titleElement3.TabIndex = 22;
			this.titleElement3.Text = "APPEARANCE";
			this.titleElement3.Title = "APPEARANCE";
			this.layoutControlItem19.Control = this.titleElement3;
			this.layoutControlItem19.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem19.MaxSize = new System.Drawing.Size(0, 39);
			this.layoutControlItem19.MinSize = new System.Drawing.Size(40, 39);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem19.Size = new System.Drawing.Size(300, 39);
			this.layoutControlItem19.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem19.TextVisible = false;
			this.simpleSeparator3.AllowHotTrack = false;
			this.simpleSeparator3.Location = new System.Drawing.Point(0, 39);
			this.simpleSeparator3.Name = "simpleSeparator3";
			this.simpleSeparator3.Size = new System.Drawing.Size(300, 11);
			this.simpleSeparator3.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			this.colorPickEdit1.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit1.Location = new System.Drawing.Point(152, 349);
			this.colorPickEdit1.Name = "colorPickEdit1";
			this.colorPickEdit1.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit1.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit1.StyleController = this.layoutControl1;
			this.colorPickEdit1.TabIndex = 24;
			this.labelControl9.Appearance.Options.UseTextOptions = true;
			this.labelControl9.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl9.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl9.AutoEllipsis = true;
			this.labelControl9.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl9.Location = new System.Drawing.Point(12, 349);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new System.Drawing.Size(136, 20);
			this.labelControl9.StyleController = this.layoutControl1;
			this.labelControl9.TabIndex = 23;
			this.labelControl9.Text = "Text Color:";
			this.layoutControlItem20.Control = this.labelControl9;
			this.layoutControlItem20.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem20.FillControlToClientArea = false;
			this.layoutControlItem20.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem20.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem20.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem20.Name = "layoutControlItem20";
			this.layoutControlItem20.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem20.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem20.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem20.TextVisible = false;
			this.layoutControlItem21.Control = this.colorPickEdit1;
			this.layoutControlItem21.Location = new System.Drawing.Point(150, 50);
			this.layoutControlItem21.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem21.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem21.Name = "layoutControlItem21";
			this.layoutControlItem21.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem21.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem21.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem21.TextVisible = false;
			this.colorPickEdit2.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit2.Location = new System.Drawing.Point(152, 375);
			this.colorPickEdit2.Name = "colorPickEdit2";
			this.colorPickEdit2.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit2.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit2.StyleController = this.layoutControl1;
			this.colorPickEdit2.TabIndex = 26;
			this.labelControl10.Appearance.Options.UseTextOptions = true;
			this.labelControl10.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl10.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl10.AutoEllipsis = true;
			this.labelControl10.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl10.Location = new System.Drawing.Point(12, 375);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new System.Drawing.Size(136, 20);
			this.labelControl10.StyleController = this.layoutControl1;
			this.labelControl10.TabIndex = 25;
			this.labelControl10.Text = "Back Color:";
			this.layoutControlItem22.Control = this.labelControl10;
			this.layoutControlItem22.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem22.FillControlToClientArea = false;
			this.layoutControlItem22.Location = new System.Drawing.Point(0, 76);
			this.layoutControlItem22.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem22.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem22.Name = "layoutControlItem22";
			this.layoutControlItem22.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem22.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem22.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem22.TextVisible = false;
			this.layoutControlItem23.Control = this.colorPickEdit2;
			this.layoutControlItem23.Location = new System.Drawing.Point(150, 76);
			this.layoutControlItem23.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem23.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem23.Name = "layoutControlItem23";
			this.layoutControlItem23.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem23.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem23.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem23.TextVisible = false;
			enumElementPresentation12.EnumType = typeof(FillMode);
			enumElementPresentation12.Name = "Empty";
			enumElementPresentation12.Value = FillMode.Empty;
			this.comboBoxEdit4.EditValue = enumElementPresentation12;
			this.comboBoxEdit4.Location = new System.Drawing.Point(152, 401);
			this.comboBoxEdit4.Name = "comboBoxEdit4";
			this.comboBoxEdit4.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			enumElementPresentation13.EnumType = typeof(FillMode);
			enumElementPresentation13.Name = "Solid";
			enumElementPresentation13.Value = FillMode.Solid;
			enumElementPresentation14.EnumType = typeof(FillMode);
			enumElementPresentation14.Name = "Gradient";
			enumElementPresentation14.Value = FillMode.Gradient;
			enumElementPresentation15.EnumType = typeof(FillMode);
			enumElementPresentation15.Name = "Hatch";
			enumElementPresentation15.Value = FillMode.Hatch;
			this.comboBoxEdit4.Properties.Items.AddRange(new object[4]
			{
				enumElementPresentation12,
				enumElementPresentation13,
				enumElementPresentation14,
				enumElementPresentation15
			});
			this.comboBoxEdit4.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit4.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit4.StyleController = this.layoutControl1;
			this.comboBoxEdit4.TabIndex = 28;
			this.comboBoxEdit4.Tag = "FillMode";
			this.labelControl11.Appearance.Options.UseTextOptions = true;
			this.labelControl11.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl11.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl11.AutoEllipsis = true;
			this.labelControl11.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl11.Location = new System.Drawing.Point(12, 401);
			this.labelControl11.Name = "labelControl11";
			this.labelControl11.Size = new System.Drawing.Size(136, 20);
			this.labelControl11.StyleController = this.layoutControl1;
			this.labelControl11.TabIndex = 27;
			this.labelControl11.Text = "Fill Mode:";
			this.layoutControlItem24.Control = this.labelControl11;
			this.layoutControlItem24.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem24.FillControlToClientArea = false;
			this.layoutControlItem24.Location = new System.Drawing.Point(0, 102);
			this.layoutControlItem24.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem24.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem24.Name = "layoutControlItem24";
			this.layoutControlItem24.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem24.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem24.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem24.TextVisible = false;
			this.layoutControlItem25.Control = this.comboBoxEdit4;
			this.layoutControlItem25.Location = new System.Drawing.Point(150, 102);
			this.layoutControlItem25.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem25.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem25.Name = "layoutControlItem25";
			this.layoutControlItem25.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem25.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem25.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem25.TextVisible = false;
			enumElementPresentation16.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation16.Name = "Horizontal";
			enumElementPresentation16.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
			this.comboBoxEdit5.EditValue = enumElementPresentation16;
			this.comboBoxEdit5.Location = new System.Drawing.Point(152, 427);
			this.comboBoxEdit5.Name = "comboBoxEdit5";
			this.comboBoxEdit5.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			enumElementPresentation17.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation17.Name = "Horizontal";
			enumElementPresentation17.Value = System.Drawing.Drawing2D.HatchStyle.Horizontal;
			enumElementPresentation18.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation18.Name = "Vertical";
			enumElementPresentation18.Value = System.Drawing.Drawing2D.HatchStyle.Vertical;
			enumElementPresentation19.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation19.Name = "ForwardDiagonal";
			enumElementPresentation19.Value = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal;
			enumElementPresentation20.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation20.Name = "BackwardDiagonal";
			enumElementPresentation20.Value = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
			enumElementPresentation21.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation21.Name = "LargeGrid";
			enumElementPresentation21.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
			enumElementPresentation22.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation22.Name = "LargeGrid";
			enumElementPresentation22.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
			enumElementPresentation23.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation23.Name = "LargeGrid";
			enumElementPresentation23.Value = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
			enumElementPresentation24.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation24.Name = "DiagonalCross";
			enumElementPresentation24.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
			enumElementPresentation25.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation25.Name = "Percent05";
			enumElementPresentation25.Value = System.Drawing.Drawing2D.HatchStyle.Percent05;
			enumElementPresentation26.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation26.Name = "Percent10";
			enumElementPresentation26.Value = System.Drawing.Drawing2D.HatchStyle.Percent10;
			enumElementPresentation27.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation27.Name = "Percent20";
			enumElementPresentation27.Value = System.Drawing.Drawing2D.HatchStyle.Percent20;
			enumElementPresentation28.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation28.Name = "Percent25";
			enumElementPresentation28.Value = System.Drawing.Drawing2D.HatchStyle.Percent25;
			enumElementPresentation29.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation29.Name = "Percent30";
			enumElementPresentation29.Value = System.Drawing.Drawing2D.HatchStyle.Percent30;
			enumElementPresentation30.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation30.Name = "Percent40";
			enumElementPresentation30.Value = System.Drawing.Drawing2D.HatchStyle.Percent40;
			enumElementPresentation31.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation31.Name = "Percent50";
			enumElementPresentation31.Value = System.Drawing.Drawing2D.HatchStyle.Percent50;
			enumElementPresentation32.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation32.Name = "Percent60";
			enumElementPresentation32.Value = System.Drawing.Drawing2D.HatchStyle.Percent60;
			enumElementPresentation33.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation33.Name = "Percent70";
			enumElementPresentation33.Value = System.Drawing.Drawing2D.HatchStyle.Percent70;
			enumElementPresentation34.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation34.Name = "Percent75";
			enumElementPresentation34.Value = System.Drawing.Drawing2D.HatchStyle.Percent75;
			enumElementPresentation35.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation35.Name = "Percent80";
			enumElementPresentation35.Value = System.Drawing.Drawing2D.HatchStyle.Percent80;
			enumElementPresentation36.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation36.Name = "Percent90";
			enumElementPresentation36.Value = System.Drawing.Drawing2D.HatchStyle.Percent90;
			enumElementPresentation37.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation37.Name = "LightDownwardDiagonal";
			enumElementPresentation37.Value = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
			enumElementPresentation38.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation38.Name = "LightUpwardDiagonal";
			enumElementPresentation38.Value = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
			enumElementPresentation39.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation39.Name = "DarkDownwardDiagonal";
			enumElementPresentation39.Value = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
			enumElementPresentation40.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation40.Name = "DarkUpwardDiagonal";
			enumElementPresentation40.Value = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
			enumElementPresentation41.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation41.Name = "WideDownwardDiagonal";
			enumElementPresentation41.Value = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
			enumElementPresentation42.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation42.Name = "WideUpwardDiagonal";
			enumElementPresentation42.Value = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
			enumElementPresentation43.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation43.Name = "LightVertical";
			enumElementPresentation43.Value = System.Drawing.Drawing2D.HatchStyle.LightVertical;
			enumElementPresentation44.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation44.Name = "LightHorizontal";
			enumElementPresentation44.Value = System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
			enumElementPresentation45.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation45.Name = "NarrowVertical";
			enumElementPresentation45.Value = System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
			enumElementPresentation46.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation46.Name = "NarrowHorizontal";
			enumElementPresentation46.Value = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
			enumElementPresentation47.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation47.Name = "DarkVertical";
			enumElementPresentation47.Value = System.Drawing.Drawing2D.HatchStyle.DarkVertical;
			enumElementPresentation48.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation48.Name = "DarkHorizontal";
			enumElementPresentation48.Value = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
			enumElementPresentation49.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation49.Name = "DashedDownwardDiagonal";
			enumElementPresentation49.Value = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
			enumElementPresentation50.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation50.Name = "DashedUpwardDiagonal";
			enumElementPresentation50.Value = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
			enumElementPresentation51.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation51.Name = "DashedHorizontal";
			enumElementPresentation51.Value = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
			enumElementPresentation52.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation52.Name = "DashedVertical";
			enumElementPresentation52.Value = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
			enumElementPresentation53.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation53.Name = "SmallConfetti";
			enumElementPresentation53.Value = System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
			enumElementPresentation54.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation54.Name = "LargeConfetti";
			enumElementPresentation54.Value = System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
			enumElementPresentation55.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation55.Name = "ZigZag";
			enumElementPresentation55.Value = System.Drawing.Drawing2D.HatchStyle.ZigZag;
			enumElementPresentation56.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation56.Name = "Wave";
			enumElementPresentation56.Value = System.Drawing.Drawing2D.HatchStyle.Wave;
			enumElementPresentation57.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation57.Name = "DiagonalBrick";
			enumElementPresentation57.Value = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
			enumElementPresentation58.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation58.Name = "HorizontalBrick";
			enumElementPresentation58.Value = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
			enumElementPresentation59.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation59.Name = "Weave";
			enumElementPresentation59.Value = System.Drawing.Drawing2D.HatchStyle.Weave;
			enumElementPresentation60.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation60.Name = "Plaid";
			enumElementPresentation60.Value = System.Drawing.Drawing2D.HatchStyle.Plaid;
			enumElementPresentation61.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation61.Name = "Divot";
			enumElementPresentation61.Value = System.Drawing.Drawing2D.HatchStyle.Divot;
			enumElementPresentation62.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation62.Name = "DottedGrid";
			enumElementPresentation62.Value = System.Drawing.Drawing2D.HatchStyle.DottedGrid;
			enumElementPresentation63.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation63.Name = "DottedDiamond";
			enumElementPresentation63.Value = System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
			enumElementPresentation64.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation64.Name = "Shingle";
			enumElementPresentation64.Value = System.Drawing.Drawing2D.HatchStyle.Shingle;
			enumElementPresentation65.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation65.Name = "Trellis";
			enumElementPresentation65.Value = System.Drawing.Drawing2D.HatchStyle.Trellis;
			enumElementPresentation66.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation66.Name = "Sphere";
			enumElementPresentation66.Value = System.Drawing.Drawing2D.HatchStyle.Sphere;
			enumElementPresentation67.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation67.Name = "SmallGrid";
			enumElementPresentation67.Value = System.Drawing.Drawing2D.HatchStyle.SmallGrid;
			enumElementPresentation68.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation68.Name = "SmallCheckerBoard";
			enumElementPresentation68.Value = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
			enumElementPresentation69.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation69.Name = "LargeCheckerBoard";
			enumElementPresentation69.Value = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
			enumElementPresentation70.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation70.Name = "OutlinedDiamond";
			enumElementPresentation70.Value = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
			enumElementPresentation71.EnumType = typeof(System.Drawing.Drawing2D.HatchStyle);
			enumElementPresentation71.Name = "SolidDiamond";
			enumElementPresentation71.Value = System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
			this.comboBoxEdit5.Properties.Items.AddRange(new object[56]
			{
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
				enumElementPresentation68,
				enumElementPresentation69,
				enumElementPresentation70,
				enumElementPresentation71
			});
			this.comboBoxEdit5.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit5.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit5.StyleController = this.layoutControl1;
			this.comboBoxEdit5.TabIndex = 30;
			this.comboBoxEdit5.Tag = "HatchStyle";
			this.labelControl12.Appearance.Options.UseTextOptions = true;
			this.labelControl12.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl12.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl12.AutoEllipsis = true;
			this.labelControl12.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl12.Location = new System.Drawing.Point(12, 427);
			this.labelControl12.Name = "labelControl12";
			this.labelControl12.Size = new System.Drawing.Size(136, 20);
			this.labelControl12.StyleController = this.layoutControl1;
			this.labelControl12.TabIndex = 29;
			this.labelControl12.Text = "Hatch Style:";
			this.layoutControlItem26.Control = this.labelControl12;
			this.layoutControlItem26.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem26.FillControlToClientArea = false;
			this.layoutControlItem26.Location = new System.Drawing.Point(0, 128);
			this.layoutControlItem26.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem26.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem26.Name = "layoutControlItem26";
			this.layoutControlItem26.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem26.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem26.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem26.TextVisible = false;
			this.layoutControlItem27.Control = this.comboBoxEdit5;
			this.layoutControlItem27.Location = new System.Drawing.Point(150, 128);
			this.layoutControlItem27.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem27.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem27.Name = "layoutControlItem27";
			this.layoutControlItem27.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem27.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem27.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem27.TextVisible = false;
			this.colorPickEdit3.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit3.Location = new System.Drawing.Point(152, 453);
			this.colorPickEdit3.Name = "colorPickEdit3";
			this.colorPickEdit3.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit3.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit3.StyleController = this.layoutControl1;
			this.colorPickEdit3.TabIndex = 32;
			this.labelControl13.Appearance.Options.UseTextOptions = true;
			this.labelControl13.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl13.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl13.AutoEllipsis = true;
			this.labelControl13.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl13.Location = new System.Drawing.Point(12, 453);
			this.labelControl13.Name = "labelControl13";
			this.labelControl13.Size = new System.Drawing.Size(136, 20);
			this.labelControl13.StyleController = this.layoutControl1;
			this.labelControl13.TabIndex = 31;
			this.labelControl13.Text = "Color 2:";
			this.layoutControlItem28.Control = this.labelControl13;
			this.layoutControlItem28.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem28.FillControlToClientArea = false;
			this.layoutControlItem28.Location = new System.Drawing.Point(0, 154);
			this.layoutControlItem28.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem28.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem28.Name = "layoutControlItem28";
			this.layoutControlItem28.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem28.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem28.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem28.TextVisible = false;
			this.layoutControlItem29.Control = this.colorPickEdit3;
			this.layoutControlItem29.Location = new System.Drawing.Point(150, 154);
			this.layoutControlItem29.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem29.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem29.Name = "layoutControlItem29";
			this.layoutControlItem29.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem29.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem29.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem29.TextVisible = false;
			enumElementPresentation72.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation72.Name = "TopToBottom";
			enumElementPresentation72.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopToBottom;
			this.comboBoxEdit6.EditValue = enumElementPresentation72;
			this.comboBoxEdit6.Location = new System.Drawing.Point(152, 479);
			this.comboBoxEdit6.Name = "comboBoxEdit6";
			this.comboBoxEdit6.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			enumElementPresentation73.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation73.Name = "BottomToTop";
			enumElementPresentation73.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomToTop;
			enumElementPresentation74.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation74.Name = "LeftToRight";
			enumElementPresentation74.Value = CYMENEX.XtraCharts.RectangleGradientMode.LeftToRight;
			enumElementPresentation75.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation75.Name = "RightToLeft";
			enumElementPresentation75.Value = CYMENEX.XtraCharts.RectangleGradientMode.RightToLeft;
			enumElementPresentation76.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation76.Name = "TopLeftToBottomRight";
			enumElementPresentation76.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopLeftToBottomRight;
			enumElementPresentation77.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation77.Name = "BottomRightToTopLeft";
			enumElementPresentation77.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomRightToTopLeft;
			enumElementPresentation78.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation78.Name = "TopRightToBottomLeft";
			enumElementPresentation78.Value = CYMENEX.XtraCharts.RectangleGradientMode.TopRightToBottomLeft;
			enumElementPresentation79.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation79.Name = "BottomLeftToTopRight";
			enumElementPresentation79.Value = CYMENEX.XtraCharts.RectangleGradientMode.BottomLeftToTopRight;
			enumElementPresentation80.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation80.Name = "FromCenterHorizontal";
			enumElementPresentation80.Value = CYMENEX.XtraCharts.RectangleGradientMode.FromCenterHorizontal;
			enumElementPresentation81.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation81.Name = "ToCenterHorizontal";
			enumElementPresentation81.Value = CYMENEX.XtraCharts.RectangleGradientMode.ToCenterHorizontal;
			enumElementPresentation82.EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			enumElementPresentation82.Name = "FromCenterVertical";
			enumElementPresentation82.Value = CYMENEX.XtraCharts.RectangleGradientMode.FromCenterVertical;
			this.comboBoxEdit6.Properties.Items.AddRange(new object[12]
			{
				enumElementPresentation72,
				enumElementPresentation73,
				enumElementPresentation74,
				enumElementPresentation75,
				enumElementPresentation76,
				enumElementPresentation77,
				enumElementPresentation78,
				enumElementPresentation79,
				enumElementPresentation80,
				enumElementPresentation81,
				enumElementPresentation82,
				new CYMENEX.XtraCharts.Designer.Native.EnumElementPresentation
				{
					EnumType = typeof(CYMENEX.XtraCharts.RectangleGradientMode),
					Name = "ToCenterVertical",
					Value = CYMENEX.XtraCharts.RectangleGradientMode.ToCenterVertical
				}
			});
			this.comboBoxEdit6.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit6.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit6.StyleController = this.layoutControl1;
			this.comboBoxEdit6.TabIndex = 34;
			this.comboBoxEdit6.Tag = "GradientMode";
			this.labelControl14.Appearance.Options.UseTextOptions = true;
			this.labelControl14.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl14.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl14.AutoEllipsis = true;
			this.labelControl14.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl14.Location = new System.Drawing.Point(12, 479);
			this.labelControl14.Name = "labelControl14";
			this.labelControl14.Size = new System.Drawing.Size(136, 20);
			this.labelControl14.StyleController = this.layoutControl1;
			this.labelControl14.TabIndex = 33;
			this.labelControl14.Text = "Gradient Mode:";
			this.layoutControlItem30.Control = this.labelControl14;
			this.layoutControlItem30.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem30.FillControlToClientArea = false;
			this.layoutControlItem30.Location = new System.Drawing.Point(0, 180);
			this.layoutControlItem30.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem30.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem30.Name = "layoutControlItem30";
			this.layoutControlItem30.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem30.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem30.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem30.TextVisible = false;
			this.layoutControlItem31.Control = this.comboBoxEdit6;
			this.layoutControlItem31.Location = new System.Drawing.Point(150, 180);
			this.layoutControlItem31.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem31.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem31.Name = "layoutControlItem31";
			this.layoutControlItem31.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem31.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem31.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem31.TextVisible = false;
			this.colorPickEdit4.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit4.Location = new System.Drawing.Point(152, 505);
			this.colorPickEdit4.Name = "colorPickEdit4";
			this.colorPickEdit4.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit4.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit4.StyleController = this.layoutControl1;
			this.colorPickEdit4.TabIndex = 36;
			this.labelControl15.Appearance.Options.UseTextOptions = true;
			this.labelControl15.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl15.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl15.AutoEllipsis = true;
			this.labelControl15.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl15.Location = new System.Drawing.Point(12, 505);
			this.labelControl15.Name = "labelControl15";
			this.labelControl15.Size = new System.Drawing.Size(136, 20);
			this.labelControl15.StyleController = this.layoutControl1;
			this.labelControl15.TabIndex = 35;
			this.labelControl15.Text = "Color 2:";
			this.layoutControlItem32.Control = this.labelControl15;
			this.layoutControlItem32.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem32.FillControlToClientArea = false;
			this.layoutControlItem32.Location = new System.Drawing.Point(0, 206);
			this.layoutControlItem32.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem32.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem32.Name = "layoutControlItem32";
			this.layoutControlItem32.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem32.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem32.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem32.TextVisible = false;
			this.layoutControlItem33.Control = this.colorPickEdit4;
			this.layoutControlItem33.Location = new System.Drawing.Point(150, 206);
			this.layoutControlItem33.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem33.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem33.Name = "layoutControlItem33";
			this.layoutControlItem33.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem33.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem33.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem33.TextVisible = false;
			enumElementPresentation83.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation83.Name = "TopToBottom";
			enumElementPresentation83.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopToBottom;
			this.comboBoxEdit7.EditValue = enumElementPresentation83;
			this.comboBoxEdit7.Location = new System.Drawing.Point(152, 531);
			this.comboBoxEdit7.Name = "comboBoxEdit7";
			this.comboBoxEdit7.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			enumElementPresentation84.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation84.Name = "BottomToTop";
			enumElementPresentation84.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomToTop;
			enumElementPresentation85.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation85.Name = "LeftToRight";
			enumElementPresentation85.Value = CYMENEX.XtraCharts.PolygonGradientMode.LeftToRight;
			enumElementPresentation86.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation86.Name = "RightToLeft";
			enumElementPresentation86.Value = CYMENEX.XtraCharts.PolygonGradientMode.RightToLeft;
			enumElementPresentation87.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation87.Name = "TopLeftToBottomRight";
			enumElementPresentation87.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopLeftToBottomRight;
			enumElementPresentation88.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation88.Name = "BottomRightToTopLeft";
			enumElementPresentation88.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomRightToTopLeft;
			enumElementPresentation89.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation89.Name = "TopRightToBottomLeft";
			enumElementPresentation89.Value = CYMENEX.XtraCharts.PolygonGradientMode.TopRightToBottomLeft;
			enumElementPresentation90.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation90.Name = "BottomLeftToTopRight";
			enumElementPresentation90.Value = CYMENEX.XtraCharts.PolygonGradientMode.BottomLeftToTopRight;
			enumElementPresentation91.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation91.Name = "ToCenter";
			enumElementPresentation91.Value = CYMENEX.XtraCharts.PolygonGradientMode.ToCenter;
			enumElementPresentation92.EnumType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			enumElementPresentation92.Name = "FromCenter";
			enumElementPresentation92.Value = CYMENEX.XtraCharts.PolygonGradientMode.FromCenter;
			this.comboBoxEdit7.Properties.Items.AddRange(new object[10]
			{
				enumElementPresentation83,
				enumElementPresentation84,
				enumElementPresentation85,
				enumElementPresentation86,
				enumElementPresentation87,
				enumElementPresentation88,
				enumElementPresentation89,
				enumElementPresentation90,
				enumElementPresentation91,
				enumElementPresentation92
			});
			this.comboBoxEdit7.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEdit7.Size = new System.Drawing.Size(136, 20);
			this.comboBoxEdit7.StyleController = this.layoutControl1;
			this.comboBoxEdit7.TabIndex = 38;
			this.comboBoxEdit7.Tag = "GradientMode";
			this.labelControl16.Appearance.Options.UseTextOptions = true;
			this.labelControl16.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl16.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl16.AutoEllipsis = true;
			this.labelControl16.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl16.Location = new System.Drawing.Point(12, 531);
			this.labelControl16.Name = "labelControl16";
			this.labelControl16.Size = new System.Drawing.Size(136, 20);
			this.labelControl16.StyleController = this.layoutControl1;
			this.labelControl16.TabIndex = 37;
			this.labelControl16.Text = "Gradient Mode:";
			this.layoutControlItem34.Control = this.labelControl16;
			this.layoutControlItem34.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem34.FillControlToClientArea = false;
			this.layoutControlItem34.Location = new System.Drawing.Point(0, 232);
			this.layoutControlItem34.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem34.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem34.Name = "layoutControlItem34";
			this.layoutControlItem34.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem34.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem34.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem34.TextVisible = false;
			this.layoutControlItem35.Control = this.comboBoxEdit7;
			this.layoutControlItem35.Location = new System.Drawing.Point(150, 232);
			this.layoutControlItem35.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem35.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem35.Name = "layoutControlItem35";
			this.layoutControlItem35.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem35.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem35.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem35.TextVisible = false;
			this.colorPickEdit5.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit5.Location = new System.Drawing.Point(152, 557);
			this.colorPickEdit5.Name = "colorPickEdit5";
			this.colorPickEdit5.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit5.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit5.StyleController = this.layoutControl1;
			this.colorPickEdit5.TabIndex = 40;
			this.labelControl17.Appearance.Options.UseTextOptions = true;
			this.labelControl17.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl17.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl17.AutoEllipsis = true;
			this.labelControl17.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl17.Location = new System.Drawing.Point(12, 557);
			this.labelControl17.Name = "labelControl17";
			this.labelControl17.Size = new System.Drawing.Size(136, 20);
			this.labelControl17.StyleController = this.layoutControl1;
			this.labelControl17.TabIndex = 39;
			this.labelControl17.Text = "Color 2:";
			this.layoutControlItem36.Control = this.labelControl17;
			this.layoutControlItem36.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem36.FillControlToClientArea = false;
			this.layoutControlItem36.Location = new System.Drawing.Point(0, 258);
			this.layoutControlItem36.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem36.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem36.Name = "layoutControlItem36";
			this.layoutControlItem36.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem36.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem36.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem36.TextVisible = false;
			this.layoutControlItem37.Control = this.colorPickEdit5;
			this.layoutControlItem37.Location = new System.Drawing.Point(150, 258);
			this.layoutControlItem37.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem37.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem37.Name = "layoutControlItem37";
			this.layoutControlItem37.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem37.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem37.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem37.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem37.TextVisible = false;
			this.BorderGroup.GroupBordersVisible = false;
			this.BorderGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[8]
			{
				this.layoutControlItem38,
				this.simpleSeparator4,
				this.layoutControlItem39,
				this.layoutControlItem40,
				this.layoutControlItem41,
				this.layoutControlItem42,
				this.layoutControlItem43,
				this.layoutControlItem44
			});
			this.BorderGroup.Location = new System.Drawing.Point(0, 580);
			this.BorderGroup.Name = "BorderGroup";
			this.BorderGroup.Size = new System.Drawing.Size(300, 128);
			this.titleElement4.AllowHtmlString = true;
			this.titleElement4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.titleElement4.Appearance.Options.UseFont = true;
			this.titleElement4.Location = new System.Drawing.Point(12, 604);
			this.titleElement4.Margin = new System.Windows.Forms.Padding(0);
			this.titleElement4.Name = "titleElement4";
			this.titleElement4.Size = new System.Drawing.Size(286, 13);
			this.titleElement4.StyleController = this.layoutControl1;
			this.titleElement4.TabIndex = 41;
			this.titleElement4.Text = "BORDER";
			this.titleElement4.Title = "BORDER";
			this.layoutControlItem38.Control = this.titleElement4;
			this.layoutControlItem38.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem38.MaxSize = new System.Drawing.Size(0, 39);
			this.layoutControlItem38.MinSize = new System.Drawing.Size(40, 39);
			this.layoutControlItem38.Name = "layoutControlItem38";
			this.layoutControlItem38.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 24, 2);
			this.layoutControlItem38.Size = new System.Drawing.Size(300, 39);
			this.layoutControlItem38.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem38.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem38.TextVisible = false;
			this.simpleSeparator4.AllowHotTrack = false;
			this.simpleSeparator4.Location = new System.Drawing.Point(0, 39);
			this.simpleSeparator4.Name = "simpleSeparator4";
			this.simpleSeparator4.Size = new System.Drawing.Size(300, 11);
			this.simpleSeparator4.Spacing = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 9);
			this.checkEdit3.Location = new System.Drawing.Point(152, 633);
			this.checkEdit3.Name = "checkEdit3";
			this.checkEdit3.Properties.AllowGrayed = true;
			this.checkEdit3.Properties.Caption = "";
			this.checkEdit3.Size = new System.Drawing.Size(136, 19);
			this.checkEdit3.StyleController = this.layoutControl1;
			this.checkEdit3.TabIndex = 43;
			this.labelControl18.Appearance.Options.UseTextOptions = true;
			this.labelControl18.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl18.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl18.AutoEllipsis = true;
			this.labelControl18.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl18.Location = new System.Drawing.Point(12, 633);
			this.labelControl18.Name = "labelControl18";
			this.labelControl18.Size = new System.Drawing.Size(136, 20);
			this.labelControl18.StyleController = this.layoutControl1;
			this.labelControl18.TabIndex = 42;
			this.labelControl18.Text = "Border Visibility:";
			this.layoutControlItem39.Control = this.labelControl18;
			this.layoutControlItem39.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem39.FillControlToClientArea = false;
			this.layoutControlItem39.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem39.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem39.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem39.Name = "layoutControlItem39";
			this.layoutControlItem39.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem39.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem39.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem39.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem39.TextVisible = false;
			this.layoutControlItem40.Control = this.checkEdit3;
			this.layoutControlItem40.Location = new System.Drawing.Point(150, 50);
			this.layoutControlItem40.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem40.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem40.Name = "layoutControlItem40";
			this.layoutControlItem40.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem40.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem40.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem40.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem40.TextVisible = false;
			this.colorPickEdit6.EditValue = System.Drawing.Color.Empty;
			this.colorPickEdit6.Location = new System.Drawing.Point(152, 659);
			this.colorPickEdit6.Name = "colorPickEdit6";
			this.colorPickEdit6.Properties.AutomaticColor = System.Drawing.Color.Empty;
			this.colorPickEdit6.Size = new System.Drawing.Size(136, 20);
			this.colorPickEdit6.StyleController = this.layoutControl1;
			this.colorPickEdit6.TabIndex = 45;
			this.labelControl19.Appearance.Options.UseTextOptions = true;
			this.labelControl19.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl19.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl19.AutoEllipsis = true;
			this.labelControl19.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl19.Location = new System.Drawing.Point(12, 659);
			this.labelControl19.Name = "labelControl19";
			this.labelControl19.Size = new System.Drawing.Size(136, 20);
			this.labelControl19.StyleController = this.layoutControl1;
			this.labelControl19.TabIndex = 44;
			this.labelControl19.Text = "Border Color:";
			this.layoutControlItem41.Control = this.labelControl19;
			this.layoutControlItem41.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem41.FillControlToClientArea = false;
			this.layoutControlItem41.Location = new System.Drawing.Point(0, 76);
			this.layoutControlItem41.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem41.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem41.Name = "layoutControlItem41";
			this.layoutControlItem41.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem41.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem41.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem41.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem41.TextVisible = false;
			this.layoutControlItem42.Control = this.colorPickEdit6;
			this.layoutControlItem42.Location = new System.Drawing.Point(150, 76);
			this.layoutControlItem42.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem42.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem42.Name = "layoutControlItem42";
			this.layoutControlItem42.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem42.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem42.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem42.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem42.TextVisible = false;
			this.spinEdit3.EditValue = new decimal(new int[4]);
			this.spinEdit3.Location = new System.Drawing.Point(152, 685);
			this.spinEdit3.Name = "spinEdit3";
			this.spinEdit3.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[1]
			{
				new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Glyph, "0", -1, true, true, false, CYMENEX.XtraEditors.ImageLocation.MiddleCenter, null, new CYMENEX.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "", null, null, false)
			});
			this.spinEdit3.Properties.IsFloatValue = false;
			this.spinEdit3.Properties.Mask.EditMask = "N00";
			this.spinEdit3.Size = new System.Drawing.Size(136, 20);
			this.spinEdit3.StyleController = this.layoutControl1;
			this.spinEdit3.TabIndex = 47;
			this.labelControl20.Appearance.Options.UseTextOptions = true;
			this.labelControl20.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.labelControl20.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.labelControl20.AutoEllipsis = true;
			this.labelControl20.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
			this.labelControl20.Location = new System.Drawing.Point(12, 685);
			this.labelControl20.Name = "labelControl20";
			this.labelControl20.Size = new System.Drawing.Size(136, 20);
			this.labelControl20.StyleController = this.layoutControl1;
			this.labelControl20.TabIndex = 46;
			this.labelControl20.Text = "Border Thickness:";
			this.layoutControlItem43.Control = this.labelControl20;
			this.layoutControlItem43.ControlAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem43.FillControlToClientArea = false;
			this.layoutControlItem43.Location = new System.Drawing.Point(0, 102);
			this.layoutControlItem43.MaxSize = new System.Drawing.Size(150, 0);
			this.layoutControlItem43.MinSize = new System.Drawing.Size(150, 1);
			this.layoutControlItem43.Name = "layoutControlItem43";
			this.layoutControlItem43.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 3, 3);
			this.layoutControlItem43.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem43.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem43.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem43.TextVisible = false;
			this.layoutControlItem44.Control = this.spinEdit3;
			this.layoutControlItem44.Location = new System.Drawing.Point(150, 102);
			this.layoutControlItem44.MaxSize = new System.Drawing.Size(0, 26);
			this.layoutControlItem44.MinSize = new System.Drawing.Size(75, 26);
			this.layoutControlItem44.Name = "layoutControlItem44";
			this.layoutControlItem44.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 12, 3, 3);
			this.layoutControlItem44.Size = new System.Drawing.Size(150, 26);
			this.layoutControlItem44.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem44.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem44.TextVisible = false;
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 708);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(300, 35);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.layoutControl1);
			base.Name = "BarSeriesLabelOptionsControl";
			PropertyLink propertyLink21 = propertyLink;
			propertyLink21.Editor = this.comboBoxEdit1;
			propertyLink21.PropertyName = "Position";
			propertyLink21.PropertyType = typeof(CYMENEX.XtraCharts.BarSeriesLabelPosition);
			propertyLink21.TitleControl = this.labelControl2;
			PropertyLink propertyLink22 = propertyLink2;
			propertyLink22.Editor = this.spinEdit1;
			propertyLink22.PropertyName = "Indent";
			propertyLink22.PropertyType = typeof(int);
			propertyLink22.TitleControl = this.labelControl3;
			PropertyLink propertyLink23 = propertyLink3;
			propertyLink23.Editor = this.checkEdit1;
			propertyLink23.PropertyName = "LabelsVisibility";
			propertyLink23.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
			propertyLink23.TitleControl = this.labelControl1;
			PropertyLink propertyLink24 = propertyLink4;
			propertyLink24.Editor = this.colorPickEdit1;
			propertyLink24.PropertyName = "TextColor";
			propertyLink24.PropertyType = typeof(System.Drawing.Color);
			propertyLink24.TitleControl = this.labelControl9;
			PropertyLink propertyLink25 = propertyLink5;
			propertyLink25.Editor = this.colorPickEdit2;
			propertyLink25.PropertyName = "BackColor";
			propertyLink25.PropertyType = typeof(System.Drawing.Color);
			propertyLink25.TitleControl = this.labelControl10;
			PropertyLink propertyLink26 = propertyLink6;
			propertyLink26.Editor = this.checkEdit3;
			propertyLink26.PropertyFullName = new string[2]
			{
				"Border",
				"Visibility"
			};
			propertyLink26.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
			propertyLink26.TitleControl = this.labelControl18;
			PropertyLink propertyLink27 = propertyLink7;
			propertyLink27.Editor = this.colorPickEdit6;
			propertyLink27.PropertyFullName = new string[2]
			{
				"Border",
				"Color"
			};
			propertyLink27.PropertyType = typeof(System.Drawing.Color);
			propertyLink27.TitleControl = this.labelControl19;
			PropertyLink propertyLink28 = propertyLink8;
			propertyLink28.Editor = this.spinEdit3;
			propertyLink28.PropertyFullName = new string[2]
			{
				"Border",
				"Thickness"
			};
			propertyLink28.PropertyType = typeof(int);
			propertyLink28.TitleControl = this.labelControl20;
			PropertyLink propertyLink29 = propertyLink9;
			propertyLink29.Editor = this.comboBoxEdit4;
			propertyLink29.PropertyFullName = new string[2]
			{
				"FillStyle",
				"FillMode"
			};
			propertyLink29.PropertyType = typeof(FillMode);
			propertyLink29.TitleControl = this.labelControl11;
			PropertyLink propertyLink30 = propertyLink10;
			propertyLink30.Editor = this.comboBoxEdit5;
			propertyLink30.PropertyFullName = new string[3]
			{
				"FillStyle",
				"HatchFillOptionsModel",
				"HatchStyle"
			};
			propertyLink30.PropertyType = typeof(System.Drawing.Drawing2D.HatchStyle);
			propertyLink30.TitleControl = this.labelControl12;
			PropertyLink propertyLink31 = propertyLink11;
			propertyLink31.Editor = this.colorPickEdit3;
			propertyLink31.PropertyFullName = new string[3]
			{
				"FillStyle",
				"HatchFillOptionsModel",
				"Color2"
			};
			propertyLink31.PropertyType = typeof(System.Drawing.Color);
			propertyLink31.TitleControl = this.labelControl13;
			PropertyLink propertyLink32 = propertyLink12;
			propertyLink32.Editor = this.comboBoxEdit6;
			propertyLink32.PropertyFullName = new string[3]
			{
				"FillStyle",
				"RectangleGradientFillOptionsModel",
				"GradientMode"
			};
			propertyLink32.PropertyType = typeof(CYMENEX.XtraCharts.RectangleGradientMode);
			propertyLink32.TitleControl = this.labelControl14;
			PropertyLink propertyLink33 = propertyLink13;
			propertyLink33.Editor = this.colorPickEdit4;
			propertyLink33.PropertyFullName = new string[3]
			{
				"FillStyle",
				"RectangleGradientFillOptionsModel",
				"Color2"
			};
			propertyLink33.PropertyType = typeof(System.Drawing.Color);
			propertyLink33.TitleControl = this.labelControl15;
			PropertyLink propertyLink34 = propertyLink14;
			propertyLink34.Editor = this.comboBoxEdit7;
			propertyLink34.PropertyFullName = new string[3]
			{
				"FillStyle",
				"PolygonGradientFillOptionsModel",
				"GradientMode"
			};
			propertyLink34.PropertyType = typeof(CYMENEX.XtraCharts.PolygonGradientMode);
			propertyLink34.TitleControl = this.labelControl16;
			PropertyLink propertyLink35 = propertyLink15;
			propertyLink35.Editor = this.colorPickEdit5;
			propertyLink35.PropertyFullName = new string[3]
			{
				"FillStyle",
				"PolygonGradientFillOptionsModel",
				"Color2"
			};
			propertyLink35.PropertyType = typeof(System.Drawing.Color);
			propertyLink35.TitleControl = this.labelControl17;
			PropertyLink propertyLink36 = propertyLink16;
			propertyLink36.Editor = this.checkEdit2;
			propertyLink36.PropertyName = "LineVisibility";
			propertyLink36.PropertyType = typeof(CYMENEX.Utils.DefaultBoolean);
			propertyLink36.TitleControl = this.labelControl4;
			PropertyLink propertyLink37 = propertyLink17;
			propertyLink37.AdapterType = typeof(CYMENEX.XtraCharts.Designer.Native.PatternControlAdapter);
			propertyLink37.Editor = this.patternControl1;
			propertyLink37.PropertyName = "TextPattern";
			propertyLink37.PropertyType = typeof(string);
			propertyLink37.TitleControl = this.labelControl6;
			PropertyLink propertyLink38 = propertyLink18;
			propertyLink38.Editor = this.comboBoxEdit2;
			propertyLink38.PropertyName = "TextOrientation";
			propertyLink38.PropertyType = typeof(CYMENEX.XtraCharts.TextOrientation);
			propertyLink38.TitleControl = this.labelControl7;
			PropertyLink propertyLink39 = propertyLink19;
			propertyLink39.Editor = this.comboBoxEdit3;
			propertyLink39.PropertyName = "TextAlignment";
			propertyLink39.PropertyType = typeof(System.Drawing.StringAlignment);
			propertyLink39.TitleControl = this.labelControl8;
			PropertyLink propertyLink40 = propertyLink20;
			propertyLink40.Editor = this.spinEdit2;
			propertyLink40.PropertyName = "LineLength";
			propertyLink40.PropertyType = typeof(int);
			propertyLink40.TitleControl = this.labelControl5;
			this.PropertyLinks.Add(propertyLink21);
			this.PropertyLinks.Add(propertyLink22);
			this.PropertyLinks.Add(propertyLink23);
			this.PropertyLinks.Add(propertyLink24);
			this.PropertyLinks.Add(propertyLink25);
			this.PropertyLinks.Add(propertyLink26);
			this.PropertyLinks.Add(propertyLink27);
			this.PropertyLinks.Add(propertyLink28);
			this.PropertyLinks.Add(propertyLink29);
			this.PropertyLinks.Add(propertyLink30);
			this.PropertyLinks.Add(propertyLink31);
			this.PropertyLinks.Add(propertyLink32);
			this.PropertyLinks.Add(propertyLink33);
			this.PropertyLinks.Add(propertyLink34);
			this.PropertyLinks.Add(propertyLink35);
			this.PropertyLinks.Add(propertyLink36);
			this.PropertyLinks.Add(propertyLink37);
			this.PropertyLinks.Add(propertyLink38);
			this.PropertyLinks.Add(propertyLink39);
			this.PropertyLinks.Add(propertyLink40);
			base.Size = new System.Drawing.Size(300, 743);
			this.Titles.Add(this.titleElement1);
			this.Titles.Add(this.titleElement2);
			this.Titles.Add(this.titleElement3);
			this.Titles.Add(this.titleElement4);
			((System.ComponentModel.ISupportInitialize)this.uiOptionsBuilder1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControl1).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.GeneralGroup).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.simpleSeparator1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.checkEdit1.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem3).EndInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit1.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem4).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem5).EndInit();
			((System.ComponentModel.ISupportInitialize)this.spinEdit1.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem6).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem7).EndInit();
			((System.ComponentModel.ISupportInitialize)this.checkEdit2.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem8).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem9).EndInit();
			((System.ComponentModel.ISupportInitialize)this.spinEdit2.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem10).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem11).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlGroup2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem12).EndInit();
			((System.ComponentModel.ISupportInitialize)this.simpleSeparator2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.patternControl1.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem13).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem14).EndInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit2.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem15).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem16).EndInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit3.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem17).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem18).EndInit();
			((System.ComponentModel.ISupportInitialize)this.AppearanceGroup).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem19).EndInit();
			((System.ComponentModel.ISupportInitialize)this.simpleSeparator3).EndInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit1.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem20).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem21).EndInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit2.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem22).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem23).EndInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit4.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem24).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem25).EndInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit5.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem26).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem27).EndInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit3.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem28).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem29).EndInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit6.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem30).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem31).EndInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit4.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem32).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem33).EndInit();
			((System.ComponentModel.ISupportInitialize)this.comboBoxEdit7.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem34).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem35).EndInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit5.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem36).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem37).EndInit();
			((System.ComponentModel.ISupportInitialize)this.BorderGroup).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem38).EndInit();
			((System.ComponentModel.ISupportInitialize)this.simpleSeparator4).EndInit();
			((System.ComponentModel.ISupportInitialize)this.checkEdit3.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem39).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem40).EndInit();
			((System.ComponentModel.ISupportInitialize)this.colorPickEdit6.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem41).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem42).EndInit();
			((System.ComponentModel.ISupportInitialize)this.spinEdit3.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem43).EndInit();
			((System.ComponentModel.ISupportInitialize)this.layoutControlItem44).EndInit();
			((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).EndInit();
			base.ResumeLayout(false);
		}
	}
}
