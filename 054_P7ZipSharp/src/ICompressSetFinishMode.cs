/*
 * Interface with one call passing a finish-mode value as uint.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400260000")]
    public interface ICompressSetFinishMode : IUnknown
    {
        HRESULT SetFinishMode(uint finishMode);
    }
}
