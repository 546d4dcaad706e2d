/*
 * Calls a design-time helper type from a separate design assembly through reflection, and defines
 * the event-argument classes a collection editor raises. The static constructor resolves the
 * helper type once. Each public wrapper passes its arguments to InvokeMethod, which finds a public
 * static method by name, caches it and invokes it. If the type, the method or the call is
 * unavailable, the wrapper returns the type's default instead of throwing. The event-args classes
 * carry item, action and target data, and the changing args derive from CancelEventArgs so that
 * handlers can veto a change.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

namespace CYMENEX.Utils.Design {
    #pragma warning disable DX0005

    internal static class DXCollectionEditorDesignTimeHelperInternal {

        /// <summary>
        /// Stays null when the design assembly is absent or resolution throws, and then every
        /// wrapper returns its default value.
        /// </summary>
        internal static readonly Type designTimeHelperType;
        /// <summary>
        /// Keyed by method name alone; a null lookup result is stored as well, so a missing method
        /// is looked up only once.
        /// </summary>
        static readonly ConcurrentDictionary<string, MethodInfo> methodsCache = new ConcurrentDictionary<string, MethodInfo>();

        /// <summary>
        /// Any exception is swallowed so that type initialization itself never fails.
        /// </summary>
        static DXCollectionEditorDesignTimeHelperInternal() {
            try {
                System.Reflection.Assembly assembly = CYMENEX.Data.Utils.DXAssemblies.Design;
                if (assembly != null) {
                    designTimeHelperType = CYMENEX.Data.Internal.SafeTypeResolver.GetKnownType(assembly, "CYMENEX.Utils.Design.DXCollectionEditorDesignTimeHelper");
                }
            } catch {
            }
        }

        public static string GetHelpTopic(ITypeDescriptorContext context, string defaultString) {
            return InvokeMethod<string>("GetHelpTopic", new object[] { context, defaultString });
        }
        public static bool IsDebuggerLaunched(IServiceProvider serviceProvider) {
            return InvokeMethod<bool>("IsDebuggerLaunched", new object[] { serviceProvider });
        }
        public static DesignerVerb GetHelpVerb(ITypeDescriptorContext context) {
            return InvokeMethod<DesignerVerb>("GetHelpVerb", new object[] { context });
        }

        /// <summary>
        /// Returns default(TValue) rather than a fallback argument: with no helper type,
        /// GetHelpTopic returns null (not defaultString), IsDebuggerLaunched returns false and
        /// GetHelpVerb returns null.
        /// </summary>
        static TValue InvokeMethod<TValue>(string methodName, object[] invokeParameters) {
            if (designTimeHelperType == null) return default(TValue);
            try {
                BindingFlags flags = BindingFlags.FlattenHierarchy | BindingFlags.Public | BindingFlags.Static;
                // If the helper has overloads with this name, GetMethod throws
                // AmbiguousMatchException; the catch below then returns the default and nothing is
                // cached.
                MethodInfo method = methodsCache.GetOrAdd(methodName, x => designTimeHelperType.GetMethod(x, flags));
                if (method != null)
                    return (TValue)method.Invoke(null, invokeParameters);
            } catch {
            }
            return default(TValue);
        }

    }
}

namespace CYMENEX.Utils.Design.Internal {
    public class QueryNewItemEventArgs : EventArgs {
        public QueryNewItemEventArgs(DXCollectionEditorBase.ItemTypeInfo itemTypeInfo) {
            ItemTypeInfo = itemTypeInfo;
        }
        public DXCollectionEditorBase.ItemTypeInfo ItemTypeInfo { get; private set; }
        public object Item { get; set; }
        public IList Items { get; set; }
    }
    public class CollectionChangedEventArgs : EventArgs {
        /// <summary>
        /// Defaults to true, and only code in this assembly can change it.
        /// </summary>
        internal bool IsCreatedItem = true;
        public CollectionChangedEventArgs(CollectionAction action, object item, object targetItem = null) {
            Action = action;
            Item = item;
            TargetItem = targetItem;
        }
        public CollectionAction Action { get; private set; }
        public object Item { get; private set; }
        public object TargetItem { get; private set; }
    }
    public class CollectionChangingEventArgs : CancelEventArgs {
        public CollectionChangingEventArgs(CollectionAction action, object item, object targetItem = null)
            : base(false) {
            Item = item;
            TargetItem = targetItem;
            Action = action;
        }
        public CollectionAction Action { get; private set; }
        public object Item { get; private set; }
        public object TargetItem { get; private set; }
    }
    public class PropertyItemChangedEventArgs : EventArgs {
        public PropertyItemChangedEventArgs(object item, string propertyName) {
            Item = item;
            PropertyName = propertyName;
        }
        public bool UpdateVisibleInfo { get; set; }
        public object Item { get; private set; }
        public string PropertyName { get; private set; }
    }
    public class CustomDisplayTextEventArgs : EventArgs {
        public CustomDisplayTextEventArgs(object item, string fieldName) {
            Item = item;
            FieldName = fieldName;
        }
        public string DisplayText { get; set; }
        public object Item { get; private set; }
        public string FieldName { get; private set; }
    }
    public class SelectedItemChangedEventArgs : EventArgs {
        public SelectedItemChangedEventArgs(object selectedItem) {
            SelectedItem = selectedItem;
        }
        /// <summary>
        /// Only this overload fills SelectedItems; the public constructor leaves it null.
        /// </summary>
        internal SelectedItemChangedEventArgs(object selectedItem, object[] selectedItems) : this(selectedItem) {
            SelectedItems = selectedItems;
        }
        public object SelectedItem { get; private set; }
        public object[] SelectedItems { get; private set; }

    }
}
