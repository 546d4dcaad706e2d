/*
 * Designer models for stacked and full-stacked bar labels. The stacked model keeps the bar label
 * model's forwarding ShowForZeroValues, Position and Indent and adds three unbrowsable line
 * settings stored in the model. The full-stacked model only narrows the label type.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(StackedBarSeriesLabel)),
	TypeConverter(typeof(Design.StackedBarSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedBarSeriesLabel")
	]
	public class StackedBarSeriesLabelModel : BarSeriesLabelModel {
		protected StackedBarSeriesLabel SeriesLabel { get { return (StackedBarSeriesLabel)base.SeriesLabel; } }

		/// <summary>
		/// Auto-properties, so setting them changes nothing on the wrapped label.
		/// </summary>
		[Browsable(false)]
		public int LineLength { get; set; }

		[Browsable(false)]
		public Color LineColor { get; set; }

		[Browsable(false)]
		public LineStyleModel LineStyle { get; set; }

		protected internal StackedBarSeriesLabelModel(StackedBarSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}

	[
	ModelOf(typeof(FullStackedBarSeriesLabel)),
	TypeConverter(typeof(Design.FullStackedBarSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FullStackedBarSeriesLabel")
	]
	public class FullStackedBarSeriesLabelModel : StackedBarSeriesLabelModel {
		/// <summary>
		/// Casts via StackedBarSeriesLabelModel.SeriesLabel and BarSeriesLabelModel.SeriesLabel in
		/// turn, so each step's type must match.
		/// </summary>
		protected FullStackedBarSeriesLabel SeriesLabel { get { return (FullStackedBarSeriesLabel)base.SeriesLabel; } }

		protected internal FullStackedBarSeriesLabelModel(FullStackedBarSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
