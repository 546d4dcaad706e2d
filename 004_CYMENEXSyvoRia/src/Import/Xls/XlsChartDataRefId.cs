/*
 * Roles of a chart data reference, numbered 0 to 3: name, values, arguments and bubble size.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsChartDataRefId {
		Name = 0,
		Values = 1,
		Arguments = 2,
		BubbleSize = 3
	}
}
