/*
 * Designer model for a scatter polar line view. It derives from the polar line model, so inherited
 * properties come through unchanged and only the typed accessor and the localized name id differ.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(ScatterPolarLineSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(ScatterPolarLineSeriesViewTypeConverter))]
	[DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnScatterPolarLine", "ScatterPolarLineSeriesView")]
	public class ScatterPolarLineSeriesViewModel : PolarLineSeriesViewModel {
		/// <summary>
		/// Shadows the polar line accessor; the cast throws if the view is not a
		/// ScatterPolarLineSeriesView.
		/// </summary>
		protected ScatterPolarLineSeriesView SeriesView {
			get { return (ScatterPolarLineSeriesView)base.SeriesView; }
		}
		

		internal override XtraCharts.Localization.ChartStringId LocalizationStringId {
			get { return XtraCharts.Localization.ChartStringId.SvnScatterPolarLine; }
		}

		
		

	
		protected internal ScatterPolarLineSeriesViewModel(ScatterPolarLineSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	

    
	}
}
