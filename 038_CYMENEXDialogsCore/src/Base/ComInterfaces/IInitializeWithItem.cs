/*
 * Initializes a handler from a shell item. Without PreserveSig, a failing HRESULT from Initialize
 * is thrown as an exception instead of being returned.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IInitializeWithItem interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("7F73BE3F-FB79-493C-A6C7-7EE14E245841")]
interface IInitializeWithItem
{
    void Initialize(
        IShellItem psi,
        uint grfMode);
}
