/*
 * Adds a resized-entry callback to the shared offset R-tree modifier callbacks.
 */
namespace CYMENEX.SyvoRia.Utils.Trees {
	public interface IOffsetRTreeRangeInsertModifier<T> : IOffsetRTreeRangeModifierBase<T> {
		bool ProcessResizedEntry(OffsetEntry<T> entry, ColumnRowIndexes coordinates);
	}
}
