/*
 * Designer model for a side-by-side bar label. It inherits ShowForZeroValues, Position and Indent
 * from the bar label model unchanged and only narrows the wrapped label's type.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(SideBySideBarSeriesLabel)),
	TypeConverter(typeof(Design.SideBySideBarSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.SideBySideBarSeriesLabel")
	]
	public class SideBySideBarSeriesLabelModel : BarSeriesLabelModel {
		protected SideBySideBarSeriesLabel SeriesLabel { get { return (SideBySideBarSeriesLabel)base.SeriesLabel; } }

		protected internal SideBySideBarSeriesLabelModel(SideBySideBarSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
