/*
 * Holds a public table of 96 byte values, one per index from 0 to 95; reading an index past 95
 * throws IndexOutOfRangeException.
 */
namespace P7ZipSharp
{
    public static class MyPropID
    {
        public static byte[] k7z_PROPID_To_VARTYPE =
        {
            0, 19, 19, 8, 8, 8, 11, 21, 21, 19,
            64, 64, 64, 11, 11, 11, 11, 11, 19, 19,
            8, 11, 8, 8, 8, 8, 8, 21, 8, 21,
            8, 21, 21, 8, 19, 11, 21, 21, 21, 21,
            19, 11, 11, 8, 21, 21, 19, 8, 21, 8,
            8, 8, 19, 19, 8, 8, 21, 21, 19, 8,
            8, 8, 8, 11, 11, 11, 11, 8, 8, 8,
            21, 19, 19, 8, 21, 21, 21, 21, 21, 21,
            21, 8, 8, 8, 11, 11, 11, 21, 21, 8,
            8, 21, 21, 11, 8, 8
        };
    }
}
