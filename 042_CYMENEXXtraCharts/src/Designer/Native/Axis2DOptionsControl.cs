/*
 * Sets up the axis options panel. InitializeComponent builds the editors and their PropertyLinks
 * to axis property paths. The constructor then registers dependencies, so that one property's
 * value decides the state of another property's editor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraLayout.Utils;
using CYMENEX.XtraEditors;
using CYMENEX2 = CYMENEX.Charts;

namespace CYMENEX.XtraCharts.Designer.Native {
    [DesignerSerializerAttribute("CYMENEX.XtraCharts.Design.ChartItemSerializer,CYMENEX.XtraCharts", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
    [ModelBinding(typeof(Axis2DModel))]
    [ToolboxItem(false)]
    public partial class Axis2DOptionsControl : ElementsOptionsControlBase {
        public Axis2DOptionsControl() {
            // Builds the editors and PropertyLinks. A dependency path such as "VisualRange.Auto"
            // is the dot-joined PropertyFullName of one of those links.
            InitializeComponent();

            // The range min and max editors are active only while Auto is unchecked, because Auto
            // true makes !x false.
            AddDependence<bool>("VisualRange.Auto", "VisualRange.MinValue", x => !x);
            AddDependence<bool>("VisualRange.Auto", "VisualRange.MaxValue", x => !x);
            AddDependence<bool>("WholeRange.Auto", "WholeRange.MinValue", x => !x);
            AddDependence<bool>("WholeRange.Auto", "WholeRange.MaxValue", x => !x);
            AddDependence<bool>("Logarithmic", "LogarithmicBase", x => x);
            AddDependence<bool>("Label.Visible", "Label.TextPattern", (visibility => visibility));
            // This overload passes EditorActivity.Visible, so a scale type other than Numerical
            // controls the visibility of the logarithmic editors.
            AddDependence<CYMENEX2.Native.ActualScaleTypeCore>("ScaleType", "Logarithmic", EditorActivity.Visible, x => x == CYMENEX.Charts.Native.ActualScaleTypeCore.Numerical);
            AddDependence<CYMENEX2.Native.ActualScaleTypeCore>("ScaleType", "LogarithmicBase", EditorActivity.Visible, x => x == CYMENEX.Charts.Native.ActualScaleTypeCore.Numerical);
            // True or Default gives true and False gives false, the same result as the != False
            // tests on the next two lines.
            AddDependence<DefaultBoolean>("Title.Visibility", "Title.Text", x => x == DefaultBoolean.True || x == DefaultBoolean.Default);
            AddDependence<DefaultBoolean>("Title.Visibility", "Title.WordWrap", visibility => visibility != DefaultBoolean.False);
            AddDependence<DefaultBoolean>("Title.Visibility", "Title.MaxLineCount", visibility => visibility != DefaultBoolean.False);
        }
    }
}
