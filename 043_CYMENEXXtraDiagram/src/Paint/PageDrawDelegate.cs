/*
 * Callback that draws a diagram page from its paint arguments within the given integer bounds.
 */
namespace CYMENEX.XtraDiagram.Paint
{
    public delegate void PageDrawDelegate(DiagramPageObjectInfoArgs drawArgs, System.Drawing.Rectangle bounds);
}
