/*
 * Single-call coder interface: Code takes input and output stream pointers plus size and progress
 * pointers, all as raw IntPtr values.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400050000")]
    public interface ICompressCoder : IUnknown
    {
        HRESULT Code
        (
            IntPtr inStream,
            IntPtr outStream,
            IntPtr inSize,
            IntPtr outSize,
            IntPtr progress
        );
    }
}
