/*
 * Delegate form of GetProp, with the object pointer first.
 */
using System;

namespace P7ZipSharp
{
    public delegate HRESULT IGetProp_GetProp(
        IntPtr getProp,
        uint propID,
        out U2M_PROPVARIANT value
        );
}
