/*
 * Filter interface: Init returns an HRESULT, while Filter handles size bytes at data and returns a
 * plain uint.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400400000")]
    public interface ICompressFilter : IUnknown
    {
        HRESULT Init();
        uint Filter
        (
            IntPtr data,
            uint size
        );
    }
}
