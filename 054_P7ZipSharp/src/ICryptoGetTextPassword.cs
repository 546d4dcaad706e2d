/*
 * Interface returning a password as a raw pointer through an out parameter.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000500100000")]
    public interface ICryptoGetTextPassword : IUnknown
    {
        HRESULT CryptoGetTextPassword(out IntPtr password);
    }
}
