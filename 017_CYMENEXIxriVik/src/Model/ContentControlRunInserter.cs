/*
 * Supplies the inserters for the start and end marker runs of a content control at a single
 * position. Each class only picks the history item and passes along the content control it was
 * built with. The base SinglePositionObjectInserter does the rest of the insertion.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model
{
    public class ContentControlStartRunInserter : SinglePositionObjectInserter
    {
        readonly ContentControlBase contentControl;
        public ContentControlStartRunInserter(PieceTable pieceTable, ContentControlBase contentControl): base(pieceTable)
        {
            this.contentControl = contentControl;
        }
        /// <summary>
        /// Called by the base inserter to get the item that records and performs the insertion. The
        /// end inserter below differs only in the item type it returns.
        /// </summary>
        protected override RunInsertedHistoryItem CreateHistoryItem()
        {
            return new ContentControlStartRunInsertedHistoryItem(PieceTable, this.contentControl);
        }
    }
    public class ContentControlEndRunInserter : SinglePositionObjectInserter
    {
        readonly ContentControlBase contentControl;
        public ContentControlEndRunInserter(PieceTable pieceTable, ContentControlBase contentControl) : base(pieceTable)
        {
            this.contentControl = contentControl;
        }
        protected override RunInsertedHistoryItem CreateHistoryItem()
        {
            return new ContentControlEndRunInsertedHistoryItem(PieceTable, this.contentControl);
        }
    }
}
