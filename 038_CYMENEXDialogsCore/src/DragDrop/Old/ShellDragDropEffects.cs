/*
 * Drop effects as bit flags in the Old namespace; Copy | Move is 0x3.
 */
using System;

namespace CYMENEX.Dialogs.Core.DragDrop.Old
{
    [Flags]
    internal enum ShellDragDropEffects
    {
        None = 0x00000000,

        Copy = 0x00000001,

        Move = 0x00000002,

        Link = 0x00000004,
    }
}
