/*
 * Lays out footnotes and endnotes beside the main document flow. FootnoteController finds the
 * footnotes referenced in a formatted row and queues a formatter for each. When a note or its
 * separator does not fit, it continues in the next column, finishes on an empty page, or asks for
 * a restart from the row holding the reference. Note text is formatted in a separate, smaller
 * layout. There, NoteContentFormatter drives a NoteDocumentFormattingController whose page, area
 * and column controllers all take their bounds from the context's current note area. Inside that
 * note layout, the Empty controllers report an empty queue and finish at once, so notes within
 * note text are not formatted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Diagnostics;
using System.Xml.Serialization;
using CYMENEX.IxriVik.Layout.Borders;
using CYMENEX.IxriVik.DocumentLayout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.ParagraphLayout;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Printing;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.Office;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Native;

namespace CYMENEX.IxriVik.Layout.Engine {
    /// <summary>
    /// Footnote side of the note controller: it fills the shared formatting queue from rows of the
    /// main flow and decides what happens when a footnote or separator overflows the current
    /// column.
    /// </summary>
    public class FootnoteController : NoteController<FootnoteFormatter>, IFootnoteController {
        public FootnoteController(IDocumentFormattingContext context) : base(context) {
        }
        protected override NotesLayout NotesLayout { get { return Context.FootnotesLayout; } }
        protected override bool HasContinuationNotice { get { return DocumentModel.Footnotes.ContinuationNotice != null; } }
        /// <summary>
        /// Formatting can be skipped when the base class allows it, or while SuppressFormatting has
        /// been set by the caller.
        /// </summary>
        protected override bool CanSkipFormatting { get { return base.CanSkipFormatting || SuppressFormatting; } }

        bool suppressFormatting;
        public bool SuppressFormatting { get { return suppressFormatting; } set { suppressFormatting = value; } }

        /// <summary>
        /// Runs the base queue formatting, then may replace its result. If the result is not an
        /// orphaned-note restart and the current column's table content overflows, an
        /// AdjustTableBottom result carrying the column's bottom is returned instead, and the base
        /// Finish or Continue status is dropped.
        /// </summary>
        protected override QueuedNotesFormatResult FormatNotes() {
            QueuedNotesFormatResult result = base.FormatNotes();
            if (ShouldAdjustTableBottom(result.Status)) {
                int bottom = Context.CurrentColumn.Bounds.Bottom;
                return QueuedNotesFormatResult.AdjustTableBottom(bottom);
            }
            else
                return result;

        }

        /// <summary>
        /// True only when the current column ends in a table cell row whose content bottom,
        /// measured under the document's compatibility settings, lies below the column bounds.
        /// </summary>
        private bool ShouldAdjustTableBottom(QueuedNotesFormatStatus formatStatus) {
            if (formatStatus == QueuedNotesFormatStatus.OrphanedNote)
                return false;
            Column currentColumn = Context.CurrentColumn;
            Row lastRow = currentColumn.Rows.Last;
            // An empty column, or a last row outside a table cell, leaves no table bottom to
            // adjust.
            if (lastRow == null || !lastRow.IsTabelCellRow)
                return false;
            return currentColumn.GetContentBottom(DocumentModel.CompatibilitySettings) > currentColumn.Bounds.Bottom;
        }
        #region Add
        /// <summary>
        /// Scans the runs from the row's adjusted start to its last formatter position. Each
        /// footnote found there gets a formatter bound to this row and the given section. Nothing
        /// is queued when the document has no footnotes or the layout options disallow them.
        /// </summary>
        public void AddNotesToFormattingQueue(Row row, SectionIndex noteSectionIndex) {
            if (DocumentModel.Footnotes.Count == 0 || !DocumentModel.LayoutEngineOptions.FootnoteAllowed)
                return;
            RunIndex startPos = CalculateRowStartPosition(row);
            RunIndex endPos = row.GetLastFormatterPosition().RunIndex;
            PopulateFormattingQueue(DocumentModel.Footnotes, startPos, endPos, (note, position) => CreateNoteFormatter(note, position, noteSectionIndex, row));
        }

        /// <summary>
        /// Steps back from the row's first run over runs that are hidden and also rejected by the
        /// visible text filter, so that references in those runs are scanned with this row. For
        /// example, if the row starts at run 10, runs 9 and 8 are hidden and filtered out, and run
        /// 7 is visible, the result is run 8. The walk stops at run zero.
        /// </summary>
        RunIndex CalculateRowStartPosition(Row row) {
            IVisibleTextFilter filter = Context.PieceTable.VisibleTextFilter;
            RunIndex result = row.GetFirstFormatterPosition().RunIndex;
            while (result > RunIndex.Zero) {
                RunIndex runIndex = result - 1;
                TextRunBase run = Context.PieceTable.Runs[runIndex];
                if (!run.Hidden || filter.IsRunVisible(runIndex))
                    break;
                result--;
            }
            return result;
        }

        protected virtual FootnoteFormatter CreateNoteFormatter(Note note, FormatterPosition position, SectionIndex noteSectionIndex, Row rowWithNoteReference) {
            return new FootnoteFormatter(Context, note, position, noteSectionIndex, rowWithNoteReference);
        }
        #endregion

        /// <summary>
        /// A separator belongs to no section, so it is given SectionIndex.MinValue. It borrows the
        /// reference row of the note currently being formatted, so a current note formatter is
        /// needed here.
        /// </summary>
        protected override FootnoteFormatter CreateNoteSeparatorFormatter(NoteType type, FormatterPosition position) {
            Note separator = DocumentModel.Footnotes.GetSeparator(type);
            Debug.Assert(separator != null);
            return new FootnoteFormatter(Context, separator, position, SectionIndex.MinValue, CurrentNoteFormatter.RowWithNoteReference);
        }
        #region MoveToNextColumn
        /// <summary>
        /// Walks the row's boxes in logical order that start before the note position. It returns
        /// false as soon as one of their runs carries a note, meaning an earlier reference in the
        /// same row was already handled. A row with no boxes gives true.
        /// </summary>
        bool IsFirstNoteReferenceInRow(Row row, FormatterPosition notePosition) {
            int count = row.BoxesLogicalOrder.Count;
            for (int i = 0; i < count; i++) {
                FormatterPosition runStart = row.BoxesLogicalOrder[i].StartPos;
                if (runStart >= notePosition)
                    break;
                TextRunBase box = Context.PieceTable.Runs[runStart.RunIndex];
                if (box.GetNote() != null)
                    return false;

            }
            return true;
        }
        /// <summary>
        /// Handles a separator that did not fit. The next separator reverts to the normal kind. On
        /// an empty page the whole queue is dropped and formatting ends. On a page holding a single
        /// row, the formatter is reset and retried. Otherwise layout restarts from the reference
        /// row.
        /// </summary>
        protected override QueuedNotesFormatResult MoveNoteSeparatorToNextColumn(FootnoteFormatter formatter) {
            NextSeparatorType = NoteType.Separator;
            PageContent pageContent = CalcCurrentlyFormattingPageContent();

            if (pageContent == PageContent.EmptyPage) {
                FormattingQueue.Clear();
                return QueuedNotesFormatResult.Finish();
            }
            else if (pageContent == PageContent.SingleLinePage) {
                formatter.Reset();
                return QueuedNotesFormatResult.Continue();
            }

            return RestartDueOrphanedNote(formatter);
        }
        /// <summary>
        /// Row count of a page that has exactly one area and one column. Pages with more areas or
        /// columns are counted as MultiLinePage whatever their rows.
        /// </summary>
        enum PageContent {
            EmptyPage,
            SingleLinePage,
            MultiLinePage
        }
        /// <summary>
        /// Example: one area, one column, zero rows gives EmptyPage; one row gives SingleLinePage;
        /// three rows gives MultiLinePage. Areas[0] and Columns[0] are read directly, so the page
        /// needs at least one of each.
        /// </summary>
        PageContent CalcCurrentlyFormattingPageContent() {
            Page page = Context.GetCurrentlyFormattingPage();
            if (page.Areas.Count > 1)
                return PageContent.MultiLinePage;
            PageArea area = page.Areas[0];
            if (area.Columns.Count > 1)
                return PageContent.MultiLinePage;
            Column column = area.Columns[0];
            int rowCount = column.Rows.Count;
            if (rowCount == 0)
                return PageContent.EmptyPage;
            else if (rowCount == 1)
                return PageContent.SingleLinePage;
            else
                return PageContent.MultiLinePage;
        }
        /// <summary>
        /// Decides how a note that overflowed its column moves on. If an earlier note in the same
        /// row was already placed, this note is reset and continued under a continuation separator.
        /// </summary>
        protected override QueuedNotesFormatResult MoveNoteToNextColumn(FootnoteFormatter formatter, int areaIndex) {
            if (!IsFirstNoteReferenceInRow(formatter.RowWithNoteReference, formatter.NotePosition)) {
                NextSeparatorType = NoteType.ContinuationSeparator;
                formatter.Reset();
                return QueuedNotesFormatResult.Continue();
            }
            // Nothing of this note was placed yet. On an empty page, content from the note onward
            // is cleared and formatting ends. On a single-row page, the note is reset and the
            // notes layout cleared before retrying.
            if (formatter.NoteParts.Count == 0) {
                PageContent pageContent = CalcCurrentlyFormattingPageContent();
                if (pageContent == PageContent.EmptyPage) {
                    ClearInvalidatedContent(formatter.NotePosition);
                    return QueuedNotesFormatResult.Finish();
                }
                if (pageContent == PageContent.SingleLinePage) {
                    formatter.Reset();
                    ClearNotesLayoutAndRestorePage(formatter.NotePosition);
                    return QueuedNotesFormatResult.Continue();
                }
            }
            // In all other cases, such as part of the note already placed or a page with several
            // rows, the layout restarts with a normal separator.
            NextSeparatorType = NoteType.Separator;
            return RestartDueOrphanedNote(formatter);
        }
        /// <summary>
        /// The restart point is the earlier of the reference row's first position and the note's
        /// own position, both converted to document model positions. The reference row's table cell
        /// info travels with it, so the caller can locate the cell.
        /// </summary>
        QueuedNotesFormatResult RestartDueOrphanedNote(FootnoteFormatter formatter) {
            DocumentModelPosition rowStartPos = formatter.RowWithNoteReference.GetFirstPosition(Context.PieceTable);
            DocumentModelPosition noteStartPos = PositionConverter.ToDocumentModelPosition(Context.PieceTable, formatter.NotePosition);
            if (noteStartPos < rowStartPos)
                rowStartPos = noteStartPos;
            return QueuedNotesFormatResult.RestartDueOrphanedNote(new OrphanedNoteInfo(rowStartPos, formatter.RowWithNoteReference.GetCellViewInfo()));
        }
        #endregion

        /// <summary>
        /// Footnotes already placed on a page are kept in its InnerFootnotes list.
        /// </summary>
        protected override List<NoteBox> GetPageNotes(Page page) {
            return page.InnerFootnotes;
        }
        /// <summary>
        /// Adds a table rule to the base decision. When the column's last row sits in a table cell,
        /// a separator is added only if the page of that cell's table has no footnotes yet, which
        /// avoids a second separator on the same page.
        /// </summary>
        protected override bool ShouldAddNoteSeparator(int pageAreaIndex, int columnIndex) {
            if (!base.ShouldAddNoteSeparator(pageAreaIndex, columnIndex))
                return false;
            Row row = Context.CurrentColumn.Rows.Last;
            TableCellViewInfo cell = row != null ? row.GetCellViewInfo() : null;
            if (cell == null)
                return true;
            Page page = cell.TableViewInfo.Page;
            return page.InnerFootnotes == null || page.InnerFootnotes.Count == 0;
        }
        /// <summary>
        /// Clears footnote layout from the given position and restores the last page of the main
        /// document layout.
        /// </summary>
        protected override void ClearNotesLayoutAndRestorePage(FormatterPosition from) {
            this.Context.ClearFootnotesLayoutAndRestorePage(from, Context.DocumentLayout.Pages.Last);
        }
    }

    /// <summary>
    /// Column controller for the note layout. It takes a single column from the current note area,
    /// recalculates it every time because each note area can differ, and never reports its page as
    /// empty.
    /// </summary>
    public class NoteColumnController : PrintLayoutViewColumnController {
        public NoteColumnController(NoteFormattingContext context, PageAreaController controller) : base(context, controller) {
        }
        public new NoteFormattingContext Context { get { return (NoteFormattingContext)base.Context; } }

        protected internal override ColumnsBoundsCalculator CreateColumnBoundsCalculator() {
            return new NoteColumnsBoundsCalculator(PageController.DocumentModel.ToDocumentLayoutUnitConverter, Context.CurrentNoteAreaBounds);
        }

        protected override bool ShouldRecalculateColumnBounds() {
            return true;
        }
        public override bool IsCurrentPageEmpty() {
            return false;
        }
    }

    /// <summary>
    /// Ignores the section and the bounds it is given and always yields one column: the rectangle
    /// supplied at construction.
    /// </summary>
    public class NoteColumnsBoundsCalculator : ColumnsBoundsCalculator {
        public NoteColumnsBoundsCalculator(DocumentModelUnitToLayoutUnitConverter unitConverter, Rectangle columnBounds)
            : base(unitConverter) {
            ColumnBounds = columnBounds;
        }

        Rectangle ColumnBounds { get; }

        public override List<Rectangle> Calculate(Section section, Rectangle bounds) {
            return new List<Rectangle> { ColumnBounds };
        }
    }

    /// <summary>
    /// Wires the note layout from note-specific page, area and column controllers. Flow controls
    /// are enabled, rows use the print layout view options, and completion notification does
    /// nothing. Notes within note text get the empty note controllers.
    /// </summary>
    public class NoteDocumentFormattingController : DocumentFormattingController {
        public NoteDocumentFormattingController(NoteFormattingContext context) : base(context) { }
        public new NoteFormattingContext Context { get { return (NoteFormattingContext)base.Context; } }

        public override bool FlowControlsAllowed { get { return true; } }

        protected internal override ColumnController CreateColumnController() {
            return new NoteColumnController(Context, PageAreaController);
        }

        protected internal override PageController CreatePageController() {
            return new NotePageController(Context);
        }

        protected internal override RowsController CreateRowController() {
            return new RowsController(this, ColumnController, new ViewLayoutOptionsProvider(Context.DocumentModel.LayoutOptions.PrintLayoutView));
        }

        protected internal override PageAreaController CreatePageAreaController() {
            return new NotePageAreaController(Context, PageController);
        }
        protected internal override void NotifyDocumentFormattingComplete() {
        }
        protected override IFootnoteController CreateFootNoteController() {
            return new EmptyFootnoteController();
        }
        protected override IEndnoteController CreateEndNoteController() {
            return new EmptyEndnoteController();
        }
    }

    /// <summary>
    /// Area controller with a single area at index zero, whose bounds come from the context's
    /// current note area. Reset ignores the section, so section changes cannot alter the area.
    /// </summary>
    public class NotePageAreaController : PageAreaController {
        public NotePageAreaController(NoteFormattingContext context, PageController pageController) : base(context, pageController) { }
        public new NoteFormattingContext Context { get { return (NoteFormattingContext)base.Context; } }
        protected internal override PageAreaControllerState CreateState(int currentAreaIndex) {
            return new NotePageAreaControllerState(this);
        }
        public override void Reset(Section section) {
        }
    }
    public class NotePageAreaControllerState : PageAreaControllerState {
        public NotePageAreaControllerState(NotePageAreaController owner) : base(owner, 0) { }
        public new NotePageAreaController Owner { get { return (NotePageAreaController)base.Owner; } }

        protected internal override Rectangle CreateCurrentAreaBoundsCore() {
            return Owner.Context.CurrentNoteAreaBounds;
        }
    }

    /// <summary>
    /// Page controller whose page and client bounds both equal the current note area. Its section
    /// index always comes from the context, and its setter discards assigned values.
    /// </summary>
    public class NotePageController : PageController {
        public NotePageController(NoteFormattingContext context) : base(context) { }
        public new NoteFormattingContext Context { get { return (NoteFormattingContext)base.Context; } }

        public override SectionIndex CurrentSectionIndex { get { return Context.NoteSectionIndex; } set { } }

        /// <summary>
        /// Bounds are refreshed before the base creates the next page, so that page picks up the
        /// note area most recently added to the context.
        /// </summary>
        protected internal override Page GetNextPageCore() {
            UpdatePageBoundsCore();
            return base.GetNextPageCore();
        }

        protected internal override Rectangle CalculatePageBounds(Section section) {
            return Context.CurrentNoteAreaBounds;
        }

        protected internal override Rectangle CalculatePageClientBounds(Section section) {
            return Context.CurrentNoteAreaBounds;
        }
        protected internal override PageBoundsCalculator CreatePageBoundsCalculator() {
            return new PageBoundsCalculator(DocumentModel.ToDocumentLayoutUnitConverter);
        }

        /// <summary>
        /// Any invalidation inside note text restarts note formatting rather than resuming
        /// part-way.
        /// </summary>
        protected override ClearInvalidatedContentResult CalculateClearInvalidatedContentResult(SectionIndex newSectionIndex, ParagraphIndex paragraphIndex, FormatterPosition pos) {
            return ClearInvalidatedContentResult.Restart;
        }
    }

    /// <summary>
    /// Formats the text of notes into a chain of note areas. The first Format call creates the
    /// controller and paragraph formatter. Each later call adds a new area and moves the existing
    /// formatter into it, so paragraph state carries over between areas.
    /// </summary>
    public abstract class NoteContentFormatter {
        readonly NoteFormattingContext context;
        NoteDocumentFormattingController controller;
        NoteParagraphFormatter paragraphFormatter;

        protected NoteContentFormatter(NoteFormattingContext context) {
            this.context = context;
        }

        protected PieceTable PieceTable { get { return context.PieceTable; } }
        protected NoteDocumentFormattingController Controller { get { return controller; } }
        NoteParagraphFormatter ParagraphFormatter { get { return paragraphFormatter; } }

        /// <summary>
        /// Formatting counts as started once the note layout holds any page, so that state lives in
        /// the shared layout rather than in this object.
        /// </summary>
        bool FormattingStarted { get { return DocumentLayout.Pages.Count > 0; } }
        DocumentLayout DocumentLayout { get { return context.DocumentLayout; } }
        public NoteFormattingContext Context { get { return context; } }

        protected abstract NoteParagraphFormatter CreateParagraphFormatter();
        protected virtual NoteDocumentFormattingController CreateDocumentFormattingController() {
            return new NoteDocumentFormattingController(Context);
        }

        /// <summary>
        /// Adds the given area and formats until the note finishes or suspends. If continuing into
        /// the new area needed a restart and left the previous page empty, the area is reported as
        /// NotFitted without formatting.
        /// </summary>
        public NoteContentFormatResult Format(Rectangle noteAreaBounds) {
            if (!FormattingStarted)
                BeginFormatting(noteAreaBounds);
            else {
                InnerParagraphFormatResult continueStatus = ContinueFormatting(noteAreaBounds);
                if (continueStatus.Status == InnerParagraphFormatStatus.ContinueAfterRestart && ParagraphFormatter.IsPreviousPageEmpty())
                    return NoteContentFormatResult.NotFitted;
            }
            return FormatCore();
        }

        /// <summary>
        /// The shared measurer is pointed at the note's piece table while measuring and restored in
        /// the finally block, even when formatting throws. Paragraphs are formatted one after
        /// another until the formatter reports Finish or suspends.
        /// </summary>
        NoteContentFormatResult FormatCore() {
            BoxMeasurer measurer = DocumentLayout.Measurer;
            PieceTable oldPieceTable = measurer.PieceTable;
            measurer.PieceTable = PieceTable;
            try {
                ParagraphFormatStatus status;
                do {
                    status = ParagraphFormatter.FormatParagraph().Status;
                }
                while (status != ParagraphFormatStatus.Finish && status != ParagraphFormatStatus.FormattingSuspended);
                return GetFormatResult(status);
            }
            finally {
                measurer.PieceTable = oldPieceTable;
            }
        }

        /// <summary>
        /// The controller is created before the paragraph formatter because the subclasses'
        /// CreateParagraphFormatter reads Controller.
        /// </summary>
        void BeginFormatting(Rectangle noteAreaBounds) {
            this.Context.NoteAreas.Add(noteAreaBounds);
            controller = CreateDocumentFormattingController();
            paragraphFormatter = CreateParagraphFormatter();
        }

        /// <summary>
        /// Bypasses the suspension check in MoveToNextColumn, since the caller has just supplied
        /// the area to move into.
        /// </summary>
        InnerParagraphFormatResult ContinueFormatting(Rectangle noteAreaBounds) {
            this.Context.NoteAreas.Add(noteAreaBounds);
            return ParagraphFormatter.ForceMoveToNextColumn();
        }

        /// <summary>
        /// A suspension that left the current page empty means nothing fit there, so the result is
        /// NotFitted; otherwise it is Suspended and can resume in a later area.
        /// </summary>
        NoteContentFormatResult GetFormatResult(ParagraphFormatStatus status) {
            if (status == ParagraphFormatStatus.FormattingSuspended)
                return Context.CurrentPage.IsEmpty ? NoteContentFormatResult.NotFitted : NoteContentFormatResult.Suspended;
            return NoteContentFormatResult.Finish;
        }
    }

    /// <summary>
    /// Keeps the paragraph holding the footnote reference so its flow control strategies can take
    /// that paragraph into account.
    /// </summary>
    public class FootnoteContentFormatter : NoteContentFormatter {
        public FootnoteContentFormatter(NoteFormattingContext context, Paragraph paragraphWithNoteReference)
            : base(context) {
            ParagraphWithNoteReference = paragraphWithNoteReference;
        }
        Paragraph ParagraphWithNoteReference { get; }

        protected override NoteParagraphFormatter CreateParagraphFormatter() {
            return new FootnoteParagraphFormatter(Controller, ParagraphWithNoteReference);
        }
    }

    public class EndnoteContentFormatter : NoteContentFormatter {
        public EndnoteContentFormatter(NoteFormattingContext context) : base(context) { }

        protected override NoteParagraphFormatter CreateParagraphFormatter() {
            return new EndnoteParagraphFormatter(Controller);
        }
    }

    /// <summary>
    /// Paragraph formatter for note text that suspends, instead of paging on, when the note area
    /// runs out.
    /// </summary>
    public class NoteParagraphFormatter : ParagraphFormatter {
        protected NoteParagraphFormatter()
            : base() { }
        protected NoteParagraphFormatter(DocumentFormattingController controller)
            : base(controller) { }
        /// <summary>
        /// A suspension, or a restart that left an empty previous page, becomes
        /// FormattingSuspended. Any other status maps through the formatter's state.
        /// </summary>
        public override ParagraphFormatResult FormatParagraph() {
            InnerParagraphFormatResult result = FormatParagraphCore();
            if (ShouldSuspendFormatting(result.Status))
                return new ParagraphFormatResult(ParagraphFormatStatus.FormattingSuspended);
            return GetParagraphFormatResultByStateType();
        }

        bool ShouldSuspendFormatting(InnerParagraphFormatStatus status) {
            if (status == InnerParagraphFormatStatus.FormattingSuspended)
                return true;
            return status == InnerParagraphFormatStatus.ContinueAfterRestart && IsPreviousPageEmpty();
        }

        /// <summary>
        /// When the next column would be a top-level one, formatting suspends so the owner can
        /// supply a new note area.
        /// </summary>
        public override InnerParagraphFormatResult MoveToNextColumn() {
            if (RowsController.ColumnController.ShouldMoveToNextTopLevelColumn())
                return InnerParagraphFormatResult.SuspendFormatting();
            return base.MoveToNextColumn();
        }

        /// <summary>
        /// Fewer than two pages means there is no previous page. For example, with three pages the
        /// page at index 1 is checked.
        /// </summary>
        public bool IsPreviousPageEmpty() {
            PageCollection pages = Context.DocumentLayout.Pages;
            if (pages.Count < 2)
                return false;
            Page previousPage = pages[pages.Count - 2];
            return previousPage.IsEmpty;
        }
        public InnerParagraphFormatResult ForceMoveToNextColumn() {
            return base.MoveToNextColumn();
        }

        internal override IFlowControlStrategy CreateKeepWithNextStrategy() {
            return new NoteKeepWithNextStrategy();
        }
    }

    /// <summary>
    /// Uses the parameterless base constructor and calls Init only after the reference paragraph
    /// and parent context are set.
    /// </summary>
    public class FootnoteParagraphFormatter : NoteParagraphFormatter {
        public FootnoteParagraphFormatter(NoteDocumentFormattingController controller, Paragraph paragraphWithNoteReference) {
            ParagraphWithNoteReference = paragraphWithNoteReference;
            ParentContext = controller.Context.ParentContext;
            Init(controller);
        }
        Paragraph ParagraphWithNoteReference { get; }
        IDocumentFormattingContext ParentContext { get; }

        /// <summary>
        /// Orphan, widow and keep-lines-together control all use footnote strategies built from the
        /// parent context and the reference paragraph.
        /// </summary>
        internal override IFlowControlStrategy CreateOrphanControlStrategy() {
            return new FootnoteFlowControlStrategy(ParentContext, ParagraphWithNoteReference);
        }
        internal override IFlowControlStrategy CreateWidowControlStrategy() {
            return new FootnoteFlowControlStrategy(ParentContext, ParagraphWithNoteReference);
        }
        internal override IFlowControlStrategy CreateKeepLinesTogetherStrategy() {
            return new FootnoteFlowControlStrategy(ParentContext, ParagraphWithNoteReference);
        }
    }

    /// <summary>
    /// Endnote text uses endnote strategies for orphan, widow and keep-lines-together control, and
    /// inherits NoteKeepWithNextStrategy.
    /// </summary>
    public class EndnoteParagraphFormatter : NoteParagraphFormatter {
        public EndnoteParagraphFormatter(DocumentFormattingController controller) : base(controller) { }

        internal override IFlowControlStrategy CreateOrphanControlStrategy() {
            return new EndnoteFlowControlStrategy();
        }
        internal override IFlowControlStrategy CreateWidowControlStrategy() {
            return new EndnoteFlowControlStrategy();
        }
        internal override IFlowControlStrategy CreateKeepLinesTogetherStrategy() {
            return new EndnoteFlowControlStrategy();
        }
    }

    /// <summary>
    /// Outcome of one pass over the note queue, created only through its static factories.
    /// AdjustedTableBottom stays -1 unless AdjustTableBottom is used, and OrphanedNoteInfo is set
    /// only with the OrphanedNote status.
    /// </summary>
    public class QueuedNotesFormatResult {
        QueuedNotesFormatResult() {
            AdjustedTableBottom = -1;
        }

        public QueuedNotesFormatStatus Status { get; private set; }
        public OrphanedNoteInfo OrphanedNoteInfo { get; private set; }
        public int AdjustedTableBottom { get; private set; }
        public static QueuedNotesFormatResult Finish() {
            return new QueuedNotesFormatResult() { Status = QueuedNotesFormatStatus.Finish };
        }
        public static QueuedNotesFormatResult Continue() {
            return new QueuedNotesFormatResult() { Status = QueuedNotesFormatStatus.Continue };
        }
        public static QueuedNotesFormatResult RestartDueOrphanedNote(OrphanedNoteInfo orphanedNote) {
            return new QueuedNotesFormatResult() { Status = QueuedNotesFormatStatus.OrphanedNote, OrphanedNoteInfo = orphanedNote };
        }
        public static QueuedNotesFormatResult AdjustTableBottom(int adjustedTableBottom) {
            return new QueuedNotesFormatResult() { Status = QueuedNotesFormatStatus.AdjustTableBottom, AdjustedTableBottom = adjustedTableBottom };
        }
    }

    /// <summary>
    /// Where layout restarts for an orphaned note, plus the table cell of the reference row.
    /// </summary>
    public struct OrphanedNoteInfo {
        public OrphanedNoteInfo(DocumentModelPosition position, TableCellViewInfo cell) {
            Position = position;
            Cell = cell;
        }
        public DocumentModelPosition Position { get; private set; }
        public TableCellViewInfo Cell { get; private set; }
    }

    /// <summary>
    /// Footnote controller used inside the note layout: it holds no notes, ignores added rows, and
    /// every Format call returns Finish at once.
    /// </summary>
    public class EmptyFootnoteController : IFootnoteController {
        public bool ContainsFormattedNotes { get { return false; } }
        public bool EmptyFormattingQueue { get { return true; } }
        public bool SuppressFormatting { get; set; }
        public QueuedNotesFormatResult Format() {
            return QueuedNotesFormatResult.Finish();
        }
        public void ClearInvalidatedContent(FormatterPosition from) {
        }
        public void Reset() {
        }
        public void AddNotesToFormattingQueue(Row row, SectionIndex noteSectionIndex) {
        }
    }

    /// <summary>
    /// Endnote counterpart of EmptyFootnoteController; queue restoration does nothing as well.
    /// </summary>
    public class EmptyEndnoteController : IEndnoteController {
        public bool ContainsFormattedNotes { get { return false; } }
        public bool EmptyFormattingQueue { get { return true; } }
        public bool SuppressFormatting { get; set; }

        public QueuedNotesFormatResult Format() {
            return QueuedNotesFormatResult.Finish();
        }
        public void ClearInvalidatedContent(FormatterPosition from) {
        }
        public void Reset() {
        }
        public void AddNotesToFormattingQueue(SectionIndex noteSectionIndex) {
        }
        public void RestoreFormattingQueue(int startPageIndex, FormatterPosition end) {
        }
    }
}
