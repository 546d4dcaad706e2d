/*
 * Initializes a handler from a COM stream, with grfMode holding STGM access flags. The HRESULT is
 * returned as the int result instead of being thrown.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IInitializeWithStream interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("b824b49d-22ac-4161-ac8a-9916e8fa3f7f")]
interface IInitializeWithStream
{
    [PreserveSig]
    int Initialize(
        System.Runtime.InteropServices.ComTypes.IStream pstream,
        uint grfMode);
}
