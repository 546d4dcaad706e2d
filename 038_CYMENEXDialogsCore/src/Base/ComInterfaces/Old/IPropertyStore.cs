/*
 * Declares a COM property store interface whose methods map, in declared order, onto the native
 * vtable slots. Every method returns its HRESULT as an int and does not throw.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.PropertiesSystem;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    // http://msdn.microsoft.com/en-us/library/bb761474(v=vs.85).aspx
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("886d8eeb-8cf2-4446-8d02-cdba1dbdcf99")]
    internal interface IPropertyStore
    {
        /// <summary>
        /// PreserveSig keeps the raw HRESULT, so callers must check for negative (failure) codes
        /// themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetCount([Out] out uint cProps);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetAt(uint iProp, out PropertyKey pkey);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetValue(ref PropertyKey key, [Out] out PROPVARIANT pv);

        /// <summary>
        /// SetValue takes both key and value by ref to match native pointer parameters; Commit is
        /// the separate, later step.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetValue(ref PropertyKey key, ref PROPVARIANT propvar);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Commit();
    }
}
