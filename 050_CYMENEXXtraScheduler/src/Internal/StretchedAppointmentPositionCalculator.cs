/*
 * Places appointments like the base calculator but then widens each one into free neighbouring
 * rows. The first pass stores raw rows without merging busy ranges. After CalculateTimeGroup, each
 * appointment's span becomes its available room, and both span and row are multiplied by the
 * group's scale factor, so groups with fewer rows stretch to the full row count.
 */
using CYMENEX.XtraScheduler.Drawing;
using System.Threading;

namespace CYMENEX.XtraScheduler.Internal
{
	internal class StretchedAppointmentPositionCalculator : AppointmentPositionCalculator {
		public StretchedAppointmentPositionCalculator(CancellationToken token) : base(token) {
		}
		public override void CalculatePosition(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, int firstPosition) {
			if(appointmentLayoutInfoCollection.Count == 0) return;
			var positionCollection = new AppointmentPositionCollection(CreateViewInfosDateTimeCollection(appointmentLayoutInfoCollection), 0, true);
			int span = 1;
			foreach(AppointmentLayoutInfo appointmentLayoutInfo in appointmentLayoutInfoCollection) {
				if(Token.IsCancellationRequested) return;
				int freePosition = positionCollection.FindFreePosition(appointmentLayoutInfo.Start, appointmentLayoutInfo.End, span);
				positionCollection.AddPosition(appointmentLayoutInfo.Start, appointmentLayoutInfo.End, new BusyPosition(freePosition, freePosition + span));
				appointmentLayoutInfo.Position = freePosition;
			}
			positionCollection.CalculateTimeGroup();
			foreach(AppointmentLayoutInfo appointmentLayoutInfo in appointmentLayoutInfoCollection) {
				if(Token.IsCancellationRequested) return;
				double scaleFactor = positionCollection.GetScaleFactor(appointmentLayoutInfo.Start);
				span = positionCollection.CalculateAvailableSpan(appointmentLayoutInfo.Start, appointmentLayoutInfo.End, (int)appointmentLayoutInfo.Position);
				appointmentLayoutInfo.Span = span * scaleFactor;
				// Example: overall 4 rows, a group of 2, raw row 1 and room 1 give Span 2 and
				// Position firstPosition + 2.
				appointmentLayoutInfo.Position = firstPosition + appointmentLayoutInfo.Position * scaleFactor;
			}
			appointmentLayoutInfoCollection.MaxPosition = positionCollection.MaxPosition;
		}
	}
}
