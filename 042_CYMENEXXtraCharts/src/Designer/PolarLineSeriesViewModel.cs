/*
 * Designer model for a polar line view that inherits all editable properties from the radar line
 * model. It only swaps the typed view accessor and the localized name id.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Design;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(PolarLineSeriesView)), GroupPrefix("View: "), TypeConverter(typeof(PolarLineSeriesViewTypeConverter))]
    [DXDisplayName(typeof(XtraChartsResFinder), "LocalizationRes", "ChartStringId.SvnPolarLine", "PolarLineSeriesView")]
	public class PolarLineSeriesViewModel : RadarLineSeriesViewModel {
		protected PolarLineSeriesView SeriesView {
			get { return (PolarLineSeriesView)base.SeriesView; }
		}
		

		/// <summary>
		/// Replaces the radar line id with the polar line one wherever the base reads
		/// LocalizationStringId.
		/// </summary>
		internal override XtraCharts.Localization.ChartStringId LocalizationStringId {
			get { return XtraCharts.Localization.ChartStringId.SvnPolarLine; }
		}
		
		
		

	
		protected internal PolarLineSeriesViewModel(PolarLineSeriesView seriesView, CustomModelProvider customModelProvider)
			: base(seriesView, customModelProvider) {
		}
	
    
	}
}
