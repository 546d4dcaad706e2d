/*
 * Lets the chart data member editor work on designer models by handing it each model's wrapped
 * chart element.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
	using System.ComponentModel;

	using CYMENEX.XtraCharts.Design;

	public class DataMemberModelEditor : ChartDataMemberEditor {
		protected override object GetChartElementInstance(object designerInstance) {
			return ((ChartElementModel)designerInstance).ChartElement;
		}
	}
}
