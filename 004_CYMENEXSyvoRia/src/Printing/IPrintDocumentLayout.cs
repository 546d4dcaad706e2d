/*
 * Declares two printing contracts. IPrintDocumentLayout exposes the document model and a custom
 * font cache and can be reset. It also passes a visitor over a printing system, a chartsheet with
 * its index, or a worksheet with its index. IFontMetricsProvider returns font metrics for a font,
 * an integer font key and a graphics unit.
 */
namespace CYMENEX.SyvoRia.Printing {
	using CYMENEX.Drawing;
	using CYMENEX.XtraPrinting;
	using CYMENEX.Office;
	using CYMENEX.Office.Drawing;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Layout;
	using CYMENEX.SyvoRia.PrintLayoutEngine;
	using CYMENEX.SyvoRia.TileLayout.Print;
	using CYMENEX.Utils.Svg;

	#region IPrintDocumentLayout

	public interface IPrintDocumentLayout {
		DocumentModel DocumentModel { get; }
		FontCache CustomFontCache { get; }
		void Reset();
		void Visit(PrintingSystemBase printingSystem, IPrintLayoutVisitor visitor);
		void Visit(Chartsheet chartsheet, int index, IPrintLayoutVisitor visitor);
		void Visit(Worksheet sheet, int index, IPrintLayoutVisitor visitor);
	}

	#endregion

	#region IFontMetricsProvider

	public interface IFontMetricsProvider {
		CYMENEX.Drawing.TextFormatter.FontMetrics GetMetrics(DXFont font, int fontKey, DXGraphicsUnit unit);
	}

	#endregion
}
