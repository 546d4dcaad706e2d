/*
 * Three label models: the 3D line model adds a hidden Shadow to the common label base, the stacked
 * 3D line model inherits it unchanged, and the stacked 2D line model derives from the point label
 * model instead. Each class pairs itself with its label type through ModelOf, names a type
 * converter and a localized display name, and narrows SeriesLabel by casting the base value.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(Line3DSeriesLabel)),
	TypeConverter(typeof(Design.Line3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Line3DSeriesLabel")
	]
	public class Line3DSeriesLabelModel : SeriesLabelBaseModel {
		protected Line3DSeriesLabel SeriesLabel { get { return (Line3DSeriesLabel)base.SeriesLabel; } }

		/// <summary>
		/// Unbrowsable and stored only in the model; StackedLine3DSeriesLabelModel and
		/// Area3DSeriesLabelModel inherit it.
		/// </summary>
		[Browsable(false)]
		public ShadowModel Shadow { get; set; }

		protected internal Line3DSeriesLabelModel(Line3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}

	[
	ModelOf(typeof(StackedLine3DSeriesLabel)),
	TypeConverter(typeof(Design.StackedLine3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedLine3DSeriesLabel")
	]
	public class StackedLine3DSeriesLabelModel : Line3DSeriesLabelModel {
		protected StackedLine3DSeriesLabel SeriesLabel { get { return (StackedLine3DSeriesLabel)base.SeriesLabel; } }

		protected internal StackedLine3DSeriesLabelModel(StackedLine3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}

	[
	ModelOf(typeof(StackedLineSeriesLabel)),
	TypeConverter(typeof(Design.StackedLineSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.StackedLineSeriesLabel")
	]
	public class StackedLineSeriesLabelModel : PointSeriesLabelModel {
		protected StackedLineSeriesLabel SeriesLabel { get { return (StackedLineSeriesLabel)base.SeriesLabel; } }

		protected internal StackedLineSeriesLabelModel(StackedLineSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
