/*
 * Saves and loads an object's state through a COM stream. IsDirty keeps its HRESULT so that
 * S_FALSE stays visible. Load, Save and GetSizeMax throw an exception on failure.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IPersistStream interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000109-0000-0000-C000-000000000046")]
interface IPersistStream
{
    [PreserveSig]
    int GetClassID(out Guid pClassID);

    [PreserveSig]
    int IsDirty();

    void Load(IStream pstm);

    void Save(IStream pstm, bool fClearDirty);

    void GetSizeMax(ULARGE_INTEGER[] pcbSize);
}
