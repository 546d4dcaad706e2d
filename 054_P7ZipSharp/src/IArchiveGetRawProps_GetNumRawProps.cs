/*
 * Delegate form of GetNumRawProps; the count comes back through numProps.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IArchiveGetRawProps_GetNumRawProps(
        IntPtr archiveGetRawProps,
        out uint numProps
        );
}
