/*
 * Registers a type description provider for Cursor that wraps the provider registered before it.
 * Every descriptor it hands out for Cursor reports DXCursorConverter as its converter and defers
 * all other queries to the earlier descriptor. Init installs the wrapper at most once, guarded by
 * a static flag. Requests for other types go to the earlier provider, or to the base
 * implementation when there is none.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.Utils.Design {
    internal class DXCursorTypeDescriptionProvider : TypeDescriptionProvider {
        /// <summary>
        /// Set before AddProvider, so any later Init call returns early and the wrapper is never
        /// stacked on itself.
        /// </summary>
        private static bool initialized;
        /// <summary>
        /// The provider that was current for Cursor when Init ran; everything this class does not
        /// handle itself is forwarded to it.
        /// </summary>
        private TypeDescriptionProvider prevProvider;

        public static void Init() {
            if(initialized) return;
            initialized = true;
            // The current provider is read before the new one is registered, so the captured
            // provider is the earlier one and not this wrapper.
            TypeDescriptor.AddProvider(new DXCursorTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Cursor))), typeof(Cursor));
        }

        internal DXCursorTypeDescriptionProvider(TypeDescriptionProvider prevProvider) {
            this.prevProvider = prevProvider;
        }
        /// <summary>
        /// Only Cursor is intercepted. With no instance, the type-level descriptor from the earlier
        /// provider is wrapped; with an instance, the instance-level one is wrapped.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) {
            if(typeof(Cursor).Equals(objectType)) {
                if(instance == null) {
                    return new DXCursorTypeDescriptor(prevProvider.GetTypeDescriptor(typeof(Cursor)), instance);
                } else {
                    return new DXCursorTypeDescriptor(prevProvider?.GetTypeDescriptor(instance), instance);
                }
            }
            if(prevProvider != null) return prevProvider.GetTypeDescriptor(objectType, instance);
            return base.GetTypeDescriptor(objectType, instance);
        }

        public override ICustomTypeDescriptor GetExtendedTypeDescriptor(object instance) {
            if(prevProvider != null) return base.GetExtendedTypeDescriptor(prevProvider);
            return base.GetExtendedTypeDescriptor(instance);
        }

        /// <summary>
        /// Each member except GetConverter defers to origin when present. Otherwise it asks
        /// TypeDescriptor about Cursor with noCustomTypeDesc set to true, which ignores custom type
        /// descriptors and so does not come back through this wrapper.
        /// </summary>
        sealed class DXCursorTypeDescriptor : ICustomTypeDescriptor {
            readonly object instance;
            readonly ICustomTypeDescriptor origin;
            internal DXCursorTypeDescriptor(ICustomTypeDescriptor od, object instance) {
                this.instance = instance;
                origin = od;
            }
            AttributeCollection ICustomTypeDescriptor.GetAttributes() {
                if(origin != null)
                    return origin.GetAttributes();
                else
                    return TypeDescriptor.GetAttributes(typeof(Cursor), true);
            }
            string ICustomTypeDescriptor.GetClassName() {
                if(origin != null)
                    return origin.GetClassName();
                else
                    return TypeDescriptor.GetClassName(typeof(Cursor), true);
            }
            string ICustomTypeDescriptor.GetComponentName() {
                if(origin != null)
                    return origin.GetComponentName();
                else
                    return TypeDescriptor.GetComponentName(typeof(Cursor), true);
            }
            /// <summary>
            /// A new DXCursorConverter is returned whether or not origin exists; this is the one
            /// behavior the wrapper changes.
            /// </summary>
            TypeConverter ICustomTypeDescriptor.GetConverter() {
                return new DXCursorConverter();
            }
            EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() {
                if(origin != null)
                    return origin.GetDefaultEvent();
                else
                    return TypeDescriptor.GetDefaultEvent(typeof(Cursor), true);
            }
            PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() {
                if(origin != null)
                    origin.GetDefaultProperty();
                return TypeDescriptor.GetDefaultProperty(typeof(Cursor), true);
            }
            object ICustomTypeDescriptor.GetEditor(Type editorBaseType) {
                if(origin != null)
                    return origin.GetEditor(editorBaseType);
                else
                    return TypeDescriptor.GetEditor(typeof(Cursor), editorBaseType, true);
            }
            EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
                if(origin != null)
                    return origin.GetEvents();
                else
                    return TypeDescriptor.GetEvents(typeof(Cursor), true);
            }
            EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) {
                if(origin != null)
                    return origin.GetEvents(attributes);
                else
                    return TypeDescriptor.GetEvents(typeof(Cursor), attributes, true);
            }
            PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() {
                if(origin != null)
                    return origin.GetProperties();
                else
                    return TypeDescriptor.GetProperties(typeof(Cursor), true);
            }
            PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) {
                if(origin != null)
                    return origin.GetProperties(attributes);
                else
                    return TypeDescriptor.GetProperties(typeof(Cursor), attributes, true);
            }
            /// <summary>
            /// With no origin, the wrapped instance is reported as the owner; for a type-level
            /// descriptor that instance is null.
            /// </summary>
            object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) {
                if(origin != null)
                    return origin.GetPropertyOwner(pd);
                else
                    return instance;
            }
        }
    }
}
