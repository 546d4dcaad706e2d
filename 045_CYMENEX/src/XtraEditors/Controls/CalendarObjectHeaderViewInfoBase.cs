/*
 * Lays out and labels the header of one month object in a grid of calendars. UpdateContent
 * refreshes Caption from GetHeaderText. That text is a month and year or, when several calendars
 * are shown, a year, decade or century span chosen by the view. CalcBestSize measures the widest
 * of twelve month captions plus padding. CalcViewInfo then derives content bounds from that stored
 * Size and decides which navigation arrows this header shows, from its grid position and the
 * calendar's MinValue and MaxValue.
 */
using System;
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Repository;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace CYMENEX.XtraEditors.Controls {
	public class CalendarObjectHeaderViewInfoBase : CalendarHeaderViewInfo {
		public CalendarObjectHeaderViewInfoBase(CalendarObjectViewInfoBase viewInfo)
			: base(viewInfo.CalendarInfo) {
			this.CalendarObjectInfo = viewInfo;
		}
		protected override int ButtonToCaptionIndent {
			get { return base.ButtonToCaptionIndent; }
		}
		protected override int CaptionIndent { get { return ViewInfo.ScaleInteger(2); } }
		public CalendarObjectViewInfoBase CalendarObjectInfo { get; private set; }
		protected DateTime CurrentMonth {
			get {
				return CalendarObjectInfo.CurrentDate;
			}
		}
		public string Caption { get; protected set; }
		public override void UpdateContent() {
			base.UpdateContent();
			Caption = GetHeaderText();
		}
		protected override DateTime DateTime {
			get { return CalendarObjectInfo.CurrentDate; }
		}
		protected override DateTime GetSelectedMonthDateTime() {
			if(CalendarObjectInfo.View == DateEditCalendarViewType.MonthInfo) {
				return base.GetSelectedMonthDateTime();
			} 
			return CalendarObjectInfo.DateTime;
		}
		protected virtual string GetHeaderText() {
			return GetHeaderText(CurrentMonth);
		}
		/// <summary>
		/// Checks against the supported range of the culture calendar in DateFormat, which can be
		/// narrower than DateTime's own range. Outside it the header text is empty.
		/// </summary>
		protected bool IsLocalizedDateValid(DateTime date) {
			return date >= Calendar.DateFormat.Calendar.MinSupportedDateTime &&
				date <= Calendar.DateFormat.Calendar.MaxSupportedDateTime;
		}
		protected virtual string GetHeaderText(DateTime dateTime) {
			if (!IsLocalizedDateValid(dateTime)) return string.Empty;
			string text = GetHeaderTextCore(dateTime);
			return ViewInfo.GetTextCase(text, Calendar.CaseMonthNames);
		}
		protected virtual string GetHeaderTextCore(DateTime dateTime) {
			if(UseDateIntervalCaption) {
				switch(Calendar.View) {
					case DateEditCalendarViewType.YearInfo:
						return YearToString(dateTime);
					// Decade span: from CurrentDate to nine years later, with each end clamped to
					// MinValue or MaxValue. Example: CurrentDate 1 Jan 2020 with MaxValue in 2025
					// gives "2020-2025".
					case DateEditCalendarViewType.YearsInfo:
						var minYear = CalendarObjectInfo.CurrentDate;
						if (minYear < Calendar.MinValue) minYear = Calendar.MinValue;
						var maxYear = CalendarObjectInfo.CurrentDate.AddYears(9);
						if (maxYear > Calendar.MaxValue) maxYear = Calendar.MaxValue;
						return YearsToString(minYear, maxYear);
					// Century span in whole years. A start below MinValue's year snaps to the
					// first year of MinValue's decade, and an end above MaxValue's year snaps to
					// the last year of MaxValue's decade. Example: MinValue in 1953 turns a start
					// of 1900 into 1950; MaxValue in 2047 turns an end of 2099 into 2049.
					case DateEditCalendarViewType.YearsGroupInfo:
						int minYearInt = CalendarObjectInfo.CurrentDate.Year;
						if (minYearInt < Calendar.MinValue.Year) minYearInt = Calendar.MinValue.Year / 10 * 10;
						int maxYearInt = CalendarObjectInfo.CurrentDate.Year + 99;
						if (maxYearInt > Calendar.MaxValue.Year) maxYearInt = Calendar.MaxValue.Year / 10 * 10 + 9;
						return YearsToString(minYearInt, maxYearInt);
				}
			}
			// Used for a single calendar and for views not listed above: the localized month name,
			// then the year, such as "March 2024" in an English culture.
			return string.Format("{0} {1}", Calendar.DateFormat.GetMonthName(dateTime.Month), YearToString(dateTime));
		}
		/// <summary>
		/// Measures all twelve months of the current year and keeps the largest width and height,
		/// so the header size does not depend on which month is shown.
		/// </summary>
		protected virtual Size CalcHeaderTextSize() {
			Size result = Size.Empty;
			for(int i = 1; i <= 12; ++i) {
				DateTime time = new DateTime(CurrentMonth.Year, i, 1);
				Size headerTextSize = ViewInfo.PaintStyle.CalendarHeaderAppearance.CalcTextSize(ViewInfo.GInfo.Cache, GetHeaderText(time), 0).ToSizeCeiling();
				result.Width = Math.Max(headerTextSize.Width, result.Width);
				result.Height = Math.Max(headerTextSize.Height, result.Height);
			}
			return result;
		}
		protected virtual SkinPaddingEdges GetHeaderContentPaddings() {
			return new SkinPaddingEdges(ViewInfo.ScaleInteger(5));
		}
		/// <summary>
		/// Arrow visibility is recomputed after base layout on every call.
		/// </summary>
		public override void CalcViewInfo(Rectangle bounds) {
			base.CalcViewInfo(bounds);
			ShowMonthDecreaseButton = ShouldShowMonthDecrease();
			ShowMonthIncreaseButton = ShouldShowMonthIncrease();
			ShowYearDecreaseButton = ShouldShowYearDecrease();
			ShowYearIncreaseButton = ShouldShowYearIncrease();
		}
		/// <summary>
		/// Increase arrows appear only on the header in the top row and last column, and decrease
		/// arrows only in the top row and first column, so a grid of calendars shows each arrow
		/// once.
		/// </summary>
		protected virtual bool ShouldShowYearIncrease() {
			if(CalendarObjectInfo.Column != ViewInfo.ActualColumnCount - 1 || CalendarObjectInfo.Row != 0) return false;
			if(Calendar == null) return false;
			return CalendarObjectInfo.CurrentDate.Year < Calendar.MaxValue.Year;
		}
		protected virtual bool ShouldShowYearDecrease() {
			if(CalendarObjectInfo.Column != 0 || CalendarObjectInfo.Row != 0) return false;
			if(Calendar == null) return false;
			return CalendarObjectInfo.CurrentDate.Year > Calendar.MinValue.Year;
		}
		protected virtual bool ShouldShowMonthIncrease() {
			if(CalendarObjectInfo.Column != ViewInfo.ActualColumnCount - 1 || CalendarObjectInfo.Row != 0) return false;
			if(Calendar == null) return false;
			DateTime date = CalendarObjectInfo.CurrentDate;
			// This value is the last second of the current month, and the arrow shows only if
			// MaxValue is later. Example: in February 2024 it is 29 Feb 23:59:59, so MaxValue 1
			// Mar 2024 shows the arrow and 29 Feb 2024 00:00 hides it.
			DateTime nextMonth = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month), 23, 59, 59);
			return nextMonth < Calendar.MaxValue;
		}
		protected virtual bool ShouldShowMonthDecrease() {
			if(CalendarObjectInfo.Column != 0 || CalendarObjectInfo.Row != 0) return false;
			if(Calendar == null) return false;
			DateTime date = CalendarObjectInfo.CurrentDate;
			// First instant of the current month; the decrease arrow shows only if MinValue is
			// earlier.
			DateTime prevMonth = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
			return prevMonth > Calendar.MinValue;
		}
		protected virtual Size CalcHeaderSize() {
			Size headerTextSize = CalcHeaderTextSize();
			SkinPaddingEdges paddings = GetHeaderContentPaddings();
			headerTextSize.Width += paddings.Width;
			headerTextSize.Height += paddings.Height;
			return headerTextSize;
		}
		/// <summary>
		/// The Vista view sizes the header from the measured caption text. Other views add the
		/// content padding to the base class's best size.
		/// </summary>
		protected override Size CalcBestSizeCore() {
			if(Calendar.ActualCalendarView == CalendarView.Vista)
				return CalcHeaderSize();
			Size result = base.CalcBestSizeCore();
			SkinPaddingEdges paddings = GetHeaderContentPaddings();
			result.Width += paddings.Width;
			result.Height += paddings.Height;
			return result;
		}
		/// <summary>
		/// The height comes from the Size stored by CalcBestSize, not from the given bounds, and
		/// then the padding is taken off. CalcBestSize must therefore run before layout.
		/// </summary>
		protected override Rectangle CalcContentBounds(Rectangle bounds) {
			bounds.Height = Size.Height;
			SkinPaddingEdges paddings = GetHeaderContentPaddings();
			return new Rectangle(bounds.X + paddings.Left, bounds.Y + paddings.Top,
				bounds.Width - paddings.Width, bounds.Height - paddings.Height);
		}
		/// <summary>
		/// Moving the header reruns the full layout at the new bounds.
		/// </summary>
		public virtual void Offset(Rectangle bounds) {
			CalcViewInfo(bounds);
		}
	}
}
