/*
 * Builds the XML converter for this appointment collection from the appointments storage of the
 * scheduler storage it belongs to, so XML persistence goes through that storage.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Xml;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Utils;

namespace CYMENEX.XtraScheduler {
	#region AppointmentItemCollection

	public class AppointmentItemCollection : AppointmentCollection {
		#region ctors
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public AppointmentItemCollection() {
		}
		public AppointmentItemCollection(ISchedulerStorageBase storage)
			: base(storage) {
		}
		#endregion

		protected internal override StorageXmlConverter<Appointment> CreateXmlConverter() {
			IAppointmentStorageBase appointmentStorage = Storage.Appointments;
			// The cast requires the appointments storage to implement
			// IPersistentObjectStorage<Appointment>; if it does not, this throws
			// InvalidCastException.
			return new StorageXmlConverter<Appointment>((IPersistentObjectStorage<Appointment>)appointmentStorage, new AppointmentCollectionDataStorageXmlPersistenceHelper(appointmentStorage));
		}
	}
	#endregion
}
