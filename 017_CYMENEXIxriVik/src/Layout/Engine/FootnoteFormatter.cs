/*
 * Formats one footnote into boxes placed below the main text of a column. It fills in the
 * footnote-specific parts of NoteFormatter: the footnote counter id, a FootnoteBox tied to the
 * last page of the note's own layout, and a content formatter bound to the paragraph of the row
 * that holds the reference. It also finds where main content ends. When the column's last row sits
 * in a table cell, that point comes from rows already holding laid-out note boxes rather than from
 * the column's content bottom.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine
{
    public class FootnoteFormatter : NoteFormatter
    {
        readonly Row rowWithNoteReference;

        public FootnoteFormatter(IDocumentFormattingContext parentContext, Note note, FormatterPosition position, SectionIndex noteSectionIndex, Row rowWithNoteReference)
            : base(parentContext, note, position, noteSectionIndex)
        {
            this.rowWithNoteReference = rowWithNoteReference;
        }

        protected override string NoteCounterId { get { return Footnote.FootnoteCounterId; } }

        public Row RowWithNoteReference { get { return rowWithNoteReference; } }
        #region Overrides

        protected override NoteBox CreateNoteBoxCore()
        {
            // Reads the note's own layout through NoteContentFormatter, so this must run only
            // after the content formatter exists. The base Format creates it before it builds any
            // box.
            return new FootnoteBox(Note, NoteContentFormatter.Context.DocumentLayout.Pages.Last);
        }

        protected override NoteContentFormatter CreateNoteContentFormatter(NoteFormattingContext context)
        {
            return new FootnoteContentFormatter(context, RowWithNoteReference.Paragraph);
        }

        /// <summary>
        /// Example: the last row is in a table cell, with row bottoms 100, 200 and 300, and
        /// laid-out notes start in the rows ending at 100 and 200. The result is 200, not 300. The
        /// loop stops at the first note whose start is not found in the rows, so notes after it are
        /// never weighed.
        /// </summary>
        protected override int CalculateMainDocumentContentBottom(Column boundColumn)
        {
            Row lastRow = boundColumn.Rows.Last;
            TableCellViewInfo tableCell = lastRow != null ? lastRow.GetCellViewInfo() : null;
            if (tableCell == null)
                return boundColumn.GetContentBottom(DocumentModel.CompatibilitySettings);
            int boundBottom = lastRow.Bounds.Bottom;
            // Uses the last area of the current page, the one being filled.
            int pageAreaIndex = ParentContext.CurrentPage.Areas.Count - 1;
            int columnIndex = ParentContext.CurrentColumn.TopLevelColumn.Index;
            List<NoteBox> notes = ParentContext.FootnotesLayout.GetNoteBoxes(pageAreaIndex, columnIndex).ToList();
            // Inner footnotes come from the page the table belongs to, which may not be the
            // current page. The list may be null.
            List<NoteBox> innerNotes = ParentContext.DocumentLayout.Pages[tableCell.TableViewInfo.PageIndex].InnerFootnotes;
            if (innerNotes != null)
                notes.AddRange(innerNotes);
            RowCollection rows = ParentContext.CurrentColumn.TopLevelColumn.Rows;
            Row lastRowThatContainsNotes = null;
            foreach (NoteBox noteBox in notes)
            {
                int index = rows.BinarySearchBoxIndex(noteBox.StartPos);
                if (index < 0)
                    break;
                Row row = rows[index];
                if (lastRowThatContainsNotes == null || row.Bounds.Bottom > lastRowThatContainsNotes.Bounds.Bottom)
                    lastRowThatContainsNotes = row;
            }
            if (lastRowThatContainsNotes != null)
                boundBottom = lastRowThatContainsNotes.Bounds.Bottom;
            return boundBottom;
        }
        #endregion
    }
}
