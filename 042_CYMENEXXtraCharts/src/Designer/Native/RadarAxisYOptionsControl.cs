/*
 * Builds the radar Y-axis options panel, then ties some properties to others, so the flag for each
 * dependent property is computed from another property's current value.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    public partial class RadarAxisYOptionsControl : ElementsOptionsControlBase {
        public RadarAxisYOptionsControl() {
            InitializeComponent();
            // Each predicate turns the source value into the flag for the dependent property: Auto
            // = true gives !true = false for both MinValue and MaxValue.
            AddDependence<bool>("VisualRange.Auto", "VisualRange.MinValue", x => !x);
            AddDependence<bool>("VisualRange.Auto", "VisualRange.MaxValue", x => !x);
            AddDependence<bool>("WholeRange.Auto", "WholeRange.MinValue", x => !x);
            AddDependence<bool>("WholeRange.Auto", "WholeRange.MaxValue", x => !x);
            AddDependence<bool>("Logarithmic", "LogarithmicBase", x => x);
            AddDependence<bool>("Label.Visible", "Label.TextPattern", visibility => visibility);
            // Accepting True or Default is the same as the "!= False" test on the next two lines.
            AddDependence<CYMENEX.Utils.DefaultBoolean>("Title.Visibility", "Title.Text", x => x == CYMENEX.Utils.DefaultBoolean.True || x == CYMENEX.Utils.DefaultBoolean.Default);
            AddDependence<CYMENEX.Utils.DefaultBoolean>("Title.Visibility", "Title.WordWrap", visibility => visibility != CYMENEX.Utils.DefaultBoolean.False);
            AddDependence<CYMENEX.Utils.DefaultBoolean>("Title.Visibility", "Title.MaxLineCount", visibility => visibility != CYMENEX.Utils.DefaultBoolean.False);
        }
    }
}
