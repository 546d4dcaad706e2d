/*
 * Designer model for 3D series views that can color each point separately. It adds a ColorEach
 * switch and an Appearance-group Color option on top of the 3D XY view model.
 */
namespace CYMENEX.XtraCharts.Designer
{
    using System.Drawing;
    using System.ComponentModel;
    using CYMENEX.Utils.Design;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraCharts.Localization;
    using CYMENEX.XtraCharts.Designer.Native;

    [ModelOf(typeof(SeriesView3DColorEachSupportBase))]
    public abstract class ColorEachSupportSeriesView3DBaseModel : XYDiagram3DSeriesViewBaseModel
    {
        /// <summary>
        /// Narrows the base view to the color-each 3D type. The cast throws if the model was built
        /// over a view of some other type.
        /// </summary>
        protected SeriesView3DColorEachSupportBase SeriesView { get => (SeriesView3DColorEachSupportBase)base.SeriesView; }

        [PropertyForOptions]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesView3DColorEachSupportBase.ColorEach")]
        public bool ColorEach
        {
            get { return SeriesView.ColorEach; }
            // Reads come straight from the view, but writes go through SetProperty by property
            // name.
            set { SetProperty("ColorEach", value); }
        }

        [DependentUpon("ColorEach")]
        [PropertyForOptions(-1, "Appearance")]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SeriesViewBase.Color")]
        public Color Color
        {
            // Only forwards to base.Color in both directions, so redeclaring it just attaches the
            // dependency and options attributes above.
            get { return base.Color; }
            set { base.Color = value; }
        }

        protected internal ColorEachSupportSeriesView3DBaseModel(SeriesView3DColorEachSupportBase seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider)
        {
        }
    }
}
