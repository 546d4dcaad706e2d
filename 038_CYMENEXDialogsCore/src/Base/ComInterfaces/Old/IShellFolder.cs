/*
 * Declares the shell folder COM interface, used to parse names into item ID lists, enumerate
 * children, bind to sub-objects, and read attributes or display names. Each method is marked
 * PreserveSig, so failures come back as HRESULT ints rather than exceptions. Pointer results are
 * returned as raw IntPtr values. The declaration order fixes the vtable slots, so members must not
 * be reordered or removed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.Base.Enums;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    // http://msdn.microsoft.com/en-us/library/bb775075(v=vs.85).aspx
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214E6-0000-0000-C000-000000000046")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter",
        Justification = "Reviewed. Suppression is OK here.")]
    internal interface IShellFolder
    {
        /// <summary>
        /// The parsed ID list comes back through ppidl and the consumed character count through
        /// pchEaten. pdwAttributes is passed by ref, so the caller's value goes in and the result
        /// is written back to the same variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ParseDisplayName(
            IntPtr hwnd,
            IntPtr pbc,
            string pszDisplayName,
            out ulong pchEaten,
            out IntPtr ppidl,
            ref ulong pdwAttributes);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int EnumObjects(IntPtr hwnd, SHCONTF grfFlags, [Out] out IEnumIDList ppenumIDList);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int BindToObject(IntPtr pidl, IntPtr pbc, [In] ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int BindToStorage(IntPtr pidl, IntPtr pbc, [In] ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CreateViewObject(IntPtr hwndOwner, [In] ref Guid riid, out IntPtr ppv);

        /// <summary>
        /// cidl is the number of entries in apidl, which is marshalled as a native array. rgfInOut
        /// is both the requested mask on input and the result on output.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetAttributesOf(
            uint cidl,
            [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl,
            ref SFGAO
                rgfInOut);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetUIObjectOf(
            IntPtr hwndOwner,
            uint cidl,
            [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl,
            [In] ref Guid riid,
            ref uint rgfReserved,
            out IntPtr ppv);

        /// <summary>
        /// pName is returned as a raw pointer with no string marshalling, so turning it into text
        /// is left to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDisplayNameOf(IntPtr pidl, SHGDNF uFlags, out IntPtr pName);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetNameOf(
            IntPtr hwnd,
            IntPtr pidl,
            string pszName,
            SHGDNF uFlags,
            out IntPtr ppidlOut);
    }
}
