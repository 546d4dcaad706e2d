/*
 * Implements the states of a paragraph formatting state machine. Each subclass's FormatParagraph
 * does one step of work through the shared ParagraphFormatter, using its rows and columns
 * controllers, line formatter and piece table. Most states then switch the formatter to the next
 * state through ChangeState and return an InnerParagraphFormatResult that tells the caller to
 * continue, restart, finish a paragraph or section, or abort column balancing.
 * ContinueParagraphFormatting lays out rows and routes page, column, table and floating-object
 * outcomes. EndParagraphFormatting moves the paragraph index past consumed and hidden-cell
 * paragraphs and chooses between starting the next paragraph and the Final state.
 * EndHiddenParagraphFormatting skips a hidden paragraph by moving the iterator past its runs.
 */
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
using System.Diagnostics;

namespace CYMENEX.IxriVik.Layout.Engine
{
    #region ParagraphFormatterState
    /// <summary>
    /// Base for every state. It keeps the owning formatter, and each shortcut property reads
    /// through that formatter on every access, so a state always sees the formatter's current
    /// context and controllers.
    /// </summary>
    public abstract class ParagraphFormatterState
    {
        readonly ParagraphFormatter formatter;
        public abstract DocumentFormatterStateType Type { get; }
        public abstract InnerParagraphFormatResult FormatParagraph();
        protected ParagraphFormatterState(ParagraphFormatter formatter)
        {
            // A null formatter is rejected here because every shortcut property below dereferences
            // it.
            CYMENEX.Utils.Guard.ArgumentNotNull(formatter, "formatter");
            this.formatter = formatter;
        }
        protected ParagraphFormatter Formatter { get { return formatter; } }
        protected IDocumentFormattingContext Context { get { return Formatter.Context; } }
        protected RowsController RowsController { get { return Formatter.RowsController; } }
        protected ColumnController ColumnController { get { return Formatter.ColumnController; } }
        protected LineFormatter LineFormatter { get { return Formatter.LineFormatter; } }
        protected PieceTable PieceTable { get { return Context.PieceTable; } }
    }
    #endregion

    #region ContinueFromParagraph
    /// <summary>
    /// Resumes formatting at a chosen paragraph by handing over to BeginParagraphFormatting; the
    /// state itself lays out nothing.
    /// </summary>
    public class ContinueFromParagraph : ParagraphFormatterState
    {
        readonly ParagraphIndex nextParagraphIndex;
        readonly bool ignoreSpacingBefore;

        public ContinueFromParagraph(ParagraphFormatter formatter, ParagraphIndex nextParagraphIndex, bool ignoreSpacingBefore) : base(formatter)
        {
            this.nextParagraphIndex = nextParagraphIndex;
            this.ignoreSpacingBefore = ignoreSpacingBefore;
        }

        public override DocumentFormatterStateType Type { get { return DocumentFormatterStateType.ContinueFromParagraph; } }
        public ParagraphIndex NextParagraphIndex { get { return this.nextParagraphIndex; } }

        public override InnerParagraphFormatResult FormatParagraph()
        {
            // The stored index is one before the target; for example, a target of 5 stores 4.
            this.Formatter.ParagraphIndex = this.NextParagraphIndex - 1; // iterator was moved to next paragraph
            // The ignoreSpacingBefore flag given to the constructor is passed straight on to the
            // next state.
            this.Formatter.ChangeState(DocumentFormatterStateType.BeginParagraphFormatting, ignoreSpacingBefore);
            return InnerParagraphFormatResult.Continue();
        }
    }
    #endregion

    #region ContinueParagraphFormatting
    /// <summary>
    /// Lays out one row of the current paragraph per call, then turns the row's status into a state
    /// change, rollback or page or column move.
    /// </summary>
    public class ContinueParagraphFormatting : ParagraphFormatterState
    {
        public ContinueParagraphFormatting(ParagraphFormatter formatter) : base(formatter)
        {
        }

        public override DocumentFormatterStateType Type { get { return DocumentFormatterStateType.ContinueParagraphFormatting; } }

