/*
 * Builds sunburst items from hierarchical data, using a list of mappings that say how data source
 * objects become items. The data source, the mappings and the group index lookup all go to a
 * SunburstHierarchicalDataAdapterBehavior created in the constructor. Mappings is serialized by
 * content, and the behavior decides both whether to write it and how to reset it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.TreeMap;
using CYMENEX.TreeMap.Native;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    public class SunburstHierarchicalDataAdapter : SunburstDataAdapterBase, IGroupIndexProvider {
        readonly SunburstHierarchicalDataAdapterBehavior behavior;
        [AttributeProvider(typeof(IListSource)), Category(CategoryName.Data), DefaultValue(null)]
        [Description("Gets or sets the object that is the data adapter’s data source.")]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public object DataSource { get { return behavior.DataSource; } set { behavior.DataSource = value; } }

        [Description("Returns the collection of mappings that specify how to convert data source objects to sunburst items.")]
        [Editor("CYMENEX.XtraTreeMap.Design.SunburstMappingEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
        public IList<SunburstHierarchicalDataMapping> Mappings {
            // The list is owned by the behavior, so changes made through it change the adapter's
            // mappings directly.
            get { return behavior.Mappings; }
        }
        bool ShouldSerializeMappings() {
            return behavior.ShouldSerializeMappings();
        }
        void ResetMappings() {
            behavior.ResetMappings();
        }

        public SunburstHierarchicalDataAdapter()
            : base() {
            behavior = new SunburstHierarchicalDataAdapterBehavior(this);
        }
        int IGroupIndexProvider.GetGroupIndex(object groupValue) {
            return behavior.GetGroupIndex(groupValue);
        }

        protected override SunburstElement CreateObject() {
            return new SunburstHierarchicalDataAdapter();
        }
        /// <summary>
        /// Behavior state is copied only from another hierarchical adapter; any other source
        /// contributes only base state.
        /// </summary>
        public override void Assign(SunburstElement obj) {
            base.Assign(obj);
            SunburstHierarchicalDataAdapter source = obj as SunburstHierarchicalDataAdapter;
            if(source != null)
                behavior.Assign(source.behavior);
        }
    }
}
