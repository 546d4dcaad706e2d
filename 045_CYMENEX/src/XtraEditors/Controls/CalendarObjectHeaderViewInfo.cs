/*
 * Gives the object header its content padding and click handling. An explicit MonthHeaderPadding
 * wins; otherwise the padding is only 5 scaled pixels above and below. Clicks and presses arrive
 * through ICalendarClickableObject and are forwarded to virtual hooks that subclasses fill in.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Rectangle = System.Drawing.Rectangle;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.Controls {
	public class CalendarObjectHeaderViewInfo : CalendarObjectHeaderViewInfoBase, ICalendarClickableObject {
		public CalendarObjectHeaderViewInfo(CalendarObjectViewInfoBase viewInfo)
			: base(viewInfo) {
		}
		protected override SkinPaddingEdges GetHeaderContentPaddings() {
			if (Calendar.MonthHeaderPadding.All != -1) {
				return new SkinPaddingEdges(Calendar.MonthHeaderPadding.Left, 
					Calendar.MonthHeaderPadding.Top, Calendar.MonthHeaderPadding.Right, 
					Calendar.MonthHeaderPadding.Bottom);
			}
			return new SkinPaddingEdges(0, ViewInfo.ScaleInteger(5), 0, ViewInfo.ScaleInteger(5));
		}
		void ICalendarClickableObject.OnClick() {
			OnClickCore();
		}
		void ICalendarClickableObject.OnPress() {
			OnPressCore();
		}
		protected virtual void OnPressCore() { }
		protected virtual void OnClickCore() { }
	}
}
