/*
 * Counts days on a 30/360 basis with a separate path for each date system. The 1900 path turns day
 * 31 into 30 on both dates. The 1904 path processes the skipped leap-year interval first, then
 * adjusts each day in GetStartDay or GetEndDay and corrects the total. The one-coupon yield shifts
 * its day count when maturity falls at the end of February.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public class DaysCountBasisEU360 : DayCountBasis360Base {
		protected override int GetDaysCore1900(int startSerialNumber, int endSerialNumber, WorkbookDataContext context) {
			DateTime startDate = ConvertToDate1900(startSerialNumber, context);
			DateTime endDate = ConvertToDate1900(endSerialNumber, context);
			int startDay = startDate.Day;
			int endDay = endDate.Day;
			// Each end is clamped on its own, so Jan 31 to Mar 31 counts as day 30 to day 30.
			if (startDay == 31)
				startDay = 30;
			if (endDay == 31)
				endDay = 30;
			// These checks run after the clamp, so a serial of 60 always ends up as day 29.
			if (startSerialNumber == 60)
				startDay = 29;
			if (endSerialNumber == 60)
				endDay = 29;
			return GetDaysResult(startDate, endDate, startDay, endDay);
		}
		protected override int GetDaysCore1904(int startSerialNumber, int endSerialNumber, WorkbookDataContext context) {
			DateTime startDate = ConvertToDate(startSerialNumber, context);
			DateTime endDate = ConvertToDate(endSerialNumber, context);
			// GetStartDay and GetEndDay read the Start and End leap-interval flags, so this call
			// comes before them.
			ProcessSkippedLeapYearInterval(startDate, endDate);
			int startDay = GetStartDay(startDate.Year, startDate.Month, startDate.Day);
			int endDay = GetEndDay(endDate.Year, endDate.Month, endDate.Day);
			int dayCount = GetDaysResult(startDate, endDate, startDay, endDay);
			return CorrectDayCount(startDate, endDate, dayCount);
		}
		int GetStartDay(int year, int month, int day) {
			if (month == 2) {
				if ((StartIsLeapIntervalStartYear && day == 28)
					|| (StartInsideLeapYearIntervalExcludingBoundYears && day == 27))
					return 29;
				if (IsLastDayOfMonth(year, month, day))
					return 30;
			} else {
				int daysInMonth = DaysInMonth(year, month);
				// In 31-day months, days 30 and 31 each drop by one, so Jan 31 becomes 30 and Jan
				// 30 becomes 29; inside a leap interval, day 29 drops too.
				if (daysInMonth == 31 && ((StartInsideLeapInterval && day == 29) || day == 30 || day == 31)) {
					day = day - 1;
				}
			}
			return day;
		}
		int GetEndDay(int year, int month, int day) {
			if (month == 2) {
				if ((EndIsLeapIntervalStartYear && day == 28)
					|| (EndInsideLeapYearIntervalExcludingBoundYears && day == 27))
					return 29;
				if (IsLastDayOfMonth(year, month, day))
					return 30;
			} else {
				int daysInMonth = DaysInMonth(year, month);
				if (daysInMonth == 31 && ((EndInsideLeapInterval && day == 29) || day == 30 || day == 31)) {
					day = day - 1;
				}
			}
			return day;
		}
		protected internal override double CalculateYield_OneOrLessCouponCase(int settlement, int maturity, int dsr, int frequency, Func<int, int, double> getYield, WorkbookDataContext context) {
			DateTime settlementDate = ConvertToDate(settlement, context);
			DateTime maturityDate = ConvertToDate(maturity, context);
			int settlementDay = settlementDate.Day;
			int maturityDay = maturityDate.Day;
			bool is1904 = context.DateSystem == DateSystem.Date1904;
			// In the 1904 system the match is the day before February's last day; in the 1900
			// system it is the last day itself.
			if (maturityDate.Month == 2 && ((is1904 && maturityDay == DaysInMonth(maturityDate) - 1) || (!is1904 && maturityDay == DaysInMonth(maturityDate)))) {
				// A leap-year maturity passes dsr-1 for annual frequency and dsr+1 otherwise, so
				// frequency 2 with dsr 100 passes 101 alongside the original 100; any other year
				// falls through to base.
				if (DateTime.IsLeapYear(maturityDate.Year))
					return CalculateYield_OneOrLessCouponCaseCore(settlement, maturity, (frequency == 1 ? dsr - 1 : dsr + 1), dsr, getYield, context);
				else if (DateTime.IsLeapYear(maturityDate.Year - 1))
					return CalculateYield_OneOrLessCouponCaseCore(settlement, maturity, (frequency == 1 ? dsr + 1 : dsr + 2), dsr, getYield, context);
			}
			return base.CalculateYield_OneOrLessCouponCase(settlement, maturity, dsr, frequency, getYield, context);
		}
	}
}
