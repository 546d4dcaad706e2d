/*
 * Declares the interface a shell folder object uses to report its class ID and, in Initialize, to
 * receive its absolute location as an ID list pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    [ComImport]
    [Guid("000214EA-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPersistFolder
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetClassID(out Guid pClassID);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Initialize(IntPtr pidl);
    }
}
