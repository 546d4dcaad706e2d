/*
 * Collects the components under one or more roots into a tree and turns it into the keyed object
 * list that the workspace serializers read and write. BuildComponentTree walks depth first through
 * logical children, locator components and child controls, visiting each component once.
 * GetObjectsCore then reads the tree level by level and keeps the nodes that can be serialized.
 * Both helpers create a WorkspaceSerializationContext, whose overrides force initialization, swap
 * in a component's own layout options and let the owning serializer veto properties.
 * WorkspaceWrapper and WorkspaceSet carry either that object list or stored workspaces as name and
 * bytes.
 */
using CYMENEX.Utils.BehaviorSource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils
{internal sealed class WorkspaceSerializeHelper : SerializeHelper, IWorkspaceSerializeHelper
    {
        public WorkspaceSerializeHelper(object rootObject, WorkspaceManagerSerializer owner)
            : base(rootObject)
        {
            Owner = owner;
        }
        public WorkspaceManagerSerializer Owner { get; private set; }
        protected override SerializationContext CreateSerializationContext()
        {
            return new WorkspaceSerializationContext();
        }
        /// <summary>
        /// A component's own layout options win when it supplies non-null ones; otherwise the
        /// passed options are used.
        /// </summary>
        protected override XtraPropertyInfoCollection SerializeLayoutVersion(OptionsLayoutBase options, object obj)
        {
            if(obj is IOptionsLayoutProvider) 
                options = (obj as IOptionsLayoutProvider).OptionsLayout ?? options;
             return base.SerializeLayoutVersion(options, obj);
        }
    }
    internal sealed class WorkspaceDeserializeHelper : DeserializeHelper, IWorkspaceSerializeHelper
    {
        public WorkspaceDeserializeHelper(object rootObject, WorkspaceManagerSerializer owner)
            : base(rootObject)
        {
            Owner = owner;
        }
        public WorkspaceManagerSerializer Owner { get; private set; }
        protected override SerializationContext CreateSerializationContext()
        {
            return new WorkspaceSerializationContext();
        }
    }
    internal sealed class WorkspaceSerializationContext : SerializationContext
    {
        /// <summary>
        /// Builds the tree from one root and flattens it. The components list is the visited set
        /// for the whole walk, so a component reachable two ways appears once, at its first
        /// position.
        /// </summary>
        public static XtraObjectInfo[] GetObjects(IComponent rootComponent, bool serialization, bool acceptNestedObjects, bool saveTargetControlSettings)
        {
            WorkspaceManager.RemoveDeadWeakReferences();
            var components = new List<IComponent>();
            var root = new ComponentTreeNode();
            var objects = new List<XtraObjectInfo>();
            BuildComponentTree(rootComponent, components, root);
            GetObjectsCore(new ComponentTreeNode[] { root }, objects, serialization, acceptNestedObjects, saveTargetControlSettings);
            components.Clear();
            root = null;
            return objects.ToArray();

        }
        public static XtraObjectInfo[] GetObjects(IEnumerable<IComponent> rootComponents, bool serialization, bool acceptNestedObjects, bool saveTargetControlSettings)
        {
            WorkspaceManager.RemoveDeadWeakReferences();
            var components = new List<IComponent>();
            var roots=new List<ComponentTreeNode>();
            var objects = new List<XtraObjectInfo>();
            // All roots share one components list, so a component already found under an earlier
            // root is not added again under a later one.
            foreach(var rootComponent in rootComponents)
            {
                var root = new ComponentTreeNode();
                roots.Add(root);
                BuildComponentTree(rootComponent, components, root);
            }
            GetObjectsCore(roots.ToArray(), objects, serialization, acceptNestedObjects, saveTargetControlSettings);
            components.Clear();
            return objects.ToArray();
        }
        public static string RemoveHostKey(string value)
        {
            // Removes every occurrence of both host markers, so "Grid_WidgetsHost_Main" becomes
            // "GridMain". The value must not be null.
            if(value.Contains("_DocumentsHost_"))
            {
                value = value.Replace("_DocumentsHost_","");
            }
            if(value.Contains("_WidgetsHost_"))
            {
                value = value.Replace("_WidgetsHost_", "");
            }
            return value;
        }
        /// <summary>
        /// Processes one depth level at a time: it checks every node at the current level, gathers
        /// their children, then moves to the next level, so output is breadth first. For example,
        /// root A with children B and C, and D under B, yields A, B, C, D. With acceptNestedObjects
        /// false, only A is considered.
        /// </summary>
        static void GetObjectsCore(ComponentTreeNode[] currentNodes, List<XtraObjectInfo> objects, bool serialization, bool acceptNestedObjects, bool saveTargetControlSettings)
        {
            var children = new List<ComponentTreeNode>();
            foreach(var item in currentNodes)
            {
                IXtraSerializable serializableComponent;
                if(TryGetIXtraSerializableComponent(item, out serializableComponent, saveTargetControlSettings))
                {
                    // Serialization lists each object once under its extended key. Deserialization
                    // lists it under both the short and the extended key, so stored data written
                    // with either key finds the component.
                    if(serialization)
                        objects.Add(new XtraObjectInfo(item.ExtendedKey, serializableComponent)); 
                    else
                    {
                        objects.Add(new XtraObjectInfo(item.Key, serializableComponent)); 
                        objects.Add(new XtraObjectInfo(item.ExtendedKey, serializableComponent));
                    }
                }
                children.AddRange(item.Nodes.ToArray());
            }
            if(children.Count == 0)
                return;
            if(acceptNestedObjects)
                GetObjectsCore(children.ToArray(), objects, serialization, acceptNestedObjects, saveTargetControlSettings);
        }
        /// <summary>
        /// Only nodes that WorkspaceManager allows qualify, and IXtraSerializable components are
        /// used as they are. Otherwise a Form is wrapped in SerializableFormInfo only if it sits at
        /// root level, is not an MDI tab and saveTargetControlSettings is set. Everything else
        /// yields false and a null out value.
        /// </summary>
        static bool TryGetIXtraSerializableComponent(ComponentTreeNode item, out IXtraSerializable serializableComponent, 
            bool saveTargetControlSettings)
        {
            serializableComponent = null;
            if(WorkspaceManager.IsSerializationEnabled(item))
            {
                serializableComponent = item.Component as IXtraSerializable;
                if(serializableComponent != null)
                    return true;
                if(item.Parent == null && saveTargetControlSettings)
                {
                    if((item.Component is Form) && !XtraForm.IsMdiTab(item.Component as Form))
                    {
                        serializableComponent = new CYMENEX.Utils.BehaviorSource.SerializableFormInfo(item.Component as Form);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The components list doubles as the visited set, which ends cycles and keeps the first
        /// position of a component that appears more than once.
        /// </summary>
        static void BuildComponentTree(IComponent currentComponent, List<IComponent> components, ComponentTreeNode currentNode)
        {
            if (components.Contains(currentComponent))
            {
                return;
            }
            var control = currentComponent as System.Windows.Forms.Control;
            currentNode.Component = currentComponent;
            components.Add(currentComponent);
            if(currentComponent is ILogicalOwner)
            {
                // OrderBy is stable, so logical children with equal Order keep the owner's order,
                // and unmarked children come last.
                var children = (currentComponent as ILogicalOwner).GetLogicalChildren().
                    OrderBy(x => x, new SerializationOrderComparer());
                foreach(var child in children)
                {
                    if((child != null) && !components.Contains(child))
                    {
                        var newNode = new ComponentTreeNode(currentNode);
                        BuildComponentTree(child, components, newNode);
                    }
                }
                // A logical container's children come only from its logical list; locator
                // components and child controls are not walked.
                if(currentComponent is ILogicalContainer)
                {
                    return;
                }
            }
            if (control != null)
            {
                // For other controls, locator components come first, sorted by serialization
                // order, and child controls follow in Controls order.
                var relatedComponents =  ComponentLocator.FindComponents(control).OrderBy(x=>x,new SerializationOrderComparer());
                foreach (var childComponent in relatedComponents)
                {
                    if (childComponent != null && !components.Contains(childComponent))
                    {
                        var newNode = new ComponentTreeNode(currentNode);
                        BuildComponentTree(childComponent, components, newNode);
                    }
                }
                foreach (System.Windows.Forms.Control control2 in control.Controls)
                {
                    if (!components.Contains(control2))
                    {
                        var newNode2 = new ComponentTreeNode(currentNode);
                        BuildComponentTree(control2, components, newNode2);
                    }
                }
            }
        }
        protected override bool AllowProperty(SerializeHelperBase helper, object obj, System.ComponentModel.PropertyDescriptor prop, OptionsLayoutBase options, bool isSerializing)
        {
            return AllowPropertyCore(helper,obj, prop, options, isSerializing);
        }
        protected override IXtraPropertyCollection OnSerializeObjectsObject(SerializeHelper helper, object obj,
            OptionsLayoutBase options)
        {
            // Components that support forced initialization are initialized before their
            // properties are read or applied, and a component's own layout options replace the
            // passed ones even when they are null.
            EnsureInitializedOnSerializing(obj);
            return base.OnSerializeObjectsObject(helper, obj, GetOptionsLayout(obj, options));
        }
        protected override void OnDeserializeObjectsObject(DeserializeHelper helper, object obj, IXtraPropertyCollection list, OptionsLayoutBase options)
        {
            EnsureInitializedOnDeserializing(obj);
            base.OnDeserializeObjectsObject(helper, obj, list, GetOptionsLayout(obj, options));
        }
        void EnsureInitializedOnDeserializing(object obj)
        {
            var supportForceInitialize = obj as IXtraSupportForceInitialize;
            if (supportForceInitialize != null) supportForceInitialize.ForceInitialize();
        }
        void EnsureInitializedOnSerializing(object obj)
        {
            var supportForceInitialize = obj as IXtraSupportForceInitialize;
            if (supportForceInitialize != null) supportForceInitialize.ForceInitialize();
        }
        /// <summary>
        /// Returns the provider's OptionsLayout as it is, null included, and falls back to
        /// baseOptions only for components that are not providers.
        /// </summary>
        OptionsLayoutBase GetOptionsLayout(object component, OptionsLayoutBase baseOptions)
        {
            var provider = component as IOptionsLayoutProvider;
            if (provider == null)
                return baseOptions;
            return provider.OptionsLayout;
        }
        /// <summary>
        /// Non-components, and helpers other than the workspace ones, get the base rule with the
        /// original options. Otherwise the owner's event is asked first, and a cancel rejects the
        /// property before the base check; helpers with a null owner skip the event.
        /// </summary>
        bool AllowPropertyCore(SerializeHelperBase helper, object obj, System.ComponentModel.PropertyDescriptor prop, OptionsLayoutBase options, bool isSerializing)
        {
            var helper2 = helper as IWorkspaceSerializeHelper;
            if (!(obj is IComponent) || helper2 == null)
                return base.AllowProperty(helper, obj, prop, options, isSerializing);
            var optionsLayout = GetOptionsLayout(obj, options);
            var owner = helper2.Owner;
            if (owner != null)
                if(!owner.RaiseComponentPropertySerialization(obj, prop.Name, isSerializing))
                   return false;
            return base.AllowProperty(helper, obj, prop, optionsLayout, isSerializing);
        }
    }
    /// <summary>
    /// Holds either the live object list of one Serialize or Deserialize call or, as a WorkspaceSet
    /// entry, a stored workspace's name and bytes. Only the two tagged properties are written when
    /// a wrapper itself is serialized.
    /// </summary>
    internal sealed class WorkspaceWrapper : IDisposable
    {
        IEnumerable<XtraObjectInfo> objectsCore;
        public WorkspaceWrapper(string workspaceName, IEnumerable<XtraObjectInfo> objects)
        {
            WorkspaceName = workspaceName;
            objectsCore = objects;
        }
        /// <summary>
        /// A null workspace leaves every property null, which WorkspaceSet uses to create empty
        /// entries for the deserializer to fill.
        /// </summary>
        public WorkspaceWrapper(IWorkspace workspace)
        {
            if (workspace != null)
            {
                WorkspaceName = workspace.Name;
                SerializationData = (byte[])workspace.SerializationData;
            }
        }
        /// <summary>
        /// Drops the object list and clears the name, so WriteNameAttribute skips a disposed
        /// wrapper; SerializationData is kept.
        /// </summary>
        void IDisposable.Dispose()
        {
            objectsCore = null;
            WorkspaceName = string.Empty;
            GC.SuppressFinalize(this);
        }
        public IEnumerable<XtraObjectInfo> Objects { get { return objectsCore; } }
        [XtraSerializableProperty]
        public string WorkspaceName { get; set; }
        [XtraSerializableProperty]
        public byte[] SerializationData { get; set; }
    }
    /// <summary>
    /// Holds the list of stored workspaces, written as one collection property. Deserialization
    /// gets each entry from CreateCollectionItem, which appends an empty wrapper and returns it to
    /// be filled. The index callback does nothing, so entries keep the order in which they are
    /// read.
    /// </summary>
    internal sealed class WorkspaceSet : IXtraSupportDeserializeCollectionItem, IDisposable
    {
        readonly List<WorkspaceWrapper> workspaces;
        public WorkspaceSet()
        {
            workspaces = new List<WorkspaceWrapper>();
        }
        void IDisposable.Dispose()
        {
            workspaces.Clear();
            GC.SuppressFinalize(this);
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
        public List<WorkspaceWrapper> Workspaces { get { return workspaces; } }
        public object CreateCollectionItem(string propertyName, XtraItemEventArgs e)
        {
            var ws = new WorkspaceWrapper(null);
            Workspaces.Add(ws);
            return ws;
        }
        public void SetIndexCollectionItem(string propertyName, XtraSetItemIndexEventArgs e) { }
    }
}
