/*
 * Outcome kinds for a node or an entry when cell ranges are inserted.
 */
namespace CYMENEX.SyvoRia.Utils.Trees {
	public enum ResultOfCellrangeInsertionForNode {
		None, NodeShift, NodeIntersect, EntryShift, EntryResize, EntryBroken
	}
}
