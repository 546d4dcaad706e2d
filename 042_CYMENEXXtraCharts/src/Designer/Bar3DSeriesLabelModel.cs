/*
 * Designer model for a 3D bar label. It keeps ShowForZeroValues from the bar label model but hides
 * several inherited properties behind unbrowsable properties of its own.
 */
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(Bar3DSeriesLabel)),
	TypeConverter(typeof(Design.Bar3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Bar3DSeriesLabel")
	]
	public class Bar3DSeriesLabelModel : BarSeriesLabelModel {
		protected Bar3DSeriesLabel SeriesLabel { get { return (Bar3DSeriesLabel)base.SeriesLabel; } }

		/// <summary>
		/// Hides the base Position, so through this type the value stays in the model and never
		/// reaches the label.
		/// </summary>
		[Browsable(false)]
		public BarSeriesLabelPosition Position { get; set; }

		[Browsable(false)]
		public int Indent { get; set; }

		[Browsable(false)]
		public ShadowModel Shadow { get; set; }

		protected internal Bar3DSeriesLabelModel(Bar3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
