/*
 * Codec catalogue interface: callers get the method count, read each method's properties by index,
 * and create a decoder or encoder for an index and a requested interface GUID.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400600000")]
    public interface ICompressCodecsInfo : IUnknown
    {
        HRESULT GetNumMethods(out uint numMethods);
        HRESULT GetProperty(
                uint index,
                uint propID,
                out U2M_PROPVARIANT value);
        HRESULT CreateDecoder(
                uint index,
                ref Guid iid,
                out IntPtr decoder);
        HRESULT CreateEncoder(
                uint index,
                ref Guid iid,
                out IntPtr encoder);
    }
}
