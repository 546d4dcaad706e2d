/*
 * A pane-aware layout visitor that returns a T from each page or pane visit.
 */
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Layout {
    public interface IDocumentLayoutVisitorPaneT<T> {
        T Visit(DocumentLayout layout, Page page);
        T Visit(ISheetLayout layout, Pane pane);
    }
}
