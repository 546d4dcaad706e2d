/*
 * Declares the shell item array COM interface. It reaches a set of shell items by count and index,
 * by enumerator, or as a whole through a combined property store or attribute query. Every method
 * returns an HRESULT int through PreserveSig.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.PropertiesSystem;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    // http://msdn.microsoft.com/en-us/library/bb761119(v=VS.85).aspx
    [ComImport,
     Guid("b63ea76d-1f85-456f-a19c-48159efa858b"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter",
        Justification = "Reviewed. Suppression is OK here.")]
    internal interface IShellItemArray : IUnknown
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int BindToHandler(IntPtr pbc, ref Guid bhid,
            ref Guid riid, out IntPtr ppvOut);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPropertyStore(GETPROPERTYSTOREFLAGS flags, ref Guid riid, out IntPtr ppv);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPropertyDescriptionList(ref PropertyKey keyType, ref Guid riid, out IntPtr ppv);

        /// <summary>
        /// AttribFlags chooses how the attributes of the items are combined, and sfgaoMask limits
        /// which attribute bits are asked for.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetAttributes(SIATTRIBFLAGS AttribFlags, SFGAO sfgaoMask, out SFGAO psfgaoAttribs);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetCount(out uint pdwNumItems);

        /// <summary>
        /// dwIndex should be below the count from GetCount. Items come back typed as IShellItem,
        /// not IShellItem2.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetItemAt(uint dwIndex, out IShellItem ppsi);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int EnumItems(out IEnumShellItems ppenumShellItems);
    }
}
