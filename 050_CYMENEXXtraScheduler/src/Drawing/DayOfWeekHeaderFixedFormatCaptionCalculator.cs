/*
 * Fills the caption, abbreviated caption and tooltip of day-of-week headers; any other header type
 * is left untouched. Each method first asks the caption provider or tooltip service for a format
 * string. If that string is null or empty, the text falls back to the preferred culture's day
 * name, or to one letter for the abbreviated caption. Otherwise the string is formatted with the
 * day name and the header interval start.
 */
using System;
using System.Linq;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing.Helpers;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services.Internal;
using CYMENEX.XtraScheduler.Services;

namespace CYMENEX.XtraScheduler.Drawing {
	internal class DayOfWeekHeaderFixedFormatCaptionCalculator : YearBasedViewHeaderCaptionCalculator {
		public DayOfWeekHeaderFixedFormatCaptionCalculator(HeaderCaptionFormatProviderBase captionProvider, IHeaderToolTipService toolTipProvider)
			: base(captionProvider, toolTipProvider) {
		}
		public override void CalculateFullHeaderCaption(SchedulerNoWrappedHeader header) {
			DayOfWeekHeader self = header as DayOfWeekHeader;
			if (self == null) return;
			// A non-empty provider string is a composite format: {0} receives the day name and {1}
			// the start of the header interval.
			string dayOfWeekCaption = CaptionProvider.GetDayOfWeekHeaderCaption(self);
			if (string.IsNullOrEmpty(dayOfWeekCaption))
				self.Caption = CreateFullHeaderCaption(self.DayOfWeek);
			else {
				// The day name for a custom format comes from the current date-time format, while
				// the fallback text reads the preferred culture, so the two can differ.
				System.Globalization.DateTimeFormatInfo dateTimeFormat = DateTimeFormatHelper.CurrentDateTimeFormat;
				header.Caption = String.Format(DateTimeFormatHelper.PreferredDateTimeCulture, dayOfWeekCaption, dateTimeFormat.GetDayName(self.DayOfWeek), header.Interval.Start);
			}
		}
		public override void CalculateAbbreviatedHeaderCaption(SchedulerNoWrappedHeader header) {
			DayOfWeekHeader self = header as DayOfWeekHeader;
			if (self == null) return;
			string dayOfWeekCaption = CaptionProvider.GetDayOfWeekAbbreviatedHeaderCaption(self);
			if (string.IsNullOrEmpty(dayOfWeekCaption))
				header.Caption = CreateAbbreviatedHeaderCaption(self.DayOfWeek);
			else {
				System.Globalization.DateTimeFormatInfo dateTimeFormat = DateTimeFormatHelper.CurrentDateTimeFormat;
				header.Caption = String.Format(DateTimeFormatHelper.PreferredDateTimeCulture, dayOfWeekCaption, dateTimeFormat.GetDayName(self.DayOfWeek), header.Interval.Start);
			}
			// This is set in both branches, so an abbreviated header always requests a tooltip,
			// which CalculateHeaderToolTip fills with the full day name or the provider's text.
			header.ShouldShowToolTip = true;
			
		}
		public override void CalculateHeaderToolTip(SchedulerNoWrappedHeader header) {
			DayOfWeekHeader self = header as DayOfWeekHeader;
			if (self == null) return;
			string dayOfWeekToolTip = ToolTipProvider.GetDayOfWeekHeaderToolTip(self);
			if (string.IsNullOrEmpty(dayOfWeekToolTip))
				self.ToolTipText = CreateDayOfWeekToolTip(self.DayOfWeek);
			else {
				System.Globalization.DateTimeFormatInfo dateTimeFormat = DateTimeFormatHelper.CurrentDateTimeFormat;
				header.ToolTipText = String.Format(DateTimeFormatHelper.PreferredDateTimeCulture, dayOfWeekToolTip, dateTimeFormat.GetDayName(self.DayOfWeek), header.Interval.Start);
			}
		}
		string CreateDayOfWeekToolTip(DayOfWeek dayOfWeek) {
			return DateTimeFormatHelper.PreferredDateTimeCulture.DateTimeFormat.GetDayName(dayOfWeek);
		}
		string CreateFullHeaderCaption(DayOfWeek dayOfWeek) {
			return DateTimeFormatHelper.PreferredDateTimeCulture.DateTimeFormat.GetDayName(dayOfWeek);
		}
		string CreateAbbreviatedHeaderCaption(DayOfWeek dayOfWeek) {
			// Keeps only the first character of the shortest day name; for example, "Mo" in an
			// English culture gives "M".
			return Convert.ToString(DateTimeFormatHelper.PreferredDateTimeCulture.DateTimeFormat.GetShortestDayName(dayOfWeek).First());
		}
	}
}
