/*
 * Supplies the strip options panel that is bound to StripModel. The designer half builds titled
 * groups of label and editor rows, and ties each editor to a model property through a
 * PropertyLink. Top-level properties are named by PropertyName, and nested ones by a
 * PropertyFullName path. The constructor then registers dependencies, each tying one editor's
 * state to the value of another property, named by the same dotted paths.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using CYMENEX.XtraCharts.DesignerPresentation;
using CYMENEX.XtraCharts;

namespace CYMENEX.XtraCharts.Designer.Native {
    [ToolboxItem(false)]
    [ModelBinding(typeof(StripModel))]
    [DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    public partial class StripOptionsControl : ElementsOptionsControlBase {
        public StripOptionsControl() {
            // This runs first. The dotted paths below, such as MinLimit.AxisValue, match the
            // PropertyLinks that InitializeComponent adds.
            InitializeComponent();
            AddDependence<bool>("ShowInLegend", "LegendText", (visible) => { return visible; });
            AddDependence<bool>("ShowAxisLabel", "AxisLabelText", (visible) => { return visible; });
            AddDependence<bool>("MinLimit.Enabled", "MinLimit.AxisValue", (visible) => { return visible; });
            AddDependence<bool>("MaxLimit.Enabled", "MaxLimit.AxisValue", (visible) => { return visible; });
            // For example, FillMode Hatch makes this predicate and the next one true, so the hatch
            // style and its Color2 editor become visible. FillMode Gradient instead selects the
            // rectangle gradient pair.
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle", EditorActivity.Visible, (fillMode) => { return fillMode == FillMode.Hatch; });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2", EditorActivity.Visible, (fillMode) => { return fillMode == FillMode.Hatch; });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode", EditorActivity.Visible, (fillMode) => { return fillMode == FillMode.Gradient; });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2", EditorActivity.Visible, (fillMode) => { return fillMode == FillMode.Gradient; });
            // These predicates return false for every FillMode, so this rule never makes the
            // polygon gradient editors visible.
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode", EditorActivity.Visible, (fillMode) => { return false; });
            AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2", EditorActivity.Visible, (fillMode) => { return false; });
        }
    }
}
