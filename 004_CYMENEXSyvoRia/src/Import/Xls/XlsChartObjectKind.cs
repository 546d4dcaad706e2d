/*
 * Chart object kinds 0x10 to 0x12; the zero default names none of them.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsChartObjectKind { // 0x1024
		DisplayUnits = 0x10,
		FontCache = 0x11,
		ExtendedDataLabel = 0x12
	}
}
