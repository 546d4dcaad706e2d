/*
 * Base for turning appointments into view infos for a Gantt view. Calculate first splits the
 * appointments across the view's filtered resources and cell infos with a separator, using the
 * control's resource sharing setting. It then hands that separator to the subclass's
 * CalculateCore. GetAppointmentViewInfos is a helper that flattens the view infos of each cell
 * into one collection.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraScheduler.Drawing {
	#region InvisibleAppointmentViewInfosCalculatorBase
	public abstract class InvisibleAppointmentViewInfosCalculatorBase {
		readonly GanttViewInfo viewInfo;
		protected InvisibleAppointmentViewInfosCalculatorBase(GanttViewInfo viewInfo) {
			Guard.ArgumentNotNull(viewInfo, "viewInfo");
			this.viewInfo = viewInfo;
		}
		internal GanttViewInfo ViewInfo { get { return viewInfo; } }
		internal GanttView View { get { return viewInfo.View; } }
		internal TimeZoneHelper TimeZoneHelper { get { return viewInfo.TimeZoneHelper; } }
		public virtual AppointmentViewInfoCollection Calculate(AppointmentBaseCollection appointments, VisuallyContinuousCellsInfoCollection cellsInfos, GraphicsCache cache) {
			VisibleResourcesAppointmentSeparator sp = new VisibleResourcesAppointmentSeparator(View.FilteredResources, View.Control.ResourceSharing);
			sp.Process(appointments, cellsInfos);
			return CalculateCore(cache, sp);
		}
		protected internal abstract AppointmentViewInfoCollection CalculateCore(GraphicsCache cache, VisibleResourcesAppointmentSeparator separator);
		protected internal virtual AppointmentViewInfoCollection GetAppointmentViewInfos(CellsAppointmentsInfoCollection cellInfos) {
			AppointmentViewInfoCollection result = new AppointmentViewInfoCollection();
			// Cell order is kept, and a view info held by several cells is added once for each of
			// them.
			for (int i = 0, n = cellInfos.Count; i < n; i++) {
				result.AddRange(cellInfos[i].AptViewInfos);
			}
			return result;
		}
	}
	#endregion
}
