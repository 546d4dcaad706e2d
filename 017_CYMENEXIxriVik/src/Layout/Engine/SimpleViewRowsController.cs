/*
 * Supplies the row formatting used by the simple and draft views and by comments.
 * SimpleViewRowsControllerBase widens the table width limit when tables resize to fit content,
 * reports page line-numbering restarts as section restarts and uses a simple-view floating object
 * controller. SimpleViewRowsController adds a position controller that accepts any box on the
 * current row when word wrap is off. CommentRowsController drops paragraph spacing and keeps the
 * first row of a comment clear of the heading area.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Layout;

using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Native;
using CYMENEX.IxriVik.Tables.Native;
using CYMENEX.Utils;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region SimpleViewRowsControllerBase
	public abstract class SimpleViewRowsControllerBase : RowsController {
		protected SimpleViewRowsControllerBase(DocumentFormattingController documentFormattingController, ColumnController columnController, IViewLayoutOptionsProvider viewLayoutOptionsProvider)
			: base(documentFormattingController, columnController, viewLayoutOptionsProvider) {
		}
		public override TableGridCalculator CreateTableGridCalculator(Table table, TableWidthsCalculator widthsCalculator, int maxTableWidth) {
			// The width limit becomes Int32.MaxValue / 2 only when ResizeTablesToFitContent is on
			// and no cell has a percent-based preferred width; otherwise the given limit is kept.
			if(ResizeTablesToFitContent && !TableHasPercentBasedColumnWidth(table))
				maxTableWidth = Int32.MaxValue / 2;
			return new TableGridCalculator(table, widthsCalculator, maxTableWidth, true);
		}
		/// <summary>
		/// Scans every cell of every row and stops at the first one whose preferred width is in
		/// fiftieths of a percent. Returns false for a table with no rows or cells.
		/// </summary>
		bool TableHasPercentBasedColumnWidth(Table table) {
			TableRowCollection rows = table.Rows;
			for(int i = 0, count = rows.Count; i < count; i++) {
				TableRow row = rows[i];
				TableCellCollection cells = row.Cells;
				for(int j = 0, countCells = cells.Count; j < countCells; j++) {
					if(cells[j].PreferredWidth.Type == WidthUnitType.FiftiethsOfPercent)
						return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Lets a subclass reach the RowsController result without the page-to-section mapping
		/// below.
		/// </summary>
		protected LineNumberingRestart GetEffectiveLineNumberingRestartTypeBase(Section section) {
			return base.GetEffectiveLineNumberingRestartType(section);
		}
		protected internal override LineNumberingRestart GetEffectiveLineNumberingRestartType(Section section) {
			LineNumberingRestart result = base.GetEffectiveLineNumberingRestartType(section);
			// A NewPage restart is reported as NewSection; every other value passes through
			// unchanged.
			if(result == LineNumberingRestart.NewPage)
				return LineNumberingRestart.NewSection;
			return result; 
		}
		protected internal override FloatingObjectSizeAndPositionController CreateFloatingObjectSizeAndPositionController() {
			return new SimpleViewFloatingObjectSizeAndPositionController(this);
		}
	}
	#endregion
	#region CommentRowsController		 
	public class CommentRowsController : RowsController { 
		/// <summary>
		/// Comment text uses the print-layout view options, no spacing before, no contextual
		/// spacing after and single line spacing.
		/// </summary>
		public CommentRowsController(DocumentFormattingController documentFormattingController, ColumnController columnController)
			: base(documentFormattingController, columnController, new ViewLayoutOptionsProvider(documentFormattingController.DocumentModel.LayoutOptions.PrintLayoutView)) {
		}
		/// <summary>
		/// Set from outside; an empty size turns off the heading exclusion in the position
		/// controller below.
		/// </summary>
		public Size CommentHeadingSize { get; set; }
		/// <summary>
		/// Extra width added after the heading when that area is cleared.
		/// </summary>
		public int CommentHeadingOffset { get; set; }
		protected internal override int CalculateActualSpacingBefore(bool ignoreParagraphSpacingBefore) {
			return 0;
		}
		protected internal override LineSpacingCalculatorBase CreateLineSpacingCalculator() {
			return new SingleSpacingCalculator();
		}
		protected internal override int GetContextualSpacingAfter(Paragraph paragraph) {
			return 0;
		}
		protected override CurrentHorizontalPositionController CreateCurrentHorizontalPosition() {
			return new CommentFloatingObjectsCurrentHorizontalPositionController(this);
		}
		protected override CurrentHorizontalPositionController CreateCurrentHorizontalPosition(int position) {
			return new CommentFloatingObjectsCurrentHorizontalPositionController(this, position);
		}
	}
	public class CommentFloatingObjectsCurrentHorizontalPositionController : FloatingObjectsCurrentHorizontalPositionController {
		public CommentFloatingObjectsCurrentHorizontalPositionController(CommentRowsController rowsController) 
			: base(rowsController) {
		}
		public CommentFloatingObjectsCurrentHorizontalPositionController(CommentRowsController rowsController, int position)
			: base(rowsController, position) {
		}
		public new CommentRowsController RowsController { get { return (CommentRowsController)base.RowsController; } }
		/// <summary>
		/// After the base computes the text areas, the heading area is removed only for the first
		/// row of the column, and only when that row starts within the heading height. With heading
		/// width 40, offset 4 and bounds width 300, a left-to-right paragraph loses 0 to 44 and a
		/// right-to-left one loses 256 to 300.
		/// </summary>
		protected override void CalculateTextAreasCore(System.Collections.Generic.IList<ParagraphFrameBox> paragraphFrameItems, System.Collections.Generic.IList<DrawingObjectBox> floatingObjectItems, System.Collections.Generic.IList<FloatingTableBox> floatingTableItems, System.Drawing.Rectangle bounds, TextAreaCollectionEx result) {
			base.CalculateTextAreasCore(paragraphFrameItems, floatingObjectItems, floatingTableItems, bounds, result);
			if(RowsController.CommentHeadingSize.IsEmpty)
				return;
			// Rows below the heading height, or any row once the column already has rows, keep the
			// full areas.
			if(bounds.Y > RowsController.CommentHeadingSize.Height || RowsController.CurrentColumn.Rows.Count > 0)
				return;
			int width = RowsController.CommentHeadingSize.Width + RowsController.CommentHeadingOffset;
			if(RowsController.Paragraph.RightToLeft)
				result.Remove(new TextArea(bounds.Width - width, bounds.Width));
			else
				result.Remove(new TextArea(0, width));
		}
	}
	#endregion
	#region SimpleViewRowsController
	public class SimpleViewRowsController : SimpleViewRowsControllerBase {
		readonly SimpleViewDocumentFormattingController controller;
		public SimpleViewRowsController(SimpleViewDocumentFormattingController controller, ColumnController columnController)
			: base(controller, columnController, new ViewLayoutOptionsProvider(controller.DocumentModel.LayoutOptions.SimpleView)) {
			Guard.ArgumentNotNull(controller, "controller");
			this.controller = controller;
		}
		public SimpleViewDocumentFormattingController Controller { get { return controller; } }
		protected override CurrentHorizontalPositionController CreateCurrentHorizontalPosition() {
			return new SimpleViewCurrentHorizontalPositionController(this);
		}
		protected override CurrentHorizontalPositionController CreateCurrentHorizontalPosition(int position) {
			return new SimpleViewCurrentHorizontalPositionController(this, position);
		}
	}
	public class SimpleViewCurrentHorizontalPositionController : CurrentHorizontalPositionController {
		public SimpleViewCurrentHorizontalPositionController(SimpleViewRowsController rowsController)
			: base(rowsController) {
		}
		public SimpleViewCurrentHorizontalPositionController(RowsController rowsController, int position)
			: base(rowsController, position) {
		}
		protected internal override bool CanFitBoxToCurrentRow(Size boxSize) {
			// With word wrap off, every box fits and the base width check is skipped.
			if(((SimpleViewRowsController)RowsController).Controller.View.InternalWordWrap)
				return base.CanFitBoxToCurrentRow(boxSize);
			else
				return true;
		}
		protected internal override int GetMaxBoxWidth() {
			// Without word wrap, the maximum box width is Int32.MaxValue / 2 instead of the base
			// value.
			if(((SimpleViewRowsController)RowsController).Controller.View.InternalWordWrap)
				return base.GetMaxBoxWidth();
			else
				return Int32.MaxValue / 2;
		}
	}
	#endregion
}
