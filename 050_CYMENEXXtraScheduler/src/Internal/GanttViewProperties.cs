/*
 * Gives the Gantt view the timeline view's properties. Subscriptions to the interface's Changed
 * event are forwarded to the inherited Changed event.
 */
namespace CYMENEX.XtraScheduler.Internal {
	using Native;

	#region GanttViewProperties
	public class GanttViewProperties : TimelineViewProperties, IGanttViewProperties {
		public GanttViewProperties() {
		}

		event SchedulerControlStateChangedEventHandler ISchedulerViewPropertiesBase.Changed { add { base.Changed += value; } remove { base.Changed -= value; } }
	}
	#endregion
}
