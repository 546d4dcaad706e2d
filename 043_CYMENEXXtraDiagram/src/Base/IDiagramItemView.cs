/*
 * Disposable view of a diagram item that draws into a graphics cache and answers hit tests at
 * floating-point points.
 */
using System;

namespace CYMENEX.XtraDiagram.Base
{
    public interface IDiagramItemView : IDisposable
    {

        void Draw(CYMENEX.Utils.Drawing.GraphicsCache cache, DiagramItemDrawArgs args);

        bool HitTest(System.Drawing.PointF pt);

    }
}
