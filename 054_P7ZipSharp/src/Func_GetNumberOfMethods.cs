/*
 * Cdecl signature reporting the method count through an out uint.
 */
using System.Runtime.InteropServices;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int Func_GetNumberOfMethods(out uint numMethods);
}
