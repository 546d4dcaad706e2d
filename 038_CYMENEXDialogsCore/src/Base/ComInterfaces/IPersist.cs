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
    /// With PreserveSig the HRESULT is returned as the int value; a failing HRESULT is not
    /// thrown.
    /// </summary>
    [PreserveSig]
    int GetClassID(out Guid pClassID);
}
