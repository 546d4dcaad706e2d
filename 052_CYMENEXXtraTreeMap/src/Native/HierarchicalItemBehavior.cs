/*
 * Holds the shared state of one hierarchical tree map item: value, label, tag, color, group value
 * and child list. Label and Value edits are reported to the owning item through its
 * PropertyChanging/PropertyChanged pair. During deserialization, child items are created from
 * known content types and appended to Children. CalcTotalValue gives an item its size, which is
 * its own positive value or else the sum of its children's values.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using CYMENEX.Data.Native;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.TreeMap;
using CYMENEX.TreeMap.Native;
using CYMENEX.Data;
namespace CYMENEX.XtraTreeMap.Native {
    public class HierarchicalItemBehavior : IGroupValueProvider, IXtraSupportDeserializeCollectionItem {
        readonly ISupportPropertyChanged item;
        readonly IList<IHierarchicalItem> children;
        /// <summary>
        /// childrenValue starts as NaN, which CalcTotalValue reads as "the children's sum has not
        /// been computed yet".
        /// </summary>
        double value, childrenValue = double.NaN;
        object label;
        readonly object groupValue;
        object tag;
        public IList<IHierarchicalItem> Children { get { return children; } }
        public string TypeNameSerializable { get { return item.GetType().Name; } }
        public object Tag {
            get { return tag; }
            set {
                if(value != tag)
                    tag = value;
            }
        }
        public object Label {
            get { return label; }
            set {
                item.PropertyChanging();
                label = value;
                item.PropertyChanged(UpdateType.Data);
            }
        }
        public double Value {
            get { return value; }
            set {
                // The changing/changed pair with UpdateType.Data is raised only when the new value
                // differs.
                if(this.value != value) {
                    item.PropertyChanging();
                    this.value = value;
                    item.PropertyChanged(UpdateType.Data);
                }
            }
        }
        /// <summary>
        /// An item counts as a group as soon as it has one child, and an empty list makes it a
        /// leaf.
        /// </summary>
        public bool IsGroup { get { return children.Count > 0; } }
        public object Color { get; }
        public HierarchicalItemBehavior(ISupportPropertyChanged item, IList<IHierarchicalItem> children, double value, object label, object tag, object groupValue, object color) {
            this.item = item;
            this.children = children;
            this.value = value;
            this.label = label;
            this.tag = tag;
            this.groupValue = groupValue;
            Color = color;
        }
        object IXtraSupportDeserializeCollectionItem.CreateCollectionItem(string propertyName, XtraItemEventArgs e) {
            return XtraSerializingUtils.GetKnownContentPropertyInstance(e, SerializationUtils.TreeMapAssembly, SerializationUtils.PublicNamespace);
        }
        void IXtraSupportDeserializeCollectionItem.SetIndexCollectionItem(string propertyName, XtraSetItemIndexEventArgs e) {
            // Each deserialized child is appended, so the list keeps the order in which the
            // serializer supplies items.
            children.Add((IHierarchicalItem)e.Item.Value);
        }
        /// <summary>
        /// Without an explicit group value, the owning item itself serves as the grouping key.
        /// </summary>
        public object GroupValue { get { return groupValue ?? item; } }
        /// <summary>
        /// A positive own value wins: Value 5 with children 2 and 3 returns 5. With Value 0 the
        /// direct children's Value fields are summed to 5, and that sum is stored in childrenValue
        /// and returned by later calls without summing again.
        /// </summary>
        public double CalcTotalValue() {
            if(Value > 0d || children.Count == 0) return Value;
            if(!double.IsNaN(childrenValue))
                return childrenValue;
            double total = 0d;
            foreach(IHierarchicalItem child in children) {
                total += child.Value;
            }
            childrenValue = total;
            return total;
        }
    }
}
