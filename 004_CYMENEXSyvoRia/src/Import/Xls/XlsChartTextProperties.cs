/*
 * Chart text link targets and text rotations; link values 5, 6 and 8 to 11 have no name.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsChartTextObjectLinkType : int { // 0x1017
		Chart = 1,
		ValueAxis = 2,
		ArgumentAxis = 3,
		SeriesOrDataPoint = 4,
		SeriesAxis = 7,
		DispUnitLabel = 12
	}
	public enum XlsTextRotation {
		None = 0,
		StackedOrVertical = 1,
		CounterClockwise90 = 2,
		Clockwise90 = 3
	}
}
