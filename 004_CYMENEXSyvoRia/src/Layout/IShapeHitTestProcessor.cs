/*
 * Hit testing for drawings: a service builds a disposable processor for a shape, a picture or a
 * group shape within given bounds, and the processor tests logical points against that drawing.
 */
using System;
using System.Drawing;
using CYMENEX.SyvoRia.Model;

#region CYMENEX.SyvoRia.HitTestProcessor 
namespace CYMENEX.SyvoRia.Layout {
    public interface IShapeHitTestProcessor : IDisposable {
        bool HitTest(Point logicalPoint);
    }
    public interface IShapeHitTestService {
        IShapeHitTestProcessor CreateHitTestProcessor(ModelShapeBase shape, Rectangle bounds);
        IShapeHitTestProcessor CreateHitTestProcessor(Picture picture, Rectangle bounds);
        IShapeHitTestProcessor CreateHitTestProcessor(GroupShape shape, Rectangle bounds);
    }
}
#endregion
