/*
 * Supplies the calendar-specific paint arguments and an empty painter for the calendar's
 * right-hand area, which subclasses override to draw content there.
 */
namespace CYMENEX.XtraEditors.Drawing {
	using System.Drawing;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.Drawing;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Drawing;
	public class CalendarControlInfoArgs : ControlGraphicsInfoArgs {
		public CalendarControlInfoArgs(BaseControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) : base(viewInfo, cache, bounds) { }
		/// <summary>
		/// Hides the base ViewInfo with a cast to CalendarViewInfoBase, so this throws if the view
		/// info is of another type.
		/// </summary>
		public new CalendarViewInfoBase ViewInfo { get { return (CalendarViewInfoBase)base.ViewInfo; } }
	}
	public class CalendarRightAreaObjectPainter {
		/// <summary>
		/// Draws nothing by default.
		/// </summary>
		public virtual void Draw(CalendarControlInfoArgs info) { }
	}
}
