/*
 * Chooses which border sides each column of a day view grouped by resource, with tabs, draws when
 * enhanced border calculation is on. Walking the columns left to right, it clears each column's
 * borders and then sets them again. A right border marks a change of resource or resource category
 * between two neighbours. The outer edges follow whether near and far time rulers are shown.
 */
#region Using Directives

using System.Windows.Forms;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region DayViewGroupByResourceTabCellsLayoutCalculator
	public class DayViewGroupByResourceTabCellsLayoutCalculator : DayViewGroupByResourceCellsLayoutCalculator {
		public DayViewGroupByResourceTabCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		/// <summary>
		/// With the option off, or with no columns, the base rules apply unchanged. The empty check
		/// also keeps the indexing of the last column below from failing.
		/// </summary>
		protected internal override void InitializeContainerBorders(SchedulerViewCellContainerCollection columns) {
			int columnCount = columns.Count;
			if (!ViewInfo.EnhancedBorderCalculation || columnCount == 0) {
				base.InitializeContainerBorders(columns);
				return;
			}
			for (int i = 0; i < columnCount; i++) {
				SchedulerViewCellContainer current = columns[i];
				SchedulerViewCellContainer next = i < columnCount - 1 ? columns[i + 1] : null;
				ResetContainerBorders(current);
				// The first column borders the near time ruler, so its left border is drawn only
				// when such rulers exist. Every later column always gets a left border.
				current.HasLeftBorder = i == 0 ? ViewInfo.HasNearTimeRulers : true;
				// Each side is keyed by its category Id, falling back to its resource Id. For
				// example, resources A, A, B give right borders false, true, false before the last
				// column is set below.
				bool differentResource =
					next != null &&
					((current.ResourceCategory?.Id ?? current.Resource?.Id) != ((next.ResourceCategory?.Id) ?? next.Resource?.Id));
				current.HasRightBorder = differentResource;
			}
			// The last column has no next neighbour. Its right border depends only on far time
			// rulers and replaces whatever the loop set.
			columns[columnCount - 1].HasRightBorder = ViewInfo.HasFarTimeRulers; 
		}
	}
	#endregion
}
