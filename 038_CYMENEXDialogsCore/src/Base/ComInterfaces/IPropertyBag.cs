/*
 * Reads and writes named values as VARIANTs. Read also accepts an error log for reporting
 * problems, and both methods return their HRESULT instead of throwing.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IPropertyBag interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("55272A00-42CB-11CE-8135-00AA004BB851")]
interface IPropertyBag
{
    [PreserveSig]
    int Read(
        string pszPropName,
        out VARIANT pVar,
        IErrorLog pErrorLog);

    [PreserveSig]
    int Write(
        [MarshalAs(UnmanagedType.LPWStr)] string pszPropName,
        ref VARIANT pVar);
}
