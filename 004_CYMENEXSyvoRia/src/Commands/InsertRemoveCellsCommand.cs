/*
 * Shared base for commands that insert or remove cells; it decides availability from which tables
 * and pivot tables the selection touches. The constructor gathers those sets once, and only when
 * there is an active sheet. Subclasses then use Table and the selection-height checks to choose
 * between the table path, the sheet path and the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands
{
    public abstract class InsertRemoveCellsCommand : SpreadsheetMenuItemSimpleCommand {
		protected abstract void ShowInsertRemoveCellsForm();
		protected abstract bool GetEnabled();
		protected InsertRemoveCellsCommand(ISpreadsheetControl control) : base(control) {
			if (ActiveSheet != null) {
				UniqueTables = GetUniqueTablesIntersectsWithSelection();
				UniquePivotTables = GetUniquePivotTablesIntersectsWithSelection();
			}
		}
		protected bool IsSingleSelection { get { return ActiveSheet.Selection.SelectedRanges.Count == 1; } }
		protected HashSet<Table> UniqueTables { get; }
		protected HashSet<PivotTable> UniquePivotTables { get; }
		/// <summary>
		/// When several tables intersect the selection this returns an arbitrary one, since HashSet
		/// has no order; RemoveCellsCommand.GetEnabled disables the command in that case.
		/// </summary>
		protected Table Table {
			get {
				if (UniqueTables.Count > 0)
					return UniqueTables.First();
				return null;
			}
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// ActiveSheet is checked first, so GetEnabled, which reads the table sets, is not
			// reached when those sets were never filled.
			bool enabled = ActiveSheet != null && !InnerControl.IsAnyInplaceEditorActive && GetEnabled();
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, enabled);
			ApplyActiveSheetProtection(state);
		}
		protected bool IsTableIncludesSelection() {
			if (Table == null)
				return false;
			return Table.Range.Includes(ActiveSheet.Selection.AsRange());
		}
		/// <summary>
		/// Returns true as soon as one range starts at the table's top row and is at least as tall
		/// as the table. A range starting there but shorter disables the command, and ranges
		/// starting elsewhere change nothing. For a table on rows 1-10, ranges 1-4 and 3-5 give
		/// false, 1-10 gives true, and 3-5 alone gives true.
		/// </summary>
		protected bool IsEnabledBySelectionInTable() {
			if (Table == null)
				return false;
			bool enabled = true;
			foreach (CellRange selectionRange in ActiveSheet.Selection.SelectedRanges) {
				if (IsSelectionRangeGreaterOrEqualsTableRangesHeight(selectionRange, Table.Range))
					return true;
				if (IsSelectionRangeLessThanTableRangesHeight(selectionRange, Table.Range))
					enabled = false;
			}
			return enabled;
		}
		protected bool IsSelectionRangeGreaterOrEqualsTableRangesHeight(CellRange selectionRange, CellRange tableRange) {
			return selectionRange.TopRowIndex == tableRange.TopRowIndex && selectionRange.Height >= tableRange.Height;
		}
		protected bool IsSelectionRangeLessThanTableRangesHeight(CellRange selectionRange, CellRange tableRange) {
			return selectionRange.TopRowIndex == tableRange.TopRowIndex && selectionRange.Height < tableRange.Height;
		}
		protected bool IsSelectionRangeNotIntersectTableHeader(CellRange selectionRange, CellRange tableRange) {
			return selectionRange.TopRowIndex > tableRange.TopRowIndex;
		}
		HashSet<Table> GetUniqueTablesIntersectsWithSelection() {
			HashSet<Table> selectionUniqueTables = new HashSet<Table>();
			foreach (CellRange selectionRange in ActiveSheet.Selection.SelectedRanges)
				selectionUniqueTables.UnionWith(ActiveSheet.Tables.GetItems(selectionRange, true));
			return selectionUniqueTables;
		}
		HashSet<PivotTable> GetUniquePivotTablesIntersectsWithSelection() {
			HashSet<PivotTable> selectionUniquePivotTables = new HashSet<PivotTable>();
			foreach (CellRange selectionRange in ActiveSheet.Selection.SelectedRanges)
				selectionUniquePivotTables.UnionWith(ActiveSheet.PivotTables.GetItems(selectionRange, true));
			return selectionUniquePivotTables;
		}
	}
}
