/*
 * Character cursor over field code text. It can peek, read and advance, test for field code start,
 * code end and field end, and move into a nested field's result. It also reports its nesting level
 * and position, and can Save and Restore its state so a caller can return to an earlier point.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Fields {
    public interface IFieldIterator {
        char ReadNextChar();
        bool IsEnd();
        DocumentLogPosition Position { get; }
        int NestedLevel { get; }
        char PeekNextChar();
        void AdvanceNextChar();
        bool IsFieldCodeStart();
        bool IsFieldEnd();
        bool IsFieldCodeEnd();
        bool MoveToNestedFieldResult();
        FieldIteratorState Save();
        void Restore(FieldIteratorState state);
    }
}
