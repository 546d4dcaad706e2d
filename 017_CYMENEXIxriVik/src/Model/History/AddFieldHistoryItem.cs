/*
 * Records inserting a field that covers given run ranges into a piece table's field list.
 * AddFieldHistoryItem is the plain variant, and AddCheckBoxHistoryItem shows the field's result
 * instead of its code. Redo builds the field, finds its slot and parent, inserts it and notifies
 * listeners. Undo removes the field at the index that redo saved, so redo must have run first.
 */
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model.History {
    #region AddFieldHistoryItemBase
    public abstract class AddFieldHistoryItemBase : RichEditFieldHistoryItem {
        RunIndex codeStartRunIndex, codeEndRunIndex, resultEndRunIndex;
        /// <summary>
        /// Holds -1 until redo fills it in; undo reads it to find the field to remove.
        /// </summary>
        int insertedFieldIndex = -1;
        protected AddFieldHistoryItemBase(PieceTable pieceTable) : base(pieceTable) { }
        protected virtual bool IsCodeView { get { return true; } }
        public RunIndex CodeStartRunIndex { get { return codeStartRunIndex; } set { codeStartRunIndex = value; } }
        public RunIndex CodeEndRunIndex { get { return codeEndRunIndex; } set { codeEndRunIndex = value; } }
        public RunIndex ResultEndRunIndex { get { return resultEndRunIndex; } set { resultEndRunIndex = value; } }
        public int InsertedFieldIndex { 
            get { return insertedFieldIndex; } 
            protected set { insertedFieldIndex = value; } 
        }
        protected override void RedoCore() {
            Field field = new Field(this.PieceTable);
            field.IsCodeView = IsCodeView;
            // Code runs span CodeStartRunIndex to CodeEndRunIndex, and the result starts one run
            // later and ends at ResultEndRunIndex. For example, code 10–12 with a result end of 15
            // gives a result of 13–15.
            field.Code.SetInterval(CodeStartRunIndex, CodeEndRunIndex);
            field.Result.SetInterval(CodeEndRunIndex + 1, ResultEndRunIndex);
            // A non-negative index makes the field already at that position the parent.
            InsertedFieldIndex = this.PieceTable.GetInsertIndex(field);
            FieldCollection fields = this.PieceTable.Fields;
            if (InsertedFieldIndex >= 0) {
                field.Parent = fields[InsertedFieldIndex];
            }
            else {
                // A negative index is the bitwise complement of the insertion position, so ~
                // recovers it, for example -4 becomes 3.
                InsertedFieldIndex = ~InsertedFieldIndex;
                if (InsertedFieldIndex < fields.Count) {
                    Field parentField = fields[InsertedFieldIndex];
                    // Walks up from the field at the insertion position until an ancestor strictly
                    // encloses the new field's first and last runs; if none does, the parent ends
                    // up null.
                    while (parentField != null) {
                        if (parentField.FirstRunIndex < field.FirstRunIndex &&
                            parentField.LastRunIndex > field.LastRunIndex)
                            break;
                        parentField = parentField.Parent;
                    }
                    field.Parent = parentField;
                }
            }
            SetAsParentForAllChildren(field);
            // When ChildFieldIndices has entries, the field goes right after the last of them, for
            // example children at 4 and 5 put it at 6.
            if (ChildFieldIndices.Length > 0)
                InsertedFieldIndex = ChildFieldIndices[ChildFieldIndices.Length - 1] + 1;
            field.Index = InsertedFieldIndex;
            fields.Insert(InsertedFieldIndex, field);
            this.DocumentModel.ApplyChanges(this.PieceTable, DocumentModelChangeType.Fields, field.FirstRunIndex, field.LastRunIndex);
            DocumentModelStructureChangedNotifier.NotifyFieldInserted(this.PieceTable, this.PieceTable, InsertedFieldIndex);
        }
        protected override void UndoCore() {
            FieldCollection fields = this.PieceTable.Fields;
            Field field = fields[InsertedFieldIndex];
            fields.RemoveAt(InsertedFieldIndex);
            RemoveParentFromAllChildren(field);
            this.DocumentModel.ApplyChanges(this.PieceTable, DocumentModelChangeType.Fields, RunIndex.Zero, RunIndex.Zero);
            DocumentModelStructureChangedNotifier.NotifyFieldRemoved(this.PieceTable, this.PieceTable, InsertedFieldIndex);
        }
    }
    #endregion

    #region AddFieldHistoryItem
    public class AddFieldHistoryItem : AddFieldHistoryItemBase {
        public AddFieldHistoryItem(PieceTable pieceTable) : base(pieceTable) { }
    }
    #endregion

    #region AddCheckBoxHistoryItem
    public class AddCheckBoxHistoryItem : AddFieldHistoryItemBase {
        RunIndex checkBoxRunIndex;
        public AddCheckBoxHistoryItem(PieceTable pieceTable) : base(pieceTable) { } 
        protected override bool IsCodeView { get { return false; } }
        public RunIndex CheckBoxRunIndex { get { return checkBoxRunIndex; } set { checkBoxRunIndex = value; } }
    }
    #endregion
}
