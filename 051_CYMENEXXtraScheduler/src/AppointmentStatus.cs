/*
 * Defines the status object an appointment can carry, with a status kind and a color, and lists
 * the status kinds, which include Custom.
 */
using System;

namespace CYMENEX.XtraScheduler {
	public interface IAppointmentStatus : CYMENEX.XtraScheduler.Native.IUserInterfaceObject, IDisposable{
		[
		System.ComponentModel.Browsable(false), CYMENEX.Utils.Serializing.XtraSerializableProperty,
		]
		AppointmentStatusType Type { get; set; }
		/// <summary>
		/// Color remains but is marked obsolete. Brushes are meant to be read and written through
		/// the GetBrush and SetBrush extension methods.
		/// </summary>
		[Obsolete("Use the GetBrush and SetBrush extension methods instead."),
		System.ComponentModel.Browsable(false), CYMENEX.Utils.DXBrowsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced),
		]
		System.Drawing.Color Color { get; set; }
	}
	public enum AppointmentStatusType{ 
		Free,
		Tentative,
		Busy,
		OutOfOffice,
		WorkingElsewhere,
		Custom
	}
}
