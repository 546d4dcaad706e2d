/*
 * Designer model for a funnel label. It exposes Position as a behavior option backed by the
 * wrapped FunnelSeriesLabel and keeps TextOrientation hidden in the model.
 */
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[
	ModelOf(typeof(FunnelSeriesLabel)),
	TypeConverter(typeof(Design.FunnelSeriesLabelTypeConverter)),
	DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FunnelSeriesLabel")
	]
	public class FunnelSeriesLabelModel : SeriesLabelBaseModel {
		protected FunnelSeriesLabel SeriesLabel { get { return (FunnelSeriesLabel)base.SeriesLabel; } }

		/// <summary>
		/// Stored only on the model and kept out of the property grid.
		/// </summary>
		[Browsable(false)]
		public TextOrientation TextOrientation { get; set; }

		[
		PropertyForOptions,
		DependentUpon("LabelsVisibility"),
		LocalizableCategory(DesignerCategories.Behavior),
		DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.FunnelSeriesLabel.Position")
		]
		public FunnelSeriesLabelPosition Position { 
			get { return SeriesLabel.Position; } 
			set { SetProperty("Position", value); }
		}

		protected internal FunnelSeriesLabelModel(FunnelSeriesLabel seriesLabel, CustomModelProvider customModelProvider) : base(seriesLabel, customModelProvider) { }
	}
}
