/*
 * Declares a single void Build step that takes a ChartExColorStyle.
 */
namespace CYMENEX.SyvoRia.Model.Charts {
	public interface IChartExColorBuilder {
		void Build(ChartExColorStyle colorStyle);
	}
}
