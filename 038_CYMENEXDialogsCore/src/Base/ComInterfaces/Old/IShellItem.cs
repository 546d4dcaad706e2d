/*
 * Declares the basic shell item COM interface: binding to handlers, getting the parent, display
 * name and attributes, and comparing two items. Each call returns an HRESULT int because of
 * PreserveSig, and slot order follows declaration order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.Base.Enums;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    // http://msdn.microsoft.com/en-us/library/bb761082(v=VS.85).aspx
    [ComImport,
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
     Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter",
        Justification = "Reviewed. Suppression is OK here.")]
    internal interface IShellItem
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int BindToHandler(IntPtr pbc, ref Guid bhid, ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetParent(out IShellItem ppsi);

        /// <summary>
        /// ppszName is marshalled as a wide string, so the runtime copies the native text into a
        /// managed string on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDisplayName(
            SIGDN sigdnName,
            [MarshalAs(UnmanagedType.LPWStr)] out string ppszName);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetAttributes(SFGAO sfgaoMask, out SFGAO psfgaoAttribs);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Compare(IShellItem psi, SICHINTF hint, out int piOrder);
    }
}
