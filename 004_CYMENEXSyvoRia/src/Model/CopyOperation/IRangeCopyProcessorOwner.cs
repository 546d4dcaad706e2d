/*
 * Extends the target range calculator owner by registering a drawing object against a cell range.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyProcessorOwner : ITargetRangeCalculatorOwner {
		void RegisterDrawingObject(CellRange range, IDrawingObject drawingObject);
	}
}
