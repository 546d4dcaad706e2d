/*
 * Captures an appointment view info's bounds, its cached skin element infos and the bounds of each
 * status item at construction, so LoadState can later write those values back onto a view info.
 * Status item bounds are kept in a Hashtable keyed by the item object itself.
 */
using System.Drawing;
using System.Collections;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	#region ExpandedAppointmentViewInfoState
	public class ExpandedAppointmentViewInfoState {
		Rectangle bounds;
		AppointmentViewInfoSkinElementInfoCache skinElements;
		Hashtable statusItemBounds = new Hashtable();
		public ExpandedAppointmentViewInfoState(AppointmentViewInfo aptViewInfo) {
			this.bounds = ((CYMENEX.Utils.Drawing.GraphicsInfoArgs)aptViewInfo).Bounds;
			this.skinElements = aptViewInfo.CachedSkinElementInfos;
			PopulateStatusItemBounds(aptViewInfo);
		}
		protected internal virtual void PopulateStatusItemBounds(AppointmentViewInfo aptViewInfo) {
			int count = aptViewInfo.StatusItems.Count;
			for (int i = 0; i < count; i++) {
				ViewInfoItem item = aptViewInfo.StatusItems[i];
				this.statusItemBounds.Add(item, item.Bounds);
			}
		}
		protected internal virtual void LoadState(AppointmentViewInfo aptViewInfo) {
			aptViewInfo.CachedSkinElementInfos = this.skinElements;
			((CYMENEX.Utils.Drawing.GraphicsInfoArgs)aptViewInfo).Bounds = this.bounds;
			int count = this.statusItemBounds.Count;
			for (int i = 0; i < count; i++) {
				// Lookup is by item identity, so the view info passed in must still hold the same
				// status item objects, at least as many as were stored.
				object obj = this.statusItemBounds[aptViewInfo.StatusItems[i]];
				aptViewInfo.StatusItems[i].Bounds = (Rectangle)obj;
			}
		}
	}
	#endregion
}
