/*
 * Insertion history items for runs whose text depends on layout, with footnote and endnote
 * variants. CreateTextRun calls the virtual CreateTextRunCore factory and then copies
 * FieldResultFormatting onto the new run, so subclasses only choose the run type. The note
 * variants also name the document's footnote or endnote collection. On undo they first run the
 * base undo and then unlink the note bound to this piece table.
 */
using System.Linq;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model.History
{
    #region LayoutDependentTextRunInsertedHistoryItem
    public class LayoutDependentTextRunInsertedHistoryItem : TextRunInsertedHistoryItem
    {
        #region Fields
        CYMENEX.IxriVik.Fields.FieldResultFormatting fieldResultFormatting;
        #endregion
        public LayoutDependentTextRunInsertedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        #region Properties
        /// <summary>
        /// Must be assigned before the run is built, since CreateTextRun copies whatever value it
        /// holds at that moment onto the new run.
        /// </summary>
        public CYMENEX.IxriVik.Fields.FieldResultFormatting FieldResultFormatting { get { return fieldResultFormatting; } set { fieldResultFormatting = value; } }
        #endregion

        #region Methods
        protected override TextRunBase CreateTextRun(Paragraph paragraph)
        {
            LayoutDependentTextRun result = CreateTextRunCore(paragraph);
            result.FieldResultFormatting = fieldResultFormatting;
            return result;
        }
        protected virtual LayoutDependentTextRun CreateTextRunCore(Paragraph paragraph)
        {
            // The run takes its start and length from the base item's StartIndex and NewLength.
            return new LayoutDependentTextRun(paragraph, StartIndex, NewLength);
        }
        #endregion
    }

    #endregion

    #region NoteRunInsertedHistoryItemBase
    public abstract class NoteRunInsertedHistoryItemBase : LayoutDependentTextRunInsertedHistoryItem
    {
        public NoteRunInsertedHistoryItemBase(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        #region Properties
        protected abstract NoteCollection Notes { get; } 
        #endregion

        protected override void UndoCore()
        {
            base.UndoCore();
            // Matches by reference on the note's own piece table, so only the first note whose
            // PieceTable is the one this item edits is unlinked. If none matches, the note mapper
            // is left untouched.
            Note note = Notes.FirstOrDefault(x => ReferenceEquals(x.PieceTable, this.PieceTable));
            if (note != null)
                DocumentModel.NoteMapper.Unlink(note);
        }
    } 
    #endregion

    #region FootNoteRunInsertedHistoryItem
    public class FootNoteRunInsertedHistoryItem : NoteRunInsertedHistoryItemBase
    {
        public FootNoteRunInsertedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        protected override LayoutDependentTextRun CreateTextRunCore(Paragraph paragraph)
        {
            // Only the run type differs from the endnote variant; FieldResultFormatting is still
            // copied on by the inherited CreateTextRun.
            return new FootnoteRun(paragraph, StartIndex, NewLength);
        }
        protected override NoteCollection Notes { get { return this.DocumentModel.Footnotes; } }
    } 
    #endregion

    #region EndNoteRunInsertedHistoryItem
    public class EndNoteRunInsertedHistoryItem : NoteRunInsertedHistoryItemBase
    {
        public EndNoteRunInsertedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        protected override LayoutDependentTextRun CreateTextRunCore(Paragraph paragraph)
        {
            return new EndnoteRun(paragraph, StartIndex, NewLength);
        }
        protected override NoteCollection Notes { get { return this.DocumentModel.Endnotes; } }
    } 
    #endregion
}
