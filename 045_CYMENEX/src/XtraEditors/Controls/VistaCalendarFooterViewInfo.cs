/*
 * Turns off the calendar footer's today button: its size and bounds are always empty and
 * ShowTodayButton always returns false, so the footer reserves no room for it.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Calendar;
namespace CYMENEX.XtraEditors.Controls {
	public class VistaCalendarFooterViewInfo : CalendarFooterViewInfo
	{
		public VistaCalendarFooterViewInfo(CalendarViewInfoBase viewInfo) : base(viewInfo) {
		}
		protected override Size CalcTodayButtonSize() { return Size.Empty; }
		protected override Rectangle CalcTodayButtonBounds() { return Rectangle.Empty; }
		public override bool ShowTodayButton { get { return false; } }
	}
}
