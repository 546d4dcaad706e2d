/*
 * Loads appointment dependencies from the storage's Items collection by handing that collection to
 * the shared loading routine inherited from the base loader.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Data;
namespace CYMENEX.XtraScheduler.Xml {
	public class AppointmentDependencyItemCollectionLoader : AppointmentDependencyCollectionLoader {
		public AppointmentDependencyItemCollectionLoader(IAppointmentDependencyLoaderProvider provider, IAppointmentDependencyStorage storage) : base(provider, storage) { }
		public override void LoadDependencies() {
			LoadAppointmentDependenciesCore(Storage.Items);
		}
	}
}
