/*
 * Records undoable additions and removals of math objects in PieceTable.MathObjectList, keeping
 * their Parent links consistent in the same way as the content control items. Adding stamps the
 * run range on the object, finds the object that encloses it, adopts the objects it encloses and
 * inserts it after the last of them. Removing hands its children to its parent, and undo gives
 * them back. Each change refreshes the model through ApplyChanges and reports the list index to
 * the structure notifier.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model.History
{
    #region RichEditMathObjectHistoryItem (abstract class)
    public abstract class RichEditMathObjectHistoryItem : RichEditHistoryItem
    {
        #region Fields
        /// <summary>
        /// Indices of the objects found inside the last math object given to
        /// SetAsParentForAllChildren; null until that method runs.
        /// </summary>
        int[] childMathObjectIndices;
        #endregion

        protected RichEditMathObjectHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        {
        }

        public int[] ChildMathObjectIndices { get { return childMathObjectIndices; } }

        /// <summary>
        /// Only former siblings, meaning objects whose Parent equals mathObject.Parent, move under
        /// the new object; deeper objects keep their nearer parent. This must run after
        /// mathObject.Parent is set.
        /// </summary>
        protected internal void SetAsParentForAllChildren(MathObject mathObject)
        {
            List<MathObject> list = PieceTable.MathObjectList;
            childMathObjectIndices = PieceTable.GetChildMathObjectIndexes(mathObject);
            if (childMathObjectIndices.Length == 0)
                return;
            foreach (int index in childMathObjectIndices)
            {
                if (ReferenceEquals(list[index].Parent, mathObject.Parent))
                    list[index].Parent = mathObject;
            }
        }

        /// <summary>
        /// Returns at once if no indices were recorded. Otherwise each listed object still pointing
        /// at the removed one goes back to that object's Parent.
        /// </summary>
        protected internal void RemoveParentFromAllChildren(MathObject removedMathObject)
        {
            if (childMathObjectIndices == null)
                return;
            List<MathObject> list = PieceTable.MathObjectList;
            foreach (int index in childMathObjectIndices)
            {
                if (ReferenceEquals(list[index].Parent, removedMathObject))
                    list[index].Parent = removedMathObject.Parent;
            }
        }
    }
    #endregion

    #region AddMathObjectHistoryItemBase
    public class AddMathObjectHistoryItemBase : RichEditMathObjectHistoryItem
    {
        #region Fields
        RunIndex startRunIndex;
        RunIndex endRunIndex;
        /// <summary>
        /// List position used by the last RedoCore; UndoCore removes the entry at this position.
        /// </summary>
        int insertedMathObjectIndex = -1;
        readonly MathObject mathObject;
        #endregion

        public AddMathObjectHistoryItemBase(PieceTable pieceTable, MathObject mathObject, RunIndex startRunIndex, RunIndex endRunIndex)
            : base(pieceTable)
        {
            this.mathObject = mathObject;
            this.startRunIndex = startRunIndex;
            this.endRunIndex = endRunIndex;
        }

        #region Properties
        protected RunIndex StartRunIndex { get { return startRunIndex; } set { startRunIndex = value; } }
        protected RunIndex EndRunIndex { get { return endRunIndex; } set { endRunIndex = value; } }
        protected MathObject MathObject { get { return mathObject; } }
        #endregion

        protected override void RedoCore()
        {
            mathObject.StartRunIndex = startRunIndex;
            mathObject.EndRunIndex = endRunIndex;
            // A non-negative result names an existing object that becomes the parent; a negative
            // one is the complement of the insertion position, so -4 becomes 3 below.
            insertedMathObjectIndex = PieceTable.GetInsertIndex(mathObject);
            List<MathObject> list = PieceTable.MathObjectList;
            if (insertedMathObjectIndex >= 0)
                mathObject.Parent = list[insertedMathObjectIndex];
            else
            {
                insertedMathObjectIndex = ~insertedMathObjectIndex;
                if (insertedMathObjectIndex < list.Count)
                {
                    MathObject ParentMath = list[insertedMathObjectIndex];
                    // Climb the Parent chain until an object strictly encloses the new range; if
                    // none does, the result is null. When the position is past the end, Parent is
                    // left unchanged.
                    while (ParentMath != null)
                    {
                        if (ParentMath.StartRunIndex < mathObject.StartRunIndex && ParentMath.EndRunIndex > mathObject.EndRunIndex)
                            break;
                        ParentMath = ParentMath.Parent;
                    }
                    mathObject.Parent = ParentMath;
                }
            }
            SetAsParentForAllChildren(mathObject);
            // An object with children goes right after the last of them; for example, child
            // indices {5,6} give position 7, which keeps children ahead of their parent.
            if (ChildMathObjectIndices.Length > 0)
                insertedMathObjectIndex = ChildMathObjectIndices[ChildMathObjectIndices.Length - 1] + 1;
            mathObject.Index = insertedMathObjectIndex;
            list.Insert(insertedMathObjectIndex, mathObject);
            DocumentModel.ApplyChanges(PieceTable, DocumentModelChangeType.MathObjects, mathObject.StartRunIndex, mathObject.EndRunIndex);
            DocumentModelStructureChangedNotifier.NotifyMathObjectInserted(PieceTable, PieceTable, mathObject.Index);
        }

        protected override void UndoCore()
        {
            List<MathObject> list = PieceTable.MathObjectList;
            MathObject deletedMathObject = list[insertedMathObjectIndex];
            list.RemoveAt(insertedMathObjectIndex);
            RemoveParentFromAllChildren(deletedMathObject);
            DocumentModel.ApplyChanges(PieceTable, DocumentModelChangeType.MathObjects, RunIndex.Zero, RunIndex.Zero);
            DocumentModelStructureChangedNotifier.NotifyMathObjectRemoved(PieceTable, PieceTable, insertedMathObjectIndex);
        }
    }
    #endregion
    #region RemoveMathObjectHistoryItem
    public class RemoveMathObjectHistoryItem : RichEditHistoryItem
    {
        MathObject deletedMathObject;
        List<MathObject> childMathObjects;
        /// <summary>
        /// Caller sets this before RedoCore; UndoCore reinserts the object at the same index.
        /// </summary>
        int removedMathObjectIndex = -1;

        public RemoveMathObjectHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        {
        }

        #region Properties
        public int RemovedMathObjectIndex { get { return removedMathObjectIndex; } set { removedMathObjectIndex = value; } }
        protected MathObject DeletedMathObject { get { return deletedMathObject; } }
        #endregion

        protected override void RedoCore()
        {
            List<MathObject> list = PieceTable.MathObjectList;
            deletedMathObject = list[removedMathObjectIndex];
            list.RemoveAt(removedMathObjectIndex);
            childMathObjects = new List<MathObject>();
            // Children sit below their parent in the list, so only lower indices are scanned. Each
            // object found is recorded and given the removed object's Parent.
            for (int i = removedMathObjectIndex - 1; i >= 0; i--)
            {
                MathObject mo = list[i];
                if (!ReferenceEquals(mo.Parent, deletedMathObject)) continue;
                childMathObjects.Add(mo);
                mo.Parent = deletedMathObject.Parent;
            }
            DocumentModel.ApplyChanges(PieceTable, DocumentModelChangeType.MathObjects, RunIndex.Zero, RunIndex.Zero);
            DocumentModelStructureChangedNotifier.NotifyMathObjectRemoved(PieceTable, PieceTable, removedMathObjectIndex);
        }

        protected override void UndoCore()
        {
            // Put the object back, then restore Parent on the children recorded by RedoCore.
            PieceTable.MathObjectList.Insert(removedMathObjectIndex, deletedMathObject);
            int count = childMathObjects.Count;
            for (int i = 0; i < count; i++)
                childMathObjects[i].Parent = deletedMathObject;
            DocumentModel.ApplyChanges(PieceTable , DocumentModelChangeType.MathObjects ,
                deletedMathObject.StartRunIndex,deletedMathObject.EndRunIndex);
            DocumentModelStructureChangedNotifier.NotifyMathObjectInserted(PieceTable, PieceTable, removedMathObjectIndex);
        }
    }
    #endregion
}
