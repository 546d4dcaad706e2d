/*
 * A visitor over document and sheet layouts that passes along one extra argument.
 */
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Layout {
    public interface IDocumentLayoutVisitor<T> {
        void Visit(DocumentLayout layout, T obj);
        void Visit(ISheetLayout layout, T obj);
    }
}
