/*
 * Standard COM status codes as unsigned values; S_OK and S_FALSE are both successes, while codes
 * with the top bit set are failures.
 */
namespace P7ZipSharp
{
    public enum HRESULT : uint
    {
        S_OK = 0u,
        S_FALSE = 1u,
        E_NOTIMPL = 0x80004001u,
        E_NOINTERFACE = 0x80004002u,
        E_ABORT = 0x80004004u,
        E_FAIL = 0x80004005u,
        STG_E_INVALIDFUNCTION = 0x80030001u,
        E_OUTOFMEMORY = 0x8007000Eu,
        E_INVALIDARG = 0x80070057u
    }
}
