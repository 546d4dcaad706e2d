/*
 * Declares a header that inherits all of the ClassicNew header behaviour unchanged, with a
 * constructor that only passes the object view info on.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace CYMENEX.XtraEditors.Controls {
	public class FlientCalendarObjectHeaderViewInfo : ClassicNewCalendarObjectHeaderViewInfo {
		public FlientCalendarObjectHeaderViewInfo(CalendarObjectViewInfoBase viewInfo)
			: base(viewInfo) {
		}
	}
}
