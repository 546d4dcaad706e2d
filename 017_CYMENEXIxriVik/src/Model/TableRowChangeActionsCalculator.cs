/*
 * Maps each kind of table row change to the document-model change actions it requires. The map is
 * a dictionary built once when the type is first used and then only read through
 * CalculateChangeActions. Most row changes redraw and reset the primary, secondary and selection
 * layouts. Some kinds also reset the ruler, shading resets less, and DivId triggers nothing.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model {
	#region TableRowChangeActionsCalculator
	public static class TableRowChangeActionsCalculator {
		#region TableRowChangeActionsTable
		/// <summary>
		/// A named dictionary type, so the lookup table has one clear type wherever it is passed.
		/// </summary>
		internal class TableRowChangeActionsTable : Dictionary<TableRowChangeType, DocumentModelChangeActions> {
		}
		#endregion
		/// <summary>
		/// Built once by the static initializer and shared by every caller.
		/// </summary>
		internal static TableRowChangeActionsTable tableRowChangeActionsTable = CreateTableRowChangeActionsTable();
		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so each change type can appear only once here.
		/// </summary>
		internal static TableRowChangeActionsTable CreateTableRowChangeActionsTable() {
			TableRowChangeActionsTable result = new TableRowChangeActionsTable();
			result.Add(TableRowChangeType.None, DocumentModelChangeActions.None);
			result.Add(TableRowChangeType.Header, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout);
			result.Add(TableRowChangeType.HideCellMark, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout);
			result.Add(TableRowChangeType.CantSplit, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout);
			// Alignment, GridAfter, GridBefore and BatchUpdate add ResetRuler to the usual layout
			// resets.
			result.Add(TableRowChangeType.TableRowAlignment, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableRowChangeType.TableRowConditionalFormatting, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout);
			result.Add(TableRowChangeType.GridAfter, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableRowChangeType.GridBefore, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableRowChangeType.BatchUpdate, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout |
				DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			// Shading needs only a redraw and a secondary layout reset; primary and selection
			// layout are left alone.
			result.Add(TableRowChangeType.ShadingInfoIndex, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSecondaryLayout);
			// A DivId change maps to None, the same as TableRowChangeType.None.
			result.Add(TableRowChangeType.DivId, DocumentModelChangeActions.None);
			return result;
		}
		/// <summary>
		/// The indexer throws KeyNotFoundException for any change type not listed in the table.
		/// </summary>
		public static DocumentModelChangeActions CalculateChangeActions(TableRowChangeType change) {
			return tableRowChangeActionsTable[change];
		}
	}
	#endregion
}
