/*
 * A resize hot zone: its bounds and whether it is a rectangle or an ellipse.
 */
using System;
using System.Drawing;

namespace CYMENEX.SyvoRia.Layout {
    public interface IResizeHotZone {
        Rectangle Bounds { get; }
        ResizeHotZoneType Type { get; }
    }
}
