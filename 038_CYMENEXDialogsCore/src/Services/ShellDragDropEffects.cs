/*
 * Drop effects as bit flags; Copy | Link is 0x5.
 */
using System;

namespace CYMENEX.Dialogs.Core.Services
{
    [Flags]
    public enum ShellDragDropEffects
    {
        None = 0x00000000,

        Copy = 0x00000001,

        Move = 0x00000002,

        Link = 0x00000004,
    }
}
