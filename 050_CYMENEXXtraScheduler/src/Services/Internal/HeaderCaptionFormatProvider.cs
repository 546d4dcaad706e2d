/*
 * Adapts a header caption service to the format-provider base class used by the scheduler's
 * headers. The constructor falls back to a default HeaderCaptionService when none is supplied.
 * Every override casts the interface-typed header to a concrete drawing class before passing it
 * on, so the service always receives DayHeader, DayOfWeekHeader, SchedulerHeader, TimeScaleHeader
 * or MonthHeader instances.
 */
using CYMENEX.XtraScheduler.Services.Implementation;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Services.Internal {
	public class HeaderCaptionFormatProvider : HeaderCaptionFormatProviderBase {
		public HeaderCaptionFormatProvider(IHeaderCaptionService service) {
			Service = service ?? new HeaderCaptionService();
		}
		internal IHeaderCaptionService Service { get; private set; }
		/// <summary>
		/// These explicit casts throw InvalidCastException if a caller passes an object of another
		/// class that only implements the interface.
		/// </summary>
		public override string GetDayColumnHeaderCaption(IHeaderCaptionServiceObject header) {
			return Service.GetDayColumnHeaderCaption((DayHeader)header);
		}
		public override string GetDayOfWeekHeaderCaption(IDayOfWeekHeaderCaptionServiceObject header) {
			return Service.GetDayOfWeekHeaderCaption((DayOfWeekHeader)header);
		}
		public override string GetHorizontalWeekCellHeaderCaption(IHeaderCaptionServiceObject header) {
			// Week cell captions, both the main and the additional one, accept any SchedulerHeader
			// rather than a narrower subtype.
			return Service.GetHorizontalWeekCellHeaderCaption((SchedulerHeader)header);
		}
		public override string GetHorizontalWeekCellAdditionalHeaderCaption(IHeaderCaptionServiceObject header) {
			return Service.GetHorizontalWeekCellAdditionalHeaderCaption((SchedulerHeader)header);
		}
		public override string GetVerticalWeekCellHeaderCaption(IHeaderCaptionServiceObject header) {
			return Service.GetVerticalWeekCellHeaderCaption((SchedulerHeader)header);
		}
		public override string GetTimeScaleHeaderCaption(ITimeScaleHeaderCaptionServiceObject header) {
			return Service.GetTimeScaleHeaderCaption((TimeScaleHeader)header);
		}
		public override string GetDayOfWeekAbbreviatedHeaderCaption(IDayOfWeekHeaderCaptionServiceObject header) {
			return Service.GetDayOfWeekAbbreviatedHeaderCaption((DayOfWeekHeader)header);
		}
		public override string GetMonthHeaderCaption(IHeaderCaptionServiceObject header)
		{
			return Service.GetMonthHeaderCaption((MonthHeader)header);
		}
		public override string GetMonthAbbreviatedHeaderCaption(IHeaderCaptionServiceObject header)
		{
			return Service.GetMonthAbbreviatedHeaderCaption((MonthHeader)header);
		}
	}
}
