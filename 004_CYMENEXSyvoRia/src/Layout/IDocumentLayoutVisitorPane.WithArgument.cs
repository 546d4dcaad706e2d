/*
 * A visitor over a document layout with its page, or a sheet layout with its pane, plus an
 * argument.
 */
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Layout {
    public interface IDocumentLayoutVisitorPane<T> {
        void Visit(DocumentLayout layout, Page page, T obj);
        void Visit(ISheetLayout layout, Pane pane, T obj);
    }
}
