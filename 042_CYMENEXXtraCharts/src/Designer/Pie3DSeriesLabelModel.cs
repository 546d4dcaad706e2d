/*
 * Designer models for 3D pie and 3D doughnut labels. The doughnut model derives from the pie
 * model, so both carry the hidden Shadow and whatever the pie label model provides.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(Pie3DSeriesLabel)),
	TypeConverter(typeof(Design.Pie3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Pie3DSeriesLabel")
	]
	public class Pie3DSeriesLabelModel : PieSeriesLabelModel {
		protected Pie3DSeriesLabel SeriesLabel { get { return (Pie3DSeriesLabel)base.SeriesLabel; } }

		/// <summary>
		/// Plain auto-property with no link to the wrapped label, hidden from the property grid.
		/// </summary>
		[Browsable(false)]
		public ShadowModel Shadow { get; set; }

		protected internal Pie3DSeriesLabelModel(Pie3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}

	[
	ModelOf(typeof(Doughnut3DSeriesLabel)),
	TypeConverter(typeof(Design.Doughnut3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Doughnut3DSeriesLabel")
	]
	public class Doughnut3DSeriesLabelModel : Pie3DSeriesLabelModel {
		/// <summary>
		/// The cast goes through Pie3DSeriesLabelModel.SeriesLabel first, so the label must also be
		/// a Pie3DSeriesLabel.
		/// </summary>
		protected Doughnut3DSeriesLabel SeriesLabel { get { return (Doughnut3DSeriesLabel)base.SeriesLabel; } }

		protected internal Doughnut3DSeriesLabelModel(Doughnut3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
