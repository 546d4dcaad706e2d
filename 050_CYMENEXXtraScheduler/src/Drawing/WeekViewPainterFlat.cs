/*
 * Flat-style week view painter: it overrides the factories for the horizontal header, vertical
 * header and navigation button painters to return flat variants, and it supplies the default
 * appearance list. Each created painter receives this painter's right-to-left flag. When these
 * factories are called, and everything else about drawing, is inherited from WeekViewPainter.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing.Appointments;
using CYMENEX.XtraScheduler.Drawing.Images;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing {
	public class WeekViewPainterFlat : WeekViewPainter {
		public WeekViewPainterFlat(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderFlatPainter(IsRightToLeft);
		}
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalFlatPainter(IsRightToLeft);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonFlatPainter(IsRightToLeft);
		}
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			// A new array is built on each call. View header captions are centred, the three
			// selection appearances and cell header captions are aligned Far, and the appointment
			// appearance keeps default vertical alignment. The list ends with the flat navigation
			// button appearances (normal and disabled) and the flat more-button appearances
			// (normal and hovered).
			return new AppearanceDefaultInfo[] {
				HeaderAppearanceFlatHelper.CreateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateHeaderCaptionLineAppearance(),
				HeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionLineAppearance(),
				HeaderAppearanceFlatHelper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateResourceHeaderCaptionLineAppearance(),
				HeaderAppearanceFlatHelper.CreateSelectionAppearance(HorzAlignment.Far),
				HeaderAppearanceFlatHelper.CreateHeaderSelectionAppearance(HorzAlignment.Far),
				HeaderAppearanceFlatHelper.CreateHeaderAlternateSelectionAppearance(HorzAlignment.Far),
				CellHeaderAppearanceFlatHelper.CreateHeaderCaptionAppearance(HorzAlignment.Far),
				CellHeaderAppearanceFlatHelper.CreateHeaderCaptionLineAppearance(),
				CellHeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Far),
				CellHeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionLineAppearance(),
				AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Default),
				NavigationButtonFlatAppearancesHelper.CreateNavigationButtonAppearance(),
				NavigationButtonFlatAppearancesHelper.CreateNavigationButtonDisabledAppearance(),
				MoreButtonAppearanceHelper.CreateFlatAppearance(),
				MoreButtonAppearanceHelper.CreateFlatAppearanceHovered()
			};
		}
	}
}
