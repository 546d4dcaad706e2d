/*
 * Tile control scroll bar that raises an event when the mouse is released.
 */
using System;

namespace CYMENEX.XtraEditors {
    public interface ITileControlScrollBar {
        event EventHandler MouseReleased;
    }
}
