/*
 * Calendar layout for CalendarControl that reads its row and column counts from the control and
 * supplies its own header, footer and right-area objects. Clock updates are passed on to the right
 * area.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Sparkline.Core;
using CYMENEX.XtraEditors.Sparkline;
using CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.XtraEditors.Controls {
#pragma warning disable 1591
	public class CalendarViewInfo : CalendarViewInfoBase {
		public CalendarViewInfo(CalendarControlBase owner) : base(owner) { }
		protected CalendarControl Calendar { get { return (CalendarControl)base.Calendar; } }
		/// <summary>
		/// A zero count from the control still yields one row, and the column count below does the
		/// same, so the grid is never empty.
		/// </summary>
		protected override int RowCount { get { return Calendar.RowCount == 0 ? 1 : Calendar.RowCount; } }
		protected override int ColumnCount { get { return Calendar.ColumnCount == 0 ? 1 : Calendar.ColumnCount; } }
		protected override CalendarHeaderViewInfoBase CreateHeaderInfo() { return new CalendarHeaderViewInfo(this); }
		protected override CalendarFooterViewInfoBase CreateFooterInfo() { return new CalendarFooterViewInfo(this); }
		protected internal override bool ShowCalendarHeader(int index) { return base.ShowCalendarHeader(index) && ShowMonthHeaders; }
		protected override CalendarAreaViewInfoBase CreateRightAreaInfo() { return new VistaCalendarRightAreaViewInfo(this); }
		/// <summary>
		/// The cast relies on RightArea having been built by CreateRightAreaInfo above.
		/// </summary>
		protected internal override void UpdateClock() {
			((VistaCalendarRightAreaViewInfo)RightArea).UpdateClock();
		}
	}
#pragma warning restore 1591
}
