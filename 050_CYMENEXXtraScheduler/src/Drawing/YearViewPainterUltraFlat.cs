/*
 * Paints the year view in the ultra-flat style. It uses one-pixel separators between the view and
 * its scrollbars, ultra-flat header and navigation button painters, and fixed system-color
 * appearance defaults. It holds no look-and-feel, so unlike the skin painter none of these values
 * change with a skin.
 */
using System.Drawing;
using CYMENEX.Utils;
namespace CYMENEX.XtraScheduler.Drawing {
	public class YearViewPainterUltraFlat : YearViewPainter {
		public YearViewPainterUltraFlat(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		/// <summary>
		/// The width is a fixed one pixel, where the skin painter reads it from the skin.
		/// </summary>
		public override int ViewAndScrollbarVerticalSeparatorWidth { get { return 1; } }
		/// <summary>
		/// The height is fixed at one pixel, matching the vertical separator width.
		/// </summary>
		public override int ViewAndScrollbarHorizontalSeparatorHeight { get { return 1; } }
		protected internal override SchedulerHeaderPainter CreateHorizontalHeaderPainter() {
			return new SchedulerHeaderUltraFlatPainter(IsRightToLeft);
		}
		protected internal override SchedulerHeaderPainter CreateVerticalHeaderPainter() {
			return new SchedulerHeaderVerticalUltraFlatPainter(IsRightToLeft);
		}
		protected internal override NavigationButtonPainter CreateNavigationButtonPainter() {
			return new NavigationButtonUltraFlatPainter(IsRightToLeft);
		}
		/// <summary>
		/// Month and week captions share one default: ControlText on Control, centered both ways.
		/// They differ from the Windows XP painter's defaults only in the third color,
		/// ControlDarkDark instead of Transparent. Header, selection, navigation and more-button
		/// entries come from the ultra-flat helpers with centered alignment. Unlike the skin
		/// painter, this table has no alternate month or week caption entries.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			return new AppearanceDefaultInfo[] { 
				new AppearanceDefaultInfo("MonthHeaderCaption", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, SystemColors.ControlDarkDark, SystemColors.Control, HorzAlignment.Center, VertAlignment.Center)),
				new AppearanceDefaultInfo("WeekHeaderCaption", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, SystemColors.ControlDarkDark, SystemColors.Control, HorzAlignment.Center, VertAlignment.Center)),
				HeaderAppearanceUltraFlatHelper.CreateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceUltraFlatHelper.CreateHeaderCaptionLineAppearance(),
				HeaderAppearanceUltraFlatHelper.CreateAlternateHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceUltraFlatHelper.CreateAlternateHeaderCaptionLineAppearance(),
				HeaderAppearanceUltraFlatHelper.CreateResourceHeaderCaptionAppearance(HorzAlignment.Center),
				HeaderAppearanceUltraFlatHelper.CreateResourceHeaderCaptionLineAppearance(),
				HeaderAppearanceUltraFlatHelper.CreateSelectionAppearance(HorzAlignment.Center),
				HeaderAppearanceUltraFlatHelper.CreateHeaderSelectionAppearance(HorzAlignment.Center),
				HeaderAppearanceUltraFlatHelper.CreateHeaderAlternateSelectionAppearance(HorzAlignment.Center),
				AppointmentDefaultAppearancesHelper.CreateAppointmentAppearance(VertAlignment.Default),
				NavigationButtonUltraFlatAppearancesHelper.CreateNavigationButtonAppearance(),
				NavigationButtonUltraFlatAppearancesHelper.CreateNavigationButtonDisabledAppearance(),
				MoreButtonAppearanceHelper.CreateUltraFlatAppearance(),
				MoreButtonAppearanceHelper.CreateUltraFlatAppearanceHovered()
			};
		}
	}
}
