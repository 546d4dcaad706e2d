using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IPersist interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0000010C-0000-0000-C000-000000000046")]
interface IPersist
{
    /// <summary>
    /// Without PreserveSig a failing HRESULT is thrown; the int return value is only seen on
    /// success.
    /// </summary>
    int GetClassID(out Guid pClassID);
}
