/*
 * Three area label models whose extra properties are all unbrowsable auto-properties kept in the
 * model rather than on the label. The stacked 3D model adds Shadow and three line settings, and
 * the full-stacked 3D model inherits those from it. The full-stacked 2D model derives from the
 * common label base and declares only the line settings.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(StackedArea3DSeriesLabel)),
	TypeConverter(typeof(Design.StackedArea3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedArea3DSeriesLabel")
	]
	public class StackedArea3DSeriesLabelModel : SeriesLabelBaseModel {
		protected StackedArea3DSeriesLabel SeriesLabel { get { return (StackedArea3DSeriesLabel)base.SeriesLabel; } }
		
		/// <summary>
		/// None of these four is passed to the wrapped label; they live only in the model.
		/// </summary>
		[Browsable(false)]
		public ShadowModel Shadow { get; set; }

		[Browsable(false)]
		public int LineLength { get; set; }

		[Browsable(false)]
		public Color LineColor { get; set; }

		[Browsable(false)]
		public LineStyleModel LineStyle { get; set; }

		protected internal StackedArea3DSeriesLabelModel(StackedArea3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}

	[
	ModelOf(typeof(FullStackedArea3DSeriesLabel)),
	TypeConverter(typeof(Design.FullStackedArea3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FullStackedArea3DSeriesLabel")
	]
	public class FullStackedArea3DSeriesLabelModel : StackedArea3DSeriesLabelModel {
		/// <summary>
		/// The cast passes through StackedArea3DSeriesLabelModel.SeriesLabel, so the object must be
		/// both label types, which the constructor's parameter type guarantees.
		/// </summary>
		protected FullStackedArea3DSeriesLabel SeriesLabel { get { return (FullStackedArea3DSeriesLabel)base.SeriesLabel; } }

		protected internal FullStackedArea3DSeriesLabelModel(FullStackedArea3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}


	[
	ModelOf(typeof(FullStackedAreaSeriesLabel)),
	TypeConverter(typeof(Design.FullStackedAreaSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FullStackedAreaSeriesLabel")
	]
	public class FullStackedAreaSeriesLabelModel : SeriesLabelBaseModel {
		/// <summary>
		/// Same cast pattern, one level deep, since this class sits directly on
		/// SeriesLabelBaseModel.
		/// </summary>
		protected FullStackedAreaSeriesLabel SeriesLabel { get { return (FullStackedAreaSeriesLabel)base.SeriesLabel; } }

		[Browsable(false)]
		public int LineLength { get; set; }

		[Browsable(false)]
		public Color LineColor { get; set; }

		[Browsable(false)]
		public LineStyleModel LineStyle { get; set; }

		protected internal FullStackedAreaSeriesLabelModel(FullStackedAreaSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
