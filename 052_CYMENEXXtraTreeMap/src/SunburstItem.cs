/*
 * Represents a sunburst item that holds a value, a label, a tag and child items. Storage and
 * totals are delegated to a HierarchicalItemBehavior, which receives the item's own child
 * collection. Any change to that collection reports a data update through ProcessChanged. A
 * per-item style is created on first access and merged with default and chart styles. Public
 * properties expose the stored value and label, while the IHierarchicalItem view reports the total
 * value that the behavior calculates.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.TreeMap;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.Utils.Serializing;
namespace CYMENEX.XtraTreeMap {
    public class SunburstItem : SunburstElement, ISunburstItem, ISupportPropertyChanged, IGroupValueProvider
    {
        /// <summary>
        /// One static merger is shared by every sunburst item.
        /// </summary>
        static readonly TreeMapCustomItemStyleMerger merger = new TreeMapCustomItemStyleMerger();
        /// <summary>
        /// Remains null until Style is read, which lets ApplyStyle tell whether the item has its
        /// own style.
        /// </summary>
        SunburstItemStyle style;
        readonly HierarchicalItemBehavior behavior;
        internal object Color { get { return behavior.Color; } }
        [Browsable(false)]
        [XtraSerializableProperty]
        [NonTestableProperty]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TypeNameSerializable { get { return behavior.TypeNameSerializable; } }
        [XtraSerializableProperty]
        [DefaultValue(null)]
        [TypeConverter(typeof(StringConverter))]
        [Description("Gets or sets the object that contains data related to a sunburst item.\n\nSecurity note: Deserializing layout settings from untrusted resources may create security issues. Serializable System.Object properties that contain custom type values are not (de)serialized automatically. Review the following help topic for information on how to (de)serialize custom type values: Safe Deserialization.")]
        public object Tag {
            get { return behavior.Tag; }
            set { behavior.Tag = value; }
        }
        [XtraSerializableProperty]
        [DefaultValue("")]
        [Description("Gets or sets the sunburst item’s label.")]
        public string Label {
            // A null label reads as an empty string; a label that is not a string, such as the
            // number 5 taken from data, reads as "5".
            get { return behavior.Label == null ? String.Empty : behavior.Label.ToString(); }
            set { behavior.Label = value; }
        }
        [XtraSerializableProperty]
        [DefaultValue(0d)]
        [Description("Gets or sets the sunburst item’s value.")]
        public double Value {
            get { return behavior.Value; }
            set { behavior.Value = value; }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
        [Editor("CYMENEX.XtraTreeMap.Design.SunburstItemCollectionEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
        [Description("Returns the current item’s collection of child items.")]
        [TypeConverter(typeof(CollectionTypeConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SunburstItemCollection Children { get { return (SunburstItemCollection)behavior.Children; } }        
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Returns the sunburst item’s style settings.")]
        public SunburstItemStyle Style
        {
            get
            {
                if(style == null)
                    style = ElementHelper.CreateTreeMapElement<SunburstItemStyle>(this);
                return style;
            }
        }
        /// <summary>
        /// True as soon as at least one child exists, whatever the child values are.
        /// </summary>
        public bool IsGroup { get { return behavior.Children.Count > 0; } }
        /// <summary>
        /// The CollectionChanged handler is attached before the behavior is built, so any later add
        /// or remove of a child raises ProcessChanged with UpdateType.Data.
        /// </summary>
        internal SunburstItem(double value, object label, object tag, object groupValue, object color = null) {
            SunburstItemCollection items = new SunburstItemCollection();
            items.CollectionChanged += (s, e) => ProcessChanged(UpdateType.Data);
            behavior = new HierarchicalItemBehavior(this, items, value, label, tag, groupValue, color);
        }
        public SunburstItem(double value, string label) : this(value, label, null, null, null) { }
        /// <summary>
        /// Creates an item with value 0, an empty label, and no tag, group value or color.
        /// </summary>
        public SunburstItem() : this(0.0, string.Empty, null, null, null) { }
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
        /// The interface getter returns CalcTotalValue, while the public Value property returns the
        /// stored value. Both setters write the stored value.
        /// </summary>
        double IHierarchicalItem.Value { get { return behavior.CalcTotalValue(); } set { behavior.Value = value; } }
        object IHierarchicalItem.Label { get { return behavior.Label; } set { behavior.Label = value; } }
        IList<IHierarchicalItem> IHierarchicalItem.Children { get { return Children; } }
        object IGroupValueProvider.GroupValue { get { return behavior.GroupValue; } }
        object IHierarchicalItem.DataSourceColor { get { return Color; } }
        /// <summary>
        /// Intentionally empty; child changes are already reported by the CollectionChanged handler
        /// set in the constructor.
        /// </summary>
        void IHierarchicalItem.NotifyChildrenUpdate() {
            
        }
        #endregion
        /// <summary>
        /// Clone factory that starts from a default item with value 0 and an empty label.
        /// </summary>
        protected override SunburstElement CreateObjectForClone() {
            return new SunburstItem();
        }
        /// <summary>
        /// The child collection gets the new owner before the base class handles the change, so the
        /// children follow their parent's owner.
        /// </summary>
        protected override void OnOwnerChanged(HierarchicalElement oldOwner, HierarchicalElement newOwner) {
            ((IOwnedElement)Children).Owner = newOwner;
            base.OnOwnerChanged(oldOwner, newOwner);
        }
        /// <summary>
        /// Reads the style field rather than the Style property, so the merge does not create a
        /// style. Without a per-item style, only the default and sunburst styles are merged.
        /// </summary>
        internal void ApplyStyle(SunburstItemStyle defaultStyle, SunburstItemStyle sunburstStyle) {
            if(style != null)
                merger.Merge(defaultStyle, sunburstStyle, style);
            else
                merger.Merge(defaultStyle, sunburstStyle);
        }
        class SunburstTypeConverter : TypeConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return destinationType ==
                        typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) ||
                        base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // The constructor is looked up for every destination type; an InstanceDescriptor
                // is returned only for that destination, and other types defer to the base
                // converter.
                ConstructorInfo ci = typeof(SunburstItem).GetConstructor(Type.EmptyTypes);
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
