/*
 * Writes inline Doc content from model runs: pictures, which also receive the picture, drawing
 * objects, and OLE objects.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Doc {
    #region IDocInlineObjectExporter
    interface IDocInlineObjectExporter {
        void WriteInlinePicture(DrawingObjectContainerRun run, ModelPicture picture);
        void WriteInlineDrawingObject(DrawingObjectRun run);
        void WriteInlineOleObject(DrawingObjectContainerRun run);
    }
    #endregion
}
