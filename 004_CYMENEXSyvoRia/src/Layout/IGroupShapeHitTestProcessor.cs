/*
 * Extends shape hit testing for groups: it maps a logical point to an inner drawing's index and an
 * index back to that drawing's bounds, and it must be disposed.
 */
using System;
using System.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public interface IGroupShapeHitTestProcessor : IShapeHitTestProcessor, IDisposable {
        int GetInnerDrawingIndex(Point logicalPoint);
        RectangleF GetInnerDrawingBounds(int index);
    }
}
