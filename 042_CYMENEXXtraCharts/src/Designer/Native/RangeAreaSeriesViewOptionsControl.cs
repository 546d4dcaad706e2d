/*
 * Options panel bound to a range area series view model. The constructor first builds the editors
 * and property links in InitializeComponent. It then registers dependences that make each marker's
 * color, kind and size settings conditional on that marker's visibility value.
 */
using CYMENEX.Utils;

namespace CYMENEX.XtraCharts.Designer.Native {
    [ModelBinding(typeof(RangeAreaSeriesViewModel))]
    [System.ComponentModel.Design.Serialization.DesignerSerializer("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class RangeAreaSeriesViewOptionsControl : ElementsOptionsControlBase {
        public RangeAreaSeriesViewOptionsControl() {
            InitializeComponent();
            // Each condition holds only for DefaultBoolean.True, so both DefaultBoolean.Default
            // and DefaultBoolean.False make it false. The six calls pair Marker1Visibility and
            // Marker2Visibility with their own marker's Color, Kind and Size.
            AddDependence<DefaultBoolean>("Marker1Visibility", "Marker1.Color", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("Marker2Visibility", "Marker2.Color", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("Marker1Visibility", "Marker1.Kind", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("Marker2Visibility", "Marker2.Kind", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("Marker1Visibility", "Marker1.Size", visibility => visibility == DefaultBoolean.True);
            AddDependence<DefaultBoolean>("Marker2Visibility", "Marker2.Size", visibility => visibility == DefaultBoolean.True);
        }
    }
}
