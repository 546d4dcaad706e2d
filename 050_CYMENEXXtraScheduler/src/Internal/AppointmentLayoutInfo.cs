/*
 * Holds the per-resource layout state of one appointment: the start and end actually drawn, the
 * cells they fall in with fractional offsets inside those cells, and the row Position and Span set
 * by the position calculators. The constructor seeds Start and End from the appointment. The
 * layout calculator then overwrites them with client-time, clipped or snapped values.
 */
using CYMENEX.XtraScheduler.Drawing;
using System;
using Html = CYMENEX.Utils.Html;

namespace CYMENEX.XtraScheduler.Internal
{
	internal class AppointmentLayoutInfo : IAppointmentLayoutInfo, IAppointmentView
	{
		#region Fields
		readonly Appointment appointment;
		#endregion
		public AppointmentLayoutInfo(Appointment appointment, Resource resource) {
			this.appointment = appointment;
			this.Start = appointment.Start;
			this.End = appointment.End;
			this.Resource = resource;
		}
		#region Properties
		public Appointment Appointment { get { return appointment; } }
		public DateTime Start { get; set; }
		public DateTime End { get; set; }
		public Resource Resource { get; set; }
		internal double Position { get; set; }
		internal double Span { get; set; }
		internal Html.DxHtmlRootElement HtmlElement { get; set; }
		internal int StartCellIndex { get; set; }
		internal double StartCellOffset { get; set; }
		internal int EndCellIndex { get; set; }
		internal double EndCellOffset { get; set; }
		internal int GroupByTimeIndex { get; set; }
		#endregion
		/// <summary>
		/// Reading builds a new TimeInterval each time, so changing the returned value does not
		/// move this layout; assigning one copies its Start and End.
		/// </summary>
		TimeInterval IAppointmentView.Interval {
			get { return new TimeInterval(Start, End); }
			set { Start = value.Start; End = value.End; }
		}
		internal AppointmentLayoutInfo Clone() {
			return new AppointmentLayoutInfo(Appointment, Resource) {
				Start = Start,
				End = End,
				Position = Position,
				Span = Span,
				StartCellIndex = StartCellIndex,
				StartCellOffset = StartCellOffset,
				EndCellIndex = EndCellIndex,
				EndCellOffset = EndCellOffset,
				GroupByTimeIndex = GroupByTimeIndex
			};
		}
	}
}
