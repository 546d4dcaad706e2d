/*
 * Callback that paints a shape's shadow from the item draw arguments into a graphics cache.
 */
using CYMENEX.XtraDiagram.Base;

namespace CYMENEX.XtraDiagram.Paint
{
    public delegate void ShapeShadowDrawDelegate(DiagramItemDrawArgs drawArgs, CYMENEX.Utils.Drawing.GraphicsCache cache);
}
