/*
 * Defines an appointment label whose obsolete integer color is replaced by a named color string.
 */
using System;

namespace CYMENEX.XtraScheduler {
	public interface IAppointmentLabel : CYMENEX.XtraScheduler.Native.IUserInterfaceObject, IDisposable{
		[Obsolete("Use the NamedColorValue property instead.")]
		int ColorValue { get; set; }
		string NamedColorValue { get; set; }
	}
}
