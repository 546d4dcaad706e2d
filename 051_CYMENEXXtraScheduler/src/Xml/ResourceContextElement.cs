/*
 * Two XML items for resources. ResourceContextElement wraps one Resource.
 * ResourceCollectionContextElement wraps a storage's Items. Each builds its text by running the
 * matching persistence helper with the storage.
 */
using System;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;

namespace CYMENEX.XtraScheduler.Xml {
    public class ResourceContextElement : XmlContextItem {
        private IResourceStorageBase storage;
        public ResourceContextElement(Resource resource, IResourceStorageBase storage)
            : base("Resource", resource, null) {
            // The storage is passed on to ResourceXmlPersistenceHelper, which needs it for
            // custom-field mappings. When it is null, custom fields are not written.
            this.storage = storage;
        }
        protected internal Resource Resource {
            get { return (Resource)Value; }
        }
        public IResourceStorageBase Storage {
            get { return storage; }
        }
        public override String ValueToString() {
            return new ResourceXmlPersistenceHelper(Resource, Storage).ToXml();
        }
    }
    public class ResourceCollectionContextElement : XmlContextItem {
        private IResourceStorageBase storage;
        public ResourceCollectionContextElement(IResourceStorageBase storage)
            : base("Items", storage.Items, null) {
            this.storage = storage;
        }
        protected internal ResourceCollection Resources {
            get { return (ResourceCollection)Value; }
        }
        protected internal IResourceStorageBase Storage {
            get { return storage; }
        }
        public override String ValueToString() {
            // The helper is built from Storage, not from Value, so it writes whatever
            // storage.Items holds when ValueToString runs.
            return ((XmlPersistenceHelper)new ResourceCollectionXmlPersistenceHelper(Storage)).ToXml();
        }
    }
}
