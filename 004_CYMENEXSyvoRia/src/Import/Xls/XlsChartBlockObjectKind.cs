/*
 * Int-backed codes for kinds of chart block object; the values skip 0x0001, 0x0003, 0x0008 and
 * 0x000B.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsChartBlockObjectKind: int {
		AxisGroup = 0x0000,
		AttachedLabel = 0x0002,
		Axis = 0x0004,
		ChartGroup = 0x0005,
		DataTable = 0x0006,
		Frame = 0x0007,
		Legend = 0x0009,
		LegendException = 0x000A,
		Series = 0x000C,
		Chart = 0x000D,
		DataFormat = 0x000E,
		DropBar = 0x000F,
	}
}
