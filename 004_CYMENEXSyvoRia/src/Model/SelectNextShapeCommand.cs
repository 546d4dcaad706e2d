/*
 * Moves the drawing selection one step forward or backward through the worksheet's drawings,
 * wrapping around at either end. The base command takes the last entry of the selected indexes as
 * the active drawing. Subclasses compute the neighbour, and the selection is replaced by that
 * single index.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	#region SelectShapeCommandBase
	public abstract class SelectShapeCommandBase : SpreadsheetModelCommand {
		protected SelectShapeCommandBase(Worksheet worksheet)
			: base(worksheet) {
		}
		protected internal override void ExecuteCore() {
			SheetViewSelection selection = Worksheet.Selection;
			// If no drawing is selected, the command does nothing.
			if (!selection.IsDrawingSelected)
				return;
			List<int> selectedIndexes = selection.SelectedDrawingIndexes;
			int activeIndex = selectedIndexes[selectedIndexes.Count - 1];
			int lastIndex = Worksheet.DrawingObjects.Last.IndexInCollection;
			int newIndex = CalculateNewIndex(activeIndex, lastIndex);
			selection.SetSelectedDrawingIndex(newIndex);
		}
		protected abstract int CalculateNewIndex(int activeIndex, int lastIndex);
	}
	#endregion
	#region SelectNextShapeCommand
	public class SelectNextShapeCommand : SelectShapeCommandBase {
		public SelectNextShapeCommand(Worksheet worksheet)
			: base(worksheet) {
		}
		protected override int CalculateNewIndex(int activeIndex, int lastIndex) {
			// The index wraps forward. With a last index of 4, an active index of 4 becomes 0, and
			// an active index of 2 becomes 3.
			return (activeIndex == lastIndex) ? 0 : activeIndex + 1;
		}
	}
	#endregion
	#region SelectPreviousShapeCommand
	public class SelectPreviousShapeCommand : SelectShapeCommandBase {
		public SelectPreviousShapeCommand(Worksheet worksheet)
			: base(worksheet) {
		}
		protected override int CalculateNewIndex(int activeIndex, int lastIndex) {
			// The index wraps backward. An active index of 0 becomes the last index, and any other
			// index decreases by one.
			return (activeIndex == 0) ? lastIndex : activeIndex - 1;
		}
	}
	#endregion
}
