/*
 * Designer models for stacked and full-stacked 3D bar labels. The stacked model derives from the
 * bar label model but hides its Position and Indent with unbrowsable local properties, and adds
 * Shadow and line settings the same way. The full-stacked model inherits all of this.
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
	ModelOf(typeof(StackedBar3DSeriesLabel)),
	TypeConverter(typeof(Design.StackedBar3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedBar3DSeriesLabel")
	]
	public class StackedBar3DSeriesLabelModel : BarSeriesLabelModel {
		protected StackedBar3DSeriesLabel SeriesLabel { get { return (StackedBar3DSeriesLabel)base.SeriesLabel; } }

		/// <summary>
		/// Hides BarSeriesLabelModel.Position: code holding this type gets a model-only value,
		/// while code holding a BarSeriesLabelModel reference still reaches the forwarding
		/// property.
		/// </summary>
		[Browsable(false)]
		public BarSeriesLabelPosition Position { get; set; }

		[Browsable(false)]
		public int Indent { get; set; }

		[Browsable(false)]
		public ShadowModel Shadow { get; set; }

		/// <summary>
		/// Line settings live only in the model, as in the other stacked label models.
		/// </summary>
		[Browsable(false)]
		public int LineLength { get; set; }

		[Browsable(false)]
		public Color LineColor { get; set; }

		[Browsable(false)]
		public LineStyleModel LineStyle { get; set; }

		protected internal StackedBar3DSeriesLabelModel(StackedBar3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}

	[
	ModelOf(typeof(FullStackedBar3DSeriesLabel)),
	TypeConverter(typeof(Design.FullStackedBar3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FullStackedBar3DSeriesLabel")
	]
	public class FullStackedBar3DSeriesLabelModel : StackedBar3DSeriesLabelModel {
		protected FullStackedBar3DSeriesLabel SeriesLabel { get { return (FullStackedBar3DSeriesLabel)base.SeriesLabel; } }

		protected internal FullStackedBar3DSeriesLabelModel(FullStackedBar3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
