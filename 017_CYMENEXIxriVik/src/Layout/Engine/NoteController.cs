/*
 * Keeps a first-in, first-out queue of note formatters and drains it into a notes layout for the
 * current page area and column. Format returns at once when there is nothing to do. Otherwise it
 * first lays out a continuation notice and a separator if the column lacks them, then formats
 * queued notes in order. Each finished box is added to the layout, and the column and its
 * ancestors shrink by the box height. Subclasses decide how notes and separators move to the next
 * column, how page notes are found and how invalidated layout is undone. nextSeparatorType carries
 * state from one call to the next.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine
{
    public abstract class NoteController<T> : INoteController where T : class, INoteFormatter
    {
        readonly NoteFormattingQueue<T> formattingQueue;
        readonly IDocumentFormattingContext context;
        /// <summary>
        /// Set to ContinuationSeparator after a note splits across columns. It goes back to
        /// Separator when the queue drains, on Reset, or when invalidation empties the queue.
        /// </summary>
        NoteType nextSeparatorType; 
        
        protected NoteController(IDocumentFormattingContext context)
        { 
            this.context = context;
            formattingQueue = new NoteFormattingQueue<T>();
        }
        #region Properties
        protected abstract NotesLayout NotesLayout { get; }
        /// <summary>
        /// Guards Peek, which reads the first linked-list node and would fail on an empty queue.
        /// </summary>
        protected T CurrentNoteFormatter { get { return !EmptyFormattingQueue ? formattingQueue.Peek() : null; } }
        protected NoteFormattingQueue<T> FormattingQueue { get { return formattingQueue; } }
        protected DocumentModel DocumentModel { get { return context.DocumentModel; } }
        protected IDocumentFormattingContext Context { get { return context; } }
        protected abstract bool HasContinuationNotice { get; }
        public bool EmptyFormattingQueue { get { return FormattingQueue.Count == 0; } }
        protected NoteType NextSeparatorType { get { return nextSeparatorType; } set { nextSeparatorType = value; } }
        /// <summary>
        /// Subclasses may widen the skip test; the base skips only when nothing is queued.
        /// </summary>
        protected virtual bool CanSkipFormatting { get { return EmptyFormattingQueue; } }
        #endregion

        #region Format
        public QueuedNotesFormatResult Format()
        {
            if (CanSkipFormatting)
                return QueuedNotesFormatResult.Finish();
            return FormatNotes();
        }

        /// <summary>
        /// The continuation notice is handled before the separator. If either does not finish in
        /// this column, its result is returned and no queued note is touched.
        /// </summary>
        protected virtual QueuedNotesFormatResult FormatNotes()
        {
            int areaIndex = context.CurrentPage.Areas.Count - 1;
            Column column = context.CurrentColumn;
            if (ShouldAddContinuationNotice(areaIndex, column.Index))
            {
                QueuedNotesFormatResult separatorResult = FormatNoteSeparator(NoteType.ContinuationNotice, areaIndex, column);
                if (separatorResult.Status != QueuedNotesFormatStatus.Finished)
                    return separatorResult;
            }
            if (ShouldAddNoteSeparator(areaIndex, column.Index))
            {
                QueuedNotesFormatResult separatorResult = FormatNoteSeparator(NextSeparatorType, areaIndex, column);
                if (separatorResult.Status != QueuedNotesFormatStatus.Finished)
                    return separatorResult;
            }
            return FormatNotesInQueue(areaIndex, column);
        }

        /// <summary>
        /// Each pass formats the head of the queue against the top-level column. Finish adds the
        /// box, dequeues and loops. ContinueOnNextColumn returns with the formatter still at the
        /// head, so the next call resumes it with its earlier parts. MoveToNextColumnAfterRestart
        /// moves the note, drops notes on the previous page from its position onward, and then
        /// calls Format again unless the note was orphaned. Any other status raises an internal
        /// exception.
        /// </summary>
        QueuedNotesFormatResult FormatNotesInQueue(int areaIndex, Column column)
        {
            while (CurrentNoteFormatter != null)
            {
                NoteFormatResult result = CurrentNoteFormatter.Format(column.TopLevelColumn);
                switch (result.Status)
                {
                    case NoteFormatStatus.ContinueOnNextColumn:
                        return ContinueNoteOnNextColumn(result.NoteBox, areaIndex, column);
                    case NoteFormatStatus.MoveToNextColumn:
                        return MoveNoteToNextColumn(CurrentNoteFormatter, areaIndex);
                    case NoteFormatStatus.MoveToNextColumnAfterRestart:
                    {
                        QueuedNotesFormatResult formatterResule = MoveNoteToNextColumn(CurrentNoteFormatter, areaIndex);
                        RemoveNotesFromPreviousPage(CurrentNoteFormatter.NotePosition);
                        if (formatterResule.Status == QueuedNotesFormatStatus.OrphanedNote)
                            return formatterResule;
                        return Format();
                    }
                    case NoteFormatStatus.Finish:
                        AddNoteBoxToLayout(result.NoteBox, areaIndex, column);
                        FormattingQueue.Dequeue();
                        break;
                    default:
                        Office.Utils.Exceptions.ThrowInternalException();
                        break;
                }
            }
            // The queue is empty here, so the next column's notes start with a plain separator.
            NextSeparatorType = NoteType.Separator;
            return QueuedNotesFormatResult.Finish();
        }

        /// <summary>
        /// Only the page before the last is trimmed, and nothing is done with fewer than two pages.
        /// Walking backwards keeps RemoveAt from skipping items. Example: boxes starting at 5, 9
        /// and 12 with from at 9 leave only the box at 5.
        /// </summary>
        protected void RemoveNotesFromPreviousPage(FormatterPosition from)
        {
            PageCollection pages = context.DocumentLayout.Pages;
            if (pages.Count < 2)
                return;
            List<NoteBox> pageNotes = GetPageNotes(pages[pages.Count - 2]);
            if (pageNotes == null)
                return;
            for (int i = pageNotes.Count - 1; i >= 0; i--)
            {
                if (pageNotes[i].StartPos >= from)
                    pageNotes.RemoveAt(i);
            }
        }

        /// <summary>
        /// Needs a non-empty queue, because the separator takes the position of the head formatter.
        /// Only Finish and MoveToNextColumn are expected. The box is added to the layout only on
        /// Finish.
        /// </summary>
        QueuedNotesFormatResult FormatNoteSeparator(NoteType separatorType, int areaIndex, Column column)
        {
            T formatter = CreateNoteSeparatorFormatter(separatorType, CurrentNoteFormatter.NotePosition);
            NoteFormatResult result = formatter.Format(column.TopLevelColumn);
            Debug.Assert(result.Status == NoteFormatStatus.Finish || result.Status == NoteFormatStatus.MoveToNextColumn);
            if (result.Status == NoteFormatStatus.MoveToNextColumn)
                return MoveNoteSeparatorToNextColumn(formatter);
            AddNoteBoxToLayout(result.NoteBox, areaIndex, column);
            return QueuedNotesFormatResult.Finish();
        }

        protected abstract T CreateNoteSeparatorFormatter(NoteType type, FormatterPosition position);

        /// <summary>
        /// Returns false as soon as a Separator or ContinuationSeparator is already bound to this
        /// area and column, so each column gets at most one.
        /// </summary>
        protected virtual bool ShouldAddNoteSeparator(int pageAreaIndex, int columnIndex)
        {
            foreach (NoteBox box in NotesLayout)
            {
                if (box.BoundAreaIndex == pageAreaIndex && box.BoundColumnIndex == columnIndex &&
                    (box.Type == NoteType.Separator || box.Type == NoteType.ContinuationSeparator))
                    return false;
            }
            return true;
        }

        bool ShouldAddContinuationNotice(int pageAreaIndex, int columnIndex)
        {
            // A notice is added only when the subclass reports one and this area and column have
            // none yet.
            return HasContinuationNotice && !NotesLayout.Contains(pageAreaIndex, columnIndex, NoteType.ContinuationNotice);
        }

        protected abstract QueuedNotesFormatResult MoveNoteSeparatorToNextColumn(T formatter);
        protected abstract QueuedNotesFormatResult MoveNoteToNextColumn(T formatter, int areaIndex);

        #endregion


        #region ClearInvalidatedContent
        /// <summary>
        /// Drops queued formatters at or after the position first, then lets the subclass clear its
        /// layout from there.
        /// </summary>
        public void ClearInvalidatedContent(FormatterPosition from)
        {
            FormattingQueue.Clear(from);
            ClearNotesLayoutAndRestorePage(from);
            if (FormattingQueue.Count == 0)
                NextSeparatorType = NoteType.Separator;
        }

        protected abstract List<NoteBox> GetPageNotes(Page page);
        protected abstract void ClearNotesLayoutAndRestorePage(FormatterPosition from);
        #endregion

        /// <summary>
        /// Clears the notes layout and the queue, and restores the plain separator.
        /// </summary>
        public void Reset()
        {
            NotesLayout.Clear();
            FormattingQueue.Clear();
            NextSeparatorType = NoteType.Separator;
        }

        /// <summary>
        /// Backed by a linked list so Clear(from) can remove entries from the middle. Peek and
        /// Dequeue read the first node and fail on an empty queue.
        /// </summary>
        protected class NoteFormattingQueue<U> : IEnumerable<U> where U : INoteFormatter
        {
            readonly LinkedList<U> items = new LinkedList<U>();

            public int Count { get { return items.Count; } }

            public void Enqueue(U value)
            {
                items.AddLast(value);
            }
            public U Dequeue()
            {
                U result = items.First.Value;
                items.RemoveFirst();
                return result;
            }
            public U Peek()
            {
                return items.First.Value;
            }
            public void Clear()
            {
                items.Clear();
            }
            /// <summary>
            /// Walks from the tail and saves the previous node before removing, so removal does not
            /// break the walk. It drops every formatter at or after the position.
            /// </summary>
            public void Clear(FormatterPosition from)
            {
                LinkedListNode<U> node = items.Last;
                while (node != null)
                {
                    LinkedListNode<U> previous = node.Previous;
                    if (node.Value.NotePosition >= from)
                        items.Remove(node);
                    node = previous;
                }
            }
            /// <summary>
            /// Linear scan comparing notes with ==.
            /// </summary>
            public bool Contains(Note note)
            {
                foreach (U item in this)
                {
                    if (item.Note == note)
                        return true;
                }
                return false;
            }
            IEnumerator<U> IEnumerable<U>.GetEnumerator()
            {
                return items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return items.GetEnumerator();
            }
        }

        /// <summary>
        /// Registers the box under this column's index, then shrinks this column and every parent
        /// column by the box height. Example: a column 600 tall with an 80-tall note becomes 520,
        /// and so does each ancestor.
        /// </summary>
        void AddNoteBoxToLayout(NoteBox box, int areaIndex, Column column)
        { 
            NotesLayout.Add(box, areaIndex, column.Index);
            for (; column != null; column = column.ParentColumn)
            {
                AdjustColumnBoundsToWrapNote(column, box.Bounds.Height);
            }
        }

        void AdjustColumnBoundsToWrapNote(Column boundColumn, int noteHeight)  
        {
            // Rectangle is a struct, so the bounds are copied, changed and assigned back.
            Rectangle bounds = boundColumn.Bounds;
            bounds.Height-= noteHeight;
            boundColumn.Bounds = bounds;
        }
        /// <summary>
        /// A continuation notice formatted earlier is made visible only when a note really
        /// continues into another column. The split also makes the next column start with a
        /// continuation separator.
        /// </summary>
        QueuedNotesFormatResult ContinueNoteOnNextColumn(NoteBox box, int areaIndex, Column column)
        {
            NoteBox lastNoteBox = NotesLayout.Last;
            if (lastNoteBox != null && lastNoteBox.Type == NoteType.ContinuationNotice)
                lastNoteBox.MakeVisible();
            AddNoteBoxToLayout(box, areaIndex, column);
            NextSeparatorType = NoteType.ContinuationSeparator;
            return QueuedNotesFormatResult.Continue();
        }

        /// <summary>
        /// A negative FindIndex result is treated as the bitwise complement of the insertion point.
        /// Example: notes at runs 3, 7 and 12 with from at 5 gives first index 1, and to at 10
        /// gives last index 1, so only the note at 7 is queued. Exact matches are included at both
        /// ends. Notes already queued or already in the layout are skipped, so repeated calls do
        /// not duplicate them.
        /// </summary>
        protected void PopulateFormattingQueue(NoteCollection notes,RunIndex from, RunIndex to, System.Func<Note, FormatterPosition, T> createNoteFormatter)
        {
            int firstNoteIndex = notes.FindIndex(from);
            if(firstNoteIndex < 0)
                firstNoteIndex = ~firstNoteIndex;
            if(firstNoteIndex >= notes.Count)
                return;
            int lastNoteIndex = notes.FindIndex(to);
            if(lastNoteIndex < 0)
                lastNoteIndex = ~lastNoteIndex - 1;
            for(int i = firstNoteIndex; i <= lastNoteIndex; i++)
            {
                Note note = notes[i];
                if(FormattingQueue.Contains(note) || NotesLayout.Contains(note))
                    continue;
                // The formatter's position is the referenced run's index with zero offsets.
                FormatterPosition position = new FormatterPosition(note.GetReferencedRun().GetRunIndex(), 0, 0);
                FormattingQueue.Enqueue(createNoteFormatter(note, position));
            }
        }
    }
}
