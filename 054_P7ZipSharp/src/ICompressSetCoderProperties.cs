/*
 * Interface applying properties passed as an ID array, a U2M_PROPVARIANT array and a count
 * numProps.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400200000")]
    public interface ICompressSetCoderProperties : IUnknown
    {
        HRESULT SetCoderProperties(
            uint[] propIDs,
            U2M_PROPVARIANT[] props,
            uint numProps);
    }
}