        public override InnerParagraphFormatResult FormatParagraph()
        {
            LineFormatResult result = LineFormatter.FormatNextRow();
            LineFormatStatus status = result.Status;
            // Footnotes are laid out only for rows that CanFormatFootnotes accepts. A non-null
            // footnote result is returned at once, and the row status is not acted on during this
            // call.
            if (CanFormatFootnotes(status))
            {
                InnerParagraphFormatResult footnoteResult = Formatter.FormatFootnotes();
                if (footnoteResult != null)
                    return footnoteResult;
            }
            // A finished paragraph moves to EndParagraphFormatting with the spacing flag cleared.
            if (status == LineFormatStatus.Finish)
            {
                Formatter.ChangeState(DocumentFormatterStateType.EndParagraphFormatting, false);
                return InnerParagraphFormatResult.Continue();
            }
            else if (status == LineFormatStatus.RollbackCurrentTableRowAndAddTableBreak)
            {
                // This status only arises inside a table, so the current row is expected to belong
                // to a cell. Layout is rolled back to the start of that cell's table row.
                TableCellViewInfo cellInfo = RowsController.CurrentRow.GetCellViewInfo();
                System.Diagnostics.Debug.Assert(cellInfo != null);
                Formatter.RollbackToStartOfTableRow(cellInfo.TableViewInfo, cellInfo.GetTableRowIndex(), false);
                return InnerParagraphFormatResult.ContinueAfterRestart();
            }
            else if (status == LineFormatStatus.RestartDueFloatingObject)
            {
                // The paragraph start is recorded first because EndParagraphFormatting later
                // builds the orphaned floating object page position from the position just before
                // it.
                Formatter.LastRestartDueToFloatingObjectParagraphStartPos = LineFormatter.ParagraphStartPos;
                Formatter.RollbackDueFloatingObject(this.RowsController.LastRestartDueToFloatingObjectPosition);
                return InnerParagraphFormatResult.ContinueAfterRestart();
            }
            else if (status == LineFormatStatus.MoveToNextColumn)
                return Formatter.MoveToNextColumn();
            else if (status == LineFormatStatus.MoveToNextPage)
                return Formatter.MoveToNextPage();
            else if (status == LineFormatStatus.ColumnBalancingAborted)
                return InnerParagraphFormatResult.AbortColumnBalancing();
            else
                return InnerParagraphFormatResult.FinishParagraph();
        }

        /// <summary>
        /// Returns true for Success and Finish. For a page or column move it returns true only when
        /// the last row of the current column holds an explicit break of the same kind. It returns
        /// false when the column has no rows.
        /// </summary>
        bool CanFormatFootnotes(LineFormatStatus status)
        {
            if (status == LineFormatStatus.Success || status == LineFormatStatus.Finish)
                return true;

            Row lastRow = RowsController.CurrentColumn.Rows.Last;
            if (lastRow == null)
                return false;

            if (status == LineFormatStatus.MoveToNextPage && lastRow.ContainsPageBreak)
                return true;
            else if (status == LineFormatStatus.MoveToNextColumn && lastRow.ContainsColumnBreak)
                return true;
            return false;
        }
    }
    #endregion

    #region DocumentFormattingFinished
    /// <summary>
    /// Terminal state: every call returns FinishParagraph and leaves the state unchanged.
    /// </summary>
    public class DocumentFormattingFinished : ParagraphFormatterState
    {
        public DocumentFormattingFinished(ParagraphFormatter formatter) : base(formatter)
        {
        }
        public override DocumentFormatterStateType Type { get { return DocumentFormatterStateType.Final; } }
        public override InnerParagraphFormatResult FormatParagraph()
        {
            return InnerParagraphFormatResult.FinishParagraph();
        }
    }
    #endregion

    #region EndHiddenParagraphFormatting
    /// <summary>
    /// Skips a hidden paragraph. It moves the iterator past the paragraph's runs, then starts the
    /// next paragraph or ends formatting.
    /// </summary>
    public class EndHiddenParagraphFormatting : ParagraphFormatterState
    {
        public EndHiddenParagraphFormatting(ParagraphFormatter formatter)  : base(formatter)
        {
        }

        public override DocumentFormatterStateType Type { get { return DocumentFormatterStateType.EndHiddenParagraphFormatting; } }
        public bool IgnoreParagraphSpacingBefore { get; set; }

