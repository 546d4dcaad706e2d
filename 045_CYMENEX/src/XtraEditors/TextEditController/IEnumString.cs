/*
 * COM string enumerator: Next fetches up to celt strings, Skip passes over entries, Reset
 * restarts, and Clone yields a second enumerator.
 */
using System;
using System.Runtime.InteropServices;
namespace CYMENEX.XtraEditors.TextEditController
{
    [ComImport]
    [Guid("00000101-0000-0000-c000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumString
    {
        /// <summary>
        /// SizeParamIndex = 0 makes celt the array length, so rgelt must hold at least celt slots.
        /// </summary>
        [PreserveSig]
        int Next(int celt, [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 0)] string[] rgelt, ref long pceltFetched);
        [PreserveSig]
        int Skip(int celt);
        [PreserveSig]
        void Reset();
        [PreserveSig]
        void Clone(out IEnumString ppenum);
    }
}
