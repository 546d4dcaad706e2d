using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Gives a stream over one item of an opened archive.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000600400000")]
    public interface IInArchiveGetStream : IUnknown
    {
        /// <summary>
        /// stream is an ISequentialInStream pointer, or null when the item has no stream.
        /// </summary>
        HRESULT GetStream(uint index, out IntPtr stream);
    }
}
