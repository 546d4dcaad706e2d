/*
 * Paints a calendar header in a fixed order: month and optional year captions, then month
 * navigation buttons, then year navigation buttons. Each group of buttons is controlled by a
 * header-wide flag and by its own per-button flags. Draw sends headers in switch state through
 * DrawSwitchState, which by default draws the same content. The classic variant paints a
 * background before that content, using a skin element when the look and feel is skinned and one
 * is available, and the header appearance fill otherwise. A navigation button is drawn from an
 * animation frame when one exists, and otherwise by the paint style's navigation button painter.
 */
namespace CYMENEX.XtraEditors.Drawing {
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Drawing.Animation;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.LookAndFeel;
	using CYMENEX.Skins;
	using CYMENEX.Skins.Helpers;
	/// <summary>
	/// Carries the cache and header passed to each drawing step.
	/// </summary>
	public class CalendarHeaderInfoArgs {
		public GraphicsCache Cache { get; set; }
		public CalendarHeaderViewInfoBase Header { get; set; }
		/// <summary>
		/// Derived from Header, so Header must be set before ViewInfo is read.
		/// </summary>
		public CalendarViewInfoBase ViewInfo { get { return Header.ViewInfo; }}
	}
	/// <summary>
	/// Adds nothing, so fluent headers paint exactly as the base painter does.
	/// </summary>
	public class FluentCalendarHeaderObjectPainter : CalendarHeaderObjectPainter { 
	}
	public class ClassicNewCalendarHeaderObjectPainter : CalendarHeaderObjectPainter {
		/// <summary>
		/// The background is painted first so the captions and buttons drawn by the base appear on
		/// top of it.
		/// </summary>
		protected override void DrawContent(CalendarHeaderInfoArgs info) {
			DrawBackrgound(info);
			base.DrawContent(info);
		}
		void DrawBackrgound(CalendarHeaderInfoArgs info) {
			// The skin element is used only under the Skin style and only when the header supplies
			// element info. Any other case falls through to the appearance fill.
			if(info.ViewInfo.LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin) {
				SkinElementInfo elementInfo = info.Header.GetBackgroundInfo();
				if(elementInfo != null) {
					ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, elementInfo);
					return;
				}
			}
			info.ViewInfo.PaintStyle.HeaderAppearance.FillRectangle(info.Cache, info.Header.ContentBounds);
		}
	}
	public class CalendarHeaderObjectPainter {
		public virtual void Draw(CalendarHeaderInfoArgs info) {
			// A header in switch state takes the DrawSwitchState path instead of DrawContent.
			if(info.ViewInfo.SwitchState) {
				DrawSwitchState(info);
				return;
			}
			DrawContent(info);
		}
		protected virtual void DrawCaptions(CalendarHeaderInfoArgs info) {
			// Assumes the header is a CalendarHeaderViewInfo; the cast throws otherwise.
			CalendarHeaderViewInfo vi = (CalendarHeaderViewInfo)info.Header;
			vi.MonthCaptionAppearance.DrawString(info.Cache, vi.MonthCaption, vi.MonthCaptionContentBounds);
			// The month caption is always drawn, while the year caption depends on
			// ShowYearCaption.
			if(vi.ShowYearCaption) vi.YearCaptionAppearance.DrawString(info.Cache, vi.YearCaption, vi.YearCaptionContentBounds);
		}
		protected virtual void DrawContent(CalendarHeaderInfoArgs info) {
			DrawCaptions(info);
			CalendarHeaderViewInfo viewInfo = (CalendarHeaderViewInfo)info.Header;
			// The header-wide flag gates both month buttons, and each button still has its own
			// Show flag.
			if(info.Header.ShowMonthNavigationButtons) {
				if(viewInfo.ShowMonthIncreaseButton) DrawNavigationButton(info, viewInfo.MonthIncreaseButton);
				if(viewInfo.ShowMonthDecreaseButton) DrawNavigationButton(info, viewInfo.MonthDecreaseButton);
			}
			if(info.Header.ShowYearNavigationButtons) {
				if(viewInfo.ShowYearDecreaseButton) DrawNavigationButton(info, viewInfo.YearDecreaseButton);
				if(viewInfo.ShowYearIncreaseButton) DrawNavigationButton(info, viewInfo.YearIncreaseButton);
			}
		}
		/// <summary>
		/// By default this draws the ordinary content; subclasses override it to paint the switch
		/// state differently.
		/// </summary>
		protected virtual void DrawSwitchState(CalendarHeaderInfoArgs info) {
			DrawContent(info);
		}
		protected virtual void DrawNavigationButton(CalendarHeaderInfoArgs info, CalendarNavigationButtonViewInfo button) {
			// Animation lookup is skipped while the calendar suppresses animation frames.
			if(!button.CalendarInfo.Calendar.SuppressDrawAnimationFrame) { 
				var animationInfo = (BitmapBaseAnimationInfo)XtraAnimator.Current.Get(info.ViewInfo.Calendar, button);
				// A drawn animation frame replaces the static button.
				if(animationInfo != null && XtraAnimator.Current.DrawFrame(info.Cache, animationInfo)) return;
			}
			info.ViewInfo.PaintStyle.NavigationButtonPainter.DrawObject(new CalendarNavigationButtonInfoArgs(info.Cache, button));
		}
	}
}
