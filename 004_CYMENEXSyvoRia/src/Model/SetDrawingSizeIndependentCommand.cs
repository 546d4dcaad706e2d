/*
 * Sets a drawing's width and height from values in document layout units. The values are converted
 * to model units and applied through SetIndependentWidth and SetIndependentHeight.
 */
using CYMENEX.Office;
using CYMENEX.Utils;
using System.Drawing;
namespace CYMENEX.SyvoRia.Model {
	#region SetDrawingSizeIndependentCommand
	public class SetDrawingSizeIndependentCommand : SpreadsheetModelDrawingCommandBase {
		readonly int width;
		readonly int height;
		/// <summary>
		/// This overload unpacks the Size and forwards its width and height to the integer
		/// constructor.
		/// </summary>
		public SetDrawingSizeIndependentCommand(Worksheet worksheet, int drawingIndex, Size size, bool useCurrentContainer)
			: this(worksheet, drawingIndex, size.Width, size.Height, useCurrentContainer) {
		}
		public SetDrawingSizeIndependentCommand(Worksheet worksheet, int drawingIndex, int width, int height, bool useCurrentContainer)
			: base(worksheet, drawingIndex, useCurrentContainer) {
			// Zero is accepted for both dimensions; only negative values are rejected.
			Guard.ArgumentNonNegative(width, "width");
			Guard.ArgumentNonNegative(height, "height");
			this.width = width;
			this.height = height;
		}
		protected internal override void ExecuteCore() {
			DocumentModelUnitToLayoutUnitConverter unitConverter = DocumentModel.ToDocumentLayoutUnitConverter;
			IDrawingObject drawingObject = GetDrawingObject();
			// Width and height are converted and set separately, with width applied first.
			drawingObject.SetIndependentWidth(unitConverter.ToModelUnits(width));
			drawingObject.SetIndependentHeight(unitConverter.ToModelUnits(height));
		}
	}
	#endregion
}
