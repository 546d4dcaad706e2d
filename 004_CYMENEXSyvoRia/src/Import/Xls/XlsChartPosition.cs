/*
 * Chart position modes and print sizes; mode value 4 has no name, so Enum.IsDefined rejects it.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsChartPosMode { // 0x07ED
		RelativePoints = 0,
		AbsolutePoints = 1,
		Parent = 2,
		Offset = 3,
		RelativeChart = 5
	}
	public enum XlsChartPrintSize {
		Default = 0,
		AllPage = 1,
		AllPageKeepAspect = 2,
		DefinedByChart = 3
	}
}
