/*
 * Two placeholder resources with fixed ids, one for the empty resource and one for all-day, whose
 * captions always come from the localizer.
 */
using CYMENEX.XtraScheduler.Localization;

namespace CYMENEX.XtraScheduler.Internal.Implementations {
	class EmptyResource : ResourceBase {
		public EmptyResource() {
			SetId(XtraScheduler.ResourceEmpty.Id);
		}
		public override string Caption {
			get { return SchedulerLocalizer.GetString(SchedulerStringId.Caption_EmptyResource); }
			// Assignments are ignored, so the localized caption cannot be replaced.
			set { }
		}
	}
	internal class AllDayResource : ResourceBase {
		public AllDayResource() {
			SetId(ResourceAllDay.Id);
		}
		public override string Caption {
			get { return SchedulerLocalizer.GetString(SchedulerStringId.Caption_AllDayResource); }
			set { }
		}
	}
}
