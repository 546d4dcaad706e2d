/*
 * Declares callbacks shared by the insert and remove modifier interfaces; each receives an offset
 * node or entry together with its ColumnRowIndexes coordinates.
 */
namespace CYMENEX.SyvoRia.Utils.Trees {
	public interface IOffsetRTreeRangeModifierBase<T> {
		bool CanContinue { get; }
		bool ProcessBrokenEntry(OffsetEntry<T> entry, ColumnRowIndexes coordinates);
		bool ProcessShiftedNode(OffsetNode node, ColumnRowIndexes coordinates);
		bool ProcessShiftedEntry(OffsetEntry<T> entry, ColumnRowIndexes coordinates);
	}
}
