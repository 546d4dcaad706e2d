/*
 * Interface fetching an input stream per index along with a notifyOp code, and reporting an
 * operation for an index of a given type.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600830000")]
    public interface IArchiveUpdateCallbackFile : IUnknown
    {
        HRESULT GetStream2(
                uint index,
                out IntPtr inStream,
                uint notifyOp);

        HRESULT ReportOperation(
                uint indexType,
                uint index,
                uint notifyOp);
    }
}
