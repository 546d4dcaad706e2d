using System;

namespace CYMENEX.Dialogs.Core.Base.Enums
{
    /// <summary>
    /// Bit flags; NORMAL is zero, so it means that no other flag is set, not a separate bit.
    /// </summary>
    [Flags]
    internal enum CMF : uint
    {
        /// <summary>
        ///     Includes the default menu items and their accelerators.
        /// </summary>
        NORMAL = 0,

        /// <summary>
        ///     Specifies only the default menu item, if one exists.
        /// </summary>
        DEFAULTONLY = 0x00000001,

        VERBSONLY = 0x00000002,

        EXPLORE = 0x00000004,

        NOVERBS = 0x00000008,

        CANRENAME = 0x00000010,

        NODEFAULT = 0x00000020,

        INCLUDESTATIC = 0x00000040,

        ITEMMENU = 0x00000080,

        EXTENDEDVERBS = 0x00000100,

        DISABLEDVERBS = 0x00000200,

        /// <summary>
        ///     Reserved. Do not use.
        /// </summary>
        RESERVED = 0xffff0000
    }
}
