/*
 * Outcome kinds for a node or an entry when cell ranges are removed.
 */
namespace CYMENEX.SyvoRia.Utils.Trees {
	public enum ResultOfCellrangeRemovalForNode {
		None, NodeDelete, NodeIntersect, EntryShiftAndCut, EntryDelete, EntryBroken, NodeShift, EntryShift
	}
}
