/*
 * Converts a single Resource to a Resource XML element and back. Writing reads the wrapped
 * resource. Reading builds the helper with a null resource and lets ResourceXmlLoader create one
 * from the storage.
 */
using System;
using System.Xml;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Xml {
    public class ResourceXmlPersistenceHelper : SchedulerXmlPersistenceHelper {
        private Resource resource;
        private IResourceStorageBase storage;
        public ResourceXmlPersistenceHelper(Resource resource, IResourceStorageBase storage) {
            this.resource = resource;
            this.storage = storage;
        }
        protected Resource Resource { get { return resource; } }
        public IResourceStorageBase Storage { get { return storage; } }
        protected override IXmlContext GetXmlContext() {
            XmlContext context = new XmlContext("Resource");
            context.Attributes.Add(new StringContextAttribute("Caption", Resource.Caption, String.Empty));
            context.Attributes.Add(new StringContextAttribute("Color", Resource.ColorValue, null));
            context.Attributes.Add(new ByteArrayContextAttribute("Image", Resource.ImageBytes, null));
            // Id and ParentId go through SchedulerObjectContextAttribute, so they become base64
            // text when the compatibility flag is set.
            context.Attributes.Add(new SchedulerObjectContextAttribute("Id", Resource.Id, null));
            context.Attributes.Add(new SchedulerObjectContextAttribute("ParentId", Resource.ParentId, null));
            // Without a storage there are no mappings, so custom fields are skipped rather than
            // written.
            if (Storage != null)
                AddCustomFieldsToContext(context, Resource.CustomFields, ((IInternalResourceStorage)Storage).ActualMappings);
            return context;
        }
        public override ObjectXmlLoader CreateObjectXmlLoader(XmlNode root) {
            // ResourceXmlLoader rejects a null storage, so reading needs one even though writing
            // does not.
            return new ResourceXmlLoader(root, Storage);
        }
        public static Resource ObjectFromXml(IResourceStorageBase storage, String xml) {
            return ObjectFromXml(storage, SchedulerXmlUnsafeReader.GetDocumentElement(xml));
        }
        public static Resource ObjectFromXml(IResourceStorageBase storage, XmlNode root) {
            // A null resource is enough for reading, because only GetXmlContext reads it.
            return (Resource)new ResourceXmlPersistenceHelper(null, storage).FromXmlNode(root);
        }
    }
}
