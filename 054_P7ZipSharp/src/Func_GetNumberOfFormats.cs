/*
 * Signature reporting the format count through an out uint, returning an int.
 */
namespace P7ZipSharp
{
    public delegate int Func_GetNumberOfFormats(out uint numFormats);
}
