/*
 * Declares a chart title with replaceable text and read-only visibility.
 */
namespace CYMENEX.SyvoRia.Model.Charts {
	public interface IChartExTitle {
		IChartText Text { get; set; }
		bool Visible { get; }
	}
}
