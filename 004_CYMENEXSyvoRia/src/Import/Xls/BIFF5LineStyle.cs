/*
 * BIFF5 line style codes; None is 0xFF rather than 0, which is Solid, and 5 is not used.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum BIFF5LineStyle {
		None = 0xFF,
		Solid = 0,
		LongDash = 1,
		Dash = 2,
		DashDot = 3,
		DashDotDot = 4,
		DarkGray = 6,
		MediumGray = 7,
		LightGray = 8
	}
}
