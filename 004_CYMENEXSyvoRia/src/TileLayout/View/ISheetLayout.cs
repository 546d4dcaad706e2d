/*
 * Declares a view sheet layout that extends IDocumentLayout with its sheet, group and header
 * pages, scroll info, pane lookup by point, pane index, and Dispose.
 */
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout.View {
	public interface ISheetLayout : IDocumentLayout {
		InternalSheetBase Sheet { get; }

		GroupItemsPage Groups { get; }
		HeaderPage Headers { get; }
		IScrollInfo ScrollInfo { get; }

		Pane GetPane(System.Drawing.Point point);
		int IndexOf(Pane pane);
		void Dispose();
	}
}
