using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Base of the extract and update callbacks.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000000050000")]
    public interface IProgress : IUnknown
    {
        HRESULT SetTotal(ulong total);
        /// <summary>
        /// completeValue points to a UInt64 and may be null.
        /// </summary>
        HRESULT SetCompleted(IntPtr completeValue);
    }
}
