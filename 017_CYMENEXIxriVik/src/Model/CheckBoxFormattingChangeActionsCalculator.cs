/*
 * Maps each kind of check box formatting change to the set of document model change actions that
 * change requires, using a lookup table built once when the class is first used.
 * CalculateChangeActions is the only public entry. The Core setter methods in CheckBoxProperties
 * call it to report what must be refreshed.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Model {
	#region CheckBoxFormattingChangeActionsCalculator
	public static class CheckBoxFormattingChangeActionsCalculator {
		#region CheckBoxFormattingChangeActionsTable
		internal class CheckBoxFormattingChangeActionsTable : Dictionary<CheckBoxFormattingChangeType, DocumentModelChangeActions> {
		}
		#endregion
		/// <summary>
		/// Looks the change up in the prebuilt table. A value that was not added in
		/// CreateCheckBoxFormattingChangeActionsTable makes the Dictionary indexer throw
		/// KeyNotFoundException instead of returning None.
		/// </summary>
		public static DocumentModelChangeActions CalculateChangeActions(CheckBoxFormattingChangeType change) {
			return checkBoxFormattingChangeActionsTable[change];
		}
		internal static readonly CheckBoxFormattingChangeActionsTable checkBoxFormattingChangeActionsTable = CreateCheckBoxFormattingChangeActionsTable();
		/// <summary>
		/// Add throws on a repeated key, so each change type can appear only once. CheckBoxState
		/// and DefaultState changes redraw and reset only the selection layout and ruler. Size,
		/// SizeMode and BatchUpdate also reset the primary and secondary layout.
		/// </summary>
		internal static CheckBoxFormattingChangeActionsTable CreateCheckBoxFormattingChangeActionsTable() {
			CheckBoxFormattingChangeActionsTable result = new CheckBoxFormattingChangeActionsTable();
			result.Add(CheckBoxFormattingChangeType.None, DocumentModelChangeActions.None);
			result.Add(CheckBoxFormattingChangeType.CheckBoxState, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(CheckBoxFormattingChangeType.DefaultState, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(CheckBoxFormattingChangeType.Size, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(CheckBoxFormattingChangeType.SizeMode, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(CheckBoxFormattingChangeType.BatchUpdate, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			return result;
		}
	}
	#endregion
}
