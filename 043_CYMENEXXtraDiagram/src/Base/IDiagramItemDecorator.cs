/*
 * Contract for a decorator of a diagram item: Draw receives the graphics cache, the appearance, a
 * color-mapping function for fade-out, the item view, its size, the zoom factor, the custom-draw
 * mode and the drawing context.
 */
using System;

namespace CYMENEX.XtraDiagram.Base
{
    public interface IDiagramItemDecorator {
        void Draw(CYMENEX.Utils.Drawing.GraphicsCache cache, DiagramAppearanceObject appearance, System.Func<System.Drawing.Color, System.Drawing.Color> fadeOutAnimation, IDiagramItemView itemView, System.Drawing.SizeF size, float zoomFactor, CustomDrawItemMode drawMode, DiagramDrawingContext context);
    }
    
}
