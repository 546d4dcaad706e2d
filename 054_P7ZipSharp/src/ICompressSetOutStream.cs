/*
 * Interface attaching an output stream pointer, with a paired argument-free release call.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400320000")]
    public interface ICompressSetOutStream : IUnknown
    {
        HRESULT SetOutStream(IntPtr outStream);
        HRESULT ReleaseOutStream();
    }
}
