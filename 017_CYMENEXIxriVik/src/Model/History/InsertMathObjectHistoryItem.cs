/*
 * Records inserting a math object into the piece table's math object list at a preset index. Redo
 * looks up a parent from the object's start run, links it and takes over its children, then runs
 * Execute, whose ExecuteCore inserts the object and notifies listeners. Undo removes the object
 * from the same index, detaches its children and parent, and sends a removal notice.
 */
namespace CYMENEX.IxriVik.Model.History {
    #region InsertMathObjectHistoryItem
    public class InsertMathObjectHistoryItem : RichEditMathObjectHistoryItem {
        MathObject insertedMathObject;
        int insertedMathObjectIndex = -1;
        public InsertMathObjectHistoryItem(PieceTable pieceTable) : base(pieceTable) { }
        public int InsertedMathObjectIndex { get { return insertedMathObjectIndex; } set { insertedMathObjectIndex = value; } }
        public MathObject InsertedMathObject { get { return insertedMathObject; } set { insertedMathObject = value; } }
        protected override void ExecuteCore() {
            this.PieceTable.MathObjectList.Insert(insertedMathObjectIndex, insertedMathObject);
            DocumentModelStructureChangedNotifier.NotifyMathObjectInserted(this.PieceTable, this.PieceTable, insertedMathObjectIndex);
        }
        protected override void RedoCore() {
            int parentIndex = this.PieceTable.FindMathObjectIndexByRunIndex(insertedMathObject.StartRunIndex);
            MathObject parent = null;
            // Only indices above zero are looked up, so a found index of 0 or a negative one
            // leaves the object without a parent.
            if (parentIndex > 0)
                parent = this.PieceTable.MathObjectList[parentIndex];
            insertedMathObject.Parent = parent;
            SetAsParentForAllChildren(insertedMathObject);
            base.Execute();
        }
        protected override void UndoCore() {
            this.PieceTable.MathObjectList.RemoveAt(insertedMathObjectIndex);
            RemoveParentFromAllChildren(insertedMathObject);
            insertedMathObject.Parent = null;
            DocumentModelStructureChangedNotifier.NotifyMathObjectRemoved(this.PieceTable, this.PieceTable, insertedMathObjectIndex);
        }
    }
    #endregion
}