        public override InnerParagraphFormatResult FormatParagraph()
        {
            PieceTable pieceTable = Formatter.PieceTable;
            ParagraphCollection paragraphs = pieceTable.Paragraphs;
            ParagraphIndex paragraphCount = new ParagraphIndex(paragraphs.Count);

            // The iterator position is copied and only its run index is changed to the run right
            // after the current paragraph's last run. If the formatter has no iterator, nothing
            // moves.
            if (Formatter.LineFormatter.Iterator != null)
            {
                FormatterPosition oldPosition = Formatter.LineFormatter.Iterator.CreatePosition();
                // For example, if the paragraph's last run is 12, the iterator moves to run 13.
                RunIndex nextRunIndex = paragraphs[Formatter.ParagraphIndex].LastRunIndex + 1;
                oldPosition.SetRunIndex(nextRunIndex);
                Formatter.LineFormatter.Iterator.SetPositionCore(oldPosition);
                IVisibleTextFilter visibleTextFilter = pieceTable.VisibleTextFilter;
                // A visible section run right after the hidden paragraph sets a flag so that the
                // section break is added to the previous row.
                if (pieceTable.Runs[nextRunIndex].Type == RunType.SectionRun && visibleTextFilter.IsRunVisible(nextRunIndex))
                    RowsController.ShouldAddSectionBreakToPrevRow = true;
            }
            
            // For example, with 10 paragraphs and index 9 there is no next paragraph, so the state
            // becomes Final.
            if (Formatter.ParagraphIndex + 1 >= paragraphCount)
                Formatter.ChangeState(DocumentFormatterStateType.Final, false);
            else
            {
                Formatter.ChangeState(DocumentFormatterStateType.BeginParagraphFormatting, IgnoreParagraphSpacingBefore);
            }
            return InnerParagraphFormatResult.FinishParagraph();
        }
    }
    #endregion

    #region EndParagraphFormatting
    /// <summary>
    /// Closes the current paragraph. It applies end-of-paragraph flow control, lets the line
    /// formatter finish the paragraph and handles restarts, then advances the paragraph index and
    /// picks the next state.
    /// </summary>
    public class EndParagraphFormatting : ParagraphFormatterState
    {
        public EndParagraphFormatting(ParagraphFormatter formatter) : base(formatter)
        {
        }
        public override DocumentFormatterStateType Type { get { return DocumentFormatterStateType.EndParagraphFormatting; } }

        public LineFormatterEndParagraphFlags EndParagraphFlags { get; set; }

