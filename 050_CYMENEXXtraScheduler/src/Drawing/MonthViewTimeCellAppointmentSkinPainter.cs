/*
 * Supplies month view appointment paddings and spacing taken from the current skin. Each value is
 * read once in the constructor from a skin option, DPI-scaled and rounded, and then returned
 * unchanged by the overridden properties.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.DPI;

namespace CYMENEX.XtraScheduler.Drawing {
	#region MonthViewTimeCellAppointmentSkinPainter
	public class MonthViewTimeCellAppointmentSkinPainter : AppointmentSkinPainter {
		int appointmentLeftPadding, appointmentRightPadding, appointmentVerticalInterspacing, topCellPadding, bottomCellPadding;
		public MonthViewTimeCellAppointmentSkinPainter(bool isRightToLeft, UserLookAndFeel lookAndFeel, CYMENEX.Utils.DPI.ScaleHelper scaleDPI)
			: base(isRightToLeft, lookAndFeel) {
			// Each lookup passes a skin option key, a literal (2 here and for right padding and
			// interspacing, 1 for the cell margins) and the scale helper. Because the results are
			// cached in fields, a later skin or DPI change is not seen until a new painter is
			// built.
			this.appointmentLeftPadding = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptMonthViewAppointmentLeftPadding, 2, scaleDPI);
			this.appointmentRightPadding = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptMonthViewAppointmentRightPadding, 2, scaleDPI);
			this.appointmentVerticalInterspacing = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptMonthViewAppointmentInterspacing, 2, scaleDPI);
			// The skin's top and bottom cell margins are exposed through TopPadding and
			// BottomPadding.
			this.topCellPadding = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptMonthViewAppointmentTopCellMargin, 1, scaleDPI);
			this.bottomCellPadding = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptMonthViewAppointmentBottomCellMargin, 1, scaleDPI);
		}
		public override int BottomPadding { get { return bottomCellPadding; } }
		public override int LeftPadding { get { return appointmentLeftPadding; } }
		public override int RightPadding { get { return appointmentRightPadding; } }
		public override int VerticalInterspacing { get { return appointmentVerticalInterspacing; } }
		public override int TopPadding { get { return topCellPadding; } }
	}
	#endregion
}
