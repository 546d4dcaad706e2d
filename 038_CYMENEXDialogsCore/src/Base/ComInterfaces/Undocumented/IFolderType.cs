/*
 * Declares a single-method COM interface that reports a folder type as a Guid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Undocumented
{
    [ComImport,
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
     Guid("053B4A86-0DC9-40A3-B7ED-BC6A2E951F48")]
    internal interface IFolderType
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetFolderType(out Guid pTypeId);
    }
}
