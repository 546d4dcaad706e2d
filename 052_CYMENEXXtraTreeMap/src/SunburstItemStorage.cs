/*
 * Holds sunburst items defined directly rather than generated from a data source, and exposes the
 * base adapter's item list as a typed collection. During deserialization each collection item is
 * first created from its serialized type, looked up in the treemap assembly's public namespace,
 * and then added to Items.
 */
using System.ComponentModel;
using CYMENEX.TreeMap;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    public class SunburstItemStorage : SunburstDataAdapterBase, IXtraSupportDeserializeCollectionItem {
        [Description("Returns the collection of sunburst items that the storage contains.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("CYMENEX.XtraTreeMap.Design.SunburstItemCollectionEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
        [TypeConverter(typeof(CollectionTypeConverter))]
        public SunburstItemCollection Items {
            // The cast requires InnerItems to be a SunburstItemCollection for this adapter.
            get { return (SunburstItemCollection)InnerItems; }
        }
        object IXtraSupportDeserializeCollectionItem.CreateCollectionItem(string propertyName, XtraItemEventArgs e) {
            return XtraSerializingUtils.GetKnownContentPropertyInstance(e, SerializationUtils.TreeMapAssembly, SerializationUtils.PublicNamespace);
        }
        void IXtraSupportDeserializeCollectionItem.SetIndexCollectionItem(string propertyName, XtraSetItemIndexEventArgs e) {
            // Items are appended rather than placed at an index, so they come back in the order
            // the deserializer delivers them. A value that is not a SunburstItem throws on the
            // cast.
            Items.Add((SunburstItem)e.Item.Value);
        }

        protected override SunburstElement CreateObject() {
            return new SunburstItemStorage();
        }
    }
}
