/*
 * Collection of appointment dependencies that can build an XML converter tied to its scheduler
 * storage's dependency storage.
 */
namespace CYMENEX.XtraScheduler {
    using System.ComponentModel;
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler.Xml;
	public class AppointmentDependencyItemCollection : AppointmentDependencyCollection {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public AppointmentDependencyItemCollection() { }
        public AppointmentDependencyItemCollection(ISchedulerStorageBase storage) : base(storage) { }
        internal AppointmentDependencyItemCollection(DXCollectionUniquenessProviderType uniquenessProviderType) : base(uniquenessProviderType) { }
        protected internal override StorageXmlConverter<AppointmentDependency> CreateXmlConverter() {
            // The cast uses "as", so if Storage.AppointmentDependencies is not an
            // IAppointmentDependencyStorage, null is passed to both the converter and its helper.
            IAppointmentDependencyStorage storage = Storage.AppointmentDependencies as IAppointmentDependencyStorage;
            return new StorageXmlConverter<AppointmentDependency>(storage, new AppointmentDependencyCollectionDataStorageXmlPersistenceHelper(storage));
        }
	}
}
