/*
 * Collects the pivot field under the active cell and the item indexes of the selected cells that
 * belong to that same field. ExecuteCore stores the pivot table, field index, cache field and item
 * list in protected properties for subclasses to read. It does nothing when no pivot table is
 * found. IsEnabled gates the command on editor, layout and protection state.
 */
namespace CYMENEX.SyvoRia.Commands {
	using System.Collections.Generic;
	using CYMENEX.SyvoRia.Model;
	public abstract class PivotTableGroupCommandBase : PivotTableCommandBase {
		protected PivotTableGroupCommandBase(ISpreadsheetControl control) : base(control) {
		}
		Model.PivotTable pivotTable;
		protected Model.PivotTable PivotTable { get { return pivotTable; } set { pivotTable = value; } }
		List<int> itemIndexes = default;
		protected List<int> ItemIndexes { get { return itemIndexes; } set { itemIndexes = value; } }
		Model.IPivotCacheField cacheField = default;
		protected Model.IPivotCacheField CacheField { get { return cacheField; } set { cacheField = value; } }
		int selectedFieldIndex = default;
		protected int SelectedFieldIndex { get { return selectedFieldIndex; } set { selectedFieldIndex = value; } }
		protected internal override void ExecuteCore() {
			PivotTable = TryGetPivotTable();
			if (PivotTable == null)
				return;
			// The active cell's zone decides the field, so selected cells of any other field are
			// skipped in the loop below.
			PivotZone pivotZone = PivotTable.CalculationInfo.GetPivotZoneByCellPosition(ActiveSheet.Selection.ActiveCell);
			PivotFieldZoneInfo activeFieldInfo = pivotZone.GetActiveFieldInfo();
			SelectedFieldIndex = activeFieldInfo.FieldIndex;
			CacheField = PivotTable.Cache.CacheFields[activeFieldInfo.FieldIndex];
			// A fresh list on every run keeps earlier indexes from carrying over. Indexes are
			// added without a duplicate check, so two selected cells of one item add its index
			// twice.
			ItemIndexes = new List<int>();
			foreach (CellRange item in ActiveSheet.Selection.SelectedRanges) {
				IEnumerator<ICellBase> enumerator = item.GetAllCellsEnumerator();
				while (enumerator.MoveNext()) {
					pivotZone = PivotTable.CalculationInfo.GetPivotZoneByCellPosition(enumerator.Current.Position);
					activeFieldInfo = pivotZone.GetActiveFieldInfo();
					if (SelectedFieldIndex == activeFieldInfo.FieldIndex)
						ItemIndexes.Add(pivotZone.GetPivotItemIndex(activeFieldInfo));
				}
			}
		}
		protected override bool IsEnabled(Model.PivotTable table) {
			// Any one of these states disables the command before the page-zone check runs.
			if (table == null || InnerControl.IsAnyInplaceEditorActive || InnerControl.IsPivotTableFieldsPanelDeferLayoutUpdate || Protection == null || Protection.SheetLocked)
				return false;
			return IsNotPagePivotFieldZone(table);
		}
	}
}
