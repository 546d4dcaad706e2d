using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// The root of every 7-Zip interface: the three first vtable slots.
    /// </summary>
    [Guid("00000000-0000-0000-C000-000000000046")]
    public interface IUnknown
    {
        /// <summary>
        /// outObject carries an added reference on success.
        /// </summary>
        HRESULT QueryInterface(ref Guid iid, out IntPtr outObject);
        uint AddRef();
        uint Release();
    }
}
