/*
 * A pane-aware layout visitor that takes an argument of type U and returns a T.
 */
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Layout {
    public interface IDocumentLayoutVisitorPane<T, U> {
        T Visit(DocumentLayout layout, Page page, U obj);
        T Visit(ISheetLayout layout, Pane pane, U obj);
    }
}
