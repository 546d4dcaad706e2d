/*
 * Declares the extended shell folder COM interface, which adds column and property detail queries
 * to the folder operations. COM interop does not carry base interface methods into a derived
 * vtable. For that reason every IShellFolder method is repeated first, in the same order, followed
 * by the IShellFolder2 additions. All methods keep their HRESULT through PreserveSig, and
 * inserting or moving a member would shift every later slot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.PropertiesSystem;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    // http://msdn.microsoft.com/en-us/library/bb761463(v=vs.85).aspx
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("93F2F68C-1D1B-11d3-A30E-00C04F79ABD1")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter",
        Justification = "Reviewed. Suppression is OK here.")]
    internal interface IShellFolder2
    {
        // IShellFolder
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ParseDisplayName(
            IntPtr hwnd,
            IntPtr pbc,
            string pszDisplayName,
            out ulong pchEaten,
            out IntPtr ppidl,
            ref ulong pdwAttributes);

        /// <summary>
        /// Unlike the IShellFolder declaration, this one has no [Out] attribute; the out keyword
        /// alone still returns the enumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int EnumObjects(IntPtr hwnd, SHCONTF grfFlags, out IEnumIDList ppenumIDList);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int BindToObject(IntPtr pidl, IntPtr pbc, [In] ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int BindToStorage(IntPtr pidl, IntPtr pbc, [In] ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CreateViewObject(IntPtr hwndOwner, [In] ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetAttributesOf(
            uint cidl,
            [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl,
            ref SFGAO rgfInOut);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetUIObjectOf(
            IntPtr hwndOwner,
            uint cidl,
            [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl,
            [In] ref Guid riid,
            ref uint rgfReserved,
            out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDisplayNameOf(IntPtr pidl, SHGDNF uFlags, out IntPtr pName);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetNameOf(
            IntPtr hwnd,
            IntPtr pidl,
            string pszName,
            SHGDNF uFlags,
            out IntPtr ppidlOut);

        // IShellFolder2

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDefaultSearchGUID(out Guid pguid);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int EnumSearches(out IEnumExtraSearch ppenum);

        /// <summary>
        /// dwRes is passed through unchanged, and two column indices come back: one for sorting and
        /// one for display.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDefaultColumn(uint dwRes, out uint pSort, out uint pDisplay);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDefaultColumnState(uint iColumn, out SHCOLSTATEF pcsFlags);

        /// <summary>
        /// The item is named by an ID list relative to this folder, and the property by a
        /// PropertyKey passed by ref for the native pointer; the value is filled into a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDetailsEx(IntPtr relativePidl, ref PropertyKey pscid, out VARIANT pv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDetailsOf(IntPtr relativePidl, uint iColumn, out SHELLDETAILS psd);

        /// <summary>
        /// Turns a column index, as used by GetDetailsOf and GetDefaultColumnState, into the
        /// PropertyKey that GetDetailsEx accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int MapColumnToSCID(uint iColumn, out PropertyKey pscid);
    }
}
