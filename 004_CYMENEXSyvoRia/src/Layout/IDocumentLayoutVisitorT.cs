/*
 * A layout visitor that returns a T for a document or sheet layout.
 */
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Layout {
    public interface IDocumentLayoutVisitorT<T> {
        T Visit(DocumentLayout layout);
        T Visit(ISheetLayout layout);
    }
}
