/*
 * Abstract component base for design-time helpers bound to an owner control. It finds the designer
 * host through the owner control's site, locates controls and components by type, creates
 * components through the host, and reads or invokes non-public instance members by reflection.
 * DesignerHost needs OwnerControl set and sited, while AddNewComponent<T>(parent) uses this
 * component's own Site instead. All lookups return the first match in collection order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using CYMENEX.Utils;

namespace CYMENEX.Utils.Design {
    [ToolboxItem(false)]
    public abstract class TestControlObject : Component {
        Control control;
        public TestControlObject() : this(null) { }

        public TestControlObject(IContainer container) {
            if(container != null) {
                // Adding to the container means the container tracks this component and disposes
                // it along with its other components.
                container.Add(this);
            }
        }
        public Control OwnerControl {
            get { return control; }
            set {
                // Assigning the same control again changes nothing.
                if(OwnerControl == value) return;
                control = value;
            }
        }
        [Browsable(false)]
        public IDesignerHost DesignerHost {
            // OwnerControl must be set and have a Site; otherwise reading this throws.
            get { return OwnerControl.Site.GetService(typeof(IDesignerHost)) as IDesignerHost; }
        }
        /// <summary>
        /// Depth-first search: a control is tested before its children, and its children are
        /// searched before its next sibling. Suppose a panel holding button1 comes before button2.
        /// GetControlRecursive&lt;Button&gt; then returns button1. A non-null name must equal Name
        /// exactly, including case.
        /// </summary>
        protected static T GetControlRecursive<T>(Control.ControlCollection collection, string controlName = null) where T : class {
            foreach(Control control in collection) {
                if(control is T) {
                    if(controlName == null || (controlName != null && controlName.Equals(control.Name)))
                        return control as T;
                }
                T result = GetControlRecursive<T>(control.Controls, controlName);
                if(result != null) return result;
            }
            return null;
        }
        protected T GetComponent<T>(ComponentCollection collection = null) where T : class {
            // With no collection passed, every component in the designer host's container is
            // searched.
            if (collection == null) collection = DesignerHost?.Container.Components;
            foreach (IComponent component in collection) {
                if (component is T)
                    return component as T;
            }
            return null;
        }
        protected List<T> GetComponents<T>(ComponentCollection collection = null) where T : class {
            if (collection == null) collection = DesignerHost?.Container.Components;
            List<T> list = new List<T>();
            foreach (IComponent component in collection) {
                if (component is T)
                    list.Add(component as T);
            }
            return list;
        }

        /// <summary>
        /// The host creates the component, then its designer's InitializeNewComponent runs with no
        /// default values. A new control is parented to parent, or to the root component when
        /// parent is null and the root is a Control.
        /// </summary>
        public static IComponent GetNewComponent(Type componentType, IDesignerHost host, Control parent) {
            Guard.ArgumentNotNull(host, "host");
            IComponent newComponent = host.CreateComponent(componentType);
            (host.GetDesigner(newComponent) as IComponentInitializer).InitializeNewComponent(null);
            var control = newComponent as Control;
            if (control != null)
                control.Parent = parent ?? host.RootComponent as Control;
            return newComponent;
        }
        /// <summary>
        /// Resolves the host from this component's own Site, not from OwnerControl.
        /// </summary>
        protected T AddNewComponent<T>(Control parent = null) where T : IComponent {
            return AddNewComponent<T>(Site.GetService(typeof(IDesignerHost)) as IDesignerHost, parent);
        }
        protected static T AddNewComponent<T>(IDesignerHost host, Control parent = null) where T : IComponent {
            Guard.ArgumentNotNull(host, "host");
            return (T)GetNewComponent(typeof(T), host, parent);
        }
        /// <summary>
        /// Only non-public instance members of T are searched, so public members are not found.
        /// </summary>
        private static MethodInfo GetMethod<T>(string name) {
            return typeof(T).GetMethod( name, BindingFlags.Instance | BindingFlags.NonPublic);
        }
        private static PropertyInfo GetProperty<T>(string name) {
            return typeof(T).GetProperty( name, BindingFlags.Instance | BindingFlags.NonPublic);
        }
        /// <summary>
        /// T2 is the type searched for the property, and T1 is the type its value is cast to.
        /// </summary>
        protected static T1 GetProperty<T1, T2> (string name, object control) {
            return (T1)GetProperty<T2>(name).GetValue(control);
        }
        protected static void InvokeMethod<T>(string name, object control, object[] param = null) {
            // If no matching method exists, nothing is invoked.
            GetMethod<T>(name)?.Invoke(control, param);
        }
        protected static T2 InvokeMethod<T1, T2>(string name, object control, object[] param = null) {
            return (T2)GetMethod<T1>(name)?.Invoke(control, param);
        }
        public static void SetProperty<T>(string name, object control, object val) {
            GetProperty<T>(name).SetValue(control, val);
        }
    }
}
