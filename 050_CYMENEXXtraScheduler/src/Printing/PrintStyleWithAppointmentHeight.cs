/*
 * Provides an abstract base, derived from PrintStyleWithResourceOptions, that adds an integer
 * appointment height and a calendar-header visibility flag to the inherited property store. Its
 * RegisterProperties override runs the base registration first, then registers both keys with 0
 * and true, matching their DefaultValue attributes.
 */
namespace CYMENEX.XtraScheduler.Printing {
	using CYMENEX.XtraScheduler.Localization;
	using System.ComponentModel;
	using CYMENEX.Utils.Serializing;
	using CYMENEX.XtraPrinting;
	using CYMENEX.XtraScheduler.Printing.Native;
	using CYMENEX.XtraScheduler.Native;
	using CYMENEX.XtraScheduler.Printing.Internal;
	public abstract class PrintStyleWithAppointmentHeight : PrintStyleWithResourceOptions {
		static readonly object appointmentHeightProperty = new object();
		static readonly object calendarHeaderVisibleProperty = new object();
		protected internal PrintStyleWithAppointmentHeight(bool registerProperties, bool baseStyle)
			: base(registerProperties, baseStyle) {
		}
		[XtraSerializableProperty(XtraSerializationFlags.Cloneable), DefaultValue(0)]
		public int AppointmentHeight {
			get { return (int)GetPropertyValue(appointmentHeightProperty); }
			set { SetPropertyValue(appointmentHeightProperty, value); }
		}
		[XtraSerializableProperty(XtraSerializationFlags.Cloneable), DefaultValue(true)]
		public bool CalendarHeaderVisible {
			get { return (bool)GetPropertyValue(calendarHeaderVisibleProperty); }
			set { SetPropertyValue(calendarHeaderVisibleProperty, value); }
		}
		protected internal override void RegisterProperties() {
			base.RegisterProperties();
			// The literal 0 is boxed as an int, so the unboxing cast in the AppointmentHeight
			// getter matches the stored type; a boxed long or other numeric type would not unbox
			// to int.
			RegisterProperty(appointmentHeightProperty, 0);
			RegisterProperty(calendarHeaderVisibleProperty, true);
		}
	}
}