        public override InnerParagraphFormatResult FormatParagraph()
        {
            // Flow control runs first. A non-null result returns before the line formatter ends
            // the paragraph.
            InnerParagraphFormatResult result = Formatter.ParagraphEndFlowControl.Apply();
            if (result != null)
                return result;

            LineFormatResult formatResult = this.LineFormatter.EndParagraphFormatting(EndParagraphFlags);
            if (formatResult.Status == LineFormatStatus.RestartDueOrphanedFloatingObject)
            {
                // The orphan page position is one position before the paragraph start recorded by
                // ContinueParagraphFormatting.
                PageLastPosition orphanPosition = new PageLastPosition(Formatter.LastRestartDueToFloatingObjectParagraphStartPos.GetPrevPosition(this.PieceTable), PageLastPositionType.OrphanedFloatingObject);
                return Formatter.RollbackDueOrphanedFloatingObject(this.RowsController.LastRestartDueToFloatingObjectPosition, orphanPosition);
            }
            else if (formatResult.Status == LineFormatStatus.ColumnBalancingAborted)
                return InnerParagraphFormatResult.AbortColumnBalancing();
            else if (formatResult.Status == LineFormatStatus.RestartCurrentTableDueRotatedText)
                return Formatter.RestartCurrentTableDueRotatedText();

            ParagraphCollection paragraphs = Formatter.PieceTable.Paragraphs;
            ParagraphIndex paragraphCount = new ParagraphIndex(paragraphs.Count);
            ParagraphIndex paragraphIndex = Formatter.ParagraphIndex;
            RunIndex iteratorRun = this.LineFormatter.Iterator.EndRunIndex;

            // Moves the index forward to the paragraph that holds the iterator's end run. For
            // example, with last runs 4, 9 and 15, start index 0 and end run 9, the index moves to
            // 1 and stops, because 9 is not less than 9.
            while (paragraphIndex < paragraphCount && paragraphs[paragraphIndex].LastRunIndex < iteratorRun)
                paragraphIndex++;

            // Following paragraphs in vertically merged continuation cells count as invisible and
            // are passed over, but only while a later paragraph still exists.
            while (paragraphIndex + 1 < paragraphCount && IsParagraphInInvisibleCell(paragraphs[paragraphIndex + 1]))
                paragraphIndex++;
            Formatter.ParagraphIndex = paragraphIndex;

            TablesController tablesController = this.RowsController.TablesController;
            // If the paragraph reached is the last one while a table is open, the table is
            // finished.
            bool endOfTable = tablesController.IsInsideTable && paragraphIndex == paragraphCount - 1;
            if (endOfTable)
                tablesController.FinishCurrentTable();
            // Non-null frame properties mark the paragraph as framed. This value affects both the
            // merge check below and the choice of Final.
            MergedFrameProperties currentParagraphFloatingObjectProperties = this.RowsController.GetFloatingParagraphFrameProperties(paragraphs[Formatter.ParagraphIndex]);
            if (Formatter.ParagraphIndex + 1 < paragraphCount && currentParagraphFloatingObjectProperties != null)
            {
                MergedFrameProperties nextParagraphFrameProperties = this.RowsController.GetFloatingParagraphFrameProperties(paragraphs[Formatter.ParagraphIndex + 1]);
                // When the next paragraph's frame can merge with this one, formatting goes on with
                // BeginParagraphFormatting instead of Final, so both paragraphs share the frame.
                if (nextParagraphFrameProperties != null && currentParagraphFloatingObjectProperties.CanMerge(nextParagraphFrameProperties))
                {
                    Formatter.ChangeState(DocumentFormatterStateType.BeginParagraphFormatting, false);
                    System.Diagnostics.Debug.Assert(formatResult.Status == LineFormatStatus.Finish);
                    return InnerParagraphFormatResult.FinishParagraph();
                }
                // A framed paragraph inside a table cell finishes the open table and ends this
                // pass with Final.
                if (Formatter.PieceTable.Paragraphs[Formatter.ParagraphIndex].IsInCell())
                {
                    this.LineFormatter.RowsController.TablesController.FinishCurrentTable();
                    Formatter.ChangeState(DocumentFormatterStateType.Final, false);
                    System.Diagnostics.Debug.Assert(formatResult.Status == LineFormatStatus.Finish);
                    return InnerParagraphFormatResult.FinishParagraph();
                }
            }
            // The pass ends at the last paragraph, or at a framed paragraph whose frame did not
            // merge with the next one.
            if (Formatter.ParagraphIndex + 1 >= paragraphCount || currentParagraphFloatingObjectProperties != null)
                Formatter.ChangeState(DocumentFormatterStateType.Final, false);
            else
            {
                bool forceBreakPage = false;
                // When the line formatter asked for the next page, the page is moved here and true
                // is passed to ChangeState for the next paragraph.
                if (formatResult.Status == LineFormatStatus.MoveToNextPage)
                {
                    forceBreakPage = true;
                    this.Formatter.MoveToNextPage();
                }
                Formatter.ChangeState(DocumentFormatterStateType.BeginParagraphFormatting, forceBreakPage);
            }
            // When a section ends, the next section records the current page index as its start
            // page before FinishSection is returned.
            if (formatResult.ParagraphFormatResult.IsSectionFinished)
            {
                this.LineFormatter.DocumentModel.Sections[formatResult.ParagraphFormatResult.NextSectionIndex].StartPageIndex = Context.CurrentPage.PageIndex;
                return InnerParagraphFormatResult.FinishSection(formatResult.ParagraphFormatResult);
            }
            else
                return InnerParagraphFormatResult.FinishParagraph();
        }
        /// <summary>
        /// True only for a paragraph in a cell whose vertical merging is Continue. A paragraph
        /// outside any table returns false.
        /// </summary>
        bool IsParagraphInInvisibleCell(Paragraph paragraph)
        {
            TableCell cell = paragraph.GetCell();
            return cell != null && cell.VerticalMerging == MergingState.Continue;
        }
    }
    #endregion
}
