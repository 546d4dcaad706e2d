/*
 * Interface handing the decoder size bytes of property data at a raw pointer.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400220000")]
    public interface ICompressSetDecoderProperties2 : IUnknown
    {
        HRESULT SetDecoderProperties2
        (
                IntPtr data,
                uint size
        );
    }
}
