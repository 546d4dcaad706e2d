/*
 * Parameterless signature returning an int result code.
 */
namespace P7ZipSharp
{
    public delegate int Func_SetLargePageMode();
}
