/*
 * Extension methods that pass header visibility and calendar view type on to a calendar view info
 * that implements IDateNavigatorObjectViewInfo. For any other view info, each call does nothing.
 */
namespace CYMENEX.XtraScheduler.Internal {
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.XtraScheduler.Drawing.Internal;

	internal static class CalendarObjectViewInfoHelper {
		/// <summary>
		/// The as-cast turns a null or non-navigator viewInfo into a silent no-op instead of an
		/// exception.
		/// </summary>
		public static void SetShowHeader(this CalendarObjectViewInfo viewInfo, bool showHeader) {
			var dateNavigatorTemplateContainer  = viewInfo as IDateNavigatorObjectViewInfo;
			if (dateNavigatorTemplateContainer == null)
				return;
			dateNavigatorTemplateContainer.SetShowHeader(showHeader);
		}

		public static void SetView(this CalendarObjectViewInfo viewInfo, DateEditCalendarViewType view) {
			var dateNavigatorTemplateContainer = viewInfo as IDateNavigatorObjectViewInfo;
			if (dateNavigatorTemplateContainer == null)
				return;
			dateNavigatorTemplateContainer.SetView(view);
		}
	}
}
