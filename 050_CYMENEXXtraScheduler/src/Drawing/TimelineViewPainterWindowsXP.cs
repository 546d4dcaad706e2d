/*
 * Supplies the Windows XP parts of the timeline view painter. The four factory overrides return
 * Windows XP header, navigation button and time indicator painters, each given this painter's
 * IsRightToLeft value. The default appearances, however, come from the flat helpers, so the
 * fourteen entries match those of the flat style.
 */
#region Using Directives
using CYMENEX.Utils;
using CYMENEX.Skins;
using System.Windows.Forms;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	#region TimelineViewPainterWindowsXP
	public class TimelineViewPainterWindowsXP : TimelineViewPainter {
		public TimelineViewPainterWindowsXP(bool isRightToLeft) : base(isRightToLeft) { }
		#region Overrides of TimelineViewPainter
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderWindowsXPPainter(IsRightToLeft);
		}
		/// <summary>
		/// The vertical header has its own Windows XP painter class, separate from the horizontal
		/// one.
		/// </summary>
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalWindowsXPPainter(IsRightToLeft);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonWindowsXPPainter(IsRightToLeft);
		}
		/// <summary>
		/// Protected rather than protected internal, since an override must keep the base member's
		/// accessibility.
		/// </summary>
		protected override TimeIndicatorPainter CreateTimeIndicatorPainter() {
			return new TimeIndicatorWindowsXPPainter(IsRightToLeft);
		}
		/// <summary>
		/// A new array is built on each call from the flat and default helpers, not from Windows XP
		/// ones. Captions and selections are centred horizontally, and the more button gets a
		/// normal and a hovered entry.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			return new[] {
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
		#endregion
	}
	#endregion
}
