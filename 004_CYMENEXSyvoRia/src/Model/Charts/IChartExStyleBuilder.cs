/*
 * Declares a single void Build step that takes a ChartExStyle.
 */
namespace CYMENEX.SyvoRia.Model.Charts {
	public interface IChartExStyleBuilder {
		void Build(ChartExStyle style);
	}
}
