/*
 * Range corners numbered 0 to 3 in order; the zero default is TopLeft.
 */
namespace CYMENEX.SyvoRia.Internal {
	public enum FormulaRangeAnchor {
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
