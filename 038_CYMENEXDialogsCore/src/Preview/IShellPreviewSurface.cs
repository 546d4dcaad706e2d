/*
 * Window a preview draws into: handle, client area, colors, Refresh and a display state. Resize
 * and Disposed events let a handler follow the window.
 */
using System;
using System.Drawing;

namespace CYMENEX.Dialogs.Core.Preview
{
    public interface IShellPreviewSurface
    {
        IntPtr GetHandle();

        Rectangle GetClientRectangle();

        Color GetBackgroundColor();

        Color GetTextColor();

        void Refresh();

        void SetState(PreviewState state);

        event EventHandler Resize;

        event EventHandler Disposed;
    }
}
