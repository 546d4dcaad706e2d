/*
 * Designer model for a waterfall series label: it extends the side-by-side bar label model with
 * one Position property, which reads the wrapped label and writes through SetProperty.
 */
using CYMENEX.XtraCharts.Designer.Native;
using CYMENEX.XtraCharts.Design;
namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(WaterfallSeriesLabel))]
	[System.ComponentModel.TypeConverter(typeof(WaterfallSeriesLabelTypeConverter))]
	[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallSeriesLabel")]
	public class WaterfallSeriesLabelModel : SideBySideBarSeriesLabelModel {
		/// <summary>
		/// Hides the base SeriesLabel with a direct cast, so it throws InvalidCastException if the
		/// wrapped label is not a WaterfallSeriesLabel.
		/// </summary>
		protected new WaterfallSeriesLabel SeriesLabel { get { return ((WaterfallSeriesLabel)base.SeriesLabel); } }
		[PropertyForOptions, DependentUpon("LabelsVisibility"), LocalizableCategory(DesignerCategories.Behavior)]
		[System.ComponentModel.DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.WaterfallSeriesLabel.Position")]
		public WaterfallSeriesLabelPosition Position { get { return SeriesLabel.Position; } set { SetProperty("Position", value); } }
		/// <summary>
		/// Typed as WaterfallSeriesLabel, so the cast above holds for models built here.
		/// </summary>
		protected internal WaterfallSeriesLabelModel(WaterfallSeriesLabel seriesLabel, CustomModelProvider customModelProvider)
			: base(seriesLabel, customModelProvider) {
		}
	}
}
