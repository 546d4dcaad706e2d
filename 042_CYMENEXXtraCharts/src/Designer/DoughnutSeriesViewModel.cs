/*
 * Exposes a doughnut series view to the chart designer as a model. Reads come straight from the
 * wrapped DoughnutSeriesView, while writes hand a property name and value to the inherited
 * SetProperty.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    [ModelOf(typeof(DoughnutSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(DoughnutSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnDoughnut", "DoughnutSeriesView")]
    public class DoughnutSeriesViewModel : PieSeriesViewModel {
        /// <summary>
        /// Hides the base SeriesView with a typed one. The cast throws InvalidCastException if the
        /// base holds another view type.
        /// </summary>
        protected DoughnutSeriesView SeriesView {
            get { return (DoughnutSeriesView)base.SeriesView; }
        }


        internal override XtraCharts.Localization.ChartStringId LocalizationStringId {
            get { return XtraCharts.Localization.ChartStringId.SvnDoughnut; }
        }

        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DoughnutSeriesView.HoleRadiusPercent")]
        [PropertyForOptions]
        public int HoleRadiusPercent {
            get {
                return SeriesView.HoleRadiusPercent;
            }
            set {
                // The property name is passed as a string literal, so renaming the property means
                // changing this literal too.
                SetProperty("HoleRadiusPercent", value);
            }
        }

        #region ViewController


        protected internal DoughnutSeriesViewModel(DoughnutSeriesView seriesView, CustomModelProvider customModelProvider)
            : base(seriesView, customModelProvider) {
        }
        #endregion
    }
}
