/*
 * Represents a tree map item that holds a value, a label, a tag and child items, delegating
 * storage and totals to a HierarchicalItemBehavior. Every add or remove in the child collection
 * reports a data update through ProcessChanged. The public Value is the stored number, whereas the
 * IHierarchicalItem view returns the behavior's calculated total. The item supports layout
 * deserialization by building children from serialized type information. Its type converter
 * describes instances to the designer through the parameterless constructor of the actual class,
 * which may be TreeMapCustomItem.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Reflection;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.TreeMap;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
namespace CYMENEX.XtraTreeMap {
    [TypeConverter(typeof(TreeMapItem.TreeMapItemTypeConverter))]
    [DesignerSerializer("CYMENEX.XtraTreeMap.Design.TreeMapItemSerializer,CYMENEX.XtraTreeMap.Design, Culture=neutral", "Microsoft.DotNet.DesignTools.Serialization.CodeDomSerializer, Microsoft.DotNet.DesignTools.Server")]
    public class TreeMapItem : TreeMapElement, ITreeMapItem, ISupportPropertyChanged, IXtraSupportDeserializeCollectionItem, IGroupValueProvider
    {
        /// <summary>
        /// One static merger is shared by all items; TreeMapCustomItem overrides ApplyStyle and
        /// uses its own merger.
        /// </summary>
        static readonly TreeMapItemStyleMerger treeMapItemStyleMerger = new TreeMapItemStyleMerger();
        readonly HierarchicalItemBehavior behavior;
        internal object Color { get { return behavior.Color; } }
        /// <summary>
        /// The public constructors set -1; only the internal constructor can record another
        /// position.
        /// </summary>
        internal int IndexInSource { get; }
        [Browsable(false)]
        [XtraSerializableProperty]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [NonTestableProperty]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TypeNameSerializable { get { return behavior.TypeNameSerializable; } }
        [XtraSerializableProperty]
        [DefaultValue(null)]
        [TypeConverter(typeof(StringConverter))]
        [Description("Gets or sets the object containing data related to a tree map item.\n\nSecurity note: Deserializing layout settings from untrusted resources may create security issues. Serializable System.Object properties that contain custom type values are not (de)serialized automatically. Review the following help topic for information on how to (de)serialize custom type values: Safe Deserialization.")]
        public object Tag {
            get { return behavior.Tag; }
            set { behavior.Tag = value; }
        }
        [XtraSerializableProperty]
        [DefaultValue("")]
        [Description("Gets or sets the tree map item label.")]
        public string Label
        {
            // A null label reads as an empty string, and a label object that is not a string is
            // shown through ToString.
            get { return behavior.Label == null ? String.Empty : behavior.Label.ToString(); }
            set { behavior.Label = value; }
        }
        [XtraSerializableProperty]
        [DefaultValue(0d)]
        [Description("Gets or sets the tree map item value.")]
        public double Value
        {
            get { return behavior.Value; }
            set { behavior.Value = value; }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
        [Editor("CYMENEX.XtraTreeMap.Design.TreeMapItemCollectionEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
        [Description("Returns the collection of child tree map items of the current item.")]
        [TypeConverter(typeof(CollectionTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeMapItemCollection Children { get { return (TreeMapItemCollection)behavior.Children; } }
        /// <summary>
        /// True as soon as the child collection holds at least one item.
        /// </summary>
        public bool IsGroup { get { return behavior.Children.Count > 0; } }
        internal TreeMapItem(double value, object label, object tag, object groupValue, object color, int indexInSource) 
        {
            this.IndexInSource = indexInSource;
            TreeMapItemCollection items = new TreeMapItemCollection();
            // Attached before the behavior is created, so every change to the children raises
            // ProcessChanged with UpdateType.Data.
            items.CollectionChanged += (s, e) => ProcessChanged(UpdateType.Data);
            behavior = new HierarchicalItemBehavior(this, items, value, label, tag, groupValue, color);
        }
        public TreeMapItem(double value, string label) : this(value, label, null, null, null, -1) { }
        /// <summary>
        /// Creates an item with value 0, an empty label, no tag, group value or color, and an
        /// IndexInSource of -1.
        /// </summary>
        public TreeMapItem() : this(0.0, string.Empty, null, null, null, -1) { }
        #region ISupportPropertyChanged
        void ISupportPropertyChanged.PropertyChanged(UpdateType updateType) {
            ProcessChanged(updateType);
        }
        void ISupportPropertyChanged.PropertyChanging() {
            ApplyPropertyChanging();
        }
        #endregion
        #region ITreeMapItem
        /// <summary>
        /// The getter returns CalcTotalValue instead of the stored Value; the setter writes the
        /// stored value just like the public property.
        /// </summary>
        double IHierarchicalItem.Value { get { return behavior.CalcTotalValue(); } set { behavior.Value = value; } }
        object IHierarchicalItem.Label { get { return behavior.Label; } set { behavior.Label = value; } }
        IList<IHierarchicalItem> IHierarchicalItem.Children { get { return Children; } }
        object IGroupValueProvider.GroupValue { get { return behavior.GroupValue; } }
        object IHierarchicalItem.DataSourceColor { get { return Color; } }
        /// <summary>
        /// Intentionally empty; child changes are already reported by the CollectionChanged
        /// handler.
        /// </summary>
        void IHierarchicalItem.NotifyChildrenUpdate() {
            
        }
        #endregion
        /// <summary>
        /// Clone factory that starts from a default item with value 0 and an empty label.
        /// </summary>
        protected override TreeMapElement CreateObjectForClone() {
            return new TreeMapItem();
        }
        /// <summary>
        /// The child collection receives the new owner before the base class processes the change.
        /// </summary>
        protected override void OnOwnerChanged(HierarchicalElement oldOwner, HierarchicalElement newOwner) {
            ((IOwnedElement)Children).Owner = newOwner;
            base.OnOwnerChanged(oldOwner, newOwner);
        }
        /// <summary>
        /// Merges the source style into the destination with no per-item style; TreeMapCustomItem
        /// overrides this to add its own leaf or group style.
        /// </summary>
        protected internal virtual void ApplyStyle(TreeMapItemLeafStyle destination, TreeMapItemLeafStyle source) {
            treeMapItemStyleMerger.Merge(destination, source);
        }
        /// <summary>
        /// Decides whether Tag is serialized from the raw tag held by the behavior.
        /// </summary>
        protected override bool XtraShouldSerializeTag() {
            return XtraShouldSerializeTag(behavior.Tag);
        }
        #region IXtraSupportDeserializeCollectionItem
        object IXtraSupportDeserializeCollectionItem.CreateCollectionItem(string propertyName, XtraItemEventArgs e) {
            // Creates the child instance from the serialized type information, looked up within
            // the tree map assembly and its public namespace.
            return XtraSerializingUtils.GetKnownContentPropertyInstance(e, SerializationUtils.TreeMapAssembly, SerializationUtils.PublicNamespace);
        }
        void IXtraSupportDeserializeCollectionItem.SetIndexCollectionItem(string propertyName, XtraSetItemIndexEventArgs e) {
            // Appends each deserialized child in arrival order; the cast throws
            // InvalidCastException if the value is not a TreeMapItem.
            Children.Add((TreeMapItem)e.Item.Value);
        }
        #endregion
        class TreeMapItemTypeConverter : TypeConverter {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                return destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) ||
                        base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                // Selecting the TreeMapCustomItem constructor for custom items makes
                // designer-generated code recreate the derived type instead of a plain
                // TreeMapItem.
                ConstructorInfo ci = value is TreeMapCustomItem ? typeof(TreeMapCustomItem).GetConstructor(Type.EmptyTypes) : typeof(TreeMapItem).GetConstructor(Type.EmptyTypes);
                if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
