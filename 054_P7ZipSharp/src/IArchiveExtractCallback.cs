/*
 * Extraction callback interface: it hands out an output stream per item index and receives
 * preparation and result notices as int codes.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600200000")]
    public interface IArchiveExtractCallback : IProgress
    {
        HRESULT GetStream(
            uint index,
            out IntPtr outStream,
            int askExtractMode
            );
        HRESULT PrepareOperation(int askExtractMode);
        HRESULT SetOperationResult(int opRes);
    }
}
