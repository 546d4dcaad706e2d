/*
 * A layout visitor that receives each document layout with its page and each sheet layout with its
 * pane.
 */
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Layout {
    public interface IDocumentLayoutVisitorPane {
        void Visit(DocumentLayout layout, Page page);
        void Visit(ISheetLayout layout, Pane pane);
    }
}
