/*
 * Designer model for a 3D area series label; it declares nothing of its own, takes everything from
 * the 3D line label model, and only narrows the wrapped label to Area3DSeriesLabel.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(Area3DSeriesLabel)),
	TypeConverter(typeof(Design.Area3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Area3DSeriesLabel")
	]
	public class Area3DSeriesLabelModel : Line3DSeriesLabelModel {
		protected Area3DSeriesLabel SeriesLabel { get { return (Area3DSeriesLabel)base.SeriesLabel; } }

		protected internal Area3DSeriesLabelModel(Area3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
