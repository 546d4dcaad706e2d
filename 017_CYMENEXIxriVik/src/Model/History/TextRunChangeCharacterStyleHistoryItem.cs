/*
 * Records a character style change on the run at RunIndex. Undo assigns OldStyleIndex and redo
 * assigns NewStyleIndex through the CharacterStyleIndex setter. Both indexes start at -1 until the
 * caller sets them.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model.History
{
    #region TextRunChangeCharacterStyleHistoryItem
    public class TextRunChangeCharacterStyleHistoryItem : TextRunBaseHistoryItem
    {
        int oldStyleIndex = -1;
        int newStyleIndex = -1;

        #region Ctors
        public TextRunChangeCharacterStyleHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }
        #endregion
        #region Properties
        public int OldStyleIndex { get { return this.oldStyleIndex; } set { this.oldStyleIndex = value; } }
        public int NewStyleIndex { get { return this.newStyleIndex; } set { this.newStyleIndex = value; } }
        #endregion
        protected override void UndoCore()
        {
            // The run is looked up again on each call, so it must still be at RunIndex.
            TextRunBase run = this.PieceTable.Runs[this.RunIndex];
            run.CharacterStyleIndex = OldStyleIndex;
        }
        protected override void RedoCore()
        {
            TextRunBase run = this.PieceTable.Runs[this.RunIndex];
            run.CharacterStyleIndex = NewStyleIndex;
        }
    } 
    #endregion
}
