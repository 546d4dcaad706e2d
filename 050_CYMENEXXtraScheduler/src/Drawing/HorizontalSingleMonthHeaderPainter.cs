/*
 * Wraps another header painter and forwards to it all four content paddings, header boldness and
 * both fore colours, in place of the single-week behaviour it inherits. In the year view the
 * wrapped painter is the view's horizontal header painter, so month-cell headers take their
 * metrics and colours from it.
 */
using CYMENEX.Utils.Drawing;
using System.Drawing;
using CYMENEX.XtraScheduler.Drawing.Helpers;

namespace CYMENEX.XtraScheduler.Drawing {
	/// <summary>
	/// Anything not overridden here, including the drawing itself, comes from
	/// HorizontalSingleWeekHeaderPainter.
	/// </summary>
	public class HorizontalSingleMonthHeaderPainter : HorizontalSingleWeekHeaderPainter {
		public HorizontalSingleMonthHeaderPainter(bool isRightToLeft, SchedulerHeaderPainter wrappedPainter)
			: base(isRightToLeft, wrappedPainter) {
		}
		public override int GetContentLeftPadding(SchedulerHeader header) {
			return WrappedPainter.GetContentLeftPadding(header);
		}
		public override int GetContentRightPadding(SchedulerHeader header) {
			return WrappedPainter.GetContentRightPadding(header);
		}
		public override int GetContentBottomPadding(SchedulerHeader header) {
			return WrappedPainter.GetContentBottomPadding(header);
		}
		public override int GetContentTopPadding(SchedulerHeader header) {
			return WrappedPainter.GetContentTopPadding(header);
		}
		/// <summary>
		/// The skin element name and default value go to the wrapped painter unchanged, so its own
		/// handling of the default applies.
		/// </summary>
		protected internal override bool GetHeaderFontBold(string skinElementName, bool defaultFontBold) {
			return WrappedPainter.GetHeaderFontBold(skinElementName, defaultFontBold);
		}
		protected internal override Color GetCellHeaderForeColor(string skinElementName, Color defaultColor) {
			return WrappedPainter.GetCellHeaderForeColor(skinElementName, defaultColor);
		}
		protected internal override Color GetHeaderForeColor(string skinElementName, Color defaultColor) {
			return WrappedPainter.GetHeaderForeColor(skinElementName, defaultColor);
		}
	}
}
