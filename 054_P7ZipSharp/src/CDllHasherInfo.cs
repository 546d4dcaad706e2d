/*
 * Records the library index and position of one hasher.
 */
namespace P7ZipSharp
{
    public class CDllHasherInfo
    {
        public int LibIndex;
        public uint HasherIndex;
    }
}
