/*
 * Describes a day-number cell in the date navigator, with a hot-track flag and an obsolete Bold
 * shortcut over the appearance's font style delta.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using CYMENEX.XtraEditors.ViewInfo;

using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraScheduler.Drawing.Internal;
namespace CYMENEX.XtraScheduler.Drawing {
	public class DateNavigatorDayNumberCellInfo : CalendarCellViewInfo, IDateNavigatorCellInfo {
		public DateNavigatorDayNumberCellInfo(DateTime date, CalendarObjectViewInfo viewInfo)
			: base(date, viewInfo) {
		}
		[Obsolete("Use the Appearance.FontStyleDelta property instead."), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool Bold {
			get {
				// True only when the delta is exactly Bold, so a combined style such as Bold and
				// Italic reads as false.
				return Appearance.FontStyleDelta == FontStyle.Bold;
			}
			set {
				// Setting false writes Regular, clearing any other delta that was set.
				Appearance.FontStyleDelta = value ? FontStyle.Bold : FontStyle.Regular;
			}
		}
		/// <summary>
		/// DateNavigatorObjectPainter reads this flag to draw the hot-track frame.
		/// </summary>
		public bool HotTrack { get; set; }
	}
}
