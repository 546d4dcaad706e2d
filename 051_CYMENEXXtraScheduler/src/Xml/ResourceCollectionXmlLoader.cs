/*
 * Loads Resource objects from an Items XML element straight into the storage's own Items
 * collection. Each one is built by ResourceXmlPersistenceHelper against that same storage.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using System;
using System.Collections;
using System.Xml;

namespace CYMENEX.XtraScheduler.Xml {
    public class ResourceCollectionXmlLoader : ObjectCollectionXmlLoader {
        private IResourceStorageBase storage;
        public ResourceCollectionXmlLoader(XmlNode root, IResourceStorageBase storage)
            : base(root) {
            // The storage supplies both the target collection and the context used to create each
            // resource, so null is rejected.
            Guard.ArgumentNotNull(storage, "storage");
            this.storage = storage;
        }
        protected override ICollection Collection {
            get { return Resources; }
        }
        protected IResourceStorageBase Storage { get { return storage; } }
        protected ResourceBaseCollection Resources { get { return storage.Items; } }
        protected override string XmlCollectionName {
            get { return "Items"; }
        }
        protected override object LoadObject(XmlNode root) {
            return ResourceXmlPersistenceHelper.ObjectFromXml(Storage, root);
        }
        protected override void AddObjectToCollection(Object obj) {
            // The cast assumes LoadObject returned a Resource. Unlike the resource id loader,
            // nothing here filters out null.
            Resources.Add((Resource)obj);
        }
        protected override void ClearCollectionObjects() {
            // This empties storage.Items itself, not a copy.
            Resources.Clear();
        }
    }
}
