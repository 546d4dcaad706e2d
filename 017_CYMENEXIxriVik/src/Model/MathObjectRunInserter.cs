/*
 * Supplies the inserters for the start and end marker runs of a math object at a single position.
 * Each one hands its math object to the matching history item, and the base
 * SinglePositionObjectInserter does the insertion.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model
{
    public class MathObjectStartRunInserter : SinglePositionObjectInserter
    {
        readonly MathObject mathObject;
        public MathObjectStartRunInserter(PieceTable pieceTable, MathObject mathObject) : base(pieceTable)
        {
            this.mathObject = mathObject;
        }

        /// <summary>
        /// Called by the base inserter; the end inserter below differs only in the item type.
        /// </summary>
        protected override RunInsertedHistoryItem CreateHistoryItem()
        {
            return new MathObjectStartRunInsertedHistoryItem(PieceTable, this.mathObject);
        }
    }
    public class MathObjectEndRunInserter : SinglePositionObjectInserter
    {
        readonly MathObject mathObject;
        public MathObjectEndRunInserter(PieceTable pieceTable, MathObject mathObject): base(pieceTable)
        {
            this.mathObject = mathObject;
        }
        protected override RunInsertedHistoryItem CreateHistoryItem()
        {
            return new MathObjectEndRunInsertedHistoryItem(PieceTable, this.mathObject);
        }
    }
}
