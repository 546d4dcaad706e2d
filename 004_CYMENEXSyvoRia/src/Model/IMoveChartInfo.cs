/*
 * Mutable settings for moving a chart: the chart, its place type and a sheet name.
 */
using CYMENEX.SyvoRia.Compatibility.Import.Xls;
namespace CYMENEX.SyvoRia.Model {
	#region IMoveChartInfo
	public interface IMoveChartInfo {
		ChartPlaceType Place { get; set; }
		IChartBase Chart { get; set; }
		string SheetName { get; set; }
	}
	#endregion
}
