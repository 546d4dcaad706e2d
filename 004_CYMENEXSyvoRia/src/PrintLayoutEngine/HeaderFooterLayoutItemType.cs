/*
 * Header and footer slots for first, odd and even pages, numbered 0 to 5.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region HeaderFooterLayoutItemType
	public enum HeaderFooterLayoutItemType {
		FirstHeader,
		FirstFooter,
		OddHeader,
		OddFooter,
		EvenHeader,
		EvenFooter
	}
	#endregion
}
