/*
 * How a chart data reference is given: Auto, Literal or Reference, with codes 0 to 2.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsChartDataRefType {
		Auto = 0x0000,
		Literal = 0x0001,
		Reference = 0x0002,
	}
}
