/*
 * Base for year-based view layout. Subclasses build the months and lay them out, then CalcLayout
 * publishes the resulting cell containers. The painter and view info are exposed through casts to
 * the single-month and year types.
 */
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using CYMENEX.Data.Utils.Internal;
using CYMENEX.Utils.Drawing;
using CYMENEX.Data;

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerYearBasedViewCellsLayoutCalculator
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class SchedulerYearBasedViewCellsLayoutCalculator : SchedulerViewCellsLayoutCalculator {
		protected SchedulerYearBasedViewCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
			Months = new List<SingleMonthViewInfo>();
		}
		internal List<SingleMonthViewInfo> Months { get; }
		/// <summary>
		/// Both cast properties throw InvalidCastException if the painter or view info given to the
		/// constructor has a different type.
		/// </summary>
		internal SingleMonthPainter ContainerPainter { get { return (SingleMonthPainter)Painter; } }
		protected internal YearViewInfo ViewInfo { get { return (YearViewInfo)base.ViewInfo; } }
		public abstract void CreateMonths();
		public override void CalcLayout(Rectangle bounds) {
			// The months layout runs first. Its cell containers are then appended from the
			// preliminary result without clearing, so existing entries are kept.
			CalcMonthsLayout(bounds);
			ViewInfo.CellContainers.AddRange(ViewInfo.PreliminaryLayoutResult.CellContainers);
		}
		public abstract void CalcMonthsLayout(Rectangle bounds);
		/// <summary>
		/// Returns each header's anchor bounds at the same index as the header. An empty collection
		/// gives an empty array.
		/// </summary>
		protected internal virtual Rectangle[] GetAnchorBounds(SchedulerHeaderCollection headers) {
			int count = headers.Count;
			Rectangle[] anchorBounds = new Rectangle[count];
			for (int i = 0; i < count; i++) {
				anchorBounds[i] = headers[i].AnchorBounds;
			}
			return anchorBounds;
		}
	}
	#endregion
}
