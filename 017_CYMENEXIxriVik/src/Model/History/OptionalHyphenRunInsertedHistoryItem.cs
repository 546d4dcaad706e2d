/*
 * Insertion history item for optional hyphen runs. It builds an OptionalHyphenRun over StartIndex
 * and NewLength, and its empty AfterInsertRun override skips the base post-insert step.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model.History
{
    #region OptionalHyphenRunInsertedHistoryItem
    public class OptionalHyphenRunInsertedHistoryItem : TextRunInsertedHistoryItem
    {
        public OptionalHyphenRunInsertedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        #region Methods
        protected override TextRunBase CreateTextRun(Paragraph paragraph)
        {
            return new OptionalHyphenRun(paragraph, StartIndex, NewLength);
        }
        #endregion

        protected override void AfterInsertRun(DocumentModel documentModel, TextRunBase run, RunIndex runIndex)
        {
            // do nothing
        }
    }
    #endregion
}
