/*
 * Creates dependency items that link a parent id to a dependent id, with or without an explicit
 * dependency type. Every item is returned with RowHandle set to null.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal.Implementations;

namespace CYMENEX.XtraScheduler.Internal {
	internal class AppointmentDependencyFactory2 : IAppointmentDependencyFactory {
		public AppointmentDependency CreateAppointmentDependency(object parentId, object dependentId) {
			return new AppointmentDependencyItem(parentId, dependentId) {
				RowHandle = null
			};
		}
		public AppointmentDependency CreateAppointmentDependency(object parentId, object dependentId, AppointmentDependencyType type) {
			return new AppointmentDependencyItem(parentId, dependentId, type) {
				RowHandle = null
			};
		}
	}
}
