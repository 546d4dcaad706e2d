/*
 * Mouse buttons held during a drag, as bit flags.
 */
using System;

namespace CYMENEX.Dialogs.Core.DragDrop
{
    [Flags]
    public enum MouseButtons
    {
        None = 0,

        LeftButton = 0x1,

        RightButton = 0x2,

        /// <summary>
        /// 0x4 &lt;&lt; 2 is 0x10; the X buttons are 0x20 and 0x40.
        /// </summary>
        MiddleButton = 0x4 << 2,

        XButton1 = 0x1 << 5,

        XButton2 = 0x1 << 6,
    }
}
