using System;

namespace CYMENEX.Dialogs.Core.Base.Enums
{
    /// <summary>
    ///     Flags that determine how the association cache is searched. Also contains flags that determine the manner in which
    ///     friendly strings are or are not trimmed.
    /// </summary>
    [Flags]
    public enum AssocF
    {
        /// <summary>
        /// These are bit flags and can be combined. Zero means no options.
        /// </summary>
        None = 0,
        Init_NoRemapCLSID = 0x1,
        Init_ByExeName = 0x2,
        /// <summary>
        /// Open_ByExeName shares the value 0x2 with Init_ByExeName, so the two are
        /// indistinguishable at runtime.
        /// </summary>
        Open_ByExeName = 0x2,
        Init_DefaultToStar = 0x4,
        Init_DefaultToFolder = 0x8,
        NoUserSettings = 0x10,
        NoTruncate = 0x20,
        Verify = 0x40,
        RemapRunDll = 0x80,
        NoFixUps = 0x100,
        IgnoreBaseClass = 0x200,
        Init_IgnoreUnknown = 0x400,
        Init_FixedProgId = 0x800,
        IsProtocol = 0x1000,
        InitForFile = 0x2000
    }
}
