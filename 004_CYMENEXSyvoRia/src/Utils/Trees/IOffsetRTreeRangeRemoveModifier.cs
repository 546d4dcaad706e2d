/*
 * Adds callbacks specific to removal to the shared modifier set: entries shifted and resized
 * together, deleted entries and deleted nodes, each with its coordinates.
 */
namespace CYMENEX.SyvoRia.Utils.Trees {
	public interface IOffsetRTreeRangeRemoveModifier<T> : IOffsetRTreeRangeModifierBase<T> {
		bool ProcessShiftAndResizeEntry(OffsetEntry<T> entry, ColumnRowIndexes coordinates);
		bool ProcessDeletedEntry(OffsetEntry<T> entry, ColumnRowIndexes coordinates);
		bool ProcessDeletedNode(OffsetNode node, ColumnRowIndexes coordinates);
	}
}
