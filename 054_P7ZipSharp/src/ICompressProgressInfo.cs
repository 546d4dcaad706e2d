/*
 * Progress interface whose SetRatioInfo passes input and output sizes as raw pointers.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400040000")]
    public interface ICompressProgressInfo : IUnknown
    {
        HRESULT SetRatioInfo
        (
                IntPtr inSize,
                IntPtr outSize
        );
    }
}
