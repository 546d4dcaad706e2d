/*
 * Serves as a data adapter whose tree map items are listed by hand instead of being produced from
 * a data source. Items exposes the base InnerItems collection as a TreeMapItemCollection. During
 * layout deserialization, each item is created from its serialized type and appended to that
 * collection.
 */
using System;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraTreeMap.Native;
namespace CYMENEX.XtraTreeMap {
    public class TreeMapItemStorage : TreeMapDataAdapterBase, IXtraSupportDeserializeCollectionItem
    {
        [TypeConverter(typeof(CollectionTypeConverter))]
        [Description("Returns the collection of tree map items contained in this storage.")]
        [XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
        [Editor("CYMENEX.XtraTreeMap.Design.TreeMapItemCollectionEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeMapItemCollection Items 
        {
            // The cast assumes that InnerItems is a TreeMapItemCollection; any other collection
            // type throws InvalidCastException.
            get { return (TreeMapItemCollection)InnerItems; }
        }
        object IXtraSupportDeserializeCollectionItem.CreateCollectionItem(string propertyName, XtraItemEventArgs e) {
            return XtraSerializingUtils.GetKnownContentPropertyInstance(e, SerializationUtils.TreeMapAssembly, SerializationUtils.PublicNamespace);
        }
        void IXtraSupportDeserializeCollectionItem.SetIndexCollectionItem(string propertyName, XtraSetItemIndexEventArgs e) {
            // Items are appended in the order the deserializer delivers them; the cast fails if
            // the value is not a TreeMapItem.
            Items.Add((TreeMapItem)e.Item.Value);
        }
        protected override TreeMapElement CreateObject() {
            // Factory used by the base class to produce a new, empty storage.
            return new TreeMapItemStorage();
        }
    }
}
