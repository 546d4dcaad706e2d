/*
 * Declares the native Dwrite.dll entry point that creates a DirectWrite factory.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// native win32 static methods
    /// </summary>
    public class DWriteNativeMethods
    {
        /// <summary>
        /// PreserveSig = false makes a failing HRESULT throw an exception, so a successful call
        /// always returns the factory through the out parameter.
        /// </summary>
        [DllImport("Dwrite.dll", PreserveSig = false)]
        [SecurityCritical, SuppressUnmanagedCodeSecurity]
        internal static extern void DWriteCreateFactory([In]DWriteFactoryType factoryType, [In, MarshalAs(UnmanagedType.LPStruct)] Guid iid, out IDWriteFactory factory);

    }
  
}
