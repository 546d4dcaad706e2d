/*
 * Maps form-field formatting change kinds to the document-model change actions they require, using
 * a dictionary filled once when the static field is initialized. CalculateChangeActions is a plain
 * indexer lookup into that table, so callers get the stored flag combination directly.
 */
using System.Collections.Generic;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model {
	#region FormFieldFormattingChangeActionsCalculator
	public static class FormFieldFormattingChangeActionsCalculator {
		#region FormFieldFormattingChangeActionsTable
		internal class FormFieldFormattingChangeActionsTable : Dictionary<FormFieldFormattingChangeType, DocumentModelChangeActions> {
		}
		#endregion
		#region static
		internal static readonly FormFieldFormattingChangeActionsTable formFieldFormattingChangeActionsTable = CreateFormFieldFormattingChangeActionsTable();
		/// <summary>
		/// Each kind is added once; Dictionary.Add throws ArgumentException on a repeated key, so
		/// adding a kind twice would make static initialization fail.
		/// </summary>
		internal static FormFieldFormattingChangeActionsTable CreateFormFieldFormattingChangeActionsTable() {
			FormFieldFormattingChangeActionsTable result = new FormFieldFormattingChangeActionsTable();
			result.Add(FormFieldFormattingChangeType.None, DocumentModelChangeActions.None);
			result.Add(FormFieldFormattingChangeType.Name, DocumentModelChangeActions.None);
			// Toggling Enabled redraws and resets primary and secondary layout, but leaves
			// selection layout and the ruler untouched.
			result.Add(FormFieldFormattingChangeType.Enabled, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout);
			// CalculateOnExit and BatchUpdate share the broadest set here, which adds selection
			// layout and ruler resets.
			result.Add(FormFieldFormattingChangeType.CalculateOnExit, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(FormFieldFormattingChangeType.HelpTextType, DocumentModelChangeActions.None);
			result.Add(FormFieldFormattingChangeType.HelpText, DocumentModelChangeActions.None);
			result.Add(FormFieldFormattingChangeType.StatusBarTextType, DocumentModelChangeActions.None);
			result.Add(FormFieldFormattingChangeType.StatusBarText, DocumentModelChangeActions.None);
			result.Add(FormFieldFormattingChangeType.EntryMacro, DocumentModelChangeActions.None);
			result.Add(FormFieldFormattingChangeType.ExitMacro, DocumentModelChangeActions.None);
			result.Add(FormFieldFormattingChangeType.BatchUpdate, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			return result;
		}
		public static DocumentModelChangeActions CalculateChangeActions(FormFieldFormattingChangeType change) {
			// A kind missing from the table makes the indexer throw KeyNotFoundException rather
			// than return None.
			return formFieldFormattingChangeActionsTable[change];
		}
		#endregion
	}
	#endregion
}
