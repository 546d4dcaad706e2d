/*
 * Builds month header captions and tool tips for a year-based view. Format strings come from the
 * caption and tool-tip providers. When a provider returns null or empty, the current culture's
 * month names are used instead. A header flagged to force an abbreviated caption is sent from the
 * full-caption path to the abbreviated one. Both that path and the tool-tip check then mark the
 * header to show its tool tip, so the full month name stays reachable. Headers that are not month
 * headers are left untouched by the caption methods.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler.Services;
    using System.Globalization;
    using CYMENEX.XtraScheduler.Native;
    using CYMENEX.XtraScheduler.Services.Internal;

    internal class MonthHeaderFixedFormatCaptionCalculator : YearBasedViewHeaderCaptionCalculator {
        public MonthHeaderFixedFormatCaptionCalculator(HeaderCaptionFormatProviderBase captionProvider, IHeaderToolTipService toolTipProvider)
            : base(captionProvider, toolTipProvider) {
        }
        public override void CalculateFullHeaderCaption(SchedulerNoWrappedHeader header) {
            MonthHeader headerCore = header as MonthHeader;
            if(headerCore == null)
                return;
            if(headerCore.ForceAbbreviatedCaption) {
                CalculateAbbreviatedHeaderCaption(header);
                return;
            }
            DateTimeFormatInfo formatInfo = DateTimeFormatHelper.CurrentDateTimeFormat;

            string formatString = CaptionProvider.GetMonthHeaderCaption(headerCore);
            if(string.IsNullOrEmpty(formatString)) {
                header.Caption = formatInfo.GetMonthName(headerCore.Month);
                return;
            }
            // Provider formats receive the month number as {0} and the interval start as {1},
            // formatted with the preferred culture; for March, "{0:00}" yields "03".
            header.Caption = string.Format(DateTimeFormatHelper.PreferredDateTimeCulture, formatString, headerCore.Month, header.Interval.Start);
        }
        public override void CalculateAbbreviatedHeaderCaption(SchedulerNoWrappedHeader header) {
            MonthHeader headerCore = header as MonthHeader;
            if(headerCore == null)
                return;

            DateTimeFormatInfo formatInfo = DateTimeFormatHelper.CurrentDateTimeFormat;

            string formatString = CaptionProvider.GetMonthAbbreviatedHeaderCaption(headerCore);
            if(string.IsNullOrEmpty(formatString))
                header.Caption = formatInfo.GetAbbreviatedMonthName(headerCore.Month);
            else
                header.Caption = string.Format(DateTimeFormatHelper.PreferredDateTimeCulture, formatString, headerCore.Month, header.Interval.Start);

            // An abbreviated caption may hide the full name, so the tool tip is turned on here,
            // whether this method is reached directly or through a forced abbreviation.
            header.ShouldShowToolTip = true;
        }
        public override void CalculateHeaderToolTip(SchedulerNoWrappedHeader header) {
            MonthHeader headerCore = header as MonthHeader;
            string formatString = ToolTipProvider.GetMonthHeaderToolTip(headerCore);
            DateTimeFormatInfo formatInfo = DateTimeFormatHelper.CurrentDateTimeFormat;

            if(string.IsNullOrEmpty(formatString))
                header.ToolTipText = formatInfo.GetMonthName(headerCore.Month);
            else
                header.ToolTipText = string.Format(DateTimeFormatHelper.PreferredDateTimeCulture, formatString, headerCore.Month, header.Interval.Start);
        }
        public override void CalculateShouldShowToolTip(SchedulerNoWrappedHeader header, Graphics gr, Size textSize) {
            MonthHeader headerCore = header as MonthHeader;
            // A forced abbreviation skips the base class's decision, which depends on the text
            // size.
            if(headerCore != null && headerCore.ForceAbbreviatedCaption) {
                header.ShouldShowToolTip = true;
                return;
            }
            base.CalculateShouldShowToolTip(header, gr, textSize);
        }
    }
}
