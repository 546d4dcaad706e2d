/*
 * Series data kinds; only 1 and 3 are named, and zero is not.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsSeriesDataType {
		Numeric = 1,
		Text = 3
	}
}
