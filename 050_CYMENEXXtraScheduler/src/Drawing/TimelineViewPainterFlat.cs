/*
 * Supplies the flat-style parts of the timeline view painter. Each factory override returns a flat
 * variant of a header, navigation button or time indicator painter and hands it this painter's
 * IsRightToLeft value, so every sub-painter shares the same layout direction.
 * GetDefaultAppearances lists the view's fourteen default appearance entries, built from the flat
 * header and navigation button helpers.
 */
#region Using Directives
using CYMENEX.Utils;
using CYMENEX.Skins;
using System.Windows.Forms;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	#region TimelineViewPainterFlat
	public class TimelineViewPainterFlat : TimelineViewPainter {
		public TimelineViewPainterFlat(bool isRightToLeft) : base(isRightToLeft) { }
		#region Overrides of TimelineViewPainter
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderFlatPainter(IsRightToLeft);
		}
		/// <summary>
		/// The vertical header has its own flat painter class, separate from the horizontal one.
		/// </summary>
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalFlatPainter(IsRightToLeft);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonFlatPainter(IsRightToLeft);
		}
		/// <summary>
		/// Protected rather than protected internal, since an override must keep the base member's
		/// accessibility.
		/// </summary>
		protected override TimeIndicatorPainter CreateTimeIndicatorPainter() {
			return new TimeIndicatorFlatPainter(IsRightToLeft);
		}
		/// <summary>
		/// A new array is built on every call. Captions, alternate captions, resource captions and
		/// selections are centred horizontally, the appointment entry keeps the default vertical
		/// alignment, and the more button gets a normal and a hovered entry.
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
