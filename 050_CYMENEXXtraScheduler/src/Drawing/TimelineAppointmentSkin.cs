/*
 * Supplies the spacing that timeline views use when laying out appointments, through two painters:
 * a skinned one whose paddings and gaps come from the current skin, and a plain one that removes
 * horizontal padding. Both only override spacing properties; everything else is inherited from
 * their base painters.
 */
using D = CYMENEX.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler;
using CYMENEX.Drawing.Text;
using CYMENEX.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.Drawing.Imaging;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Drawing;
using CYMENEX.Drawing.Printing;
using CYMENEX.Printing;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraScheduler.Drawing {
	#region TimelineAppointmentSkinPainter
	public class TimelineAppointmentSkinPainter : AppointmentSkinPainter {
		int appointmentLeftPadding;
		int appointmentRightPadding;
		int appointmentVerticalInterspacing;
		int topCellPadding;
		int bottomCellPadding;
		public TimelineAppointmentSkinPainter(bool isRightToLeft, UserLookAndFeel lookAndFeel)
			: base(isRightToLeft, lookAndFeel) {
			// Each spacing value is read once here from the month-view skin options, so timeline
			// appointments share month-view spacing; because the fields are cached, a skin change
			// after construction takes effect only in a newly created painter.
			appointmentLeftPadding = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptMonthViewAppointmentLeftPadding, 1, null);
			appointmentRightPadding = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptMonthViewAppointmentRightPadding, 0, null);
			appointmentVerticalInterspacing = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptMonthViewAppointmentInterspacing, 2, null);
			topCellPadding = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptMonthViewAppointmentTopCellMargin, 1, null);
			bottomCellPadding = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(LookAndFeel, SchedulerSkins.OptMonthViewAppointmentBottomCellMargin, 1, null);			
		}		
		/// <summary>
		/// Bottom and top paddings come from the cell margin options, not from the appointment
		/// padding ones.
		/// </summary>
		public override int BottomPadding { get { return bottomCellPadding; } }		
		public override int LeftPadding { get { return appointmentLeftPadding; } }		
		public override int RightPadding { get { return appointmentRightPadding; } }
		public override int VerticalInterspacing { get { return appointmentVerticalInterspacing; } }
		public override int TopPadding { get { return topCellPadding; } }
	}
	#endregion TimelineAppointmentSkinPainter
	public class TimelineAppointmentPainter : AppointmentPainter {	   
		public TimelineAppointmentPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}		
		/// <summary>
		/// Both horizontal paddings are zero, so without a skin appointments get no left or right
		/// inset.
		/// </summary>
		public override int LeftPadding { get { return 0; } }		
		public override int RightPadding { get { return 0; } }		
	}  
}
