/*
 * Exposes one HRESULT built by StdAfx.HRESULT_FROM_WIN32 from a fixed error code.
 */
namespace P7ZipSharp
{
    public static class MyStream
    {
        private const uint ERROR_NEGATIVE_SEEK = 0x100131;

        public static readonly HRESULT HRESULT_WIN32_ERROR_NEGATIVE_SEEK = StdAfx.HRESULT_FROM_WIN32(ERROR_NEGATIVE_SEEK);
    }
}
