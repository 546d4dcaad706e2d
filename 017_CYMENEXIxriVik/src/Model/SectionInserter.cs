/*
 * Inserts a section break through the paragraph insertion machinery, replacing only the history
 * item with a SectionRunInsertedHistoryItem.
 */
namespace CYMENEX.IxriVik.Model
{
    public class SectionInserter : ParagraphInserter
    {
        public SectionInserter(PieceTable pieceTable)
            : base(pieceTable)
        {
        }

        public override CYMENEX.IxriVik.Model.History.ParagraphRunInsertedHistoryItem CreateInsertParagraphRangeHistoryItem()
        {
            return new CYMENEX.IxriVik.Model.History.SectionRunInsertedHistoryItem(PieceTable);
        }
    }
}
