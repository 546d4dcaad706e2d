/*
 * Designer model for a polar area view that adds no properties of its own. Everything comes from
 * the radar area model; only the typed view accessor and the localized name id change.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(PolarAreaSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(PolarAreaSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnPolarArea", "PolarAreaSeriesView")]
	public class PolarAreaSeriesViewModel : RadarAreaSeriesViewModel {
		/// <summary>
		/// The cast throws InvalidCastException if the wrapped view is not a PolarAreaSeriesView.
		/// </summary>
		protected PolarAreaSeriesView SeriesView {
			get { return (PolarAreaSeriesView)base.SeriesView; }
		}
		

		internal override XtraCharts.Localization.ChartStringId LocalizationStringId {
			get { return XtraCharts.Localization.ChartStringId.SvnPolarArea; }
		}
		

		
	
		protected internal PolarAreaSeriesViewModel(PolarAreaSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	
	
    
	}
}
