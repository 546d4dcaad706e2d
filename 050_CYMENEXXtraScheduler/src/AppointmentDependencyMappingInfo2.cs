/*
 * Binds AppointmentDependencyMappingInfo to one AppointmentDependencyDataStorage, kept from the
 * constructor and returned as the ObjectStorage its base class uses.
 */
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler {
	internal class AppointmentDependencyMappingInfo2 : AppointmentDependencyMappingInfo{
		readonly AppointmentDependencyDataStorage itemStorage;
		public AppointmentDependencyMappingInfo2(AppointmentDependencyDataStorage itemStorage) {
			this.itemStorage = itemStorage;
		}
		protected override IPersistentObjectStorage<AppointmentDependency> ObjectStorage { get { return itemStorage; } }
	}
}
