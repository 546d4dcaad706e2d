/*
 * A visitor with one Visit overload each for document layouts and sheet layouts.
 */
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Layout {
    public interface IDocumentLayoutVisitor {
        void Visit(DocumentLayout layout);
        void Visit(ISheetLayout layout);
    }
}
