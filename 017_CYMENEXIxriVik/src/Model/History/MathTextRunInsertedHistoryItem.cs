/*
 * Insertion history item for math object runs. It only swaps the run factory, building the run
 * with MathObjectTextRun.Create from StartIndex and NewLength.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model.History
{
    #region MathTextRunInsertedHistoryItem
    public class MathTextRunInsertedHistoryItem : TextRunInsertedHistoryItem
    {
        public MathTextRunInsertedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        #region Methods
        protected override TextRunBase CreateTextRun(Paragraph paragraph)
        {
            return MathObjectTextRun.Create(paragraph, StartIndex, NewLength);
        }
        #endregion
    }

    #endregion
}
