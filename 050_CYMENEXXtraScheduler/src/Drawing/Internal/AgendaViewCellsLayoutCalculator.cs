/*
 * Lays out the agenda view as a single cell container covering the visible interval. The
 * preliminary pass builds that container and stores it in the preliminary layout result.
 * CalcLayout later reads the result through ViewInfo and indexes its first container, so it
 * depends on the preliminary pass having run first.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing.Internal {
	#region AgendaViewCellsLayoutCalculator
	public class AgendaViewCellsLayoutCalculator : SchedulerViewCellsLayoutCalculator {
		public AgendaViewCellsLayoutCalculator(GraphicsCache cache, SchedulerViewInfoBase viewInfo, ViewPainterBase painter)
			: base(cache, viewInfo, painter) {
		}
		/// <summary>
		/// Null when ViewInfo is not an AgendaViewInfo, because an as cast is used.
		/// </summary>
		public AgendaViewInfo AgendaViewInfo { get { return ViewInfo as AgendaViewInfo; } }
		public override void CalcLayout(Rectangle bounds) {
			SchedulerViewCellContainerCollection containers = ViewInfo.PreliminaryLayoutResult.CellContainers;
			// Only the first container gets the full bounds before all are added to the view.
			containers[0].Bounds = bounds;
			ViewInfo.CellContainers.AddRange(containers);
		}
		protected internal override void CalculatePreliminaryLayout() {
			AgendaViewPreliminaryLayoutResult layoutResult = AgendaViewInfo.PreliminaryLayoutResult;
			SchedulerViewCellContainerCollection containers = CreatePreliminaryCellContainer();
			// Clearing first stops repeated preliminary passes from piling up containers.
			layoutResult.CellContainers.Clear();
			layoutResult.CellContainers.AddRange(containers);
		}
		SchedulerViewCellContainerCollection CreatePreliminaryCellContainer() {
			SchedulerViewCellContainerCollection result = new SchedulerViewCellContainerCollection();
			// Uses the empty resource's color schema at index 0.
			result.Add(new AgendaViewCellContainer(GetColorSchema(ResourceEmpty.Resource, 0), ViewInfo.VisibleIntervals.Interval));
			return result;
		}
	}
	#endregion #AgendaViewCellsLayoutCalculator
}
