/*
 * Exposes what Doc drawing object export works with: the current content state, the Office Art
 * content, the shape address and text box exporters, and a rule id calculation.
 */
using CYMENEX.IxriVik.Import.Doc;

namespace CYMENEX.IxriVik.Export.Doc {
    #region IDocDrawingObjectsExporter
    public interface IDocDrawingObjectsExporter {
        DocContentState State { get; }
        OfficeArtContent OfficeArtContent { get; }
        FileShapeAddressesExporter ShapeAddressesExporter { get; }
        TextBoxesExporter TextBoxesExporter { get; }
        int CalcRuleId();
    }
    #endregion
}
