/*
 * Exposes one laid-out model page as the root of a public element tree: page areas, header,
 * footer, comments area, three layers of floating objects, frames, footnotes, endnotes, floating
 * tables and changed-line marks. Each collection is a Lazy built on first read that wraps the
 * model boxes in order with this page as parent, while header, footer and comments area are cached
 * in plain fields and created only when the model page has them. MainContentRange spans from the
 * first page area's start to the last area's end. GetSortedRangedElements merges tables, rows,
 * frames and floating tables into one list ordered by range start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;
namespace CYMENEX.IxriVik.API.Layout
{
    public class LayoutPage : LayoutElementBase
    {
        readonly CYMENEX.IxriVik.Layout.Page page;
        readonly NativeDocument mainDocument;
        readonly Lazy<LayoutPageAreaCollection> pageAreas;
        /// <summary>
        /// Header, footer and comments area are cached on first read and stay null when the model
        /// page lacks them.
        /// </summary>
        LayoutHeader header;
        LayoutFooter footer;
        LayoutCommentsArea commentsArea;
        readonly Lazy<LayoutFloatingObjectCollection> backgroundFloatingObjects;
        readonly Lazy<LayoutFloatingObjectCollection> floatingObjects;
        readonly Lazy<LayoutFloatingObjectCollection> foregroundFloatingObjects;
        readonly Lazy<LayoutFrameCollection> frames;
        readonly Lazy<ChangedLineMarkBoxCollection> changedLineMarkBoxes;   
        /// <summary>
        /// Filled on the first read of MainContentRange and reused afterwards.
        /// </summary>
        FixedRange mainContentRange;
        readonly Lazy<LayoutNoteCollection> footnotes;
        readonly Lazy<LayoutNoteCollection> endnotes;
        readonly Lazy<LayoutFloatingTableCollection> floatingTables;
        /// <summary>
        /// Passes null as parent because a page is the root of this element tree. The lambdas
        /// capture the model page, so no child collection is built until its property is first
        /// read, and a Lazy made from a factory alone runs that factory at most once.
        /// </summary>
        internal LayoutPage(CYMENEX.IxriVik.Layout.Page page, NativeDocument mainDocument) : base(null)
        {
            this.page = page;
            this.mainDocument = mainDocument;
            this.pageAreas = new Lazy<LayoutPageAreaCollection>(() =>
            {
                LayoutPageAreaCollection pageAreas = new LayoutPageAreaCollection();
                page.Areas.ForEach(pageArea => pageAreas.Add(new LayoutPageArea(pageArea, this)));
                return pageAreas;
            });
            backgroundFloatingObjects = new Lazy<LayoutFloatingObjectCollection>(() =>
            {
                return CreateFloatingObjects(page.InnerBackgroundFloatingObjects);
            });
            floatingObjects = new Lazy<LayoutFloatingObjectCollection>(() =>
            {
                return CreateFloatingObjects(page.InnerFloatingObjects);
            });
            foregroundFloatingObjects = new Lazy<LayoutFloatingObjectCollection>(() =>
            {
                return CreateFloatingObjects(page.InnerForegroundFloatingObjects);
            });
            frames = new Lazy<LayoutFrameCollection>(() =>
            {
                return CreateParagraphFrames(page.InnerParagraphFrames);
            });
            changedLineMarkBoxes = new Lazy<ChangedLineMarkBoxCollection>(() =>
            {
                ChangedLineMarkBoxCollection result = new ChangedLineMarkBoxCollection();
                page.ChangedLineMarkBoxes.ForEach(changedLineMarkBox => result.Add(new ChangedLineMarkBox(changedLineMarkBox, this)));
                return result;
            });
            footnotes = new Lazy<LayoutNoteCollection>(() => 
            {
                return CreateFootnoteCollection(page.InnerFootnotes);
            });
            endnotes = new Lazy<LayoutNoteCollection>(() =>
            {
                return CreateEndnoteCollection(page.InnerEndnotes);
            });
            floatingTables = new Lazy<LayoutFloatingTableCollection>(() =>
            {
                return CreateFloatingTables(page.FloatingTables);
            });
        }

        internal CYMENEX.IxriVik.Layout.Page ModelPage { get { return page; } }
        public LayoutPageAreaCollection PageAreas { get { return pageAreas.Value; } }
        public LayoutHeader Header
        {
            get
            {
                // Creates the wrapper once, and only when the model page has a header; with no
                // model header the property returns null.
                if (page.Header != null && header == null)
                    header = new LayoutHeader(page.Header, this);
                return header;
            }
        }
        public LayoutFooter Footer
        {
            get
            {
                if (page.Footer != null && footer == null)
                    footer = new LayoutFooter(page.Footer, this);
                return footer;
            }
        }
        public LayoutCommentsArea CommentsArea
        {
            get
            {
                // Keyed on HasCommentsArea rather than on a null check; the model page itself is
                // passed because the area reads both its comments and its bounds from it.
                if (ModelPage.HasCommentsArea && commentsArea==null)
                    commentsArea = new LayoutCommentsArea(ModelPage, this);
                return commentsArea;
            }
        }
        public LayoutFloatingObjectCollection BackgroundFloatingObjects { get { return backgroundFloatingObjects.Value; } }
        public LayoutFloatingObjectCollection FloatingObjects { get { return floatingObjects.Value; } }
        public LayoutFloatingObjectCollection ForegroundFloatingObjects { get { return foregroundFloatingObjects.Value; } }
        public LayoutNoteCollection Footnotes { get { return footnotes.Value; } }
        public LayoutNoteCollection Endnotes { get { return endnotes.Value; } }
        public LayoutFloatingTableCollection FloatingTables => floatingTables.Value;
        public LayoutFrameCollection Frames { get { return frames.Value; } }
        public ChangedLineMarkBoxCollection ChangedLineMarkBoxes { get { return changedLineMarkBoxes.Value; } }

        public override LayoutType Type { get { return LayoutType.Page; } }
        public int Index { get { return ModelPage.PageIndex; } }
        internal NativeDocument MainDocument { get { return mainDocument; } }
        public FixedRange MainContentRange
        {
            get 
            {
                // Relies on PageAreas holding at least one area. Example: the first area starts at
                // 0 and the last area is Start 120, Length 30, so end is 150 and the range is (0,
                // 150).
                if(mainContentRange == null)
                {
                    int start = PageAreas.First.Range.Start;
                    FixedRange last = PageAreas.Last.Range;
                    int end = last.Start + last.Length;
                    mainContentRange = new FixedRange(start, end - start);
                }
                return mainContentRange; 
            }
        }
        protected override Rectangle GetBounds()
        {
            return ModelPage.Bounds;            
        }
        /// <summary>
        /// A null model list gives the shared empty collection; otherwise the result is presized to
        /// the model count and keeps model order, each box converted by a new
        /// LayoutDrawingObjectBoxFactory into its layout wrapper with this page as parent.
        /// </summary>
        LayoutFloatingObjectCollection CreateFloatingObjects(List<CYMENEX.IxriVik.Layout.DrawingObjectBox> modelFloatingObjects)
        {
            if(modelFloatingObjects == null)
                return DocumentLayoutHelper.EmptyFloatingObjectCollection;
            LayoutFloatingObjectCollection floatingObjects = new LayoutFloatingObjectCollection(modelFloatingObjects.Count);
            modelFloatingObjects.ForEach(currentFloatingObject =>
            {
                floatingObjects.Add(new LayoutDrawingObjectBoxFactory().Create(currentFloatingObject, this));
            });
            return floatingObjects;
        }
        LayoutFloatingTableCollection CreateFloatingTables(IEnumerable<CYMENEX.IxriVik.Layout.FloatingTableBox> modelFloatingTables)
        {
            // Emptiness is tested with Any() rather than a null check, so the sequence must not be
            // null; an empty one gives the shared empty collection.
            if (!modelFloatingTables.Any())
                return DocumentLayoutHelper.EmptyFloatingTableCollection;
            LayoutFloatingTableCollection floatingTables = new LayoutFloatingTableCollection();
            foreach (var modelFloatingTable in modelFloatingTables)
                floatingTables.Add(new LayoutFloatingTable(modelFloatingTable, this));
            return floatingTables;
        }
        LayoutFrameCollection CreateParagraphFrames(List<CYMENEX.IxriVik.Layout.ParagraphFrameBox> modelParagraphFrames)
        {
            // Same pattern as CreateFloatingObjects: null gives the shared empty collection,
            // otherwise one LayoutFrame per model frame in order.
            if(modelParagraphFrames == null)
                return DocumentLayoutHelper.EmptyFrameCollection;
            LayoutFrameCollection floatingParagraphFrames = new LayoutFrameCollection(modelParagraphFrames.Count);
            modelParagraphFrames.ForEach(currentParagraphFrame =>
            {
                floatingParagraphFrames.Add(new LayoutFrame(currentParagraphFrame, this));
            });
            return floatingParagraphFrames;
        }
        private LayoutNoteCollection CreateFootnoteCollection(List<CYMENEX.IxriVik.Layout.NoteBox> modelNotes)
        {
            // Picks the wrapper from the note's model type: separator, continuation separator and
            // continuation notice each get their own class, and any other type falls through to a
            // plain LayoutFootnote.
            Func<CYMENEX.IxriVik.Layout.NoteBox, LayoutElement, LayoutNote> creator = (modelNote, parent) =>
            {
                switch (modelNote.Note.Type)
                {
                    case CYMENEX.IxriVik.Model.NoteType.Separator:
                        return new LayoutFootnoteSeparator(modelNote, parent);
                    case CYMENEX.IxriVik.Model.NoteType.ContinuationSeparator:
                        return new LayoutFootnoteContinuationSeparator(modelNote, parent);
                    case CYMENEX.IxriVik.Model.NoteType.ContinuationNotice:
                        return new LayoutFootnoteContinuationNotice(modelNote, parent);
                }
                return new LayoutFootnote(modelNote, parent);
            };
            return CreateNoteCollection(modelNotes, creator);
        }
        LayoutNoteCollection CreateEndnoteCollection(List<CYMENEX.IxriVik.Layout.NoteBox> modelNotes)
        {
            // Mirrors the footnote creator with the endnote classes, so both note kinds share
            // CreateNoteCollection.
            Func<CYMENEX.IxriVik.Layout.NoteBox, LayoutElement, LayoutNote> creator = (modelNote, parent) =>
            {
                switch (modelNote.Note.Type)
                {
                    case CYMENEX.IxriVik.Model.NoteType.Separator:
                        return new LayoutEndnoteSeparator(modelNote, parent);
                    case CYMENEX.IxriVik.Model.NoteType.ContinuationSeparator:
                        return new LayoutEndnoteContinuationSeparator(modelNote, parent);
                    case CYMENEX.IxriVik.Model.NoteType.ContinuationNotice:
                        return new LayoutEndnoteContinuationNotice(modelNote, parent);
                }
                return new LayoutEndnote(modelNote, parent);
            };
            return CreateNoteCollection(modelNotes, creator);
        }
        LayoutNoteCollection CreateNoteCollection(List<CYMENEX.IxriVik.Layout.NoteBox> modelNotes, Func<CYMENEX.IxriVik.Layout.NoteBox, LayoutElement, LayoutNote> createNote)
        {
            if(modelNotes == null)
                return DocumentLayoutHelper.EmptyNoteCollection;
            // Capacity is the full model count, but invisible notes are skipped, so the collection
            // can be shorter: three model notes with one invisible give two items.
            LayoutNoteCollection noteCollection = new LayoutNoteCollection(modelNotes.Count);
            modelNotes.ForEach(currentNote =>
            {
                if(currentNote.IsVisible)
                    noteCollection.Add(createNote(currentNote, this));
            });
            return noteCollection;
        }
        internal System.Collections.Generic.IList<RangedLayoutElementBase> GetSortedRangedElements()
        {
            // Keyed by each element's range start, so Values come back ordered by document
            // position whichever loop added them. SortedList.Add throws ArgumentException on a
            // duplicate key, so every start offset must be distinct across tables, rows, frames
            // and floating tables.
            System.Collections.Generic.SortedList<int, RangedLayoutElementBase> result = new System.Collections.Generic.SortedList<int, RangedLayoutElementBase>();
            foreach (LayoutPageArea pageArea in PageAreas)
            {
                foreach (LayoutColumn column in pageArea.Columns)
                {
                    foreach (LayoutTable table in column.Tables)
                        result.Add(table.Range.Start, table);
                    foreach (LayoutRow row in column.Rows)
                        result.Add(row.Range.Start, row);
                }
            }
            // Frames and floating tables belong to the page rather than to a column, so they are
            // added after walking the columns.
            foreach (LayoutFrame frame in Frames)
                result.Add(frame.Range.Start, frame);
            foreach (LayoutFloatingTable floatingTable in FloatingTables)
                result.Add(floatingTable.Range.Start, floatingTable);
            return result.Values;
        }
        public override void Accept(LayoutVisitor visitor)
        {
            // Double dispatch: the visitor's page-specific method receives this page.
            visitor.VisitPage(this);
        }
    }
}
