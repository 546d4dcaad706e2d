/*
 * Reports an invalid scheduler option by throwing an argument-out-of-range exception for the named
 * property.
 */
namespace CYMENEX.XtraScheduler.Native {
	public class SchedulerOptionsErrorProvider {
		public void NotifyError(string propName, string message) {
			Exceptions.ThrowArgumentOutOfRangeException(propName, message);
		}
	}
}
