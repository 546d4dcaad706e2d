/*
 * Selects every drawing on the worksheet. It first resets the drawing container and clears any
 * existing drawing selection, then adds each drawing's collection index.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SelectAllShapesCommand
	public class SelectAllShapesCommand : SpreadsheetModelCommand {
		public SelectAllShapesCommand(Worksheet worksheet)
			: base(worksheet) {
		}
		protected internal override void ExecuteCore() {
			SheetViewSelection selection = Worksheet.Selection;
			selection.ResetDrawingContainer();
			selection.ClearDrawingSelection();
			SelectAllDrawings(selection);
		}
		void SelectAllDrawings(SheetViewSelection selection) {
			DrawingObjectsCollection drawingCollection = Worksheet.DrawingObjects;
			int drawingIndexesCount = drawingCollection.Count;
			// The index added is each drawing's IndexInCollection, not the loop counter.
			for (int i = 0; i < drawingIndexesCount; i++)
				selection.AddSelectedDrawingIndex(drawingCollection[i].IndexInCollection);
		}
	}
	#endregion
}
