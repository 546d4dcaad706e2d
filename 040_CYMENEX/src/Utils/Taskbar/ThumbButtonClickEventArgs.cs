/*
 * Carries a clicked thumbnail button and a handle, which only the constructor sets and which are
 * read-only afterward.
 */
using System;

namespace CYMENEX.Utils.Taskbar
{
    public class ThumbButtonClickEventArgs : EventArgs
    {
        public ThumbButtonClickEventArgs(IntPtr handle, ThumbnailButton button)
        {
            ThumbButton = button;
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
        public ThumbnailButton ThumbButton { get; private set; }
    }
}
