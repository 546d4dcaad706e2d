/*
 * Declares the extended shell item COM interface. It repeats the five IShellItem methods first so
 * the vtable slots line up, then adds property store access and typed property getters keyed by
 * PropertyKey. FILETIME is aliased to the project's own structure instead of the ComTypes one
 * brought in by the same using block, so GetFileTime fills that type. All methods return HRESULT
 * ints through PreserveSig.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.PropertiesSystem;
using FILETIME = CYMENEX.Dialogs.Core.Base.Structures.FILETIME;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    // http://msdn.microsoft.com/en-us/library/bb761125(v=VS.85).aspx
    [ComImport,
     Guid("7e9fb0d3-919f-4307-ab2e-9b1860310c93"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter",
        Justification = "Reviewed. Suppression is OK here.")]
    internal interface IShellItem2
    {
        // IShellItem
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int BindToHandler(IntPtr pbc, ref Guid bhid, ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetParent(out IShellItem ppsi);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDisplayName(
            SIGDN sigdnName,
            [MarshalAs(UnmanagedType.LPWStr)] out string ppszName);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetAttributes(SFGAO sfgaoMask, out SFGAO psfgaoAttribs);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Compare(IShellItem2 psi, SICHINTF hint, ref int piOrder);

        // IShellItem2
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPropertyStore(GETPROPERTYSTOREFLAGS flags, ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPropertyStoreWithCreateObject(GETPROPERTYSTOREFLAGS flags,
            IntPtr punkCreateObject, ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPropertyStoreForKeys(
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] PropertyKey[] rgKeys, uint cKeys,
            GETPROPERTYSTOREFLAGS flags, ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPropertyDescriptionList(ref PropertyKey keyType, ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Update(IBindCtx pbc);

        /// <summary>
        /// GetProperty returns the general PROPVARIANT. The getters that follow take the same kind
        /// of key but each return a single primitive type, which spares the caller PROPVARIANT
        /// handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetProperty(ref PropertyKey key, out PROPVARIANT ppropvar);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetCLSID(ref PropertyKey key, out Guid pclsid);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetFileTime(ref PropertyKey key, out FILETIME pft);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetInt32(ref PropertyKey key, out int pi);

        /// <summary>
        /// The result is marshalled as a wide string and copied into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetString(ref PropertyKey key, [MarshalAs(UnmanagedType.LPWStr)] out string ppsz);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetUInt32(ref PropertyKey key, out uint pui);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetUInt64(ref PropertyKey key, out ulong pull);

        /// <summary>
        /// pf uses default bool interop marshalling, a 4-byte Win32 BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetBool(ref PropertyKey key, out bool pf);
    }
}
