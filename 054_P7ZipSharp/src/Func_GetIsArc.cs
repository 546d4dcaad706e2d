/*
 * Signature yielding a Func_IsArc delegate for a given format index.
 */
namespace P7ZipSharp
{
    public delegate int Func_GetIsArc(uint formatIndex, out Func_IsArc isArc);
}
