/*
 * Designer model for a 3D funnel label that keeps the funnel label model's Position option and
 * adds an unbrowsable Shadow.
 */
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {

	[
	ModelOf(typeof(Funnel3DSeriesLabel)),
	TypeConverter(typeof(Design.Funnel3DSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.Funnel3DSeriesLabel")
	]
	public class Funnel3DSeriesLabelModel : FunnelSeriesLabelModel {
		protected Funnel3DSeriesLabel SeriesLabel { get { return (Funnel3DSeriesLabel)base.SeriesLabel; } }

		/// <summary>
		/// Auto-property held in the model only; nothing here forwards it to the label.
		/// </summary>
		[Browsable(false)]
		public ShadowModel Shadow { get; set; }

		protected internal Funnel3DSeriesLabelModel(Funnel3DSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
