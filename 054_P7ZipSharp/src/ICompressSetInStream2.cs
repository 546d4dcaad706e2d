/*
 * Indexed variant of ICompressSetInStream: input streams are attached and released per
 * streamIndex.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400370000")]
    public interface ICompressSetInStream2 : IUnknown
    {
        HRESULT SetInStream2(
                uint streamIndex,
                IntPtr inStream);

        HRESULT ReleaseInStream2(
                uint streamIndex);
    }
}
