/*
 * Wires a waterfall series view model to a designer panel. InitializeComponent builds labelled
 * editors and links each one to a model property path. The constructor then registers dependencies
 * that tie some editors to the value of another property.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraCharts.Designer.Native {
    [ToolboxItem(false)]
    [ModelBinding(typeof(WaterfallSeriesViewModel))]
    [System.ComponentModel.Design.Serialization.DesignerSerializer(
        "CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", 
        "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    public partial class WaterfallSeriesViewOptionsControl : ElementsOptionsControlBase {
        public WaterfallSeriesViewOptionsControl() {
            // Runs before the dependencies, which name property paths linked to editors there,
            // such as Border.Visibility on checkEdit2.
            InitializeComponent();

            // The predicate holds for both True and Default, since the visibility check edit
            // allows a grayed third state.
            AddDependence<Utils.DefaultBoolean>("Border.Visibility", "Border.Color", (visibility) => visibility != Utils.DefaultBoolean.False);
            AddDependence<Utils.DefaultBoolean>("Border.Visibility", "Border.Thickness", (visibility) => visibility != Utils.DefaultBoolean.False);
            // The predicate is true only when ColorEach is false.
            AddDependence<bool>("ColorEach", "Color", (colorEach)=> !colorEach);

            // Hatch editors match only FillMode.Hatch, so Solid and Empty match none of these fill
            // predicates.
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle", EditorActivity.Visible, (fillMode) => fillMode == FillMode.Hatch);
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2", EditorActivity.Visible, (fillMode) => fillMode == FillMode.Hatch);

            // Gradient selects the rectangle gradient options, not the polygon ones.
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode", EditorActivity.Visible, (fillMode) => fillMode == FillMode.Gradient);
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2", EditorActivity.Visible, (fillMode) => fillMode == FillMode.Gradient);

            // These predicates return false for every fill mode, so the polygon gradient editors
            // never meet their condition.
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode", EditorActivity.Visible, (fillMode) => false);
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2", EditorActivity.Visible, (fillMode) => false);

        }
    }
}
