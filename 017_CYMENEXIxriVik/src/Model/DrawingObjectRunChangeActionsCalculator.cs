/*
 * Maps a drawing object run change to the set of document model actions it requires, using a table
 * built once when the class is initialized. Inline and TextWrap require the same redraw plus
 * layout, selection and ruler resets, while None requires nothing.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Model {
	public static class DrawingObjectRunChangeActionsCalculator {
		#region Fields
		/// <summary>
		/// Filled by the static field initializer, so the table exists before
		/// CalculateChangeActions first runs.
		/// </summary>
		internal static readonly DrawingObjectRunChangeActionsCalculatorTable drawingObjectRunChangeActionsTable = CreateDrawingObjectPlacementChangeActionsTable();
		#endregion
		internal class DrawingObjectRunChangeActionsCalculatorTable : Dictionary<DrawingObjectRunChangeType, DocumentModelChangeActions> { }
		internal static DrawingObjectRunChangeActionsCalculatorTable CreateDrawingObjectPlacementChangeActionsTable() {
			DrawingObjectRunChangeActionsCalculatorTable result = new DrawingObjectRunChangeActionsCalculatorTable();
			result.Add(DrawingObjectRunChangeType.None, DocumentModelChangeActions.None);
			result.Add(DrawingObjectRunChangeType.Inline, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			result.Add(DrawingObjectRunChangeType.TextWrap, DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler);
			return result;
	 }
		#region Methods
		public static DocumentModelChangeActions CalculateChangeActions(DrawingObjectRunChangeType change) {
			// This uses the Dictionary indexer, so a change type other than None, Inline or
			// TextWrap throws KeyNotFoundException.
			return drawingObjectRunChangeActionsTable[change];
		}
		#endregion
	}
}
