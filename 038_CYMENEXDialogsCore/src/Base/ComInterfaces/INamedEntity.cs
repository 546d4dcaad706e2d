/*
 * Reads a named entity's value and default phrase as strings. With LPWStr out marshaling, the
 * runtime copies each native string and then frees its buffer.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   INamedEntity interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("ABDBD0B1-7D54-49fb-AB5C-BFF4130004CD")]
interface INamedEntity
{
    [PreserveSig]
    int GetValue(
        [MarshalAs(UnmanagedType.LPWStr)] out string ppszValue);

    [PreserveSig]
    int DefaultPhrase(
        [MarshalAs(UnmanagedType.LPWStr)] out string ppszPhrase);
}
