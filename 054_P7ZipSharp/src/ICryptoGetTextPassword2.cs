/*
 * Interface returning a password pointer together with an int flag saying whether one is defined.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000500110000")]
    public interface ICryptoGetTextPassword2 : IUnknown
    {
        HRESULT CryptoGetTextPassword2(
                out int passwordIsDefined,
                out IntPtr password);
    }
}
