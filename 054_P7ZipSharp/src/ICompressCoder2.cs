/*
 * Multi-stream coder interface: Code takes arrays of input streams and sizes and of output streams
 * and sizes, each side with a uint count, plus a progress pointer.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400180000")]
    public interface ICompressCoder2 : IUnknown
    {
        HRESULT Code
        (
            IntPtr[] inStreams,
            IntPtr[] inSizes,
            uint numInStreams,
            IntPtr[] outStreams,
            IntPtr[] outSizes,
            uint numOutStreams,
            IntPtr progress
        );
    }
}
