/*
 * Initializes a shell folder object from a PIDL. GetClassID is redeclared first because imported
 * interfaces do not inherit their base vtable slots.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IPersistFolder interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214EA-0000-0000-C000-000000000046")]
interface IPersistFolder
{
    [PreserveSig]
    int GetClassID(out Guid pClassID);

    [PreserveSig]
    int Initialize(IntPtr pidl);
}
