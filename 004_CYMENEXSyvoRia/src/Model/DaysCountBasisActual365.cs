/*
 * Fixes the average year at 365 days but takes month lengths from the real calendar, including
 * leap Februaries.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public class DaysCountBasisActual365 : DayCountBasisBase {
		protected internal override double GetAverageDaysInYear(int startSerialNumber, int endSerialNumber, WorkbookDataContext context) {
			return 365;
		}
		protected internal override int GetDaysInMonth(int month, int year) {
			return DateTime.DaysInMonth(year, month);
		}
	}
}
