/*
 * Recreates a serialized object from its stored type name. The child property TypeNameSerializable
 * holds the name, which is resolved within the given assembly and namespace, and the type is then
 * instantiated.
 */
using System;
using System.Reflection;
using CYMENEX.Data.Internal;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;

namespace CYMENEX.Charts.Native
{
    public static class XtraSerializingUtils
    {
        const string typeNamePropertyName = "TypeNameSerializable";

        public static object GetKnownContentPropertyInstance(XtraPropertyInfo propertyInfo, Assembly sourceAssembly, string typeNamespace)
        {
            XtraPropertyInfo xpi = propertyInfo.ChildProperties[typeNamePropertyName];
            if (xpi == null)
                return null;
            string typeName = xpi.Value.ToString();
            // The namespace is joined to the name without a separator, so it must include the
            // trailing dot. The type needs a public parameterless constructor for
            // Activator.CreateInstance.
            Type type = SafeTypeResolver.GetKnownType(sourceAssembly, typeNamespace + typeName);
            return Activator.CreateInstance(type);
        }

        public static object GetKnownContentPropertyInstance(XtraItemEventArgs e, Assembly sourceAssembly, string typeNamespace)
        {
            return GetKnownContentPropertyInstance(e.Item, sourceAssembly, typeNamespace);
        }
    }
}
