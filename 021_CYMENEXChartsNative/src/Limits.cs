/*
 * Start and end pixel of a cell along one axis; Invalid has End below Start, so its IsValid is
 * false.
 */
namespace CYMENEX.Charts.Native
{
    public struct Limits {
        public readonly static Limits Invalid = new Limits(0, -1);
        public int Start;
        public int End;
        public int Length => End - Start;
        public bool IsValid => End >= Start;
        public Limits(int start, int end) {
            Start = start;
            End = end;
        }
    }

}
