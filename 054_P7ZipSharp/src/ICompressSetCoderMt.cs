/*
 * Interface with one call setting the coder's number of threads.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [Guid("23170F69-40C1-278A-0000-000400250000")]
    public interface ICompressSetCoderMt : IUnknown
    {
        HRESULT SetNumberOfThreads(uint numThreads);
    }
}
