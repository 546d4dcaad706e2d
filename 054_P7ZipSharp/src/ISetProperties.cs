using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// Sets handler properties such as compression level.
    /// </summary>
    [Guid("23170F69-40C1-278A-0000-000600030000")]
    public interface ISetProperties : IUnknown
    {
        HRESULT SetProperties([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] names, M2U_PROPVARIANT[] values, uint numProps);
    }
}
