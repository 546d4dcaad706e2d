/*
 * Formats the rows of header and footer content and stops formatting once that content runs too
 * far down the page. Layout options come from the document's print layout view setting. The
 * horizontal position controller is recreated only in compatibility modes from the Word2013 value
 * upward. Restarts caused by floating objects are always refused. EndRowCore checks the content
 * bottom against a limit before it falls back to the base row handling.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.TableLayout;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region HeaderFooterRowsController
	public class HeaderFooterRowsController : RowsController {
		public HeaderFooterRowsController(DocumentFormattingController documentFormattingController, ColumnController columnController)
			: base(documentFormattingController, columnController, new Native.ViewLayoutOptionsProvider(documentFormattingController.DocumentModel.LayoutOptions.PrintLayoutView)) {
		}
		/// <summary>
		/// Below the Word2013 compatibility value the existing horizontal position controller is
		/// kept rather than recreated.
		/// </summary>
		protected internal override void RecreateHorizontalPositionController() {
			if (DocumentModel.CompatibilitySettings.CompatibilityMode >= CYMENEX.IxriVik.Export.Rtf.DocumentCompatibilityMode.Word2013)
				base.RecreateHorizontalPositionController();
		}
		protected internal override bool CanRestartDueFloatingObject() {
			return false;
		}
		internal override FormatResult EndRowCore(LineFormatter formatter) {
			if (ShouldCheckHeaderFooterContentBoundary()) {
				// The limit is the full page height, or half of it in lower compatibility modes.
				// For example, a page height of 15840 gives a limit of 7920. A row bottom of 9000
				// in a column whose top is 720 measures 8280, which exceeds the limit and forces
				// formatting to complete.
				int pageBottom = ColumnController.PageAreaController.PageController.PageBounds.Height;
				if (DocumentModel.CompatibilitySettings.CompatibilityMode < CYMENEX.IxriVik.Export.Rtf.DocumentCompatibilityMode.Word2013)
					pageBottom = pageBottom / 2;
				// The content bottom is measured from the top of the top-level column, so it can
				// be compared with a height.
				int contentBottom = GetContentBottom() - CurrentColumn.TopLevelColumn.Bounds.Top;
				if (contentBottom > pageBottom)
					return ForceFormattingComplete(formatter);
			}
			return base.EndRowCore(formatter);
		}
		/// <summary>
		/// The check is skipped in several cases. These are a column that has no rows yet, a nested
		/// table, the first table row view on the page, and a paragraph that lies in a paragraph
		/// frame.
		/// </summary>
		bool ShouldCheckHeaderFooterContentBoundary() {
			if (CurrentColumn.Rows.Count == 0)
				return false;
			if (TablesController.IsInsideTable) {
				Table table = TablesController.GetCurrentTable();
				if (table.NestedLevel > 0)
					return false;
				if (TablesController.IsFirstTableRowViewInfoInPage())
					return false;
			}
			MergedFrameProperties frameProperties = Paragraph.GetMergedFrameProperties();
			return frameProperties == null || !frameProperties.IsParagraphFrame;
		}
		/// <summary>
		/// Inside a table the bottom is the larger of the row bottom and the current cell's minimum
		/// bottom, so a tall cell counts even when the row is short.
		/// </summary>
		int GetContentBottom() {
			int result = CurrentRow.Bounds.Bottom;
			if (!TablesController.IsInsideTable)
				return result;
			return Math.Max(result, TablesController.GetCurrentCellMinBottom());
		}
		/// <summary>
		/// Sets the formatter's completion flag and closes the current row in the table and
		/// horizontal position controllers. It then replaces the current row with a fresh default
		/// row that starts at the old top. Inside a table it returns the rollback status so that
		/// the current table row is redone; otherwise it returns Success.
		/// </summary>
		FormatResult ForceFormattingComplete(LineFormatter formatter) {
			formatter.ForceFormattingComplete = true;
			TablesController.UpdateCurrentCellHeight();
			TablesController.OnCurrentRowFinished();
			HorizontalPositionController.OnCurrentRowFinished();
			Row currentRow = ColumnController.CreateRow();
			currentRow.Bounds = CalcDefaultRowBounds(CurrentRow.Bounds.Top);
			CurrentRow = currentRow;
			InitCurrentRow(false);
			if (TablesController.IsInsideTable)
				return FormatResult.RollbackCurrentTableRowAndAddTableBreak;
			return FormatResult.Success;
		}
	}
	#endregion
}
