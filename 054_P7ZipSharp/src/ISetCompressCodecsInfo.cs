using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Hands a handler the codecs of other libraries.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000400610000")]
    public interface ISetCompressCodecsInfo : IUnknown
    {
        /// <summary>
        /// compressCodecsInfo is an ICompressCodecsInfo pointer.
        /// </summary>
        HRESULT SetCompressCodecsInfo(IntPtr compressCodecsInfo);
    }
}
