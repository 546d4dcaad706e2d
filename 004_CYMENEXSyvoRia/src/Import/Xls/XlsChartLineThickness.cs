/*
 * Chart line widths, where Hairline equals 65535, so a signed -1 never matches it.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsChartLineThickness {
		Hairline = 0xFFFF,
		Narrow = 0x0000,
		Medium = 0x0001,
		Wide = 0x0002
	}
}
