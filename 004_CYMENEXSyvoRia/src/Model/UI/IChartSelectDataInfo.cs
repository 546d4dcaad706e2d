/*
 * Declares a chart and reference pair; the Ex form adds a flag for data in hidden rows and
 * columns.
 */
namespace CYMENEX.SyvoRia.Model.UI {
	public interface IChartSelectDataInfo {
		IChartBase Chart { get; set; }
		string Reference { get; set; }
	}
	public interface IChartSelectDataInfoEx : IChartSelectDataInfo {
		bool ShowDataInHiddenRowsColumns { get; set; }
	}
}
