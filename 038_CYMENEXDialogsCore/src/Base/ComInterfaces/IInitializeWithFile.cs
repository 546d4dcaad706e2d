/*
 * Initializes a handler from a file path, with grfMode holding STGM access-mode flags. The HRESULT
 * is returned, not thrown.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IInitializeWithFile interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("b7d14566-0509-4cce-a71f-0a554233bd9b")]
interface IInitializeWithFile
{
    [PreserveSig]
    int Initialize(
        string pszFilePath,
        uint grfMode);
}
