/*
 * Pairs a drawing object and its box with settable anchor points used for printing.
 */
using CYMENEX.SyvoRia.TileLayout;
namespace CYMENEX.SyvoRia.Model {
	public interface IDrawingActualPrintInfo {
		IDrawingObject DrawingObject { get; }
		AnchorPointPair AnchorPoints { get; set; }
		IDrawingBox DrawingBox { get; }
	}
}
