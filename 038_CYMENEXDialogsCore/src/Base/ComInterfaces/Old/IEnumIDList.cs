/*
 * Declares the shell enumerator that hands out item ID lists call by call, with HRESULTs returned
 * as integers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    [ComImport]
    [Guid("000214F2-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumIDList
    {
        /// <summary>
        /// rgelt receives a single pointer, so each call takes one item; pceltFetched reports how
        /// many came back, which is zero at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Next(uint celt, out IntPtr rgelt, out uint pceltFetched);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Skip(uint celt);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Reset();


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Clone(out IEnumIDList ppenum);
    }
}
