/*
 * Serializes a resource storage's Items as an Items XML document and reads such a document back
 * into the same storage. Writing emits one ResourceContextElement per resource, and reading goes
 * through ResourceCollectionXmlLoader.
 */
using System;
using System.Xml;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Xml {
    public class ResourceCollectionXmlPersistenceHelper : CollectionXmlPersistenceHelper {
        private IResourceStorageBase storage;
        public ResourceCollectionXmlPersistenceHelper(IResourceStorageBase storage)
            : base(storage.Items) {
            this.storage = storage;
        }
        protected override string XmlCollectionName {
            get { return "Items"; }
        }

        protected ResourceCollection Resources { get { return Storage.Items; } }
        protected IResourceStorageBase Storage { get { return storage; } }
        public static ResourceCollection ObjectFromXml(IResourceStorageBase storage, String xml) {
            return ObjectFromXml(storage, SchedulerXmlUnsafeReader.GetDocumentElement(xml));
        }
        public static ResourceCollection ObjectFromXml(IResourceStorageBase storage, XmlNode root) {
            // A helper bound to the storage runs FromXmlNode, and its object result is cast to
            // ResourceCollection.
            return (ResourceCollection)new ResourceCollectionXmlPersistenceHelper(storage).FromXmlNode(root);
        }
        protected override ObjectCollectionXmlLoader CreateObjectCollectionXmlLoader(XmlNode root) {
            return new ResourceCollectionXmlLoader(root, Storage);
        }
        protected override IXmlContext CreateXmlContext() {
            IXmlContext ctx = base.CreateXmlContext();
            ((XmlContext)ctx).XmlDocumentHeader = true;
            return ctx;
        }
        protected override IXmlContextItem CreateXmlContextItem(object obj) {
            // Each resource is written together with the storage, so its custom fields use the
            // storage's mappings.
            return new ResourceContextElement((Resource)obj, Storage);
        }
    }
}
