/*
 * Decorator over an IHeaderCaptionService that forwards every caption request unchanged to the
 * wrapped service. Each method is virtual, so a subclass can override only the captions it wants
 * to change and leave the rest to the inner service. That service stays reachable through Service
 * when an override needs the default text.
 */
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Services
{
    public class HeaderCaptionServiceWrapper : IHeaderCaptionService
    {
        private readonly IHeaderCaptionService service;

        public HeaderCaptionServiceWrapper(IHeaderCaptionService service)
        {
            // A null inner service is rejected here, so the forwarding methods need no null checks
            // of their own.
            Guard.ArgumentNotNull(service, nameof(service));
            this.service = service;
        }

        public IHeaderCaptionService Service => service;

        /// <summary>
        /// An override can call base to get the wrapped service's caption and then adjust it.
        /// </summary>
        public virtual string GetDayColumnHeaderCaption(DayHeader header)
        {
            return Service.GetDayColumnHeaderCaption(header);
        }

        public virtual string GetDayOfWeekHeaderCaption(DayOfWeekHeader header)
        {
            return Service.GetDayOfWeekHeaderCaption(header);
        }

        public virtual string GetDayOfWeekAbbreviatedHeaderCaption(DayOfWeekHeader header)
        {
            return Service.GetDayOfWeekAbbreviatedHeaderCaption(header);
        }

        /// <summary>
        /// The three week-cell methods take a plain SchedulerHeader rather than a specific header
        /// type.
        /// </summary>
        public virtual string GetHorizontalWeekCellHeaderCaption(SchedulerHeader header)
        {
            return Service.GetHorizontalWeekCellHeaderCaption(header);
        }

        public virtual string GetHorizontalWeekCellAdditionalHeaderCaption(SchedulerHeader header)
        {
            return Service.GetHorizontalWeekCellAdditionalHeaderCaption(header);
        }

        public virtual string GetVerticalWeekCellHeaderCaption(SchedulerHeader header)
        {
            return Service.GetVerticalWeekCellHeaderCaption(header);
        }

        public virtual string GetTimeScaleHeaderCaption(TimeScaleHeader header)
        {
            return Service.GetTimeScaleHeaderCaption(header);
        }

        public virtual string GetMonthHeaderCaption(MonthHeader monthHeader)
        {
            return Service.GetMonthHeaderCaption(monthHeader);
        }

        public virtual string GetMonthAbbreviatedHeaderCaption(MonthHeader monthHeader)
        {
            return Service.GetMonthAbbreviatedHeaderCaption(monthHeader);
        }
    }
}
