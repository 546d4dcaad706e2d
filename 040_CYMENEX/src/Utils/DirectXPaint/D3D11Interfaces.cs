/*
 * Declares COM interop interfaces for a Direct3D blob and three Direct3D 11 objects: an
 * asynchronous query object, a blend state and a buffer. Each one starts with the shared
 * device-child slots (GetDevice and the private data methods) and then adds its own, so the order
 * of the declarations fixes which native function each call reaches. A blob's contents are read by
 * taking GetBufferPointer and copying GetBufferSize bytes from it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// Holds only the two slots after IUnknown that a caller needs to read a compiled or serialized
    /// byte buffer.
    /// </summary>
    [Guid("8BA5FB08-5195-40e2-AC58-0D989C3A0102"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [SecuritySafeCritical, SuppressUnmanagedCodeSecurity, CLSCompliant(false)]
    public interface ID3D10Blob 
    {
        [PreserveSig]
        IntPtr GetBufferPointer();
        /// <summary>
        /// Uses UIntPtr because the native size is pointer-sized, so it is 4 bytes in a 32-bit
        /// process and 8 in a 64-bit one.
        /// </summary>
        [PreserveSig]
        UIntPtr GetBufferSize();
    }


    /// <summary>
    /// Slot order is GetDevice, the three private data methods, then GetDataSize.
    /// </summary>
    [Guid("4b35d0cd-1e15-4258-9c98-1b1333f6dd3b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [SuppressUnmanagedCodeSecurity, SecurityCritical, CLSCompliant(false)]
    public interface ID3D11Asynchronous
    {
        [PreserveSig]
        void GetDevice(out ID3D11Device ppDevice);
        /// <summary>
        /// pDataSize is two-way: the caller passes the capacity of pData in, and the native side
        /// writes a size back.
        /// </summary>
        void GetPrivateData(
            [In] ref Guid guid,
            [In, Out] ref UInt32 pDataSize,
            [Out, MarshalAs(UnmanagedType.LPArray)] Byte[] pData
         );
        void SetPrivateData(
            [In] ref Guid guid,
            [In] UInt32 dataSize,
            [In, MarshalAs(UnmanagedType.LPArray)] Byte[] pData
        );
        /// <summary>
        /// The object is marshalled as an IUnknown pointer and stored under guid.
        /// </summary>
        void SetPrivateDataInterface(
            [In] ref Guid guid,
            [In, MarshalAs(UnmanagedType.IUnknown)] Object pData
        );
        /// <summary>
        /// Reports the number of bytes that the asynchronous operation's result takes up.
        /// </summary>
        [PreserveSig]
        UInt32 GetDataSize();
    }

    [Guid("75b68faa-347d-4159-8f45-a0640f01cd9a"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [SuppressUnmanagedCodeSecurity, SecurityCritical, CLSCompliant(false)]
    public interface ID3D11BlendState
    {
        [PreserveSig]
        void GetDevice(out ID3D11Device ppDevice);
        void GetPrivateData(
            [In] ref Guid guid,
            [In, Out] ref UInt32 pDataSize,
            [Out, MarshalAs(UnmanagedType.LPArray)] Byte[] pData
         );
        void SetPrivateData(
            [In] ref Guid guid,
            [In] UInt32 dataSize,
            [In, MarshalAs(UnmanagedType.LPArray)] Byte[] pData
        );
        void SetPrivateDataInterface(
            [In] ref Guid guid,
            [In, MarshalAs(UnmanagedType.IUnknown)] Object pData
        );
        [PreserveSig]
        void GetDesc(out IntPtr desc);
    }




    /// <summary>
    /// After the shared slots come the resource methods (GetType, SetEvictionPriority,
    /// GetEvictionPriority), and GetDesc comes last.
    /// </summary>
    [Guid("48570b85-d1ee-4fcd-a250-eb350722b037"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [SuppressUnmanagedCodeSecurity, SecurityCritical, CLSCompliant(false)]
    public interface ID3D11Buffer
    {
        [PreserveSig]
        void GetDevice(out ID3D11Device ppDevice);
        void GetPrivateData(
            [In] ref Guid guid,
            [In, Out] ref UInt32 pDataSize,
            [Out, MarshalAs(UnmanagedType.LPArray)] Byte[] pData
         );
        void SetPrivateData(
            [In] ref Guid guid,
            [In] UInt32 dataSize,
            [In, MarshalAs(UnmanagedType.LPArray)] Byte[] pData
        );
        void SetPrivateDataInterface(
            [In] ref Guid guid,
            [In, MarshalAs(UnmanagedType.IUnknown)] Object pData
        );
        [PreserveSig]
        void  GetType(out D3D11_RESOURCE_DIMENSION dimension );
        /// <summary>
        /// Only the priority value goes across, and PreserveSig calls the method with no HRESULT
        /// check.
        /// </summary>
        [PreserveSig]
        void  SetEvictionPriority( [In] UInt32 evictionPriority );
        [PreserveSig]
        UInt32 GetEvictionPriority();
        [PreserveSig]
        void GetDesc(out IntPtr desc);
    }
}
