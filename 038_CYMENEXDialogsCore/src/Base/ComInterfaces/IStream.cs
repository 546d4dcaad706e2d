/*
 * Declares the COM stream interface for .NET callers. Every method keeps PreserveSig, so failures
 * come back as HRESULT integers that the caller must check rather than as exceptions. Offsets and
 * sizes travel in the LARGE_INTEGER and ULARGE_INTEGER wrappers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.Base.Structures;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces
{
    [ComImport]
    [Guid("0000000c-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IStream
    {
        /// <summary>
        /// SizeParamIndex = 1 makes cb the marshalled array length, and [Out] copies the filled
        /// bytes back. pcbRead can be smaller than cb when the end of the stream is reached.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Read([Out][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] pv, int cb, out int pcbRead);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Write([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] pv, int cb, out int pcbWritten);


        /// <summary>
        /// dwOrigin sets the base of the move: the start, the current position or the end.
        /// plibNewPosition receives the resulting absolute offset.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Seek(LARGE_INTEGER dlibMove, int dwOrigin, out ULARGE_INTEGER plibNewPosition);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetSize(ULARGE_INTEGER libNewSize);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CopyTo(IStream pstm, ULARGE_INTEGER cb, out ULARGE_INTEGER pcbRead, out ULARGE_INTEGER pcbWritten);



        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Commit(int grfCommitFlags);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Revert();


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int LockRegion(ULARGE_INTEGER libOffset, ULARGE_INTEGER cb, int dwLockType);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int UnlockRegion(ULARGE_INTEGER libOffset, ULARGE_INTEGER cb, int dwLockType);



        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Stat(out STATSTG pStatstg, int grfStatFlag);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Clone(out IStream ppstm);
    }
}
