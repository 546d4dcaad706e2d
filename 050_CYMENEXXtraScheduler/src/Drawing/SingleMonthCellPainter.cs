/*
 * Paints one month cell of the year view: the cell body first, then its header on top of it. When
 * full-cell selection is on and the cell is selected, the background uses the header's caption
 * appearance.
 */
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing.Helpers;

namespace CYMENEX.XtraScheduler.Drawing {
	#region SingleMonthCellPainter
	public class SingleMonthCellPainter : SchedulerViewCellPainter {
		#region Fields
		/// <summary>
		/// Copied from the header painter on each Draw call and read later by
		/// GetBackgroundAppearance, so it always reflects the header painter of the most recent
		/// Draw.
		/// </summary>
		bool drawFullCellSelection;
		#endregion
		public SingleMonthCellPainter(bool isRightToLeft) : base(isRightToLeft) { }
		public void Draw(GraphicsCache cache, SingleMonthCellBase viewInfo, SchedulerHeaderPainter painter, ISupportCustomDraw customDrawProvider) {
			this.drawFullCellSelection = painter.DrawFullCellSelection;
			DrawCell(cache, viewInfo, customDrawProvider);
			DrawHeader(cache, viewInfo, painter, customDrawProvider);
		}
		/// <summary>
		/// Out-of-scope days are given no header when ShowOutOfScopeDays is off; viewInfo must be a
		/// YearSingleMonthCell or the cast throws.
		/// </summary>
		protected void DrawHeader(GraphicsCache cache, SingleMonthCellBase viewInfo, SchedulerHeaderPainter painter, ISupportCustomDraw customDrawProvider) {
			YearSingleMonthCell month = (YearSingleMonthCell)viewInfo;
			if (month.IsOutOfScopeDay && !month.ShowOutOfScopeDays)
				return;
			painter.Draw(cache, viewInfo.Header, customDrawProvider);
		}
		/// <summary>
		/// Hidden out-of-scope days and unselected cells keep the cell's own appearance, and
		/// HideSelection being true keeps it even for a selected cell.
		/// </summary>
		protected override AppearanceObject GetBackgroundAppearance(SchedulerViewCellBase cell) {
			YearSingleMonthCell month = (YearSingleMonthCell)cell;
			if (month.IsOutOfScopeDay && !month.ShowOutOfScopeDays)
				return month.Appearance;
			if (this.drawFullCellSelection && month.Selected && !HideSelection)
				return month.Header.CalcActualCaptionAppearance(HideSelection);
			return month.Appearance;
		}
		protected override void DrawCellCore(GraphicsCache cache, SchedulerViewCellBase cell, ISupportCustomDraw customDrawProvider) {
			DrawBackground(cache, cell);
			DrawCellAdornerBackgroundCore(cache, cell, Rectangle.Empty);
			DrawBorders(cache, cell);
		}
	}
	#endregion
}
