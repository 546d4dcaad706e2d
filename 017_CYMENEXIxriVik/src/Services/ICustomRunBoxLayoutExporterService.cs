/*
 * Exports custom run boxes to a painter or to a printing system as a VisualBrick, and converts
 * custom run objects to and from strings.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
using CYMENEX.XtraPrinting;
using CYMENEX.Office.Drawing;
namespace CYMENEX.IxriVik.Services {
	public interface ICustomRunBoxLayoutExporterService {
		void ExportCustomRunBox(PieceTable pieceTable, Painter painter, CustomRunBox box);
		/// <summary>
		/// This overload also takes the rectangle to draw in.
		/// </summary>
		void ExportCustomRunBox(PieceTable pieceTable, Painter painter, CustomRunBox box, System.Drawing.Rectangle drawingBounds);
		string CustomRunObjectToSting(ICustomRunObject customObject);
		ICustomRunObject CustomRunObjectFromString(string stringObj);
		VisualBrick ExportToPrintingSystem(PieceTable pieceTable, PrintingSystemBase ps, CustomRunBox box);
	}
}
