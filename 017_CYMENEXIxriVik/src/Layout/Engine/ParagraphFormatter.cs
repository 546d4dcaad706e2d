/*
 * Lays out a document paragraph by paragraph with a swappable state object. FormatParagraph runs
 * the current state until it reports anything but Continue, balances columns when a section
 * finishes, and then maps the resulting state to a ParagraphFormatResult. At the final state it
 * formats the queued notes first. Moving to a new column applies the column-end flow controllers,
 * moves the row and then formats footnotes. Rollbacks reset the controller to a row position and
 * switch to a restart state. paragraphIndex is shared by all of these: the two begin states
 * advance it by one, and Restart moves it back.
 */
using System;
using System.Diagnostics;

using CYMENEX.Utils;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region ParagraphFormatter
	public class ParagraphFormatter {
		DocumentFormattingController controller;
		LineFormatter lineFormatter;
		ParagraphFormatterState state;
		/// <summary>
		/// Starts at -1 so the first BeginParagraphFormatting, whose ChangeState adds one, lands on
		/// paragraph 0.
		/// </summary>
		ParagraphIndex paragraphIndex = new ParagraphIndex(-1);
		ColumnsBalancer columnsBalancer;
		CompositeFlowControl columnEndFlowControl;
		CompositeFlowControl paragraphEndFlowControl;
		/// <summary>
		/// Returned by Restart; SkipHiddenParagraphs means at least one hidden paragraph before the
		/// restart point was stepped over.
		/// </summary>
		public enum ParagraphRestartType { Default, SkipHiddenParagraphs }
		/// <summary>
		/// Leaves every field except paragraphIndex unset; Init must run before the formatter is
		/// used.
		/// </summary>
		protected ParagraphFormatter() {
		}
		public ParagraphFormatter(DocumentFormattingController controller) {
			Init(controller);
		}
		public DocumentModel DocumentModel { get { return Controller.DocumentModel; } }
		public PieceTable PieceTable { get { return Controller.PieceTable; } }
		public LineFormatter LineFormatter { get { return lineFormatter; } }
		public virtual bool CanStartParagraphFrame { get { return true; } }
		public ParagraphIndex ParagraphIndex { get { return paragraphIndex; } set { paragraphIndex = value; } }
		protected internal DocumentFormattingController Controller { get { return controller; } }
		protected internal BoxMeasurer Measurer { get { return Controller.DocumentLayout.Measurer; } }
		internal ParagraphFormatterState State { get { return state; } }
		ColumnsBalancer ColumnsBalancer { get { return columnsBalancer; } }
		/// <summary>
		/// Read by MoveToNextColumn when orphaned floating objects exist; the page last position is
		/// built from the position just before it.
		/// </summary>
		public FormatterPosition LastRestartDueToFloatingObjectParagraphStartPos { get; set; }
		#region Flow Controllers
		public CompositeFlowControl ColumnEndFlowControl {
			get { return columnEndFlowControl; }
		}
		public CompositeFlowControl ParagraphEndFlowControl {
			get { return paragraphEndFlowControl; }
		}
		#endregion
		public PageController PageController { get { return Controller.PageController; } }
		public PageAreaController PageAreaController { get { return Controller.PageAreaController; } }
		public ColumnController ColumnController { get { return Controller.ColumnController; } }
		public RowsController RowsController { get { return Controller.RowsController; } }
		public IFootnoteController FootnoteController { get { return Controller.FootnoteController; } }
		public IDocumentFormattingContext Context { get { return Controller.Context; } }
		public IEndnoteController EndnoteController { get { return Controller.EndnoteController; } }
		public TablesController TablesController { get { return Controller.TablesController; } }

		#region Initialization
		/// <summary>
		/// The controller is stored before InitCore because CreateLineFormatter reaches PieceTable
		/// and Measurer through Controller.
		/// </summary>
		protected void Init(DocumentFormattingController controller) {
			Guard.ArgumentNotNull(controller, "controller");
			this.controller = controller;
			InitCore();
			this.RowsController.BeginNextSectionFormatting += OnBeginNextSectionFormatting;
		}
		/// <summary>
		/// Resets paragraphIndex to -1 and then enters BeginParagraphFormatting, so after this call
		/// paragraphIndex is 0.
		/// </summary>
		internal void InitCore() {
			paragraphIndex = new ParagraphIndex(-1);
			lineFormatter = CreateLineFormatter(controller);
			columnsBalancer = new ColumnsBalancer(this);
			columnEndFlowControl = CreateColumnEndFlowControl();
			paragraphEndFlowControl = CreateParagraphEndFlowControl();
			ChangeState(DocumentFormatterStateType.BeginParagraphFormatting);
		}
		/// <summary>
		/// Flushes pending notes for the finished section and reports a balancing abort through e.
		/// It then opens the next section on the page, page area, column and rows controllers in
		/// that order. PageController goes first because the other three read its CurrentSection.
		/// </summary>
		void OnBeginNextSectionFormatting(object sender, RowsController.BeginNextSectionFormattingEventArgs e) {
			InnerParagraphFormatResult result = FormatNotes(CanFormatEndnotesOnSectionFinish());
			e.AbortColumnBalancing = result.Status == InnerParagraphFormatStatus.ColumnBalancingAborted;
			bool applyPageBreak = e.ApplyNextPageBreakInsteadOfContinuous;
			PageController.BeginNextSectionFormatting(e.NextSectionIndex, applyPageBreak);
			// TopLevelColumnsCount is read before ColumnController begins the new section on the
			// next line.
			PageAreaController.BeginSectionFormatting(PageController.CurrentSection, ColumnController.TopLevelColumnsCount, e.ApplyNextPageBreakInsteadOfContinuous);
			ColumnController.BeginSectionFormatting(PageController.CurrentSection, applyPageBreak);
			RowsController.BeginSectionFormatting(PageController.CurrentSection, e.ApplyNextPageBreakInsteadOfContinuous);
		}
		/// <summary>
		/// Endnotes go out at section end only when the document places them at end of section and
		/// the current section does not suppress them.
		/// </summary>
		bool CanFormatEndnotesOnSectionFinish() {
			if (DocumentModel.DocumentEndNotePosition != NotePosition.EndOfSection)
				return false;
			Section section = PageController.CurrentSection;
			return !section.GeneralSettings.SuppressEndnotes;
		}
		/// <summary>
		/// Aborts only when notes are unfinished, the current area is balancing columns and the
		/// rows controller must move to the next page after this column. For example, Finish
		/// returns false at once, and AdjustTableBottom passes the checks but fails the final
		/// comparison.
		/// </summary>
		public bool ShouldAbortColumnBalancing(QueuedNotesFormatStatus status) {
			if (status == QueuedNotesFormatStatus.Finish)
				return false;
			if (!RowsController.IsCurrentAreaInBalanceMode())
				return false;
			if (!RowsController.ShouldMoveToNextPageAfterCompleteColumn())
				return false;
			return status == QueuedNotesFormatStatus.OrphanedNote || status == QueuedNotesFormatStatus.Continue;
		}
		#endregion
		#region Create Flow Controllers
		/// <summary>
		/// Column end checks orphan control, then keep-lines-together, then keep-with-next, in
		/// registration order.
		/// </summary>
		CompositeFlowControl CreateColumnEndFlowControl() {
			CompositeFlowControl composite = new CompositeFlowControl(this);
			composite.RegisterFlowController(new OrphanController(this));
			composite.RegisterFlowController(new KeepLinesTogetherController(this));
			composite.RegisterFlowController(new KeepWithNextController(this));
			return composite;
		}
		/// <summary>
		/// Paragraph end checks widow control and keep-with-next only.
		/// </summary>
		CompositeFlowControl CreateParagraphEndFlowControl() {
			CompositeFlowControl composite = new CompositeFlowControl(this);
			composite.RegisterFlowController(new WidowController(this));
			composite.RegisterFlowController(new KeepWithNextController(this));
			return composite;
		}
		/// <summary>
		/// These strategy factories are virtual, so a derived formatter can swap the main-document
		/// strategies; by default each is bound to PageController.
		/// </summary>
		internal virtual IFlowControlStrategy CreateOrphanControlStrategy() {
			return new MainDocumentFlowControlStrategy(PageController);
		}
		internal virtual IFlowControlStrategy CreateWidowControlStrategy() {
			return new MainDocumentFlowControlStrategy(PageController);
		}
		internal virtual IFlowControlStrategy CreateKeepLinesTogetherStrategy() {
			return new MainDocumentKeepLinesTogetherStrategy(PageController);
		}
		internal virtual IFlowControlStrategy CreateKeepWithNextStrategy() {
			return new MainDocumentKeepWithNextStrategy(PageController);
		}
		internal FloatingTableFormatter CreateFloatingTableFormatter() {
			return Controller.CreateFloatingTableFormatter(this);
		}
		#endregion
		protected internal virtual LineFormatter CreateLineFormatter(DocumentFormattingController controller) {
			return new LineFormatter(PieceTable, Measurer, controller.RowsController);
		}
		protected internal virtual void OnNewMeasurementAndDrawingStrategyChanged() {
			lineFormatter.OnNewMeasurementAndDrawingStrategyChanged(Measurer);
		}
		/// <summary>
		/// Column balancing runs only when the state loop reports FinishSection.
		/// </summary>
		public virtual ParagraphFormatResult FormatParagraph() {
			InnerParagraphFormatResult paragraphFormatResult = FormatParagraphCore();
			if (paragraphFormatResult.Status == InnerParagraphFormatStatus.FinishSection)
				ColumnsBalancer.Balance(paragraphFormatResult);
			return GetParagraphFormatResultByStateType();
		}
		/// <summary>
		/// In the Final state, leftover notes are formatted with endnotes allowed. If that caused a
		/// restart, Continue is returned so layout resumes instead of finishing.
		/// </summary>
		protected ParagraphFormatResult GetParagraphFormatResultByStateType() {
			if (state.Type == DocumentFormatterStateType.Final) {
				InnerParagraphFormatResult result = FormatNotes(true);
				if (result.Status == InnerParagraphFormatStatus.ContinueAfterRestart)
					return new ParagraphFormatResult(ParagraphFormatStatus.Continue);
				controller.NotifyDocumentFormattingComplete();
				return new ParagraphFormatResult(ParagraphFormatStatus.Finish);
			}
			else if (state.Type == DocumentFormatterStateType.ContinueFromParagraph)
				return new ParagraphFormatResult(ParagraphFormatStatus.ContinueFromParagraph, ((ContinueFromParagraph)state).NextParagraphIndex);
			else
				return new ParagraphFormatResult(ParagraphFormatStatus.Continue);
		}
		/// <summary>
		/// Queues the current section's endnotes, then returns Continue at once if both queues are
		/// empty. Footnotes drain through repeated column moves, because MoveToNextColumn formats
		/// footnotes. Any restart or balancing abort is handed straight back.
		/// </summary>
		InnerParagraphFormatResult FormatNotes(bool canFormatEndnotes) {
			EndnoteController.AddNotesToFormattingQueue(PageController.CurrentSectionIndex);
			if (FootnoteController.EmptyFormattingQueue && EndnoteController.EmptyFormattingQueue)
				return InnerParagraphFormatResult.Continue();
			while (!FootnoteController.EmptyFormattingQueue) {
				InnerParagraphFormatResult result = MoveToNextColumn();
				if (result.Status == InnerParagraphFormatStatus.ContinueAfterRestart || result.Status == InnerParagraphFormatStatus.ColumnBalancingAborted)
					return result;
			}
			// When canFormatEndnotes is false, queued endnotes are left in the queue. Otherwise
			// each pass formats endnotes and moves to the next column until Finish.
			while (canFormatEndnotes && !EndnoteController.EmptyFormattingQueue) {
				QueuedNotesFormatStatus status = EndnoteController.Format().Status;
				if (ShouldAbortColumnBalancing(status))
					return InnerParagraphFormatResult.AbortColumnBalancing();
				if (status != QueuedNotesFormatStatus.Finish)
					MoveToNextColumn();
			}
			this.ColumnController.Columns.TryRemoveEmptyLastColumn();
			return InnerParagraphFormatResult.Continue();
		}
		/// <summary>
		/// The state field is reread on every pass, so a state that calls ChangeState makes the
		/// next pass run the new state.
		/// </summary>
		internal InnerParagraphFormatResult FormatParagraphCore() {
			while (true) {
				InnerParagraphFormatResult result = state.FormatParagraph();
				if (result.Status != InnerParagraphFormatStatus.Continue)
					return result;
			}
		}
		/// <summary>
		/// paragraphIndex is not touched here; the new state carries the target index itself.
		/// </summary>
		internal void ChangeStateContinueFromParagraph(ParagraphIndex paragraphIndex, bool ignoreSpacingBefore) {
			state = new ContinueFromParagraph(this, paragraphIndex, ignoreSpacingBefore);
		}
		/// <summary>
		/// Only the two begin states advance paragraphIndex. ignoreSpacingBefore is applied only to
		/// those two and to EndHiddenParagraphFormatting. An unlisted type throws an internal
		/// exception.
		/// </summary>
		internal void ChangeState(DocumentFormatterStateType stateType, bool ignoreSpacingBefore = false) {
			switch (stateType) {
				case DocumentFormatterStateType.BeginParagraphFormatting:
					state = new BeginParagraphFormatting(this) { IgnoreParagraphSpacingBefore = ignoreSpacingBefore };
					paragraphIndex++;
					break;
				case DocumentFormatterStateType.BeginParagraphFormattingFromTheMiddleOfParagraphAndStartOfRow:
					state = new BeginParagraphFormattingFromTheMiddleOfParagraphAndStartOfRow(this) { IgnoreParagraphSpacingBefore = ignoreSpacingBefore };
					paragraphIndex++;
					break;
				case DocumentFormatterStateType.ContinueParagraphFormatting:
					state = new ContinueParagraphFormatting(this);
					break;
				case DocumentFormatterStateType.EndParagraphFormatting:
					state = new EndParagraphFormatting(this);
					break;
				case DocumentFormatterStateType.EndHiddenParagraphFormatting:
					state = new EndHiddenParagraphFormatting(this) { IgnoreParagraphSpacingBefore = ignoreSpacingBefore };
					break;
				case DocumentFormatterStateType.FloatingTableFormatting:
					state = new FloatingTableFormatting(this);
					break;
				case DocumentFormatterStateType.Final:
					state = new DocumentFormattingFinished(this);
					break;
				default:
					Exceptions.ThrowInternalException();
					break;
			}
		}

		internal void Restart(DocumentModelPosition from) {
			Restart(from, ParagraphIndex.Zero);
		}

		/// <summary>
		/// Sets paragraphIndex one below the restart paragraph so the next begin state's increment
		/// lands on it. It then walks further back over hidden paragraphs in the same table. For
		/// example, from paragraph 10, with 9 hidden in the same table and 8 visible,
		/// paragraphIndex ends at 8 and SkipHiddenParagraphs is returned; the next begin state
		/// resumes at 9.
		/// </summary>
		internal ParagraphRestartType Restart(DocumentModelPosition from, ParagraphIndex minParagraphIndex) {
			Table initialTable = PieceTable.Paragraphs[from.ParagraphIndex].GetCell()?.Table;
			paragraphIndex = from.ParagraphIndex - 1;
			ParagraphRestartType result = ParagraphRestartType.Default;
			while (ShouldSkipParagraph(minParagraphIndex, initialTable)) {
				paragraphIndex--;
				result = ParagraphRestartType.SkipHiddenParagraphs;
			}
			return result;
		}
		/// <summary>
		/// Default says every floating table starts anew, so GetTopmostFloatingTable climbs to the
		/// outermost floating ancestor.
		/// </summary>
		protected virtual bool IsNewTableStarted(Table table) {
			return true;
		}
		/// <summary>
		/// Walks from the given table up through parent cells. With the default override, a cell in
		/// floating A inside plain B inside floating C yields C. If IsNewTableStarted returns
		/// false, it stops and returns the last floating table found below that one, or null.
		/// </summary>
		public Table GetTopmostFloatingTable(Table table) {
			Table floatingTable = null;
			while (table != null) {
				if (table.IsFloating) {
					if (!IsNewTableStarted(table))
						return floatingTable;
					floatingTable = table;
				}
				table = table.ParentCell?.Table;
			}
			return floatingTable;
		}
		/// <summary>
		/// Stops below minParagraphIndex, which also keeps the -1 index from being read when the
		/// minimum is zero. Visibility is judged by the paragraph's last run. The table comparison
		/// keeps the walk from crossing a table boundary, and two paragraphs outside tables both
		/// compare as null.
		/// </summary>
		bool ShouldSkipParagraph(ParagraphIndex minParagraphIndex, Table initialTable) {
			ParagraphCollection paragrpahes = PieceTable.Paragraphs;
			if (paragraphIndex < minParagraphIndex)
				return false;
			if (PieceTable.VisibleTextFilter.IsRunVisible(paragrpahes[paragraphIndex].LastRunIndex))
				return false;
			Table table = paragrpahes[paragraphIndex].GetCell()?.Table;
			return initialTable == table;
		}
		/// <summary>
		/// Uses the first paragraph of the last page as the minimum, so the hidden-paragraph walk
		/// stays on the current page. If paragraphs were skipped, the restart position moves to the
		/// start of the first skipped one, matching the index the begin state will increment to.
		/// The state still receives the original rollbackPosition.
		/// </summary>
		internal void RollbackToTheStartOfRow(RollbackToRowPosition restart) {
			DocumentModelPosition rollbackPosition = restart.Position;
			DocumentModelPosition pageFirstPosition = Controller.PageController.Pages.Last.GetFirstPosition(PieceTable);
			if (Restart(rollbackPosition, pageFirstPosition.ParagraphIndex) == ParagraphRestartType.SkipHiddenParagraphs)
				restart.Position = DocumentModelPosition.FromParagraphStart(PieceTable, ParagraphIndex + 1);
			Controller.ResetFromTheStartOfRowAtCurrentPage(restart);
			ChangeState(DocumentFormatterStateType.BeginParagraphFormattingFromTheMiddleOfParagraphAndStartOfRow);
			BeginParagraphFormattingFromTheMiddleOfParagraphAndStartOfRow stateCore = (BeginParagraphFormattingFromTheMiddleOfParagraphAndStartOfRow)state;
			// True only when the rollback point is exactly the start of its paragraph.
			stateCore.BeginFromParagraphStart = rollbackPosition.LogPosition == PieceTable.Paragraphs[rollbackPosition.ParagraphIndex].LogPosition;
			stateCore.IgnoreParagraphSpacingBefore = restart.IgnoreParagraphSpacingBefore;
			stateCore.StartModelPosition = rollbackPosition;
		}
		/// <summary>
		/// Keeps already placed floating objects and resumes at the vertical position recorded for
		/// the object.
		/// </summary>
		public void RollbackDueFloatingObject(FloatingObjectRestartPosition position) {
			RollbackToRowPosition restartPosition = CreateRollbackPosition(position.LogicalPosition);
			restartPosition.KeepFloatingObjects = true;
			restartPosition.IgnoreParagraphSpacingBefore = false;
			restartPosition.VerticalPositionAfterRestart = position.VerticalPosition;
			RollbackToTheStartOfRow(restartPosition);
		}
		/// <summary>
		/// The tables controller rolls its layout back and returns the paragraph to continue from;
		/// the next state run starts there.
		/// </summary>
		public void RollbackToStartOfTableRow(TableViewInfo tableViewInfo, int tableRowViewInfoIndex, bool ignoreSpacingBefore, int tableBreakVerticalPosition) {
			ParagraphIndex paragraphIndex = RowsController.TablesController.RollbackToStartOfTableRow(tableViewInfo, tableRowViewInfoIndex, tableBreakVerticalPosition);
			ChangeStateContinueFromParagraph(paragraphIndex, ignoreSpacingBefore);
		}
		/// <summary>
		/// Passes -1 as the table break vertical position.
		/// </summary>
		public void RollbackToStartOfTableRow(TableViewInfo tableViewInfo, int tableRowViewInfoIndex, bool ignoreSpacingBefore) {
			RollbackToStartOfTableRow(tableViewInfo, tableRowViewInfoIndex, ignoreSpacingBefore, -1);
		}
		/// <summary>
		/// Restarts the table that owns the current row's cell and resumes from the paragraph the
		/// tables controller returns.
		/// </summary>
		public InnerParagraphFormatResult RestartCurrentTableDueRotatedText() {
			TableCellViewInfo cell = RowsController.CurrentRow.GetCellViewInfo();
			Debug.Assert(cell != null);
			ParagraphIndex paragraphIndex = RowsController.TablesController.RestartTableDueRotatedText(cell.TableViewInfo);
			ChangeStateContinueFromParagraph(paragraphIndex, false);
			return InnerParagraphFormatResult.ContinueAfterRestart();
		}
		/// <summary>
		/// In balance mode it gives up with AbortColumnBalancing instead of rolling back.
		/// Otherwise, when the target column can be checked, a restart position past that column's
		/// last position is clamped to it. Floating objects are dropped, and the page's last
		/// position is recorded after the rollback.
		/// </summary>
		public InnerParagraphFormatResult RollbackDueOrphanedFloatingObject(FloatingObjectRestartPosition restartPosition, PageLastPosition pageLastPosition) {
			if (PageController.IsCurrentAreaInBalanceMode())
				return InnerParagraphFormatResult.AbortColumnBalancing();
			DocumentModelPosition logicalPosition = restartPosition.LogicalPosition;
			if (!CanSkipLogicalPositionValidation(restartPosition)) {
				PageArea pageArea = this.PageAreaController.Areas[restartPosition.TargetPageAreaIndex];
				Column column = pageArea.Columns[restartPosition.TargetColumnIndex];
				DocumentModelPosition columnLastPosition = column.GetLastPosition(PieceTable);
				if (columnLastPosition < restartPosition.LogicalPosition)
					logicalPosition = columnLastPosition;
			}
			RollbackToRowPosition rollbackPosition = CreateRollbackPosition(logicalPosition);
			rollbackPosition.IgnoreParagraphSpacingBefore = false;
			rollbackPosition.KeepFloatingObjects = false;
			rollbackPosition.ForceRestartTable = restartPosition.ForceRestartTable;
			RollbackToTheStartOfRow(rollbackPosition);
			PageController.SetPageLastPosition(pageLastPosition);
			return InnerParagraphFormatResult.ContinueAfterRestart();
		}
		/// <summary>
		/// Validation is skipped unless there is more than one column, the column index is
		/// non-negative and the page area index is in range. For example, ColumnCount 2, column 1,
		/// area 0 with one existing area gives false, so the position is checked.
		/// </summary>
		private bool CanSkipLogicalPositionValidation(FloatingObjectRestartPosition position) {
			if (!(position.ColumnCount > 1 && position.TargetColumnIndex >= 0) || position.TargetPageAreaIndex < 0)
				return true;
			return position.TargetPageAreaIndex >= this.PageAreaController.Areas.Count;
		}
		/// <summary>
		/// Clears footnote suppression first so a table-driven suppression lasts only until the
		/// next column. Orphaned floating objects take priority and trigger a rollback. A non-null
		/// flow-control result means that controller already handled the break. Otherwise the row
		/// moves, footnotes are formatted and the line formatter's paragraph start is refreshed.
		/// </summary>
		public virtual InnerParagraphFormatResult MoveToNextColumn() {
			FootnoteController.SuppressFormatting = false;
			if (RowsController.ContainsOrphanedObjects()) {
				PageLastPosition pageLastPosition = new PageLastPosition(LastRestartDueToFloatingObjectParagraphStartPos.GetPrevPosition(PieceTable), PageLastPositionType.OrphanedFloatingObject);
				return RollbackDueOrphanedFloatingObject(this.RowsController.LastRestartDueToFloatingObjectPosition, pageLastPosition);
			}
			InnerParagraphFormatResult result = ColumnEndFlowControl.Apply();
			if (result != null)
				return result;
			RowsController.MoveRowToNextColumn();
			InnerParagraphFormatResult footnoteResult = FormatFootnotes();
			if (footnoteResult != null)
				return footnoteResult;
			LineFormatter.UpdateParagraphStartPos();
			return InnerParagraphFormatResult.Continue();
		}
		/// <summary>
		/// Resets to the first column before the usual column move.
		/// </summary>
		public InnerParagraphFormatResult MoveToNextPage() {
			ColumnController.ResetToFirstColumn();
			return MoveToNextColumn();
		}
		/// <summary>
		/// Returns null when layout may simply continue, and a result when a restart happened or
		/// balancing must abort. In Word97 footnote layout it rolls back to the start of the page's
		/// last area and moves on. AdjustTableBottom rolls back the table row of the current
		/// column's last row using the adjusted bottom.
		/// </summary>
		internal InnerParagraphFormatResult FormatFootnotes() {
			if (ShouldRollbackToSectionStart()) {
				PageArea area = Context.CurrentPage.Areas.Last;
				RollbackToRowPosition rollback = CreateRollbackPosition(area.GetFirstPosition(PieceTable));
				RollbackToTheStartOfRow(rollback);
				return MoveToNextColumn();
			}
			QueuedNotesFormatResult result = FootnoteController.Format();
			QueuedNotesFormatStatus status = result.Status;
			if (ShouldAbortColumnBalancing(status))
				return InnerParagraphFormatResult.AbortColumnBalancing();
			if (status == QueuedNotesFormatStatus.AdjustTableBottom) {
				TableCellViewInfo cell = Context.CurrentColumn.Rows.Last.GetCellViewInfo();
				RollbackToStartOfTableRow(cell.TableViewInfo, cell.GetTableRowIndex(), false, result.AdjustedTableBottom);
				return InnerParagraphFormatResult.ContinueAfterRestart();
			}
			if (status == QueuedNotesFormatStatus.OrphanedNote) {
				RestartDueToFootnoteDoNotFit(result.OrphanedNoteInfo);
				return InnerParagraphFormatResult.ContinueAfterRestart();
			}
			// Inside a table, further footnote formatting is suppressed until MoveToNextColumn
			// clears the flag.
			if (status == QueuedNotesFormatStatus.Continue && this.RowsController.TablesController.IsInsideTable)
				FootnoteController.SuppressFormatting = true;
			return null;
		}
		/// <summary>
		/// Prefers a table-row rollback. Otherwise it rolls back to the anchor's row, keeping
		/// floating objects, and moves to the next column; that move's result is not returned.
		/// </summary>
		void RestartDueToFootnoteDoNotFit(OrphanedNoteInfo info) {			
			DocumentModelPosition rollbackAnchorPosition = CalculateOrphanedNoteRollbackPosition(info);
			if (TryRollbackToStartOfTableRow(info.Cell, rollbackAnchorPosition))
				return;
			RollbackToRowPosition rollback = CreateRollbackPosition(rollbackAnchorPosition);
			rollback.KeepFloatingObjects = true;
			RollbackToTheStartOfRow(rollback);
			MoveToNextColumn();
		}
		/// <summary>
		/// Returns false outside a table. If the anchor is the first position of the cell's first
		/// row, the whole table row restarts. If rows follow the cell in the column, the row
		/// containing the anchor supplies its top as the break position. If the cell ends the
		/// column, it returns false.
		/// </summary>
		bool TryRollbackToStartOfTableRow(TableCellViewInfo cellViewInfo, DocumentModelPosition rollbackModelPosition) {
			if (cellViewInfo == null)
				return false;
			Row rowFirst = cellViewInfo.GetFirstRow();
			if (rowFirst.GetFirstPosition(PieceTable) == rollbackModelPosition) {
				RollbackToStartOfTableRow(cellViewInfo.TableViewInfo, cellViewInfo.GetTableRowIndex(), false);
				return true;
			}
			Column column = cellViewInfo.TableViewInfo.Column;
			int rowLastIndex = cellViewInfo.GetLastRowIndex();
			int colurmnRowLastIndex = column.Rows.Count - 1;
			if (rowLastIndex < colurmnRowLastIndex) {
				int rollbackRowIndex = column.Rows.BinarySearchBoxIndex(PieceTable, rollbackModelPosition.LogPosition);
				int rollbackRowBoundsTop = column.Rows[rollbackRowIndex].Bounds.Top;
				RollbackToStartOfTableRow(cellViewInfo.TableViewInfo, cellViewInfo.GetTableRowIndex(), false, rollbackRowBoundsTop);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Only for Word97 footnote layout with footnotes queued. It rolls back when notes exist
		/// for any area index below the last area's, so a single-area page never qualifies.
		/// </summary>
		bool ShouldRollbackToSectionStart() {
			if (!Context.DocumentModel.CompatibilitySettings.FootnoteLayoutLikeWord97)
				return false;
			if (FootnoteController.EmptyFormattingQueue)
				return false;
			NotesLayout footnotes = Context.FootnotesLayout;
			if (footnotes.Count == 0)
				return false;
			PageAreaCollection areas = Context.CurrentPage.Areas;
			for (int i = 0; i < areas.Count - 1; i++) {
				if (footnotes.Contains(i))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Newer compatibility modes and notes outside tables use the note position itself. In a
		/// table row other than the cell's first, the rollback moves to the preceding row's start.
		/// For example, a note found at row 5 of a cell that starts at row 3 rolls back to the
		/// start of row 4.
		/// </summary>
		DocumentModelPosition CalculateOrphanedNoteRollbackPosition(OrphanedNoteInfo info) {
			if (DocumentModel.CompatibilitySettings.CompatibilityMode > CYMENEX.Office.Model.CompatibilityMode.Word2010)
				return info.Position;
			if (info.Cell == null)
				return info.Position;
			RowCollection rows = info.Cell.TableViewInfo.Column.Rows;
			int index = rows.BinarySearchBoxIndex(PieceTable, info.Position.LogPosition);
			Debug.Assert(index > 0);
			if (info.Cell.GetFirstRowIndex() == index)
				return info.Position;
			Row prevRow = rows[index - 1];
			return prevRow.GetFirstPosition(PieceTable);
		}
		/// <summary>
		/// ForceRestartTable is set only when layout is not currently inside a table; callers may
		/// override it afterwards.
		/// </summary>
		public RollbackToRowPosition CreateRollbackPosition(DocumentModelPosition position) {
			RollbackToRowPosition result = new RollbackToRowPosition();
			result.Position = position;
			result.ForceRestartTable = !Controller.TablesController.IsInsideTable;
			return result;
		}
	}
	#endregion
}
