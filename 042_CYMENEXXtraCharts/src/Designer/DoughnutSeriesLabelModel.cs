/*
 * Two designer models for doughnut labels. The plain one extends the pie label model and the
 * nested one extends the plain one; each only narrows the wrapped label's type and adds no
 * properties.
 */
using System.ComponentModel;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(DoughnutSeriesLabel)),
	TypeConverter(typeof(Design.DoughnutSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DoughnutSeriesLabel")
	]
	public class DoughnutSeriesLabelModel : PieSeriesLabelModel {
		protected DoughnutSeriesLabel SeriesLabel { get { return (DoughnutSeriesLabel)base.SeriesLabel; } }

		protected internal DoughnutSeriesLabelModel(DoughnutSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}

	[
	ModelOf(typeof(NestedDoughnutSeriesLabel)),
	TypeConverter(typeof(Design.NestedDoughnutSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.NestedDoughnutSeriesLabel")
	]
	public class NestedDoughnutSeriesLabelModel : DoughnutSeriesLabelModel {
		/// <summary>
		/// The cast runs through the chain of SeriesLabel properties, so the label must be a
		/// NestedDoughnutSeriesLabel at every step, which the constructor's parameter type
		/// requires.
		/// </summary>
		protected NestedDoughnutSeriesLabel SeriesLabel { get { return (NestedDoughnutSeriesLabel)base.SeriesLabel; } }

		protected internal NestedDoughnutSeriesLabelModel(NestedDoughnutSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
