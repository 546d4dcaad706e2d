/*
 * Border styles placed around DefaultGrid, which is 16: ForcedNone is 14, NoneOverrideDefaultGrid
 * 15, PrintGrid 17, InsideComplexBorder 18 and OutsideComplexBorder 19.
 */
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.Model {
	#region SpecialBorderLineStyle
	public static class SpecialBorderLineStyle {
		public const XlBorderLineStyle ForcedNone = DefaultGrid - 2;
		public const XlBorderLineStyle NoneOverrideDefaultGrid = DefaultGrid - 1;
		/// <summary>
		/// The other five constants are computed from this one, so changing it moves them all.
		/// </summary>
		public const XlBorderLineStyle DefaultGrid = (XlBorderLineStyle)16;
		public const XlBorderLineStyle PrintGrid = DefaultGrid + 1;
		public const XlBorderLineStyle InsideComplexBorder = DefaultGrid + 2;
		public const XlBorderLineStyle OutsideComplexBorder = DefaultGrid + 3;
	}
	#endregion
}
