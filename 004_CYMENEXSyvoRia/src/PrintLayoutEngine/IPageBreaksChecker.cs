/*
 * Declares a boolean page-break query that takes a grid item's model index and far value.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public interface IPageBreaksChecker {
		bool CheckPageBreak(int gridItemModelIndex, int gridItemFar);
	}
}
