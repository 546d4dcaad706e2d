/*
 * Keeps the GDI+ measurement behaviour of its base strategy, but CreateDocumentPainter returns a
 * new EmptyPainter whatever surface it is given.
 */
using System.Drawing.Drawing2D;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Drawing {
	public class ServerGdiPlusMeasurementAndDrawingStrategy : GdiPlusMeasurementAndDrawingStrategyBase {
		public ServerGdiPlusMeasurementAndDrawingStrategy(DocumentModel documentModel) : base(documentModel) { }
		#region Method override
		public override Painter CreateDocumentPainter(IDrawingSurface surface) {
			return new EmptyPainter();
		}
		#endregion
	}
}
