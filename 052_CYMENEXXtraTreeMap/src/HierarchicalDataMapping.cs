/*
 * Describes how one nesting level of hierarchical data turns into items: which object type the
 * level applies to, and which members of that type supply the value, the label and the child
 * collection. Each public setter stores the new value only when it differs from the current one,
 * and then raises PropertyChanged with that property's name. The event can only be subscribed
 * through an INotifyPropertyChanged reference. The tree map and sunburst subclasses add no members
 * of their own. Each carries a type converter that describes an instance to designer code
 * generation as a call to its parameterless constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.Utils.Serializing;
namespace CYMENEX.XtraTreeMap {
    [DesignerSerializer("CYMENEX.XtraTreeMap.Design.TreeMapItemSerializer,CYMENEX.XtraTreeMap.Design, Culture=neutral", "Microsoft.DotNet.DesignTools.Serialization.CodeDomSerializer, Microsoft.DotNet.DesignTools.Server")]
    public class HierarchicalDataMapping : INotifyPropertyChanged
    {
        Type type;
        string valueDataMember;
        string labelDataMember;
        string childrenDataMember;
        /// <summary>
        /// Backing delegate for the explicitly implemented PropertyChanged event;
        /// NotifyPropertyChanged is its only raiser.
        /// </summary>
        event PropertyChangedEventHandler propertyChanged;
        [XtraSerializableProperty]
        [Category("Data")]
        [DefaultValue(null)]
        [Description("Gets or sets the data object type on the current nested level.")]
        public Type Type {
            get { return type; }
            set {
                // Comparison uses the Type equality operator, so assigning the type already stored
                // raises no notification.
                if(type != value) {
                    type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }
        [XtraSerializableProperty]
        [Category("Data")]
        [DefaultValue(null)]
        [Description("Gets or sets the name of the data member whose data are used to specify tree map or sunburst items’ values.")]
        public string ValueDataMember {
            get { return valueDataMember; }
            set {
                // String equality is ordinal and case-sensitive, so changing "Value" to "value"
                // notifies, and so does switching between null and an empty string.
                if(valueDataMember != value) {
                    valueDataMember = value;
                    NotifyPropertyChanged("ValueDataMember");
                }
            }
        }
        [XtraSerializableProperty]
        [Category("Data")]
        [DefaultValue(null)]
        [Description("Gets or sets the name of the data field whose values are used to specify the tree map or sunburst items’ labels.")]
        public string LabelDataMember {
            get { return labelDataMember; }
            set
            {
                if(labelDataMember != value) {
                    labelDataMember = value;
                    NotifyPropertyChanged("LabelDataMember");
                }
            }
        }
        [XtraSerializableProperty]
        [Category("Data")]
        [DefaultValue(null)]
        [Description("Gets or sets the name of the data field whose values are used to specify child items of current level tree map or sunburst items.")]
        public string ChildrenDataMember {
            get { return childrenDataMember; }
            set
            {
                if(childrenDataMember != value) {
                    childrenDataMember = value;
                    NotifyPropertyChanged("ChildrenDataMember");
                }
            }
        }
        /// <summary>
        /// Has no serialization attribute and its setter raises no notification; it defaults to the
        /// member name "Color".
        /// </summary>
        internal string ColorDataMember { get; set; } = "Color";
        #region INotifyPropertyChanged
        /// <summary>
        /// Explicit implementation: code must cast the mapping to INotifyPropertyChanged to add or
        /// remove handlers.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }
        void NotifyPropertyChanged(string propertyName) {
            // Skips raising the event when no handler is attached.
            if(propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        public override string ToString() {
            // Returns only the runtime type name, for example "SunburstHierarchicalDataMapping",
            // whatever the property values are.
            return string.Format("{0}", GetType().Name);
        }
    }
    [TypeConverter(typeof(TreeMapHierarchicalDataMapping.TreeMapHierarchicalDataMappingConverter))]
    public class TreeMapHierarchicalDataMapping : HierarchicalDataMapping
    {
        /// <summary>
        /// Lets designer serialization turn a mapping into an InstanceDescriptor; all other
        /// conversions go to the base TypeConverter.
        /// </summary>
        internal class TreeMapHierarchicalDataMappingConverter : TypeConverter {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                return destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) ||
                        base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
                    // Type.EmptyTypes selects the parameterless constructor, which the class gets
                    // implicitly because it declares none.
                    ConstructorInfo ci = typeof(TreeMapHierarchicalDataMapping).GetConstructor(Type.EmptyTypes);
                    // No arguments are passed and isComplete is false, so the designer serializer
                    // still has to emit the property values as separate assignments.
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
    /// <summary>
    /// The nested converter reuses the tree map converter's name, but it is a separate class that
    /// describes SunburstHierarchicalDataMapping instances.
    /// </summary>
    [TypeConverter(typeof(SunburstHierarchicalDataMapping.TreeMapHierarchicalDataMappingConverter))]
    public class SunburstHierarchicalDataMapping : HierarchicalDataMapping {
        internal class TreeMapHierarchicalDataMappingConverter : TypeConverter {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                return destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) ||
                        base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
                    ConstructorInfo ci = typeof(SunburstHierarchicalDataMapping).GetConstructor(Type.EmptyTypes);
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
