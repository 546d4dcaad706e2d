/*
 * Contract with a single Execute step that acts on an IChartBase chart.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IChartDataReferenceProcessor {
		void Execute(IChartBase chart);
	}
}
