/*
 * Hasher interface with Init, Update over size bytes at a pointer, Final filling a digest array,
 * and GetDigestSize, the only one returning a value.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400C00000")]
    public interface IHasher : IUnknown
    {
        void Init();
        void Update(IntPtr data, uint size);
        void Final(byte[] digest);
        uint GetDigestSize();
    }
}
