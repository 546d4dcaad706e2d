/*
 * Maps one numbered slot of a Table's format index arrays to the shared format objects in the
 * document model's cache, for the generic accessor machinery in TableFormatIndexAccessorBase. Each
 * of the three accessors covers one array: differential, cell or border. Each one reads and writes
 * the stored cache index on the table and reads and writes the pending format held by a
 * TableBatchUpdateHelper during a batch update. It also creates the history item that records an
 * index change and names the cache that the index points into. TableBatchInitHelper adapts a
 * batch-init handler so batch initialization can reuse the cell-format batch update helper.
 */
using System.Diagnostics;
using CYMENEX.Office;
using CYMENEX.Office.History;
namespace CYMENEX.SyvoRia.Model {
	#region TableDifferentialFormatIndexAccessor
	/// <summary>
	/// ElementIndex picks the slot, so an accessor built with 2 always works on
	/// DifferentialFormatIndexes[2] and differential format slot 2 of the batch helper.
	/// </summary>
	public class TableDifferentialFormatIndexAccessor : TableFormatIndexAccessorBase<DifferentialFormat> {
		public TableDifferentialFormatIndexAccessor(int elementIndex)
			: base(elementIndex) {
		}
		public override int GetIndex(Table owner) {
			return owner.DifferentialFormatIndexes[ElementIndex];
		}
		public override void SetIndex(Table owner, int value) {
			// The write goes through the table's Assign method rather than directly into the
			// array, so the table handles the change itself.
			owner.AssignDifferentialFormatIndex(ElementIndex, value);
		}
		public override DifferentialFormat GetDeferredInfo(MultiIndexBatchUpdateHelper helper) {
			return ((TableBatchUpdateHelper)helper).GetDifferentialFormatInfo(ElementIndex);
		}
		public override void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, DifferentialFormat info) {
			DifferentialFormat info2 = info;
			TableBatchUpdateHelper helper2 = helper as TableBatchUpdateHelper;
			// These asserts only run in debug builds.
			System.Diagnostics.Debug.Assert((object)info2 != null);
			System.Diagnostics.Debug.Assert((object)helper2 != null);
			Table newOwner = helper.BatchUpdateHandler as Table;
			// A format from another document model is not stored as it is. Its values are copied
			// into the helper's existing pending format, so the pending object stays tied to this
			// table's model.
			if (info2.DocumentModel != newOwner.DocumentModel) {
				DifferentialFormat existedInfo = helper2.GetDifferentialFormatInfo(ElementIndex);
				existedInfo.CopyFrom((MultiIndexObject<DifferentialFormat, DocumentModelChangeActions>)info2);
			}
			else
				helper2.SetDifferentialFormatInfo(ElementIndex, info.Clone());
		}
		public override IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(Table owner) {
			return new CYMENEX.SyvoRia.Model.History.TableDifferentialFormatIndexChangeHistoryItem(owner, ElementIndex);
		}
		protected override UniqueItemsCache<DifferentialFormat> GetInfoCache(Table owner) {
			return owner.DocumentModel.Cache.DifferentialFormatCache;
		}
	}
	#endregion
	#region TableCellFormatIndexAccessor
	public class TableCellFormatIndexAccessor : TableFormatIndexAccessorBase<CellFormatBase> {
		public TableCellFormatIndexAccessor(int elementIndex)
			: base(elementIndex) {
		}
		public override int GetIndex(Table owner) {
			return owner.CellFormatIndexes[ElementIndex];
		}
		public override void SetIndex(Table owner, int value) {
			owner.AssignCellFormatIndex(ElementIndex, value);
		}
		public override CellFormatBase GetDeferredInfo(MultiIndexBatchUpdateHelper helper) {
			return ((TableBatchUpdateHelper)helper).GetCellFormatInfo(ElementIndex);
		}
		public override void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, CellFormatBase info) {
			// The "as" cast yields null for a CellFormatBase that is not a CellFormat, which the
			// debug assert below reports.
			CellFormat info2 = info as CellFormat;
			TableBatchUpdateHelper helper2 = helper as TableBatchUpdateHelper;
			System.Diagnostics.Debug.Assert((object)info2 != null);
			System.Diagnostics.Debug.Assert((object)helper2 != null);
			Table newOwner = helper.BatchUpdateHandler as Table;
			if (info2.DocumentModel != newOwner.DocumentModel) {
				CellFormatBase existedInfo = helper2.GetCellFormatInfo(ElementIndex);
				// Same cross-model rule as the differential accessor: copy values into the
				// existing pending cell format instead of adopting the foreign object.
				existedInfo.CopyFrom((MultiIndexObject<CellFormatBase, DocumentModelChangeActions>)info2);
			}
			else
				helper2.SetCellFormatInfo(ElementIndex, info2.Clone());
		}
		public override IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(Table owner) {
			return new CYMENEX.SyvoRia.Model.History.TableCellFormatIndexChangeHistoryItem(owner, ElementIndex);
		}
		protected override UniqueItemsCache<CellFormatBase> GetInfoCache(Table owner) {
			return owner.DocumentModel.Cache.CellFormatCache;
		}
	}
	#endregion
	#region TableBorderFormatIndexAccessor
	/// <summary>
	/// Border formats use the DifferentialFormat type and its cache but keep their own
	/// BorderFormatIndexes array and their own batch-helper slots.
	/// </summary>
	public class TableBorderFormatIndexAccessor : TableFormatIndexAccessorBase<DifferentialFormat> {
		public TableBorderFormatIndexAccessor(int elementIndex)
			: base(elementIndex) {
		}
		public override int GetIndex(Table owner) {
			return owner.BorderFormatIndexes[ElementIndex];
		}
		public override void SetIndex(Table owner, int value) {
			owner.AssignBorderFormatIndex(ElementIndex, value);
		}
		public override DifferentialFormat GetDeferredInfo(MultiIndexBatchUpdateHelper helper) {
			return ((TableBatchUpdateHelper)helper).GetBorderFormatInfo(ElementIndex);
		}
		public override void SetDeferredInfo(MultiIndexBatchUpdateHelper helper, DifferentialFormat info) {
			DifferentialFormat info2 = info;
			TableBatchUpdateHelper helper2 = helper as TableBatchUpdateHelper;
			System.Diagnostics.Debug.Assert((object)info2 != null);
			System.Diagnostics.Debug.Assert((object)helper2 != null);
			Table newOwner = helper.BatchUpdateHandler as Table;
			// A foreign-model border format is copied into the pending border slot, and a
			// same-model one is cloned, as for differential formats.
			if (info2.DocumentModel != newOwner.DocumentModel) {
				DifferentialFormat existedInfo = helper2.GetBorderFormatInfo(ElementIndex);
				existedInfo.CopyFrom((MultiIndexObject<DifferentialFormat, DocumentModelChangeActions>)info2);
			}
			else
				helper2.SetBorderFormatInfo(ElementIndex, info.Clone());
		}
		public override IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateHistoryItem(Table owner) {
			return new CYMENEX.SyvoRia.Model.History.TableBorderFormatIndexChangeHistoryItem(owner, ElementIndex);
		}
		protected override UniqueItemsCache<DifferentialFormat> GetInfoCache(Table owner) {
			// Border and differential indexes both point into DifferentialFormatCache, so equal
			// index values on the two arrays refer to the same cached entry.
			return owner.DocumentModel.Cache.DifferentialFormatCache;
		}
	}
	#endregion
	#region TableBatchInitHelper
	/// <summary>
	/// Wraps the init handler in a BatchInitAdapter so the base batch-update helper can drive it.
	/// </summary>
	public class TableBatchInitHelper : CellFormatBaseBatchUpdateHelper {
		public TableBatchInitHelper(IBatchInitHandler handler)
			: base(new BatchInitAdapter(handler)) {
		}
		/// <summary>
		/// The cast relies on the handler passed to the base constructor being the BatchInitAdapter
		/// created above.
		/// </summary>
		public IBatchInitHandler BatchInitHandler { get { return ((BatchInitAdapter)this.BatchUpdateHandler).BatchInitHandler; } }
	}
	#endregion
}
