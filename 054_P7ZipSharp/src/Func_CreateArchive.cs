/*
 * Signature for a parameterless factory returning a native-sized integer pointer.
 */
namespace P7ZipSharp
{
    public delegate nint Func_CreateArchive();
}
