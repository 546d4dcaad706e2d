/*
 * Lays out Gantt view appointments at a fixed height, with stretching and vertical spacing taken
 * from the Gantt view's appointment display options. It runs the base final layout between two
 * steps: the container scroll bars are updated before it, and the dependency layout is calculated
 * after it. Both steps run only once the view's thread manager reports that all running threads
 * have finished.
 */
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Internal {
	internal class GanttViewAppointmentFinalLayoutCalculator : TimelineViewAppointmentFinalLayoutCalculator {
		public GanttViewAppointmentFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache) : base(viewInfo, cache) {
		}
		protected override bool StretchAppointments {
			get { return this.GanttView.AppointmentDisplayOptions.StretchAppointments; }
		}
		protected override StretchAppointmentsMode StretchAppointmentsMode {
			get { return this.GanttView.AppointmentDisplayOptions.StretchAppointmentsMode; }
		}
		protected override int AppointmentVerticalInterspacing {
			get { return GanttView.AppointmentDisplayOptions.InnerAppointmentVerticalInterspacing; }
		}
		GanttView GanttView { get { return ViewInfo.View as GanttView; } }
		/// <summary>
		/// The view info is read once so that both scheduled steps use the same instance; if it is
		/// null, neither step is scheduled.
		/// </summary>
		protected override void AfterFinalLayoutCalculation() {
			GanttViewInfo ganttViewInfo = GanttView.ViewInfo;
			if(ganttViewInfo != null)
				GanttView.ThreadManager.WhenAllRunningThreadsFinish<GanttViewInfo>(vi => vi.UpdateContainerScrollBars(), ganttViewInfo);
			base.AfterFinalLayoutCalculation();
			if(ganttViewInfo != null)
				GanttView.ThreadManager.WhenAllRunningThreadsFinish(() => ganttViewInfo.ExecuteDependenciesLayoutCalculator());
		}
		/// <summary>
		/// Skin element infos are cached only when the painter asks for it, and the fore color
		/// adjustment is applied only once that cache has been prepared.
		/// </summary>
		internal override void CacheAppointmentViewInfosSkinElementInfo(AppointmentViewInfo viewInfo) {
			if(!Painter.ShouldCacheSkinElementInfos)
				return;
			viewInfo.CachedSkinElementInfos = Painter.PrepareSkinElementInfoCache(viewInfo, ViewInfo.View.Control.ColoredSkinElementCache);
			if(GetAdjustForeColor())
				viewInfo.AutoAdjustForeColor(this.Painter);
		}
		/// <summary>
		/// With no display options, nothing is adjusted. In Auto mode the painter's ability to
		/// adjust decides; any other mode decides by itself.
		/// </summary>
		bool GetAdjustForeColor() {
			if(ViewInfo.AppointmentDisplayOptions == null)
				return false;
			if(ViewInfo.AppointmentDisplayOptions.AutoAdjustForeColor == AdjustColorMode.Auto)
				return Painter.CanAdjustForeColor;
			return ViewInfo.AppointmentDisplayOptions.AutoAdjustForeColor;
		}
	}
}
