/*
 * Lets the series colorizer data member editor work on designer models by handing it each model's
 * wrapped chart element.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
	using CYMENEX.XtraCharts;
	using CYMENEX.XtraCharts.Design;

	public class SeriesColorizerDataMemberModelEditor : SeriesColorizerDataMemberEditor {
		protected override object GetChartElementInstance(object designerInstance) {
			return ((ChartElementModel)designerInstance).ChartElement;
		}
	}
}
