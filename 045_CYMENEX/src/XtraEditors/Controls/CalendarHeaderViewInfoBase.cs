/*
 * Adds header-specific pieces to the area base: caption padding with a scaled default, caption
 * size from text size, and year formatting through the calendar's date format. The
 * navigation-button queries here return false or null and are overridden by subclasses.
 * UseDateIntervalCaption tells headers when several calendars are shown.
 */
using System;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors.Controls {
	public class CalendarHeaderViewInfoBase : CalendarAreaViewInfoBase {
		public CalendarHeaderViewInfoBase(CalendarViewInfoBase viewInfo) : base(viewInfo) { }
		protected virtual int ButtonIndent { get { return 0; } }
		protected virtual SkinPaddingEdges DefaultCaptionPadding {
			get { return new SkinPaddingEdges(ViewInfo.ScaleInteger(2), ViewInfo.ScaleInteger(5),
				ViewInfo.ScaleInteger(2), ViewInfo.ScaleInteger(5)); }
		}
		/// <summary>
		/// A HeaderPadding whose All is -1 means no explicit padding. In that case the scaled
		/// default is used: 2 left and right, 5 top and bottom.
		/// </summary>
		protected virtual SkinPaddingEdges CaptionPadding {
			get {
				if(Calendar.HeaderPadding.All == -1)
					return DefaultCaptionPadding;
				return new SkinPaddingEdges(Calendar.HeaderPadding.Left, Calendar.HeaderPadding.Top,
					Calendar.HeaderPadding.Right, Calendar.HeaderPadding.Bottom);
			}
		}
		protected internal virtual SkinElementInfo GetBackgroundInfo() {
			return null;
		}
		protected virtual Size CalcCaptionSize(Size textSize) {
			textSize.Width += CaptionPadding.Width;
			textSize.Height += CaptionPadding.Height;
			return textSize;
		}
		protected internal virtual bool ShowMonthNavigationButtons { get { return false; } }
		protected internal virtual CalendarNavigationButtonViewInfo GetMonthDecreaseButton() {
			return null;
		}
		protected internal virtual CalendarNavigationButtonViewInfo GetMonthIncreaseButton() {
			return null;
		}
		protected internal virtual bool ShowYearNavigationButtons { get { return false; } }
		protected internal virtual CalendarNavigationButtonViewInfo GetYearDecreaseButton() {
			return null;
		}
		protected internal virtual CalendarNavigationButtonViewInfo GetYearIncreaseButton() {
			return null;
		}
		protected internal virtual void OnStateChanging(DateEditCalendarViewType prevView, DateEditCalendarViewType currView) {
		}
		protected internal virtual void OnStateChanged(DateEditCalendarViewType prevView, DateEditCalendarViewType currView) {
		}
		protected string YearToString(DateTime dateTime) {
			return dateTime.ToString("yyyy", Calendar.DateFormat);
		}
		/// <summary>
		/// Builds 1 January of the year only so it can be formatted; a year outside DateTime's
		/// range of 1 to 9999 throws.
		/// </summary>
		protected string YearToString(int year) {
			return YearToString(new DateTime(year, 1, 1));
		}
		/// <summary>
		/// Equal years give a single formatted year. Otherwise the ends are joined with a hyphen as
		/// plain integers, e.g. 2020 and 2029 give "2020-2029", and not through DateFormat as in
		/// the DateTime overload below.
		/// </summary>
		protected string YearsToString(int minYear, int maxYear) {
			if(minYear == maxYear) return YearToString(minYear);
			return string.Format("{0}-{1}", minYear, maxYear);
		}
		protected string YearsToString(DateTime minYear, DateTime maxYear) {
			if(minYear.Year == maxYear.Year) return YearToString(minYear);
			return string.Format("{0}-{1}", YearToString(minYear), YearToString(maxYear));
		}
		/// <summary>
		/// True only when more than one calendar is shown; a null list counts as not shown.
		/// </summary>
		protected bool UseDateIntervalCaption {
			get { 
				return ViewInfo.Calendars != null && ViewInfo.Calendars.Count > 1; 
			}
		}
	}
}
