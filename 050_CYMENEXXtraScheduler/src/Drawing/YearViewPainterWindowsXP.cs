/*
 * Paints the year view in the Windows XP style by supplying XP header and navigation button
 * painters and a table of system-color appearance defaults. It overrides no separator sizes, so
 * those come from YearViewPainter. It holds no look-and-feel, so its defaults do not follow a
 * skin.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
namespace CYMENEX.XtraScheduler.Drawing {
	public class YearViewPainterWindowsXP : YearViewPainter {
		public YearViewPainterWindowsXP(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderWindowsXPPainter(IsRightToLeft);
		}
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalWindowsXPPainter(IsRightToLeft);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonWindowsXPPainter(IsRightToLeft);
		}
		/// <summary>
		/// Month and week captions share one default: ControlText on Control with Transparent as
		/// the third color, centered both ways. The remaining header, selection, navigation and
		/// more-button entries come from the flat helpers, with header and selection captions
		/// centered. As in the ultra-flat painter, no alternate month or week caption entries are
		/// added.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			return new AppearanceDefaultInfo[] { 
				new AppearanceDefaultInfo("MonthHeaderCaption", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, Color.Transparent, SystemColors.Control, HorzAlignment.Center, VertAlignment.Center)),
				new AppearanceDefaultInfo("WeekHeaderCaption", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, Color.Transparent, SystemColors.Control, HorzAlignment.Center, VertAlignment.Center)),
				HeaderAppearanceFlatHelper.CreateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateHeaderCaptionLineAppearance(),
				HeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateAlternateHeaderCaptionLineAppearance(),
				HeaderAppearanceFlatHelper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateResourceHeaderCaptionLineAppearance(),
				HeaderAppearanceFlatHelper.CreateSelectionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateHeaderSelectionAppearance(HorzAlignment.Center),
				HeaderAppearanceFlatHelper.CreateHeaderAlternateSelectionAppearance(HorzAlignment.Center),
				AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Default),
				NavigationButtonFlatAppearancesHelper.CreateNavigationButtonAppearance(),
				NavigationButtonFlatAppearancesHelper.CreateNavigationButtonDisabledAppearance(),
				MoreButtonAppearanceHelper.CreateFlatAppearance(),
				MoreButtonAppearanceHelper.CreateFlatAppearanceHovered()
			};
		}
	}
}
