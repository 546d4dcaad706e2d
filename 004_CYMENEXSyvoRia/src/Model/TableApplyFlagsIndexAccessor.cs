/*
 * Lets the generic index-change and batch-update machinery handle a table's style apply flags. The
 * stored index is the packed flags value itself, not a position in a shared collection. As a
 * result, GetInfo rebuilds the info from the index and GetInfoIndex returns PackedValues. Deferred
 * values live in the table's TableBatchUpdateHelper and are applied through Table.ReplaceInfo with
 * the batch's change actions.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
namespace CYMENEX.SyvoRia.Model {
	#region TableApplyFlagsIndexAccessor
	public class TableApplyFlagsIndexAccessor : IIndexAccessor<Table, TableCellStyleApplyFlagsInfo, DocumentModelChangeActions> {
		public int GetIndex(Table owner) {
			return owner.ApplyFlagsIndex;
		}
		public int GetDeferredInfoIndex(Table owner) {
			return GetInfoIndex(owner, GetDeferredInfo(owner.BatchUpdateHelper));
		}
		public void SetIndex(Table owner, int value) {
			owner.AssignApplyFlagsIndex(value);
		}
		public int GetInfoIndex(Table owner, TableCellStyleApplyFlagsInfo value) {
			return value.PackedValues;
		}
		public TableCellStyleApplyFlagsInfo GetInfo(Table owner) {
			return new TableCellStyleApplyFlagsInfo() { PackedValues = owner.ApplyFlagsIndex };
		}
		public bool IsIndexValid(Table owner, int index) {
			// Any int is accepted because the index is the packed flags value rather than a lookup
			// position.
			return true;
		}
		public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(Table owner) {
			return new TableApplyFlagsIndexChangeHistoryItem(owner);
		}
		public TableCellStyleApplyFlagsInfo GetDeferredInfo(MultiIndexBatchUpdateHelper helper) {
			// The cast requires the helper to be a TableBatchUpdateHelper; any other helper type
			// throws InvalidCastException.
			return ((TableBatchUpdateHelper)helper).ApplyFlagsInfo;
		}
		/// <summary>
		/// Stores the result of Clone rather than the passed instance.
		/// </summary>
		public void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, TableCellStyleApplyFlagsInfo info) {
			((TableBatchUpdateHelper)helper).ApplyFlagsInfo = info.Clone();
		}
		public void InitializeDeferredInfo(Table owner) {
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(owner));
		}
		public void CopyDeferredInfo(Table owner, Table from) {
			// Seeds this table's deferred flags from the current flags of the other table.
			SetDeferredInfo(owner.BatchUpdateHelper, GetInfo(from));
		}
		public bool ApplyDeferredChanges(Table owner) {
			return owner.ReplaceInfo(this, GetDeferredInfo(owner.BatchUpdateHelper), owner.GetBatchUpdateChangeActions());
		}
	}
	#endregion
}
