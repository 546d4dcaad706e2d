/*
 * Writes and reads workspace layouts as XML whose root element is "workspace" and carries the
 * workspace name, version and application. Each Serialize or Deserialize overload first builds a
 * WorkspaceWrapper of the serializable objects under the given root or roots. It stores that
 * wrapper in SerializationWrapper so that WriteStartElement can emit its name, and disposes it
 * when the call ends. Helpers created here carry this serializer as owner, so PropertySerializing
 * and PropertyDeserializing handlers can veto single properties. Other members work on stored
 * workspaces as byte arrays: they wrap them in a WorkspaceSet, read the name back from a stream,
 * or rewrite that name.
 */
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
namespace CYMENEX.Utils
{internal class WorkspaceManagerSerializer : global::CYMENEX.Utils.Serializing.XmlXtraSerializer
    {
        const string NAME_ATTRIBUTE="name";
        /// <summary>
        /// Unlike the registry serializer, the default here leaves out the settings of a top-level
        /// form that is not itself serializable.
        /// </summary>
        public WorkspaceManagerSerializer(bool saveTargetControlSettings=false)
        {
            SaveTargetControlSettings=saveTargetControlSettings;
        }
        /// <summary>
        /// Raised once per component property; setting Cancel skips that property (see
        /// RaiseComponentPropertySerialization).
        /// </summary>
        public event PropertyCancelEventHandler PropertySerializing;
        public event PropertyCancelEventHandler PropertyDeserializing;
        protected override string SerializerName{get{return "workspace";}}
        protected internal WorkspaceWrapper SerializationWrapper {get; set;}
        protected internal bool SaveTargetControlSettings { get;set; }
        /// <summary>
        /// Every CreateWrapper overload passes SaveTargetControlSettings on to object collection.
        /// The overloads without a name use an empty one, which WriteNameAttribute then skips.
        /// </summary>
        protected virtual WorkspaceWrapper CreateWrapper(string workspaceName, IComponent root, bool isSerialization,
            bool acceptNestedObjects = true)
        {
            return new  WorkspaceWrapper(workspaceName,
                WorkspaceSerializationContext.GetObjects(root, isSerialization, acceptNestedObjects, SaveTargetControlSettings));
        }
        protected virtual WorkspaceWrapper CreateWrapper(string workspaceName, IEnumerable<IComponent> rootComponents, bool isSerialization,
            bool acceptNestedObjects = true)
        {
            return new WorkspaceWrapper(
                workspaceName, 
                WorkspaceSerializationContext.GetObjects(rootComponents, isSerialization, acceptNestedObjects, SaveTargetControlSettings));
        }

        protected virtual WorkspaceWrapper CreateWrapper(IComponent root, bool isSerialization,
            bool acceptNestedObjects = true)
        {
            return CreateWrapper(string.Empty, root, isSerialization, acceptNestedObjects);
        }
        protected virtual WorkspaceWrapper CreateWrapper(IEnumerable<IComponent> rootComponents, bool isSerialization,
            bool acceptNestedObjects = true)
        {
            return CreateWrapper(string.Empty, rootComponents, isSerialization, acceptNestedObjects);
        }
        /// <summary>
        /// A null root is passed unless useRootObj is set. Passing this serializer as owner is what
        /// lets AllowProperty reach the property events.
        /// </summary>
        protected override SerializeHelper CreateSerializeHelper(object rootObj, bool useRootObj)
        {
            return new WorkspaceSerializeHelper(useRootObj ? rootObj : null, this);
        }
        protected override DeserializeHelper CreateDeserializeHelper(object rootObj, bool useRootObj)
        {
            return new WorkspaceDeserializeHelper(useRootObj ? rootObj : null, this);
        }
        /// <summary>
        /// The serialization flag picks which of the two events is raised. The method returns false
        /// only when a handler sets Cancel, so with no handler attached every property is allowed.
        /// </summary>
        protected internal bool RaiseComponentPropertySerialization(object ownerObject, string propertyName,
            bool serialization)
        {
            var handler = serialization ? PropertySerializing : PropertyDeserializing;
            if (handler != null)
            {
                var args = new PropertyCancelEventArgs(ownerObject, propertyName);
                handler(this, args);
                return !args.Cancel;
            }
            return true;
        }
        public virtual bool Serialize(string workspaceName, IComponent root, Stream stream, string appName, bool acceptNestedObjects)
        {
            // The wrapper must be assigned before SerializeObjects runs, because WriteStartElement
            // reads its name while writing the root element. After the using block the wrapper
            // stays assigned but disposed, with an empty name.
            using (SerializationWrapper=CreateWrapper(workspaceName, root, true, acceptNestedObjects))
                return SerializeObjects(SerializationWrapper.Objects.ToArray(), stream, appName);
        }
        public virtual bool Serialize(string workspaceName, IComponent root, string path, string appName, bool acceptNestedObjects)
        {
            using (SerializationWrapper = CreateWrapper(workspaceName, root, true, acceptNestedObjects))
                return SerializeObjects(SerializationWrapper.Objects.ToArray(), path, appName);
        }
        public virtual bool Serialize(string workspaceName, IEnumerable<IComponent> rootComponents, Stream stream, string appName, bool acceptNestedObjects)
        {
            using (SerializationWrapper = CreateWrapper(workspaceName, rootComponents, true, acceptNestedObjects))
                return SerializeObjects(SerializationWrapper.Objects.ToArray(), stream, appName);
        }
        public virtual bool Serialize(string workspaceName, IEnumerable<IComponent> rootComponents, string path, string appName, bool acceptNestedObjects)
        {
            using (SerializationWrapper= CreateWrapper(workspaceName, rootComponents, true, acceptNestedObjects))
                return SerializeObjects(SerializationWrapper.Objects.ToArray(), path, appName);
        }
        /// <summary>
        /// Serializes already stored workspaces as one WorkspaceSet, copying each into a wrapper
        /// that holds its name and raw bytes. SerializationWrapper is not set here, so the root
        /// name attribute comes from whatever wrapper is left, and after a finished call that
        /// wrapper has an empty name.
        /// </summary>
        public virtual bool SerializeObjects(IWorkspace[] workspaces, Stream stream, string appName)
        {
            using (var set = new WorkspaceSet())
            {
                set.Workspaces.AddRange(workspaces.Select(ws => new WorkspaceWrapper(ws)));
                return SerializeObject(set, stream, appName);
            }
        }
        public virtual void Deserialize(IComponent root, Stream stream, string appName)
        {
            // Deserialization always collects nested objects and registers each component under
            // both its short and its extended key.
            using (SerializationWrapper = CreateWrapper(root, false, true))
                DeserializeObjects(SerializationWrapper.Objects.ToArray(), stream, appName);
        }
        public virtual void Deserialize(IComponent root, string path, string appName)
        {
            using (SerializationWrapper = CreateWrapper(root, false, true))
                DeserializeObjects(SerializationWrapper.Objects.ToArray(), path, appName);
        }
        public virtual void Deserialize(IEnumerable<IComponent> rootComponents, Stream stream, string appName)
        {
            using (SerializationWrapper = CreateWrapper(rootComponents, false, true))
                DeserializeObjects(SerializationWrapper.Objects.ToArray(), stream, appName);
        }
        public virtual void Deserialize(IEnumerable<IComponent> rootComponents, string path, string appName)
        {
            using (SerializationWrapper = this.CreateWrapper(rootComponents, false, true))
                DeserializeObjects(SerializationWrapper.Objects.ToArray(), path, appName);
        }
        /// <summary>
        /// Fills a fresh WorkspaceSet, and each stored workspace entry becomes a wrapper through
        /// WorkspaceSet.CreateCollectionItem.
        /// </summary>
        public virtual WorkspaceSet DeserializeObjects(Stream stream, string appName)
        {
            var set = new WorkspaceSet();
            DeserializeObject(set, stream, appName);
            return set;
        }
        /// <summary>
        /// Returns the name attribute of the first XML node read, or an empty string for a null or
        /// empty stream or a missing attribute. The stream must support Length and Seek, and its
        /// position is restored afterwards so that a later read starts where the caller left it.
        /// </summary>
        public virtual string GetWorkspaceName(Stream stream)
        {
            var name = string.Empty;
            if ((stream == null) || (stream.Length == 0))
                return name;
            var position = stream.Position;
            stream.Seek(0, SeekOrigin.Begin);
            using (var reader = CYMENEX.Utils.SafeXml.CreateReader(stream))
            {
                reader.Read();
                if (reader.MoveToAttribute(NAME_ATTRIBUTE))
                    name = reader.GetAttribute(NAME_ATTRIBUTE);
            }
            stream.Seek(position, SeekOrigin.Begin);
            return name;
        }

        /// <summary>
        /// Returns a copy of the stored XML bytes in which the name attribute of every "workspace"
        /// element is set to newName. The workspace itself is not changed, so the caller must store
        /// the result.
        /// </summary>
        protected internal byte[] UpdateSerializationData(IWorkspace workspace, string newName)
        {
            using (var memoryStream = new MemoryStream((byte[])workspace.SerializationData))
            {
                XmlDocument document = CYMENEX.Utils.SafeXml.CreateDocument(memoryStream);
                foreach (XmlElement element in document.GetElementsByTagName(this.SerializerName))
                    element?.SetAttribute(NAME_ATTRIBUTE, newName);
                using (var memoryStream2 = new MemoryStream())
                {
                    document.Save(memoryStream2);
                    return memoryStream2.ToArray();
                }
            }
        }
        /// <summary>
        /// Accepts files written under either the base serializer's root name or "workspace".
        /// </summary>
        protected override bool CheckSerializerName(string name)
        {
            return base.SerializerName == name || SerializerName == name;
        }
        /// <summary>
        /// The order of these writes fixes the order of the attributes in the output. The name is
        /// left out when no wrapper or no name is set.
        /// </summary>
        protected override void WriteStartElement(XmlWriter tw, string appName)
        {
            tw.WriteStartElement(SerializerName);
            WriteNameAttribute(tw);
            WriteVersionAttribute(tw);
            WriteApplicationAttribute(appName, tw);
        }
        protected void WriteNameAttribute(XmlWriter tw)
        {
            if ((SerializationWrapper == null) || string.IsNullOrEmpty(SerializationWrapper.WorkspaceName))
            {
                return;
            }
            tw.WriteAttributeString(NAME_ATTRIBUTE, SerializationWrapper.WorkspaceName);
        }
        /// <summary>
        /// Property names, and values through UpdateValue, are stripped of host markers before use.
        /// For example, "Panel_DocumentsHost_1" becomes "Panel1".
        /// </summary>
        protected override XtraPropertyInfo CreateXtraPropertyInfo(string name, Type propType, bool isKey, 
            Dictionary<string, string> attributes)
        {
            return new XmlXtraPropertyInfo(name =WorkspaceSerializationContext.RemoveHostKey(name), propType, null, isKey);
        }
        protected override string UpdateValue(string value)
        {
            return WorkspaceSerializationContext.RemoveHostKey(value);
        }
    }
}
