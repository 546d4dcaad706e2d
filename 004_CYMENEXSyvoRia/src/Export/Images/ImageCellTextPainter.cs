/*
 * Paints cell text for image export exactly as the print painter does, except that hyperlink areas
 * are ignored.
 */
namespace CYMENEX.SyvoRia.Export.Images {
	using System.Drawing;
	using CYMENEX.SyvoRia.Export.Pdf;
	using CYMENEX.SyvoRia.Model;

	public class ImageCellTextPainter : PrintCellTextPainter {
		public ImageCellTextPainter(ImageGraphics graphics, bool blackAndWhiteMode)
			: base(graphics, blackAndWhiteMode) {
		}
		protected override void ExportUriAria(ModelHyperlink hyperlink, Rectangle bounds) {
		}
	}
}
