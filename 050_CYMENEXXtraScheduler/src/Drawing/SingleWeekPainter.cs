/*
 * Paints a single-week view: SingleWeekPainter walks the view's cells in order and hands each one
 * to one shared SingleWeekCellPainter. For each cell, that painter draws the cell body, then its
 * adorner background with an empty rectangle, then its header through the header painter passed
 * in. The cell painter copies the header painter's DPI scale once, in the constructor, and rereads
 * the header painter's full-cell-selection flag on every cell draw.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	public class SingleWeekPainter : ViewPainterBase {
		#region Fields
		SingleWeekCellPainter cellPainter;
		SchedulerHeaderPainter headerPainter;
		#endregion
		public SingleWeekPainter(bool isRightToLeft, SchedulerHeaderPainter headerPainter)
			: base(isRightToLeft) {
			this.headerPainter = headerPainter;
			// CreateCellPainter is virtual and called from this constructor, so an override runs
			// before a subclass's own constructor body and must not rely on that subclass's
			// fields.
			this.cellPainter = CreateCellPainter();
			CellPainter.ScaleDPI = HeaderPainter.ScaleDPI;
		}
		#region Properties
		internal SingleWeekCellPainter CellPainter { get { return cellPainter; } }
		internal SchedulerHeaderPainter HeaderPainter { get { return headerPainter; } }
		#endregion
		protected virtual SingleWeekCellPainter CreateCellPainter() {
			return new SingleWeekCellPainter(IsRightToLeft);
		}
		public virtual void Draw(GraphicsCache cache, SingleWeekViewInfo viewInfo, ISupportCustomDraw customDrawProvider) {
			SchedulerViewCellBaseCollection cells = viewInfo.Cells;
			int count = cells.Count;
			for (int i = 0; i < count; i++)
				CellPainter.Draw(cache, (SingleWeekCellBase)cells[i], headerPainter, customDrawProvider);
		}
	}
	public class SingleWeekCellPainter : SchedulerViewCellPainter {
		bool drawFullCellSelection;
		public SingleWeekCellPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		public virtual void Draw(GraphicsCache cache, SingleWeekCellBase viewInfo, SchedulerHeaderPainter painter, ISupportCustomDraw customDrawProvider) {
			// Kept in a field because GetBackgroundAppearance gets only the cell, not the header
			// painter; it must be set before DrawCell for the current cell to see the current
			// flag.
			this.drawFullCellSelection = painter.DrawFullCellSelection;
			DrawCell(cache, viewInfo, customDrawProvider);
			DrawCellAdornerBackgroundCore(cache, viewInfo, Rectangle.Empty);
			DrawHeader(cache, viewInfo, painter, customDrawProvider);
		}
		protected override AppearanceObject GetBackgroundAppearance(SchedulerViewCellBase cell) {
			SingleWeekCellBase singleWeekCell = (SingleWeekCellBase)cell;
			// A selected cell takes its header's caption appearance only if full-cell selection is
			// on and selection is not hidden; otherwise it keeps its own appearance.
			if (drawFullCellSelection && singleWeekCell.Selected && !HideSelection)
				return singleWeekCell.Header.CalcActualCaptionAppearance(HideSelection);
			else
				return singleWeekCell.Appearance;
		}
		protected virtual void DrawHeader(GraphicsCache cache, SingleWeekCellBase viewInfo, SchedulerHeaderPainter painter, ISupportCustomDraw customDrawProvider) {
			painter.Draw(cache, viewInfo.Header, customDrawProvider);
		}
	}
}
