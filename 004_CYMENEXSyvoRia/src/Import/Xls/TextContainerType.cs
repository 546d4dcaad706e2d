/*
 * Int-backed kinds of text container, with values 0 to 2 and 4 to 6, skipping 3.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum TextContainerType: int {
		AxisArgument = 0,
		AxisValue = 1,
		AxisSeries = 2,
		Text = 4,
		ChartRoot = 5,
		Legend = 6,
	}
}
