/*
 * Designer model for a radar point label that adds no properties of its own; it inherits the point
 * label model and only narrows the wrapped label to RadarPointSeriesLabel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(RadarPointSeriesLabel)),
	TypeConverter(typeof(Design.RadarPointSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.RadarPointSeriesLabel")
	]
	public class RadarPointSeriesLabelModel : PointSeriesLabelModel {
		protected RadarPointSeriesLabel SeriesLabel { get { return (RadarPointSeriesLabel)base.SeriesLabel; } }

		protected internal RadarPointSeriesLabelModel(RadarPointSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
