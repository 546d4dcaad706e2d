/*
 * Designer model for a polar range area view. It reuses the radar range area model's two markers,
 * two borders and value data members, changing only the typed view accessor and the localized name
 * id.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(PolarRangeAreaSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(PolarRangeAreaSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnPolarRangeArea", "PolarRangeAreaSeriesView")]
	public class PolarRangeAreaSeriesViewModel : RadarRangeAreaSeriesViewModel {
		protected PolarRangeAreaSeriesView SeriesView {
			get { return (PolarRangeAreaSeriesView)base.SeriesView; }
		}
		
	
		/// <summary>
		/// Returns the polar range area id in place of the radar range area one.
		/// </summary>
		internal override XtraCharts.Localization.ChartStringId LocalizationStringId {
			get { return XtraCharts.Localization.ChartStringId.SvnPolarRangeArea; }
		}


	
		protected internal PolarRangeAreaSeriesViewModel(PolarRangeAreaSeriesView seriesView, CustomModelProvider customModelProvider) : base(seriesView, customModelProvider) {
		}
	

	
	}
}
