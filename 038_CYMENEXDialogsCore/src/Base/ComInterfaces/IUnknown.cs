/*
 * Declares the base COM interface, with HRESULT results kept as integers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces
{
    [ComImport]
    [Guid("00000000-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IUnknown
    {
        /// <summary>
        /// On success, res holds an interface pointer that has already been AddRef'd, so each one
        /// needs a matching Release.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int QueryInterface([In] ref Guid riid, ref IntPtr res);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int AddRef();


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Release();
    }
}
