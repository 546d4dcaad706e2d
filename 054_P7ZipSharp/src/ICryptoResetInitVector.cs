/*
 * Interface with one argument-free call resetting the init vector.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-0004008C0000")]
    public interface ICryptoResetInitVector : IUnknown
    {
        HRESULT ResetInitVector();
    }
}
