/*
 * Designer model for a stock series label that adds only three unbrowsable line settings (length,
 * color and style) on top of the common label base.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(StockSeriesLabel)),
	TypeConverter(typeof(Design.StockSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StockSeriesLabel")
	]
	public class StockSeriesLabelModel : SeriesLabelBaseModel {
		protected StockSeriesLabel SeriesLabel { get { return (StockSeriesLabel)base.SeriesLabel; } }

		/// <summary>
		/// Held in the model; nothing here copies them onto the StockSeriesLabel.
		/// </summary>
		[Browsable(false)]
		public int LineLength { get; set; }

		[Browsable(false)]
		public Color LineColor { get; set; }

		[Browsable(false)]
		public LineStyleModel LineStyle { get; set; }

		protected internal StockSeriesLabelModel(StockSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
