/*
 * Lists the contexts a diagram can be drawn in, from the on-screen canvas to printing and image or
 * PDF export.
 */
namespace CYMENEX.XtraDiagram
{
    public enum DiagramDrawingContext { Canvas, Toolbox, DragPreview, Print, ExportToImage, ExportToPdf, Detached }
}
