/*
 * Moves a drawing by an offset, given either in screen pixels or in document layout units. Each
 * command converts its offsets to model units and then calls MoveOnDrag with the drawing's current
 * rotation angle. The drawing is located through the base class using the drawing index and the
 * useCurrentContainer flag.
 */
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model {
	#region MoveDrawingInPixelCommand
	public class MoveDrawingInPixelCommand : SpreadsheetModelDrawingCommandBase {
		readonly int offsetX;
		readonly int offsetY;
		public MoveDrawingInPixelCommand(Worksheet worksheet, int drawingIndex, int offsetX, int offsetY, bool useCurrentContainer)
			: base(worksheet, drawingIndex, useCurrentContainer) {
			this.offsetX = offsetX;
			this.offsetY = offsetY;
		}
		protected internal override void ExecuteCore() {
			DocumentModelUnitConverter unitConverter = DocumentModel.UnitConverter;
			// The X and Y pixel offsets are converted with separate horizontal and vertical screen
			// DPI values, so a non-square DPI gives different model distances for equal pixel
			// counts.
			int offsetXModelUnits = unitConverter.PixelsToModelUnits(offsetX, unitConverter.ScreenDpiX);
			int offsetYModelUnits = unitConverter.PixelsToModelUnits(offsetY, unitConverter.ScreenDpiY);
			IDrawingObject drawingObject = GetDrawingObject();
			// MoveOnDrag receives the Y offset before the X offset.
			drawingObject.MoveOnDrag(drawingObject.GetRotationAngleInDegrees(), offsetYModelUnits, offsetXModelUnits);
		}
	}
	#endregion
	#region MoveDrawingInLayoutUnitsCommand
	public class MoveDrawingInLayoutUnitsCommand : SpreadsheetModelDrawingCommandBase {
		readonly int offsetX;
		readonly int offsetY;
		public MoveDrawingInLayoutUnitsCommand(Worksheet worksheet, int drawingIndex, int offsetX, int offsetY, bool useCurrentContainer)
			: base(worksheet, drawingIndex, useCurrentContainer) {
			this.offsetX = offsetX;
			this.offsetY = offsetY;
		}
		protected internal override void ExecuteCore() {
			DocumentModelUnitToLayoutUnitConverter unitConverter = DocumentModel.ToDocumentLayoutUnitConverter;
			// Layout units are converted with one converter for both axes, with no DPI involved.
			int offsetXModelUnits = unitConverter.ToModelUnits(offsetX);
			int offsetYModelUnits = unitConverter.ToModelUnits(offsetY);
			IDrawingObject drawingObject = GetDrawingObject();
			drawingObject.MoveOnDrag(drawingObject.GetRotationAngleInDegrees(), offsetYModelUnits, offsetXModelUnits);
		}
	}
	#endregion
}
