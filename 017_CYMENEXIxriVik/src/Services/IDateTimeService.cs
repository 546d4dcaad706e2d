/*
 * Supplies the current date and time through an interface, so callers do not read the clock
 * directly.
 */
using System;
namespace CYMENEX.IxriVik.Services {
	#region IDateTimeService
	public interface IDateTimeService {
		DateTime GetCurrentDateTime();
	}
	#endregion
}
