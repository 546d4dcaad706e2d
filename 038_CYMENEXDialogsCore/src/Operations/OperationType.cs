/*
 * File operations as flags; Copy is zero, so it is the value with no bit set, and Move | Rename is
 * 0x05.
 */
using System;

namespace CYMENEX.Dialogs.Core.Operations
{
    [Flags]
    public enum OperationType
    {
        Copy = 0x00,

        Move = 0x01,

        CreateSubFolder = 0x02,

        Rename = 0x04,

        Delete = 0x08,

        DefaultAction = 0x10,
    }
}
