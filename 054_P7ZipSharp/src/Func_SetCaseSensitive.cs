/*
 * Signature passing a case-sensitivity flag as an int, returning an int.
 */
namespace P7ZipSharp
{
    public delegate int Func_SetCaseSensitive(int caseSensitive);
}
