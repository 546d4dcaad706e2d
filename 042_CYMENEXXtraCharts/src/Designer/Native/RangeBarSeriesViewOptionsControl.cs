/*
 * Builds the designer panel for a range bar series view. The generated part places labelled
 * editors in four groups and adds PropertyLinks that bind each editor to a property path on the
 * bound model. The constructor then adds dependence rules that switch editors on or off, or show
 * and hide them, based on the values of other properties.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
	using System;
	using System.Windows.Forms;


	[ModelBinding(typeof(RangeBarSeriesViewModel))]
	[System.ComponentModel.Design.Serialization.DesignerSerializerAttribute("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	[System.ComponentModel.ToolboxItem(false)]
	public partial class RangeBarSeriesViewOptionsControl : ElementsOptionsControlBase {
		public RangeBarSeriesViewOptionsControl() : base() {
			InitializeComponent();

			// The dotted paths match the PropertyFullName arrays in the links. Both Default and
			// True count as visible, since the check box allows a grayed third state.
			AddDependence<CYMENEX.Utils.DefaultBoolean>("Border.Visibility", "Border.Color", visibility => visibility != CYMENEX.Utils.DefaultBoolean.False);
			AddDependence<CYMENEX.Utils.DefaultBoolean>("Border.Visibility", "Border.Thickness", visibility => visibility != CYMENEX.Utils.DefaultBoolean.False);

			// A single series color applies only when points are not colored individually.
			AddDependence<bool>("ColorEach", "Color", colorEach => !colorEach);

			// Hatch editors are shown only for Hatch fill; Gradient uses the rectangle gradient
			// options below.
			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.HatchStyle", EditorActivity.Visible, fillMode => fillMode == FillMode.Hatch);
			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.HatchFillOptionsModel.Color2", EditorActivity.Visible, fillMode => fillMode == FillMode.Hatch);

			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.GradientMode", EditorActivity.Visible, fillMode => fillMode == FillMode.Gradient);
			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.RectangleGradientFillOptionsModel.Color2", EditorActivity.Visible, fillMode => fillMode == FillMode.Gradient);

			// This predicate returns false for every fill mode, so the polygon gradient editors
			// stay hidden.
			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.GradientMode", EditorActivity.Visible, fillMode => false);
			AddDependence<FillMode>("FillStyle.FillMode", "FillStyle.PolygonGradientFillOptionsModel.Color2", EditorActivity.Visible, fillMode => false);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
