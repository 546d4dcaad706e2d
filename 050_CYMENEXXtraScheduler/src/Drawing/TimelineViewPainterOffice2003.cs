/*
 * Supplies the Office 2003 parts of the timeline view painter. Each factory override returns the
 * Office 2003 variant of a header, navigation button or time indicator painter and hands it this
 * painter's IsRightToLeft value, so all sub-painters lay out in the same direction.
 * GetDefaultAppearances lists fourteen default appearance entries, taken from Office 2003 helpers
 * except for the appointment entry, which comes from the shared default helper.
 */
#region Using Directives

using CYMENEX.Utils;
using CYMENEX.Skins;
using System.Windows.Forms;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	#region TimelineViewPainterOffice2003
	public class TimelineViewPainterOffice2003 : TimelineViewPainter {
		public TimelineViewPainterOffice2003(bool isRightToLeft) : base(isRightToLeft) { }
		#region Overrides of TimelineViewPainter
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderOffice2003Painter(IsRightToLeft);
		}
		/// <summary>
		/// Vertical headers use a separate Office 2003 painter class from horizontal ones.
		/// </summary>
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalOffice2003Painter(IsRightToLeft);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonOffice2003Painter(IsRightToLeft);
		}
		/// <summary>
		/// Protected rather than protected internal, since an override must keep the base member's
		/// accessibility.
		/// </summary>
		protected override TimeIndicatorPainter CreateTimeIndicatorPainter() {
			return new TimeIndicatorOffice2003Painter(IsRightToLeft);
		}
		/// <summary>
		/// A fresh array is built on each call. Header, alternate, resource and selection captions
		/// are centred horizontally, and the navigation and more buttons each get two states:
		/// normal and disabled, and normal and hovered.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			return new[] {
				HeaderAppearanceOffice2003Helper.CreateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceOffice2003Helper.CreateHeaderCaptionLineAppearance(),
				HeaderAppearanceOffice2003Helper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceOffice2003Helper.CreateAlternateHeaderCaptionLineAppearance(),
				HeaderAppearanceOffice2003Helper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceOffice2003Helper.CreateResourceHeaderCaptionLineAppearance(),
				HeaderAppearanceOffice2003Helper.CreateSelectionAppearance(HorzAlignment.Center),
				HeaderAppearanceOffice2003Helper.CreateHeaderSelectionAppearance(HorzAlignment.Center),
				HeaderAppearanceOffice2003Helper.CreateHeaderAlternateSelectionAppearance(HorzAlignment.Center),
				AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Default),
				NavigationButtonOffice2003AppearancesHelper.CreateNavigationButtonAppearance(),
				NavigationButtonOffice2003AppearancesHelper.CreateNavigationButtonDisabledAppearance(),
				MoreButtonAppearanceHelper.CreateOffice2003Appearance(),
				MoreButtonAppearanceHelper.CreateOffice2003AppearanceHovered()
			};
		}
		#endregion
	}
	#endregion
}
