/*
 * NoteFormatResult carries a status, plus a box for Finish and ContinueOnNextColumn, built only
 * through its factory methods. NoteFormatter lays out one note's content in a separate
 * DocumentLayout, using the space between the end of main content and the bottom of a column. A
 * note may need several Format calls. Each one that fits something adds a NoteBox part linked to
 * the one before. The content formatter is created on the first call that has room and is kept
 * across calls, so a continued note resumes where it stopped. Reset discards both the parts and
 * the content formatter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine
{
    /// <summary>
    /// The private constructor forces use of the factories. The two move results carry no box.
    /// </summary>
    public class NoteFormatResult
    {
        NoteFormatResult()
        {

        }
        public NoteFormatStatus Status { get; private set; }
        public NoteBox NoteBox { get; private set; } 
        
        public static NoteFormatResult Finish(NoteBox noteBox)
        {
            return new NoteFormatResult { Status = NoteFormatStatus.Finish, NoteBox = noteBox };
        }
        public static NoteFormatResult ContinueOnNextColumn(NoteBox noteBox)
        {
            return new NoteFormatResult { Status = NoteFormatStatus.ContinueOnNextColumn, NoteBox = noteBox };
        }
        public static NoteFormatResult MoveToNextColumn()
        {
            return new NoteFormatResult { Status = NoteFormatStatus.MoveToNextColumn };
        }
        public static NoteFormatResult MoveToNextColumnAfterRestart()
        {
            return new NoteFormatResult { Status = NoteFormatStatus.MoveToNextColumnAfterRestart };
        }
    }
    public abstract class NoteFormatter : INoteFormatter
    {
        readonly FormatterPosition notePosition;
        readonly Note note;
        readonly SectionIndex noteSectionIndex;
        readonly IDocumentFormattingContext parentContext;
        NoteContentFormatter noteContentFormatter;
        readonly List<NoteBox> noteParts = new List<NoteBox>();
        protected abstract string NoteCounterId { get; }

        protected NoteFormatter(IDocumentFormattingContext parentContext, Note note, FormatterPosition notePosition, SectionIndex noteSectionIndex)
        {
            this.parentContext = parentContext;
            this.notePosition = notePosition;
            this.note = note;
            this.noteSectionIndex = noteSectionIndex;
        }
        #region Properties
        internal List<NoteBox> NoteParts { get { return noteParts; } }
        protected NoteContentFormatter NoteContentFormatter { get { return noteContentFormatter; } }
        public FormatterPosition NotePosition { get { return notePosition; } }
        public Note Note { get { return note; } }
        protected DocumentModel DocumentModel { get { return note.DocumentModel; } }
        protected IDocumentFormattingContext ParentContext { get { return parentContext; } }
        #endregion

        /// <summary>
        /// Example: a column bottom of 1000 and main content ending at 850 give an area 150 tall
        /// with the column's width, at origin 0,0. The height is zero or negative when content
        /// fills the column.
        /// </summary>
        Rectangle CalculateNoteAreaBounds(Column boundColumn)
        {
            int bottomContentBounds = CalculateMainDocumentContentBottom(boundColumn);

            Rectangle boundColumnBounds = boundColumn.Bounds;
            return new Rectangle(0, 0, boundColumnBounds.Width, boundColumnBounds.Bottom - bottomContentBounds);
        }

        /// <summary>
        /// Returns MoveToNextColumn before any content formatter is made if there is no room.
        /// NotFitted moves the whole note when no part exists yet, and otherwise asks for a restart
        /// because earlier parts already sit elsewhere. A fitted result always adds a new part,
        /// placed at the column's left edge.
        /// </summary>
        public NoteFormatResult Format(Column boundColumn)
        {
            Rectangle noteInitialBounds = CalculateNoteAreaBounds(boundColumn);
            if (noteInitialBounds.Height <= 0)
                return NoteFormatResult.MoveToNextColumn();
            EnsureNoteContentFormatterCreated(note);

            NoteContentFormatResult result = noteContentFormatter.Format(noteInitialBounds);
            if (result == NoteContentFormatResult.NotFitted)
                return this.NoteParts.Count == 0 ? NoteFormatResult.MoveToNextColumn() : NoteFormatResult.MoveToNextColumnAfterRestart();
            NoteBox noteBox = CreateNoteBox(boundColumn.Bounds.Left, noteInitialBounds.Height);
            NoteParts.Add(noteBox);
            if (result == NoteContentFormatResult.Continue)
                return NoteFormatResult.ContinueOnNextColumn(noteBox);
            return NoteFormatResult.Finish(noteBox);
        }

        void EnsureNoteContentFormatterCreated(Note note) 
        {
            if (noteContentFormatter != null)
                return;
            // Built once per formatter from the note's piece table and section index, using the
            // parent layout's measurer provider.
            DocumentLayout documentLayout = CreateDocumentLayout(note, ParentContext.DocumentLayout.MeasurerProvider);
            noteContentFormatter = CreateNoteContentFormatter(new NoteFormattingContext(documentLayout, note.PieceTable, noteSectionIndex, ParentContext));
        }

        /// <summary>
        /// The counter starts at 1 unless the referenced run is a NoteRun. In that case the start
        /// is the parent counter's value at the note's run index. The counter registered under the
        /// same id in the new layout is replaced by an ExplicitCounter starting there.
        /// </summary>
        DocumentLayout CreateDocumentLayout(Note note, IBoxMeasurerProvider measurerProvider)
        {
            DocumentLayout result = new DocumentLayout(note.DocumentModel, measurerProvider);
            int startCounterValue = 1;
            if (note.GetReferencedRun() is NoteRun)
            {
                INoteCounter counter = ParentContext.DocumentLayout.Counters.GetCounter(NoteCounterId);
                startCounterValue = counter.GetValue(ParentContext.PieceTable, NotePosition.RunIndex);
            }
            Counters counters = result.Counters;
            counters.UnregisterCounter(NoteCounterId);
            counters.RegisterCounter(NoteCounterId, new ExplicitCounter(startCounterValue));
            return result;
        }

        /// <summary>
        /// Links the new part to the previous part in both directions. Every part gets the same
        /// start position, the note's own position.
        /// </summary>
        NoteBox CreateNoteBox(int horizontalPosition, int maxHeight)
        {
            NoteBox result = CreateNoteBoxCore();
            NoteBox lastBox = NoteParts.Count > 0 ? NoteParts.Last() : null;
            if (lastBox != null)
            {
                result.Previous = lastBox;
                lastBox.Next = result;
            }
            result.StartPos = NotePosition;
            CalculateNoteBoxBounds(result, horizontalPosition, maxHeight);
            return result;
        }

        protected abstract NoteBox CreateNoteBoxCore();
        protected abstract NoteContentFormatter CreateNoteContentFormatter(NoteFormattingContext context);

        protected abstract int CalculateMainDocumentContentBottom(Column boundColumn);

        /// <summary>
        /// Size comes from the last column of the box's content page, not from the bound column.
        /// Example: an available height of 150 with content spanning 90 from the column top gives a
        /// height of 90.
        /// </summary>
        void CalculateNoteBoxBounds(NoteBox noteBox, int horizontalPosition, int maxHeight)
        {
            Column lastColumn = noteBox.ContentPage.GetLastColumn();
            int columnContentBottom = lastColumn.GetContentBottom(DocumentModel.CompatibilitySettings);
            int height = Math.Min(maxHeight, columnContentBottom - lastColumn.Bounds.Top);
            int width = lastColumn.Bounds.Width;
            noteBox.Bounds = new Rectangle(horizontalPosition, 0, width, height);
        }

        /// <summary>
        /// Needed before re-formatting the note from scratch, since Format keeps adding to the
        /// existing parts and reuses the old content formatter.
        /// </summary>
        public void Reset()
        {
            NoteParts.Clear();
            noteContentFormatter = null;
        }
    }
}
