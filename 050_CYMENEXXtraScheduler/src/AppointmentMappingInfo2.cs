/*
 * Binds AppointmentMappingInfo to one AppointmentDataStorage, kept from the constructor and
 * returned as the ObjectStorage its base class uses.
 */
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler {
	internal class AppointmentMappingInfo2 : AppointmentMappingInfo {
		readonly AppointmentDataStorage itemStorage;
		public AppointmentMappingInfo2(AppointmentDataStorage itemStorage) {
			this.itemStorage = itemStorage;
		}
		protected override IPersistentObjectStorage<Appointment> ObjectStorage { get { return itemStorage; } }
	}
}
