/*
 * Interface passing an output size as a ulong by reference.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400340000")]
    public interface ICompressSetOutStreamSize : IUnknown
    {
        HRESULT SetOutStreamSize(ref ulong outSize);
    }
}
