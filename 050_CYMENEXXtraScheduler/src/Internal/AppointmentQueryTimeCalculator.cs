/*
 * Works out the time range to query for an appointment. A normal appointment uses its own start
 * and end. The exception-type appointments use the occurrence that their recurrence index selects
 * in the pattern. A pattern spans from its recurrence start to the end of its sequence, widened to
 * cover every recurrence exception. Any other type gets null for both bounds.
 */
using System;
using CYMENEX.XtraScheduler.Internal.Implementations;

namespace CYMENEX.XtraScheduler.Internal {
	static class AppointmentQueryTimeCalculator {
		public static void CalcQueryTime(AppointmentItem appointment, out DateTime? queryStart, out DateTime? queryEnd) {
			switch(appointment.Type) {
				case AppointmentType.Normal:
					queryStart = appointment.Start;
					queryEnd = appointment.End;
					return;
				case AppointmentType.Exception:
				case AppointmentType.OccurrenceException:
				case AppointmentType.ChangedOccurrence:
					Appointment occurrence = OccurrenceCalculator.CreateInstance(appointment.RecurrenceInfo)
						.CalcOccurrenceByIndex(appointment.RecurrenceIndex, appointment.RecurrencePattern);
					queryStart = occurrence.Start;
					queryEnd = occurrence.End;
					return;
				case AppointmentType.Pattern:
					queryStart = CalcRecurrenceStart(appointment);
					queryEnd = CalcRecurrenceEnd(appointment);
					return;
				default:
					queryStart = null;
					queryEnd = null;
					return;
			}
		}
		/// <summary>
		/// Takes the earliest of the recurrence start and each exception's start; with no
		/// exceptions the result is the recurrence start.
		/// </summary>
		private static DateTime CalcRecurrenceStart(AppointmentItem appointment) {
			DateTime start = appointment.RecurrenceInfo.Start;
			foreach(var exception in appointment.RecurrenceChain.RecurrenceExceptions) {
				if(exception.Start < start)
					start = exception.Start;
			}
			return start;
		}
		/// <summary>
		/// For example, a sequence ending at 10:00 with an exception ending at 11:00 yields 11:00.
		/// </summary>
		private static DateTime CalcRecurrenceEnd(AppointmentItem appointment) {
			OccurrenceCalculator calculator = OccurrenceCalculator.CreateInstance(appointment.RecurrenceInfo);
			DateTime end = calculator.CalcSequenceInterval(appointment).End;
			foreach(var exception in appointment.RecurrenceChain.RecurrenceExceptions) {
				if(exception.End > end)
					end = exception.End;
			}
			return end;
		}
	}
}
