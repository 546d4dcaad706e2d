/*
 * Declares a print-layout visitor and an internal delegate for drawing text.
 */
namespace CYMENEX.SyvoRia.Printing {
	using System.Drawing;
	using System.Drawing.Imaging;
	using CYMENEX.Drawing;
	using CYMENEX.Office;
	using CYMENEX.Utils;
	using CYMENEX.XtraPrinting;
	using CYMENEX.SyvoRia.Layout;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.TileLayout.Print;
	using CYMENEX.SyvoRia.PrintLayoutEngine;
	using CYMENEX.Charts.Model;
	using CYMENEX.Utils.Svg;
	using CYMENEX.SyvoRia.Model.Implementation;
	using CYMENEX.Metafile;

	#region IPrintLayoutVisitor

	/// <summary>
	/// Each target (a printing system, a chartsheet with its index, or a worksheet with its index)
	/// has two overloads, one for each DocumentLayout type: the TileLayout.Print one and the
	/// PrintLayoutEngine one. The static type of the layout argument selects which overload runs.
	/// </summary>
	public interface IPrintLayoutVisitor {
		void Visit(PrintingSystemBase printingSystem, CYMENEX.SyvoRia.TileLayout.Print.DocumentLayout layout);
		void Visit(PrintingSystemBase printingSystem, CYMENEX.SyvoRia.PrintLayoutEngine.DocumentLayout layout);
		void Visit(Chartsheet chartsheet, int index, CYMENEX.SyvoRia.TileLayout.Print.DocumentLayout layout);
		void Visit(Chartsheet chartsheet, int index, CYMENEX.SyvoRia.PrintLayoutEngine.DocumentLayout layout);
		void Visit(Worksheet sheet, int index, CYMENEX.SyvoRia.TileLayout.Print.DocumentLayout layout);
		void Visit(Worksheet sheet, int index, CYMENEX.SyvoRia.PrintLayoutEngine.DocumentLayout layout);
	}

	#endregion


	#region DrawText -- internal
	/// <summary>
	/// Receives the graphics target, client rectangle, string format and brush needed to draw text
	/// into that rectangle.
	/// </summary>
	internal delegate void DrawText(IGraphics gr, RectangleF clientRectangle, DXStringFormat sf, DXBrush brush);
	#endregion
}
