/*
 * Fluent-style calendar layout that changes the base calendar's sizing, skin lookup and animation.
 * Navigation buttons take the larger of two measured sizes. Header text is sized from the widest
 * month name plus a four-digit placeholder, and cells get fixed scaled margins and padding.
 * Skinned arrows use the fluent up and down elements. The cell element falls back from the active
 * skin to the default skin, then to the base. Switch-in-out animation fades the current content
 * out over the first half and the next content in over the second half.
 */
using System;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Sparkline.Core;
using CYMENEX.XtraEditors.Sparkline;
using CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.XtraEditors.Controls {
	public class FluentCalendarViewInfo : CalendarViewInfo {
		public FluentCalendarViewInfo(CalendarControlBase owner) : base(owner) { }
		protected override Size CalcNavigationButtonSize() {
			CalendarNavigationButtonViewInfo leftButton = CreateNavigationButton(null, CalendarNavigationButtonPredefines.Left);
			leftButton.CalendarInfo = this;
			Size minSize = leftButton.CalcBestSize();
			CalendarNavigationButtonViewInfo rightButton = CreateNavigationButton(null, CalendarNavigationButtonPredefines.Left);
			rightButton.CalendarInfo = this;
			Size bestSize = rightButton.CalcBestSize();
			// Width and height are maximised independently, so sizes of 20x30 and 24x28 give
			// 24x30.
			return new Size(Math.Max(bestSize.Width, minSize.Width), Math.Max(bestSize.Height, minSize.Height));
		}
		protected override CalendarHeaderViewInfoBase CreateHeaderInfo() { return new FluentCalendarHeaderViewInfo(this); }
		protected override CalendarFooterViewInfoBase CreateFooterInfo() { return new FluentCalendarFooterViewInfo(this); }
		protected override Size CalcMonthTextSize() {
			Size size = Size.Empty;
			string[] monthNames = Calendar.DateFormat.MonthNames;
			foreach(string monthName in monthNames) {
				// Each month name, cased as configured, is measured with " 0000" appended; an
				// empty name list returns Size.Empty.
				Size monthSize = PaintStyle.HeaderAppearance.CalcTextSize(GInfo.Cache, GetTextCase(monthName, Calendar.CaseMonthNames) + " 0000", 0).ToSize();
				size.Width = Math.Max(monthSize.Width, size.Width);
				size.Height = Math.Max(monthSize.Height, size.Height);
			}
			return size;
		}
		protected internal override void UpdateSkinNavigationButton(CalendarNavigationButtonViewInfo vi) {
			if(PaintStyle.IsSkinned) {
				// Applies only on skinned styles and does not call the base method; kinds other
				// than Left and Right keep their element.
				if(vi.Kind == CalendarNavigationButtonPredefines.Left) vi.BackgroundElement = EditorsSkins.GetSkin(PaintStyle.SkinProvider)[EditorsSkins.SkinFluentCalendarUpArrow];
				if(vi.Kind == CalendarNavigationButtonPredefines.Right) vi.BackgroundElement = EditorsSkins.GetSkin(PaintStyle.SkinProvider)[EditorsSkins.SkinFluentCalendarDownArrow];
			}
		}
		protected internal override SkinPaddingEdges GetCellMargins() {
			return new SkinPaddingEdges(ScaleInteger(1));
		}
		protected override SkinElement GetButtonElement() {
			SkinElement elem = EditorsSkins.GetSkin(LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinFluentCalendarCell];
			if(elem == null) elem = EditorsSkins.GetSkin(DefaultSkinProvider.Default)[EditorsSkins.SkinFluentCalendarCell];
			if(elem == null) return base.GetButtonElement();
			return elem;
		}
		protected override void LayoutHeader() {
			// The header is stretched to the full width of the calendar client area, keeping its Y
			// and height, before the base lays it out.
			HeaderBounds = new Rectangle(CalendarsClientBounds.X, HeaderBounds.Y, CalendarsClientBounds.Width, HeaderBounds.Height);
			base.LayoutHeader();
		}
		protected override CalendarObjectViewInfo CreateCalendar(int index) {
			return new FluentCalendarObjectViewInfo(Calendar) { ShowHeader = ShowCalendarHeader(index), View = Calendar.View };
		}
		protected internal override CalendarNavigationButtonViewInfo CreateNavigationButton(CalendarAreaViewInfoBase viewInfo, CalendarNavigationButtonPredefines kind) {
			FluentCalendarNavigationButtonViewInfo info = new FluentCalendarNavigationButtonViewInfo(viewInfo);
			info.Kind = kind;
			UpdateSkinNavigationButton(info);
			return info;
		}
		protected internal override SkinPaddingEdges GetCellPaddingCore() { return new SkinPaddingEdges(ScaleInteger(12), ScaleInteger(6), ScaleInteger(12), ScaleInteger(6)); }
		protected internal override int GetScrollAnimationLength() {
			// A scroll step animates over one row height.
			return GetRowHeight();
		}
		protected override CalendarPaintStyle CreatePaintStyle() {
			if(LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin) return new FluentPaintStyleSkin(this);
			return new FluentPaintStyle(this);
		}
		protected override void UpdateContentAnimationParams() {
			// Other switch types use the base parameters and keep both contents at the same
			// opacity.
			if(SwitchType != SwitchStateType.SwitchInOut) {
				base.UpdateContentAnimationParams();
				NextOpacity = Opacity;
				return;
			}
			// At 0.25 progress is 0.5 and next is 0, giving opacity 0.5; at 0.75 progress is 1 and
			// next is 0.5, so the old content is gone and the new one is half visible.
			float progress = Math.Min(1f, AnimatedContentProgress / 0.5f);
			float next = Math.Max(0, (AnimatedContentProgress - 0.5f) / 0.5f);
			Opacity = 1f - progress;
			NextOpacity = next;
			CurrStateBounds = GetCurrentRectangle(BeginStateBounds, EndStateBounds, progress);
			NextStateCurrBounds = GetCurrentRectangle(NextStateBeginBounds, NextStateEndBounds, next);
			if(Header != null) Header.UpdateContentAnimationParams();
		}
		protected override BorderPainter GetBorderPainterCore() {
			if ((Calendar!=null) && Calendar.UseDirectComposition)
			{
				return new EmptyBorderPainter();
			}
			return base.GetBorderPainterCore();
		}
	}
}
