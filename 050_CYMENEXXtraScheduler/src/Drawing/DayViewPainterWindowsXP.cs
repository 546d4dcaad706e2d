/*
 * Supplies the Windows XP variant of the day-view painter by overriding the base painter's factory
 * methods, so the headers, navigation buttons, columns, time ruler and time indicator are each
 * drawn by a Windows XP-specific painter. Every child painter is given the same right-to-left flag
 * this painter was built with, which keeps their layout direction matched. It also supplies the
 * table of default appearances: named entries with system or fixed colors, plus entries made by
 * shared helper classes.
 */
#region Using Directives
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Animation;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.VisualEffects;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Utils;
using CYMENEX.XtraScheduler.VisualEffects;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region DayViewPainterWindowsXP
	public class DayViewPainterWindowsXP : DayViewPainter {
		/// <summary>
		/// The flag goes to the base constructor, and each factory method below reads it back
		/// through IsRightToLeft.
		/// </summary>
		public DayViewPainterWindowsXP(bool isRightToLeft) : base(isRightToLeft) {}
		/// <summary>
		/// Horizontal headers and vertical headers get separate painter types, made by this method
		/// and the next one.
		/// </summary>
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
		/// A new array is built on each call, so no caller shares one instance with another. Most
		/// direct entries use SystemColors values, which follow the current Windows color settings
		/// instead of fixed colors.
		/// </summary>
		protected internal override AppearanceDefaultInfo[] GetDefaultAppearances() {
			// Only TimeRulerNowLine and TimeRulerNowArea use fixed colors (Red,
			// LightGoldenrodYellow, Orange), and only the now-area entry passes a
			// LinearGradientMode, Vertical. TimeRulerMinuteCell is built from its own name and the
			// TimeRuler name instead of colors of its own. Header, appointment, navigation button,
			// tab and more-button defaults come from helper factories, and header captions and
			// selections are centered horizontally.
			return new AppearanceDefaultInfo[] { 
				new AppearanceDefaultInfo("TimeRuler", new AppearanceDefault(SystemColors.WindowText, SystemColors.Control, SystemColors.ControlDark, SystemColors.Control)),
				new ShadowAppearanceDefaultInfo("TimeRulerMinuteCell", "TimeRuler"),
				new AppearanceDefaultInfo("TimeRulerCurrentHourCell", new AppearanceDefault(SystemColors.WindowText, SystemColors.Control, SystemColors.ControlDark, SystemColors.Control)),
				new AppearanceDefaultInfo("TimeRulerLine", new AppearanceDefault(SystemColors.ControlText, SystemColors.ControlDark, Color.Transparent, SystemColors.ControlDark)),
				new AppearanceDefaultInfo("TimeRulerHourLine", new AppearanceDefault(SystemColors.ControlText, SystemColors.ControlDark, Color.Transparent, SystemColors.ControlDark)),
				new AppearanceDefaultInfo("TimeRulerNowLine", new AppearanceDefault(SystemColors.ControlText, Color.Red, Color.Transparent, Color.Red)),
				new AppearanceDefaultInfo("TimeRulerNowArea", new AppearanceDefault(SystemColors.ControlText, Color.LightGoldenrodYellow, Color.Transparent, Color.Orange, LinearGradientMode.Vertical)),
				new AppearanceDefaultInfo("AllDayArea", new AppearanceDefault(SystemColors.ControlText, SystemColors.ControlDark, Color.Transparent, SystemColors.ControlDark)),
				new AppearanceDefaultInfo("AllDayAreaSeparator", new AppearanceDefault(SystemColors.ControlText, SystemColors.WindowText, Color.Transparent, SystemColors.WindowText)),
				new AppearanceDefaultInfo("SelectedAllDayArea", new AppearanceDefault(SystemColors.WindowText, SystemColors.Window, Color.Transparent, SystemColors.Window)),
				new AppearanceDefaultInfo("AllDayAreaToday", new AppearanceDefault(SystemColors.ControlText, SystemColors.ControlDark, Color.Transparent, SystemColors.ControlDark)),
				new AppearanceDefaultInfo("SelectedAllDayAreaToday", new AppearanceDefault(SystemColors.WindowText, SystemColors.Window, Color.Transparent, SystemColors.Window)),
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
				HeaderAppearanceFlatHelper.CreateTabAreaAppearance(),
				HeaderAppearanceFlatHelper.CreateTabHeaderAppearance(),
				HeaderAppearanceFlatHelper.CreateTabAreaButtonAppearance(),
				HeaderAppearanceFlatHelper.CreateTabHeaderButtonAppearance(),
				MoreButtonAppearanceHelper.CreateFlatAppearance(),					
				MoreButtonAppearanceHelper.CreateFlatAppearanceHovered()
			};
		}
		/// <summary>
		/// The column, time ruler and time indicator factories are protected rather than protected
		/// internal, so only derived painters can call them.
		/// </summary>
		protected override DayViewColumnPainter CreateColumnPainter() {
			return new DayViewColumnWindowsXPPainter(IsRightToLeft);
		}
		/// <summary>
		/// The returned ruler painter draws both horizontal and vertical ruler cells.
		/// </summary>
		protected override TimeRulerPainter CreateTimeRulerPainter() {
			return new TimeRulerWindowsXPPainter(IsRightToLeft);
		}
		protected override TimeIndicatorPainter CreateTimeIndicatorPainter() {
			return new TimeIndicatorWindowsXPPainter(IsRightToLeft);
		}		
	}
	#endregion
}
