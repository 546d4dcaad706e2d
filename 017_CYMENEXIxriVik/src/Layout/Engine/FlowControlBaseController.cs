/*
 * Checks whether a flow-control rule needs layout rolled back to an earlier row, and then carries
 * out that rollback. Callers first call ShouldApply, which returns a FlowControlRollbackPosition
 * or null. They then pass that position to Rollback, which restarts at a row start, at a whole
 * table row, or at an orphaned floating object. Subclasses decide when the rule applies and build
 * positions through CreateRollbackPosition, which can also return null or an
 * abort-column-balancing marker. The controller properties are chained from
 * ParagraphFormatter.Controller and are read again on every access.
 */
using System.Diagnostics;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
#region FormatterNamespace
namespace CYMENEX.IxriVik.Layout.Engine {
	#region RollbackToRowPosition
	/// <summary>
	/// Options passed to ParagraphFormatter.RollbackToTheStartOfRow; RollbackToStartOfRow fills in
	/// all of them except VerticalPositionAfterRestart.
	/// </summary>
	public class RollbackToRowPosition {
		public bool KeepFloatingObjects { get; set; }
		public DocumentModelPosition Position { get; set; }
		public bool IgnoreParagraphSpacingBefore { get; set; }
		public bool ForceRestartTable { get; set; }
		public int? VerticalPositionAfterRestart { get; set; }
	}
	#endregion
	public abstract class FlowControlBaseController {
		readonly ParagraphFormatter paragraphFormatter;
		readonly IFlowControlStrategy strategy;
		protected abstract IFlowControlStrategy CreateStrategy();
		protected abstract FlowControlRollbackPosition ShouldApplyCore(FlowControlCheckPosition position);
		protected FlowControlBaseController(ParagraphFormatter paragraphFormatter) {
			Guard.ArgumentNotNull(paragraphFormatter, "paragraphFormatter");
			this.paragraphFormatter = paragraphFormatter;
			// CreateStrategy runs inside the base constructor, so an override runs before the
			// derived constructor body and must not rely on fields that body assigns.
			this.strategy = CreateStrategy();
		}
		protected ParagraphFormatter ParagraphFormatter { get { return paragraphFormatter; } }
		protected PieceTable PieceTable { get { return paragraphFormatter.PieceTable; } }
		protected DocumentModel DocumentModel { get { return paragraphFormatter.DocumentModel; } }
		protected RowsController RowsController { get { return ParagraphFormatter.Controller.RowsController; } }
		protected IColumnController ColumnController { get { return RowsController.ColumnController; } }
		protected PageAreaController PageAreaController { get { return ColumnController.PageAreaController; } }
		protected PageController PageController { get { return PageAreaController.PageController; } }
		protected PageCollection Pages { get { return PageController.Pages; } }
		protected bool UseWord2010Behavior { get { return DocumentModel.CompatibilitySettings.CompatibilityMode <= CompatibilityModes.Word2010b; } }
		protected IFlowControlStrategy Strategy { get { return strategy; } }
		public FlowControlRollbackPosition ShouldApply(FlowControlCheckPosition position) {
			// In Word2010b-or-earlier compatibility, a position with an orphaned floating object
			// is dropped (null means no rollback) before the subclass check runs.
			if(UseWord2010Behavior && position.ContainsOrphanedObject)
				return null;
			return ShouldApplyCore(position);
		}
		public virtual InnerParagraphFormatResult Rollback(FlowControlRollbackPosition position) {
			// A rollback at the first row of a cell's first paragraph either restarts the whole
			// table row or, for a cell that may stay empty, marks it as a valid empty cell and
			// continues with an ordinary row rollback.
			if(ShouldRollbackEntireTableRow(position)) {
				TableCellViewInfo cellViewInfo = position.CellViewInfo;
				if(!CanLeaveCellEmpty(cellViewInfo)) {
					// Nested tables get a table break before the anchor at BottomAnchorIndex - 1,
					// so the split is recorded before the row restarts.
					if(cellViewInfo.Cell.Table.NestedLevel > 0) 
						RowsController.TablesController.AddTableBreak(cellViewInfo.TableViewInfo, cellViewInfo.BottomAnchorIndex - 1);
					return RollbackEntireTableRow(position);
				}
				else {
					cellViewInfo.ValidEmptyCell = true;
					RowsController.TablesController.AddInfinityTableBreak(cellViewInfo.TableViewInfo, cellViewInfo.BottomAnchorIndex - 1);
				}
			}
			return RollbackToStartOfRow(position);
		}
		/// <summary>
		/// True only inside a table, when the rollback paragraph is the cell's first paragraph and
		/// the rollback row is that cell's first row in the column. Example: the cell starts at
		/// paragraph 5, the rollback is at paragraph 5, the first row index is 3 and
		/// RollbackRowIndex is 3, so the result is true.
		/// </summary>
		bool ShouldRollbackEntireTableRow(FlowControlRollbackPosition position) {
			if(!position.IsInsideTable) return false;
			TableCellViewInfo cellViewInfo = position.CellViewInfo; 
			if(cellViewInfo.Cell.StartParagraphIndex != position.RollbackModelPosition.ParagraphIndex)
				return false;
			int firstRowIndex = cellViewInfo.GetFirstRowIndex(position.RollbackColumn);
			return firstRowIndex == position.RollbackRowIndex;
		}
		InnerParagraphFormatResult RollbackToStartOfRow(FlowControlRollbackPosition position) {
			// Orphaned floating objects need a restart at the object instead of a plain row
			// restart.
			if(position.ContainsOrphanedObject)
				return RollbackDueOrphanedObject(position);
			RollbackToRowPosition positionToRollback = ParagraphFormatter.CreateRollbackPosition(position.RollbackModelPosition);
			// Spacing before is skipped when the row moves to a new page or the page has only one
			// area; floating objects are kept only when the row stays on the same page.
			positionToRollback.IgnoreParagraphSpacingBefore = position.ShouldMoveToNextPage || position.RollbackPage.Areas.Count == 1;
			positionToRollback.KeepFloatingObjects = !position.ShouldMoveToNextPage;
			positionToRollback.ForceRestartTable = position.ForceRestartNestedTable;
			ParagraphFormatter.RollbackToTheStartOfRow(positionToRollback);
			// The move happens after the formatter rollback, so the restarted row begins in the
			// next column or on the next page.
			MoveToNextColumn(position);
			return InnerParagraphFormatResult.ContinueAfterRestart();
		}
		InnerParagraphFormatResult RollbackDueOrphanedObject(FlowControlRollbackPosition position) {
			FormatterPosition lastPositionInRowToRollback;
			// Finds the last formatter position before the rollback row: the previous row in the
			// same column, or, for row 0, the end of the previous page area, which requires the
			// page to have at least two areas.
			if(position.RollbackRowIndex > 0) {
				lastPositionInRowToRollback = position.RollbackColumn.Rows[position.RollbackRowIndex - 1].GetLastFormatterPosition();
			}
			else {
				PageArea previousPageArea = position.RollbackPage.Areas[position.RollbackPage.Areas.Count - 2];
				lastPositionInRowToRollback = previousPageArea.GetLastFormatterPosition();
			}
			ILayoutRectangularFloatingObject orphan = Strategy.FindMostTopOrphanedObject(position.RollbackPage, lastPositionInRowToRollback.RunIndex);
			SinglePositionBox orphanBox = (SinglePositionBox)orphan;
			FloatingObjectRestartPosition restartPosition = RowsController.CalculateRestartPositionDueFloatingObject(position.RollbackPage, orphanBox, orphan.Bounds, false, new Point(int.MaxValue, int.MaxValue));
			// The restart point is clamped so it never lies after the rollback model position;
			// when no restart is computed, one is built at the orphan box with that position.
			if(restartPosition != null && restartPosition.LogicalPosition > position.RollbackModelPosition)
				restartPosition.LogicalPosition = position.RollbackModelPosition;
			if(restartPosition == null)
				restartPosition = new FloatingObjectRestartPosition(orphanBox) { LogicalPosition = position.RollbackModelPosition };
			return ParagraphFormatter.RollbackDueOrphanedFloatingObject(restartPosition, new PageLastPosition(lastPositionInRowToRollback, PageLastPositionType.OrphanedFloatingObjectDueFlowControl));
		}
		void MoveToNextColumn(FlowControlRollbackPosition position) {
			// Debug.Assert checks the move only in debug builds; in release builds the result is
			// ignored.
			FormatResult result = position.ShouldMoveToNextPage ? RowsController.MoveRowToNextPage() : RowsController.MoveRowToNextColumn();
			Debug.Assert(result == FormatResult.Success);
		}
		InnerParagraphFormatResult RollbackEntireTableRow(FlowControlRollbackPosition position) {
			TableCellViewInfo cellViewInfo = position.CellViewInfo;
			ParagraphFormatter.RollbackToStartOfTableRow(cellViewInfo.TableViewInfo, cellViewInfo.GetTableRowIndex(), true);
			return InnerParagraphFormatResult.ContinueAfterRestart();
		}
		protected virtual bool CanLeaveCellEmpty(TableCellViewInfo cellViewInfo) {
			// By default only cells that span more than one row may be left empty.
			return cellViewInfo.RowSpan > 1;
		}
		/// <summary>
		/// Orphaned objects are looked up only when the rollback moves to the next page. A rollback
		/// to the start of a column gives the abort marker while balancing the same page, or null
		/// when the strategy forbids it.
		/// </summary>
		protected FlowControlRollbackPosition CreateRollbackPosition(Page initialPage, Page pageToRollback, Column column, int rollbackRowIndex) {
			Debug.Assert(rollbackRowIndex >= 0);
			FlowControlRollbackPosition rollbackPosition = FlowControlRollbackPosition.Create(PieceTable, pageToRollback, column, rollbackRowIndex);
			rollbackPosition.ForceRestartNestedTable = ForceRestartNestedTable(rollbackPosition.CellViewInfo);
			rollbackPosition.ShouldMoveToNextPage = ShouldMoveToNextPage(initialPage, pageToRollback);
			if(rollbackPosition.ShouldMoveToNextPage)
				rollbackPosition.ContainsOrphanedObject = Strategy.ContainsOrphanedObjects(pageToRollback, column, rollbackRowIndex);
			if(ShouldRollbackToColumnStart(rollbackPosition)) {
				if(ShouldAbortColumnBalancing(initialPage, pageToRollback, column))
					return FlowControlRollbackPosition.AbortColumnBalancing();
				if(!Strategy.CanRollbackToStartOfColumn(pageToRollback, column))
					return null;
			}
			return rollbackPosition;
		}
		bool ShouldRollbackToColumnStart(FlowControlRollbackPosition position) {
			// Row 0 is always the column start. Otherwise the table-row case counts only if every
			// level, walking out through parent cells, is in table row 0 and its table is the
			// first content of its parent cell.
			if(position.RollbackRowIndex == 0)
				return true;
			if(!ShouldRollbackEntireTableRow(position))
				return false;
			for(TableCellViewInfo viewInfo = position.CellViewInfo; viewInfo != null; viewInfo = viewInfo.TableViewInfo.ParentTableCellViewInfo) {
				if(!viewInfo.TableViewInfo.FirstContentInParentCell || viewInfo.GetTableRowIndex() != 0)
					return false;
			}
			return true;
		}
		bool ForceRestartNestedTable(TableCellViewInfo cellViewInfoToRollback) {
			// True only when the rolled-back table sits directly in a cell of the table now being
			// formatted; a null at any step gives false.
			Table tableToRollben = cellViewInfoToRollback?.Cell?.Table;
			if(tableToRollben == null)
				return false;
			Table currentTable = ParagraphFormatter.TablesController.GetCurrentCell()?.Table; 
			if(currentTable == null)
				return false;
			return tableToRollben.ParentCell?.Table == currentTable;
		}
		protected virtual bool ShouldMoveToNextPage(Page initialPage, Page pageToRollback) {
			// The default ignores both pages and leaves the decision to RowsController.
			return RowsController.ShouldMoveToNextPageAfterCompleteColumn();
		}
		protected virtual bool ShouldAbortColumnBalancing(Page initialPage, Page pageToRollback, Column columnToRollback) {
			// Balancing is aborted only when the rollback stays on the starting page and the
			// current area is in balance mode.
			return initialPage == pageToRollback && RowsController.IsCurrentAreaInBalanceMode();
		}
		public virtual bool CanCancel(FlowControlRollbackPosition position) {
			// By default a rollback position can never be cancelled.
			return false;
		}
	}
}
#endregion
