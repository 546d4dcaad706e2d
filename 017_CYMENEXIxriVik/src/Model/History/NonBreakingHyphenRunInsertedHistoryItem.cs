/*
 * Insertion history item for non-breaking hyphen runs. It builds a NonBreakingHyphenRun over
 * StartIndex and NewLength, and its empty AfterInsertRun override skips the base post-insert step.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model.History
{
    #region NonBreakingHyphenRunInsertedHistoryItem
    public class NonBreakingHyphenRunInsertedHistoryItem : TextRunInsertedHistoryItem
    {
        public NonBreakingHyphenRunInsertedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        #region Methods
        protected override TextRunBase CreateTextRun(Paragraph paragraph)
        {
            return new NonBreakingHyphenRun(paragraph, StartIndex, NewLength);
        }
        #endregion

        protected override void AfterInsertRun(DocumentModel documentModel, TextRunBase run, RunIndex runIndex)
        {
            // do nothing
        }
    } 
    #endregion
}
