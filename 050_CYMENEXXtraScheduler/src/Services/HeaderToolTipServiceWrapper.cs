/*
 * Decorator over an IHeaderToolTipService that forwards each tooltip request unchanged. A subclass
 * overrides only the virtual methods whose tooltips should differ and can use Service for the
 * default text.
 */
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Services
{
    public class HeaderToolTipServiceWrapper : IHeaderToolTipService
    {
        private readonly IHeaderToolTipService service;

        public HeaderToolTipServiceWrapper(IHeaderToolTipService service)
        {
            // A null inner service is rejected here, so the forwarding methods never need their
            // own null check.
            Guard.ArgumentNotNull(service, nameof(service));
            this.service = service;
        }

        public IHeaderToolTipService Service => service;

        public virtual string GetDayColumnHeaderToolTip(DayHeader header)
        {
            return Service.GetDayColumnHeaderToolTip(header);
        }

        public virtual string GetDayOfWeekHeaderToolTip(DayOfWeekHeader header)
        {
            return Service.GetDayOfWeekHeaderToolTip(header);
        }

        public virtual string GetTimeScaleHeaderToolTip(TimeScaleHeader header)
        {
            return Service.GetTimeScaleHeaderToolTip(header);
        }

        public virtual string GetMonthHeaderToolTip(MonthHeader monthHeader)
        {
            return Service.GetMonthHeaderToolTip(monthHeader);
        }
    }
}
