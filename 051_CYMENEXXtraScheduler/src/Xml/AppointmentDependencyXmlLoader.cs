/*
 * Reads appointment dependencies from XML. AppointmentDependencyXmlLoader turns one node into a
 * dependency. It asks the storage for a new instance, then sets the parent id, dependent id, type
 * and custom fields between BeginUpdate and EndUpdate. AppointmentDependencyLoaderXmlProvider
 * serves nodes by index from a node collection. It converts each node through
 * AppointmentDependencyXmlPersistenceHelper.ObjectFromXml and tags the result with that index.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal.Implementations;
using CYMENEX.XtraScheduler.Internal;
using System;
using System.Xml;

namespace CYMENEX.XtraScheduler.Xml {
    public class AppointmentDependencyXmlLoader : PersistentObjectXmlLoader {
        IAppointmentDependencyStorage storage;
        public AppointmentDependencyXmlLoader(XmlNode root, IAppointmentDependencyStorage storage)
            : base(root) {
            // Null is rejected here because ObjectFromXml needs the storage both to create the
            // instance and to reach its ActualMappings.
            Guard.ArgumentNotNull(storage, "storage");
            this.storage = storage;
        }
        public IAppointmentDependencyStorage Storage { get { return storage; } }
        public override object ObjectFromXml() {
            AppointmentDependency result = CreateDependencyInstance();
            // EndUpdate sits in finally, so a failing attribute read still takes the object out of
            // update mode before the exception leaves.
            result.BeginUpdate();
            try {
                IInternalAppointmentDependency value = (IInternalAppointmentDependency)result;
                // When an id attribute is absent, the id of AppointmentDependencyInstance.Empty is
                // used instead.
                value.SetParentId(ReadAttributeAsObject("ParentId", typeof(object), AppointmentDependencyInstance.Empty.ParentId));
                value.SetDependentId(ReadAttributeAsObject("DependentId", typeof(object), AppointmentDependencyInstance.Empty.DependentId));
                // The type is stored as an integer. A missing attribute gives FinishToStart.
                result.Type = (AppointmentDependencyType)ReadAttributeAsInt("Type", (int)AppointmentDependencyType.FinishToStart);
                // Storage must also implement
                // IInternalPersistentObjectStorage<AppointmentDependency>, or this cast throws
                // InvalidCastException.
                CustomFieldsFromXml(result, ((IInternalPersistentObjectStorage<AppointmentDependency>)Storage).ActualMappings);
            } finally {
                result.EndUpdate();
            }
            return result;
        }
        /// <summary>
        /// This is virtual, so a derived loader can supply its own dependency instance.
        /// </summary>
        protected internal virtual AppointmentDependency CreateDependencyInstance() {
            return SchedulerUtils.CreateAppointmentDependencyInstance(Storage);
        }
    }
    public class AppointmentDependencyLoaderXmlProvider : Data.IAppointmentDependencyLoaderProvider {
        CYMENEX.Utils.Serializing.DXXmlNodeCollection items;
        public AppointmentDependencyLoaderXmlProvider(CYMENEX.Utils.Serializing.DXXmlNodeCollection items) {
            this.items = items;
        }
        protected CYMENEX.Utils.Serializing.DXXmlNodeCollection Items { get { return items; } }
        public int TotalObjectCount { get { return Items.Count; } }
        public AppointmentDependency LoadDependency(IAppointmentDependencyStorage storage, int objectIndex) {
            XmlNode node = Items[objectIndex];
            // A null node at the index yields null rather than an exception.
            if (node == null) return null;
            AppointmentDependency result = AppointmentDependencyXmlPersistenceHelper.ObjectFromXml(storage, node);
            // RowHandle records the node's index, so the loaded dependency can be matched back to
            // its position in Items.
            if (result != null)
                result.RowHandle = objectIndex;
            return result;
        }
    }
}
