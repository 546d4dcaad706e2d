/*
 * Builds one Resource from a Resource XML element. The instance comes from the storage, and its
 * id, caption, color, image bytes, parent id and custom fields are read between BeginUpdate and
 * EndUpdate.
 */
using System;
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal.Implementations;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Xml {
    public class ResourceXmlLoader : PersistentObjectXmlLoader {
        private IResourceStorageBase storage;
        public ResourceXmlLoader(XmlNode root, IResourceStorageBase storage)
            : base(root) {
            Guard.ArgumentNotNull(storage, "storage");
            this.storage = storage;
        }
        public IResourceStorageBase Storage { get { return storage; } }
        public override Object ObjectFromXml() {
            Resource result = CreateResourceInstance();
            result.BeginUpdate();
            try {
                ((IIdProvider)result).SetId(ReadAttributeAsObject("Id", typeof(object), EmptyResourceId.Id));
                result.Caption = ReadAttributeAsString("Caption", string.Empty);
                // A missing Color leaves ColorValue null, while a missing Caption gives an empty
                // string.
                result.ColorValue = ReadAttributeAsString("Color", null);
                // Image is converted to byte[] before the cast; a missing attribute leaves
                // ImageBytes null.
                result.ImageBytes = (byte[])ReadAttributeAsObject("Image", typeof(byte[]), null);
                result.ParentId = ReadAttributeAsObject("ParentId", typeof(object), ResourceBase.Empty.ParentId);
                // Storage must implement IInternalResourceStorage, or this cast throws
                // InvalidCastException.
                CustomFieldsFromXml(result, ((IInternalResourceStorage)Storage).ActualMappings);
            } finally {
                // EndUpdate runs even if a read throws, so the resource never stays in update
                // mode.
                result.EndUpdate();
            }
            return result;
        }
        /// <summary>
        /// This is virtual, so a derived loader can supply its own resource instance.
        /// </summary>
        protected internal virtual Resource CreateResourceInstance() { return SchedulerUtils.CreateResourceInstance(Storage); }
    }
}
