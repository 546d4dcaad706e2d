/*
 * Gives each layout record in a group a one-row slot that no time-overlapping record already
 * holds, visiting records in collection order and taking the lowest free row for each. Start and
 * end times go into an AppointmentPositionCollection that tracks busy rows per time slot. The
 * chosen row plus the group's first position becomes Position, and the group's row count is saved
 * in MaxPosition.
 */
using CYMENEX.XtraScheduler.Drawing;
using System.Threading;

namespace CYMENEX.XtraScheduler.Internal {
	internal class AppointmentPositionCalculator {
		CancellationToken token;
		public AppointmentPositionCalculator(CancellationToken token) {
			this.token = token;
		}

		protected internal CancellationToken Token { get { return token; } }

		public virtual void CalculatePosition(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, int firstPosition) {
			// An empty group leaves MaxPosition as it was.
			if(appointmentLayoutInfoCollection.Count == 0) return;
			var positionCollection = new AppointmentPositionCollection(CreateViewInfosDateTimeCollection(appointmentLayoutInfoCollection), 0, false);
			int span = 1;
			foreach(AppointmentLayoutInfo appointmentLayoutInfo in appointmentLayoutInfoCollection) {
				// Cancelling here returns before MaxPosition is written.
				if(Token.IsCancellationRequested) return;
				int freePosition = positionCollection.FindFreePosition(appointmentLayoutInfo.Start, appointmentLayoutInfo.End, span);
				positionCollection.AddPosition(appointmentLayoutInfo.Start, appointmentLayoutInfo.End, new BusyPosition(freePosition, freePosition + span));
				appointmentLayoutInfo.Position = firstPosition + freePosition;
				appointmentLayoutInfo.Span = span;
			}
			appointmentLayoutInfoCollection.MaxPosition = positionCollection.MaxPosition;
		}

		protected DateTimeCollection CreateViewInfosDateTimeCollection(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection) {
			int count = appointmentLayoutInfoCollection.Count;
			DateTimeCollection collection = new DateTimeCollection();
			for(int i = 0; i < count; i++) {
				if(Token.IsCancellationRequested) return new DateTimeCollection();
				IAppointmentLayoutInfo appointment = appointmentLayoutInfoCollection[i];
				collection.Add(appointment.Start);
				collection.Add(appointment.End);
			}
			return collection;
		}
	}
}
