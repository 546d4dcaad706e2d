/*
 * Internal contract for types that expose a PropertyGridControl through one read-only property.
 */
namespace CYMENEX.XtraDiagram.Utils {
    interface IPropertyGridSurrogate {
        XtraVerticalGrid.PropertyGridControl PropertyGrid { get; }
    }
}
