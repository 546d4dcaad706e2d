/*
 * Maps each kind of floating-table position change to the document-model actions it requires. The
 * table is built once, by the static field initializer, before CalculateChangeActions first reads
 * it; after that, callers only look values up. Every kind other than None maps to the same five
 * flags: redraw, reset of the primary, secondary and selection layouts, and reset of the ruler.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model {
	public static class TableFloatingPositionChangeActionsCalculator {
		/// <summary>
		/// A named dictionary type, so the table can be stored and passed around under a single
		/// type.
		/// </summary>
		internal class TableFloatingPositionChangeActionsTable : Dictionary<TableFloatingPositionChangeType, DocumentModelChangeActions> {
		}
		/// <summary>
		/// Lists the thirteen change kinds one by one; Add throws on a repeated key, so a duplicate
		/// entry would make the class fail to initialize.
		/// </summary>
		internal static TableFloatingPositionChangeActionsTable CreateTableFloatingPositionChangeActionsTable() {
			TableFloatingPositionChangeActionsTable result = new TableFloatingPositionChangeActionsTable();
			// None requests no actions, so this kind of change causes no redraw or layout reset.
			result.Add(TableFloatingPositionChangeType.None, DocumentModelChangeActions.None);
			// The entries from here through TextWrapping share identical flags; changing the flags
			// for one kind means editing only its own line.
			result.Add(TableFloatingPositionChangeType.LeftFromText, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableFloatingPositionChangeType.RightFromText, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableFloatingPositionChangeType.TopFromText, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableFloatingPositionChangeType.BottomFromText, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableFloatingPositionChangeType.TableHorizontalPosition, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableFloatingPositionChangeType.TableVerticalPosition, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableFloatingPositionChangeType.HorizontalAlign, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableFloatingPositionChangeType.VerticalAlign, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableFloatingPositionChangeType.HorizontalAnchor, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableFloatingPositionChangeType.VerticalAnchor, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(TableFloatingPositionChangeType.TextWrapping, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			// BatchUpdate gets the same flags as the single changes, so a grouped update resets
			// just as much as any one change would.
			result.Add(TableFloatingPositionChangeType.BatchUpdate, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			return result;
		}
		/// <summary>
		/// Initialized once, on first use of the class; the dictionary is not rebuilt on later
		/// calls.
		/// </summary>
		internal static readonly TableFloatingPositionChangeActionsTable tableFloatingPositionChangeActionsTable = CreateTableFloatingPositionChangeActionsTable();
		/// <summary>
		/// Looks the kind up with the dictionary indexer, which throws KeyNotFoundException for a
		/// value the table doesn't list, such as an int cast outside these thirteen.
		/// </summary>
		public static DocumentModelChangeActions CalculateChangeActions(TableFloatingPositionChangeType change) {
			return tableFloatingPositionChangeActionsTable[change];
		}
	}
}
