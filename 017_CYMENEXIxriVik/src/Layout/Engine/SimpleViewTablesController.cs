/*
 * Tables controller for a simple view that marks itself as simple and creates simple-view table
 * view-info managers. Its fit checks mostly report that a row fits, falling back to the base check
 * only for rows outside tables with no floating object below them.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class SimpleViewTablesController : TablesController {
		public SimpleViewTablesController(DocumentFormattingController documentFormattingController)
			: base(documentFormattingController) {
		}
		protected override bool SimpleView { get { return true; } }

		protected internal override TableViewInfoManager CreateTableViewInfoManager(TableViewInfoManager parentTableViewInfoManager) {
			return new SimpleViewTableViewInfoManager(parentTableViewInfoManager, this);
		}
		public override CanFitCurrentRowToColumnResult CanFitRowToColumn(int lastTextRowBottom, Column column) {
			// Any row inside a table is accepted without measuring it against the column.
			if (RowsController.TablesController.IsInsideTable)
				return CanFitCurrentRowToColumnResult.RowFitted;

			Rectangle rowBounds = RowsController.CurrentRow.Bounds;
			// The height reaches from the row's top down to int.MaxValue, so the rectangle covers
			// everything below the row. For Y 100 the height is int.MaxValue minus 100 and the
			// bottom lands exactly on int.MaxValue.
			rowBounds.Height = int.MaxValue - rowBounds.Y;
			IList<DrawingObjectBox> floatingObjects = RowsController.FloatingObjectsLayout.GetAllObjectsInRectangle(rowBounds);
			// A single floating object anywhere at or below the row forces a fit; only when there
			// is none does the base class decide.
			if (floatingObjects.Count > 0)
				return CanFitCurrentRowToColumnResult.RowFitted;
			return base.CanFitRowToColumn(lastTextRowBottom, column);
		}
		/// <summary>
		/// Floating objects in table rows and a paragraph's last row are always accepted, without
		/// any check against the column.
		/// </summary>
		public override CanFitCurrentRowToColumnResult CanFitFloatingObjectInTableRow(int bottom, Column column) {
			return CanFitCurrentRowToColumnResult.RowFitted;
		}
		public override FormatResult EnsureParagraphLastRowFittedToColumn(LineFormatter formatter, Column column, Row row) {
			return FormatResult.Success;
		}
	}
}
