/*
 * Pairs a color with an appointment as one thumbnail item, exposing the appointment both publicly
 * and through the interface's explicit member.
 */
using System.Drawing;
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Native {
	public class DataItemThumbnail : IDataItemThumbnail {
		Color color;
		public DataItemThumbnail(Color color, Appointment data) {
			this.color = color;
			this.Appointment = data;
		}
		public Color Color { get { return color; } }
		public Appointment Appointment { get; private set; }
		Appointment IDataItemThumbnail.Appointment { get { return this.Appointment; } }
	}
}
