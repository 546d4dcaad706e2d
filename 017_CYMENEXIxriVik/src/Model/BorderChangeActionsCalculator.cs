/*
 * Maps each kind of border change to the document model actions it triggers, through a static
 * lookup table built once when the class is first used; CalculateChangeActions is a plain lookup
 * into that table.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Model {
	#region BorderChangeActionsCalculator
	public static class BorderChangeActionsCalculator {
		/// <summary>
		/// Filled by the static field initializer, so every caller reads the same shared table.
		/// </summary>
		internal static readonly BorderChangeActionsTable borderChangeActionsTable = CreateBorderChangeActionsTable();
		internal static BorderChangeActionsTable CreateBorderChangeActionsTable() {
			BorderChangeActionsTable result = new BorderChangeActionsTable();
			result.Add(BorderChangeType.None, DocumentModelChangeActions.None);
			result.Add(BorderChangeType.Style, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
			// Color is the one real change that leaves primary layout alone, needing only a redraw
			// and a secondary layout reset; None triggers nothing, and every other listed change
			// resets both layouts.
			result.Add(BorderChangeType.Color, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSecondaryLayout);
			result.Add(BorderChangeType.Width, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
			result.Add(BorderChangeType.Offset, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
			result.Add(BorderChangeType.Frame, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
			result.Add(BorderChangeType.Shadow, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
			result.Add(BorderChangeType.BatchUpdate, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
			result.Add(BorderChangeType.ColorIndex, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
			return result;
		}
		public static DocumentModelChangeActions CalculateChangeActions(BorderChangeType change)
		{
			// Uses the Dictionary indexer, so a BorderChangeType with no entry in the table throws
			// KeyNotFoundException instead of yielding None.
			return borderChangeActionsTable[change];
		}
		/// <summary>
		/// Adds no members of its own; it is a Dictionary keyed by change type.
		/// </summary>
		internal class BorderChangeActionsTable : Dictionary<BorderChangeType, DocumentModelChangeActions> { }
	}
	#endregion
}
