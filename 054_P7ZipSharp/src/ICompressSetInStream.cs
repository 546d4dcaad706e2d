/*
 * Interface attaching an input stream pointer, with a paired argument-free release call.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400310000")]
    public interface ICompressSetInStream : IUnknown
    {
        HRESULT SetInStream(IntPtr inStream);
        HRESULT ReleaseInStream();
    }
}
