/*
 * Clears every drawing selection on the worksheet, resets the drawing container and then raises
 * the selection-changed notification.
 */
namespace CYMENEX.SyvoRia.Model {
	#region DeselectAllShapesCommand
	public class DeselectAllShapesCommand : SpreadsheetModelCommand {
		public DeselectAllShapesCommand(Worksheet worksheet)
			: base(worksheet) {
		}
		protected internal override void ExecuteCore() {
			SheetViewSelection selection = Worksheet.Selection;
			selection.ResetDrawingContainer();
			selection.ClearDrawingSelection();
			selection.RaiseSelectionChanged();
		}
	}
	#endregion
}
