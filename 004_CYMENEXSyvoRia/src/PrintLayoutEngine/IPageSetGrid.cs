/*
 * Declares an indexed sequence of page grids with a count and the index of the repeated-area grid.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IPageSetGrid {
		PageGrid this[int index] { get; }
		int RepeatedAreaGridIndex { get; }
		int Count { get; }
	}
}
