using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Member order sets vtable slots.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000600A00000")]
    public interface IOutArchive : IUnknown
    {
        /// <summary>
        /// outStream is an ISequentialOutStream pointer, updateCallback an IArchiveUpdateCallback pointer.
        /// </summary>
        HRESULT UpdateItems(IntPtr outStream, uint numItems, IntPtr updateCallback);
        HRESULT GetFileTimeType(out uint type);
    }
}
