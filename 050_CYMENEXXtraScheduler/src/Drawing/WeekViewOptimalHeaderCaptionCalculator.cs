/*
 * Produces day-of-week header captions and tooltips for week-based views. When CompressWeekend is
 * on, the Saturday header stands for both weekend days, so its texts join the Saturday and Sunday
 * names with "/". The optimal calculator builds its texts from the preferred culture's day names.
 * The fixed-format calculator takes a tooltip format from a service and hands off to a fallback
 * calculator when that format is empty.
 */
#region Using Directives

using System;
using System.Drawing;
using CYMENEX.Drawing;

using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Services;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Drawing;

#endregion

namespace CYMENEX.XtraScheduler.Drawing {
    public abstract class WeekBasedViewHeaderCaptionCalculator {
        /// <summary>
        /// Defaults to false, so each header shows a single day until a caller turns it on.
        /// </summary>
        bool compressWeekend;

        public abstract void CalculateFullHeaderCaption(DayOfWeekHeader header);
        public abstract void CalculateAbbreviatedHeaderCaption(DayOfWeekHeader header);
        public abstract void CalculateHeaderToolTip(DayOfWeekHeader header);

        public bool CompressWeekend { 
            get { return compressWeekend; }
            set { compressWeekend = value; }
        }

        protected WeekBasedViewHeaderCaptionCalculator() {
        }


        /// <summary>
        /// A compressed Saturday header always shows a tooltip, because its caption names two days.
        /// Any other header shows one only when its measured caption is wider than the space
        /// available.
        /// </summary>
        public virtual void CalculateShouldShowToolTip(DayOfWeekHeader header, Graphics gr, Size textSize) {
            if(CompressWeekend && header.DayOfWeek == DayOfWeek.Saturday) {
                header.ShouldShowToolTip = true;
                return;
            }
            header.ShouldShowToolTip = gr.MeasureString(header.Caption, header.CaptionAppearance.Font).Width > textSize.Width;
        }
    }

    public class WeekBasedViewOptimalHeaderCaptionCalculator : WeekBasedViewHeaderCaptionCalculator {
        public override void CalculateFullHeaderCaption(DayOfWeekHeader header) {
            header.Caption = CreateFullHeaderCaption(header.DayOfWeek);
        }
        public override void CalculateAbbreviatedHeaderCaption(DayOfWeekHeader header) {
            header.Caption = CreateAbbreviatedHeaderCaption(header.DayOfWeek);
            // Abbreviated captions always ask for a tooltip, since the short name may not be clear
            // enough on its own.
            header.ShouldShowToolTip = true;
        }

        public override void CalculateHeaderToolTip(DayOfWeekHeader header) {
            header.ToolTipText = CreateDayOfWeekToolTip(header.DayOfWeek);
        }
        protected internal virtual string CreateDayOfWeekToolTip(DayOfWeek dayOfWeek) {
            System.Globalization.DateTimeFormatInfo dtInfo = XtraScheduler.Native.DateTimeFormatHelper.PreferredDateTimeCulture.DateTimeFormat;
            if(CompressWeekend && dayOfWeek == DayOfWeek.Saturday)
                return dtInfo.GetDayName(dayOfWeek) + "/" + dtInfo.GetDayName(DayOfWeek.Sunday);
            return dtInfo.GetDayName(dayOfWeek);
        }
        protected internal virtual string CreateFullHeaderCaption(DayOfWeek dayOfWeek) {
            System.Globalization.DateTimeFormatInfo dtInfo = XtraScheduler.Native.DateTimeFormatHelper.PreferredDateTimeCulture.DateTimeFormat;
            // The merged Saturday header uses abbreviated names even for the full caption, since
            // two full names seldom fit. An English culture gives "Sat/Sun" here but "Monday" for
            // other days.
            if(CompressWeekend && dayOfWeek == DayOfWeek.Saturday)
                return dtInfo.GetAbbreviatedDayName(dayOfWeek) + "/" + dtInfo.GetAbbreviatedDayName(DayOfWeek.Sunday);
            return dtInfo.GetDayName(dayOfWeek);
        }
        protected internal virtual string CreateAbbreviatedHeaderCaption(DayOfWeek dayOfWeek) {
            System.Globalization.DateTimeFormatInfo dtInfo = XtraScheduler.Native.DateTimeFormatHelper.PreferredDateTimeCulture.DateTimeFormat;
            if(CompressWeekend && dayOfWeek == DayOfWeek.Saturday)
                return dtInfo.GetAbbreviatedDayName(dayOfWeek) + "/" + dtInfo.GetAbbreviatedDayName(DayOfWeek.Sunday);
            return dtInfo.GetAbbreviatedDayName(dayOfWeek);            
        }
    }

    public class WeekViewBasedFixedFormatHeaderCaptionCalculator : WeekViewBasedFixedFormatHeaderCaptionCalculatorBase {
        IHeaderToolTipService toolTipProvider;

        public WeekViewBasedFixedFormatHeaderCaptionCalculator(HeaderCaptionFormatProviderBase captionProvider, IHeaderToolTipService toolTipProvider, WeekBasedViewHeaderCaptionCalculator fallbackCalculator)
            : base(captionProvider, fallbackCalculator) {
            // A tooltip provider is required; there is no default to use in its place.
            if(toolTipProvider == null)
                Exceptions.ThrowArgumentNullException("headerToolTipProvider");
            this.toolTipProvider = toolTipProvider;
        }

        public IHeaderToolTipService ToolTipProvider { get { return toolTipProvider; } }

        public override void CalculateHeaderToolTip(DayOfWeekHeader header) {
            string format = ToolTipProvider.GetDayOfWeekHeaderToolTip(header);
            // A null or empty format from the service hands tooltip creation to the fallback
            // calculator.
            if (string.IsNullOrEmpty(format)) {
                FallbackCalculator.CalculateHeaderToolTip(header);
                return;
            }
            System.Globalization.DateTimeFormatInfo info = XtraScheduler.Native.DateTimeFormatHelper.CurrentDateTimeFormat;
            // Placeholder {0} receives the day name from the current format info and {1} the
            // header interval's start date, with the string formatted in the preferred culture.
            header.ToolTipText = string.Format(XtraScheduler.Native.DateTimeFormatHelper.PreferredDateTimeCulture, format, info.GetDayName(header.DayOfWeek), header.Interval.Start);
        }
    }
}
