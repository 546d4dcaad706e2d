/*
 * Interface extending IProgress with one call reporting an int result for an item given by index
 * and index type.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000600210000")]
    public interface IArchiveExtractCallbackMessage : IProgress
    {
        HRESULT ReportExtractResult(
            uint indexType,
            uint index,
            int opRes
            );
    }
}
