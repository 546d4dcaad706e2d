using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// The hash methods a library offers.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000400C10000")]
    public interface IHashers : IUnknown
    {
        uint GetNumHashers();
        HRESULT GetHasherProp(uint index, uint propID, ref U2M_PROPVARIANT prop);
        /// <summary>
        /// hasher is an IHasher pointer.
        /// </summary>
        HRESULT CreateHasher(uint index, out IntPtr hasher);
    }
}
