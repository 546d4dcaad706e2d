/*
 * Returns a fixed 360-day average year, whatever the start and end serials.
 */
namespace CYMENEX.SyvoRia.Model {
	public class DaysCountBasisActual360 : DayCountBasisBase {
		protected internal override double GetAverageDaysInYear(int startSerialNumber, int endSerialNumber, WorkbookDataContext context) {
			return 360;
		}
	}
}
