/*
 * A layout visitor that takes an argument of type U and returns a T.
 */
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Layout {
    public interface IDocumentLayoutVisitorTU<T, U> {
        T Visit(DocumentLayout layout, U obj);
        T Visit(ISheetLayout layout, U obj);
    }
}
