/*
 * Creates objects, reads and writes properties, and gets default values through reflection,
 * keeping per-type metadata cached separately for each thread. ReflectionUtils finds or builds a
 * TypeInfoItem for the requested type and forwards each call to it. TypeInfoItem creates helpers
 * for constructors, default values and each property name on first use and keeps them for later
 * calls. Names containing a dot go to ComplexPropertyInfoItem, and plain names go to
 * PropertyInfoItem with the type's property descriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Utils
{
    public static class ReflectionUtils
    {
        /// <summary>
        /// ThreadStatic gives each thread its own dictionary, so the cache and its items are not
        /// shared between threads. A field initializer would run on only one thread, which is why
        /// the getter below creates the dictionary lazily.
        /// </summary>
        [ThreadStatic]
        static Dictionary<Type, TypeInfoItem> typeCache;

        static Dictionary<Type, TypeInfoItem> TypeCache
        {
            get { return typeCache ?? (typeCache = new Dictionary<Type, TypeInfoItem>()); }
        }

        public static object CreateInstance(Type type)
        {
            return GetTypeInfo(type).CreateInstance();
        }

        public static object CreateInstance(Type type, object arg)
        {
            return GetTypeInfo(type).CreateInstance(arg);
        }

        public static object CreateInstance(Type type, object arg1, object arg2)
        {
            return GetTypeInfo(type).CreateInstance(arg1, arg2);
        }

        /// <summary>
        /// The cache is keyed by the runtime type of instance, not by a declared type. A null
        /// instance throws on GetType.
        /// </summary>
        public static object GetPropertyValue(object instance, string propertyName)
        {
            return GetTypeInfo(instance.GetType()).GetPropertyValue(instance, propertyName);
        }

        public static void SetPropertyValue(object instance, string propertyName, object value)
        {
            GetTypeInfo(instance.GetType()).SetPropertyValue(instance, propertyName, value);
        }

        internal static object GetPropertyValueForHtml(object instance, string propertyName)
        {
            return GetTypeInfo(instance.GetType()).GetPropertyValueForHtml(instance, propertyName);
        }

        public static object GetDefaultValue(Type type)
        {
            return GetTypeInfo(type).GetDefaultValue();
        }

        /// <summary>
        /// The lambda defers building the TypeInfoItem, whose constructor reads the type's property
        /// descriptors.
        /// </summary>
        static TypeInfoItem GetTypeInfo(Type type)
        {
            return TypeCache.GetOrAdd(type, () =>  new TypeInfoItem(type));
        }
    }

    class TypeInfoItem
    {
        public TypeInfoItem(Type componentType)
        {
            ComponentType = componentType;
            // Descriptors are read once here. Lookups by plain property name index this
            // collection, which yields null for a name the type does not have.
            PropertyDescriptors = TypeDescriptor.GetProperties(componentType);
        }

        public Type ComponentType { get; private set; }
        Dictionary<string, IPropertyInfoItem> Properties { get; set; }
        PropertyDescriptorCollection PropertyDescriptors { get; set; }
        DefaultInfoItem DefaultInfoItem { get; set; }
        ConstructorInfoItem ConstructorInfoItem { get; set; }

        public object CreateInstance()
        {
            // The constructor helper is created on first use and then shared by all three
            // CreateInstance overloads.
            if (ConstructorInfoItem == null)
                ConstructorInfoItem = new ConstructorInfoItem(ComponentType);
            return ConstructorInfoItem.CreateInstance();
        }

        public object CreateInstance(object arg)
        {
            if (ConstructorInfoItem == null)
                ConstructorInfoItem = new ConstructorInfoItem(ComponentType);
            return ConstructorInfoItem.CreateInstance(arg);
        }

        public object CreateInstance(object arg1, object arg2)
        {
            if (ConstructorInfoItem == null)
                ConstructorInfoItem = new ConstructorInfoItem(ComponentType);
            return ConstructorInfoItem.CreateInstance(arg1, arg2);
        }

        public object GetPropertyValue(object component, string propertyName)
        {
            if (Properties == null)
                Properties = new Dictionary<string, IPropertyInfoItem>();

            IPropertyInfoItem propertyInfo = Properties.Get(propertyName);
            if (propertyInfo == null)
            {
                // A dotted name such as "A.B" is treated as a path. Its helper is built from the
                // component instance rather than from ComponentType and is cached under the full
                // path string.
                if (propertyName.Contains('.'))
                    propertyInfo = new ComplexPropertyInfoItem(component, propertyName);
                else
                {
                    propertyInfo = new PropertyInfoItem(ComponentType, propertyName, PropertyDescriptors[propertyName]);
                }                    
                // The helper is stored before the value is read, so it stays cached even if
                // GetValue throws.
                Properties[propertyName] = propertyInfo;
                
            }
            return propertyInfo.GetValue(component);
        }

        public object GetPropertyValueForHtml(object component, string propertyName)
        {
            if (Properties == null)
                Properties = new Dictionary<string, IPropertyInfoItem>();

            IPropertyInfoItem propertyInfo = Properties.Get(propertyName);
            if (propertyInfo == null)
            {
                if (propertyName.Contains('.'))
                {
                    propertyInfo = new ComplexPropertyInfoItem(component, propertyName);
                    // A null PropertyType marks a name that cannot be resolved, and the method
                    // returns null instead of reading. The dotted-path helper built here is not
                    // stored in Properties.
                    if (((ComplexPropertyInfoItem)propertyInfo).PropertyType == null)
                        return null;
                }
                else
                {
                    propertyInfo = new PropertyInfoItem(ComponentType, propertyName, PropertyDescriptors[propertyName]);
                    if (((PropertyInfoItem)propertyInfo).PropertyType == null)
                        return null;
                    // Only resolvable plain names are cached, so an unknown name is looked up
                    // again on every call.
                    Properties[propertyName] = propertyInfo;
                }
            }
            return propertyInfo.GetValue(component);
        }

        public void SetPropertyValue(object component, string propertyName, object value)
        {
            if (Properties == null)
                Properties = new Dictionary<string, IPropertyInfoItem>();

            IPropertyInfoItem propertyInfo = Properties.Get(propertyName);
            if (propertyInfo == null)
            {
                if (propertyName.Contains('.'))
                    propertyInfo = new ComplexPropertyInfoItem(component, propertyName);
                else
                {
                    propertyInfo = new PropertyInfoItem(ComponentType, propertyName, PropertyDescriptors[propertyName]);                    
                }      
                Properties[propertyName] = propertyInfo;
            }
            // Writes share the per-name cache with reads, so a helper created by GetPropertyValue
            // is reused here.
            propertyInfo.SetValue(component, value);
        }

        public object GetDefaultValue()
        {
            if (DefaultInfoItem == null)
                DefaultInfoItem = new DefaultInfoItem(ComponentType);
            return DefaultInfoItem.GetValue();
        }
    }
}
