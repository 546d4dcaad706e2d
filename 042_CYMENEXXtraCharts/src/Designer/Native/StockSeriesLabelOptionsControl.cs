/*
 * Builds a designer options panel for a stock series label model. InitializeComponent lays out the
 * editors and adds seventeen property links, each tying one editor to a model property path. The
 * constructor then registers dependences between those paths, written with dots in place of the
 * link arrays. Each dependence names a source path, a target path and a predicate over the
 * source's value. Most of them key on LabelsVisibility; the fill-option ones key on
 * FillStyle.FillMode.
 */
using System;
using CYMENEX.XtraCharts.Wizard;
using CYMENEX.Utils.UI;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.XtraCharts.Designer.Native {
	[ModelBinding(typeof(StockSeriesLabelModel))]
	[DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	[ToolboxItem(false)]
	public partial class StockSeriesLabelOptionsControl: ElementsOptionsControlBase {
		/// <summary>
		/// Casts the base model to the type named in ModelBinding. The delegates below read this
		/// property each time they run, so they see the model's current values, not those at
		/// construction.
		/// </summary>
		StockSeriesLabelModel Model { get { return (StockSeriesLabelModel)base.Model; } }
		public StockSeriesLabelOptionsControl() {
			InitializeComponent();
			// Border.Color and Border.Thickness each get two rules: one keyed on Border.Visibility
			// and one on LabelsVisibility. Both use the same condition, so the result agrees
			// whichever property changes. For example, labels True with border True or Default
			// gives true, and border False gives false.
			AddDependence<DefaultBoolean>("Border.Visibility", "Border.Color", delegate(DefaultBoolean visibility) {
				return visibility != DefaultBoolean.False && Model.LabelsVisibility == DefaultBoolean.True;
			});

			AddDependence<DefaultBoolean>("Border.Visibility", "Border.Thickness", delegate(DefaultBoolean visibility) {
				return visibility != DefaultBoolean.False && Model.LabelsVisibility == DefaultBoolean.True;
			});

			// This predicate needs exactly True, so Default counts as hidden labels, unlike the
			// border checks, which accept Default.
			AddDependence<DefaultBoolean>("LabelsVisibility", "TextColor", delegate(DefaultBoolean visibility) {
				return visibility == DefaultBoolean.True;
			});

			AddDependence<DefaultBoolean>("LabelsVisibility", "BackColor", delegate(DefaultBoolean visibility) {
				return visibility == DefaultBoolean.True;
			});

			AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Visibility", delegate(DefaultBoolean visibility) {
				return visibility == DefaultBoolean.True;
			});

			AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Color", delegate(DefaultBoolean visibility) {
				return visibility == DefaultBoolean.True && Model.Border.Visibility != DefaultBoolean.False;
			});

			AddDependence<DefaultBoolean>("LabelsVisibility", "Border.Thickness", delegate(DefaultBoolean visibility) {
				return visibility == DefaultBoolean.True && Model.Border.Visibility != DefaultBoolean.False;
			});

			AddDependence<DefaultBoolean>("LabelsVisibility", "FillStyle.FillMode", delegate(DefaultBoolean visibility) {
				return visibility == DefaultBoolean.True;
			});

			AddDependence<DefaultBoolean>("LabelsVisibility", "LineVisibility", delegate(DefaultBoolean visibility) {
				return visibility == DefaultBoolean.True;
			});

			AddDependence<DefaultBoolean>("LabelsVisibility", "TextPattern", delegate(DefaultBoolean visibility) {
				return visibility == DefaultBoolean.True;
			});

			AddDependence<DefaultBoolean>("LabelsVisibility", "TextOrientation", delegate(DefaultBoolean visibility) {
				return visibility == DefaultBoolean.True;
			});

			AddDependence<DefaultBoolean>("LabelsVisibility", "TextAlignment", delegate(DefaultBoolean visibility) {
				return visibility == DefaultBoolean.True;
			});

			// These calls also pass EditorActivity.Visible. Hatch style and its Color2 apply only
			// for FillMode.Hatch, so Solid, for example, returns false for both.
			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle", EditorActivity.Visible, delegate(FillMode fillMode) {
				return fillMode == FillMode.Hatch;
			});

			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2", EditorActivity.Visible, delegate(FillMode fillMode) {
				return fillMode == FillMode.Hatch;
			});

			// The rectangle gradient pair is the one matched to FillMode.Gradient.
			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode", EditorActivity.Visible, delegate(FillMode fillMode) {
				return fillMode == FillMode.Gradient;
			});

			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2", EditorActivity.Visible, delegate(FillMode fillMode) {
				return fillMode == FillMode.Gradient;
			});

			// The polygon gradient predicates return false for every fill mode, Gradient included.
			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode", EditorActivity.Visible, delegate(FillMode fillMode) {
				return false;
			});

			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2", EditorActivity.Visible, delegate(FillMode fillMode) {
				return false;
			});
		}
	}
}
