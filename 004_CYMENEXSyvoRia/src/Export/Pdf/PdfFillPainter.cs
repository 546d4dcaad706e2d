/*
 * Draws cell fills for PDF export through the base print fill painter, skipping fills whose bounds
 * are empty.
 */
namespace CYMENEX.SyvoRia.Export.Pdf {
	using System.Drawing;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Drawing;
	using CYMENEX.DataAccess.Native;
	using CYMENEX.Utils;
	using CYMENEX.Office.Internal;
	using CYMENEX.SyvoRia.Layout;
	using CYMENEX.SyvoRia.Model.Internal.Drawing;
	using CYMENEX.SyvoRia.TileLayout;
	public class PdfFillPainter : PrintFillPainter {
		public PdfFillPainter(IExportGraphics graphics, DocumentModel documentModel)
			: base(graphics, documentModel) {
		}
		public override void Draw(Rectangle fillBounds, LayoutCellFill fill) {
			// An empty rectangle means there is no area to draw, so DrawCore is not called.
			if(fillBounds == Rectangle.Empty)
				return;
			DrawCore(fillBounds, fill);
		}
	}
}
