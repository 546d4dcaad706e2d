/*
 * Saves and restores workspace layout at a registry path through the registry Xtra serializer.
 * Both calls gather the component tree under root with nested objects included and an empty
 * workspace name. Serializing writes one entry per object, and deserializing matches on both short
 * and extended keys. The helpers get a null owner, so no property events are raised and the root
 * object is never passed on.
 */
using System.ComponentModel;
using System.Linq;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
#pragma warning disable 1591
namespace CYMENEX.Utils
{internal class WorkspaceManagerRegistrySerializer : global::CYMENEX.Utils.Serializing.RegistryXtraSerializer
    {
        public WorkspaceManagerRegistrySerializer(bool saveTargetControlSettings=true)
        {
            SaveTargetControlSettings = saveTargetControlSettings;
        }
        protected internal bool SaveTargetControlSettings { get;set; }
        public virtual bool Serialize(string workspaceName, IComponent root, string path, string appName, bool acceptNestedObjects)
        {
            // The wrapper only carries the object list, and disposing it after the call drops that
            // list.
            using (var wrapper = new WorkspaceWrapper(string.Empty, 
                WorkspaceSerializationContext.GetObjects(root, true, true, SaveTargetControlSettings)))
                return SerializeObjects(wrapper.Objects.ToArray(), path, appName);
        }
        public virtual void Deserialize(IComponent root, string path, string appName)
        {
            using (var wrapper = new WorkspaceWrapper(string.Empty,
                WorkspaceSerializationContext.GetObjects(root, false, true, SaveTargetControlSettings)))
                DeserializeObjects(wrapper.Objects.ToArray(), path, appName);
        }
        protected override SerializeHelper CreateSerializeHelper(object rootObj, bool useRootObj)
        {
            return new WorkspaceSerializeHelper(rootObj, null);
        }
        protected override DeserializeHelper CreateDeserializeHelper(object rootObj, bool useRootObj)
        {
            return new WorkspaceDeserializeHelper(rootObj, null);
        }
    }
}
