/*
 * Interface asking the coder to write its properties into a given output stream.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400230000")]
    public interface ICompressWriteCoderProperties : IUnknown
    {
        HRESULT WriteCoderProperties(
            IntPtr outStream);
    }
}
