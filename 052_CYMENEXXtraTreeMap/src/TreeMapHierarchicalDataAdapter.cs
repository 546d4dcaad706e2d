/*
 * Builds tree map items from a hierarchical data source. The object type of each level, and which
 * of its members supply values, labels and children, are described by the Mappings collection. The
 * adapter forwards data source access, mapping persistence, group index lookup, copying and
 * disposal to a behavior object. That behavior is created once in the constructor through an
 * overridable factory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Data;
using CYMENEX.DataVisualization;
using CYMENEX.TreeMap.Native;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.Utils.Serializing;
namespace CYMENEX.XtraTreeMap {
    [DefaultProperty("DataSource")]
    public class TreeMapHierarchicalDataAdapter : TreeMapDataAdapterBase, IGroupIndexProvider {
        /// <summary>
        /// Holds the data source, the mappings and group indexes, and is created once in the
        /// constructor.
        /// </summary>
        readonly TreeMapHierarchicalDataAdapterBehavior behavior;

        [AttributeProvider(typeof(IListSource))]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [Category("Data")]
        [DefaultValue(null)]
        [Description("Gets or sets the object that is the data source of the data adapter.")]
        public object DataSource {
            get { return behavior.DataSource; }
            set { behavior.DataSource = value; }
        }
        [XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
        [Editor("CYMENEX.XtraTreeMap.Design.TreeMapMappingEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
        [Description("Returns the collection of data object mappings to tree map items.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IList<TreeMapHierarchicalDataMapping> Mappings { get { return behavior.Mappings; } }
        /// <summary>
        /// ShouldSerializeMappings and ResetMappings follow the name-based pattern that designers
        /// use to decide whether Mappings is persisted and to reset it.
        /// </summary>
        bool ShouldSerializeMappings() { return behavior.ShouldSerializeMappings(); }
        void ResetMappings() { behavior.ResetMappings(); }
        public TreeMapHierarchicalDataAdapter() {
            // CreateBehavior is virtual and runs from the constructor, so an override executes
            // before a derived class's constructor body has initialized its fields.
            this.behavior = CreateBehavior();
        }
        int IGroupIndexProvider.GetGroupIndex(object groupValue) {
            return behavior.GetGroupIndex(groupValue);
        }
        protected virtual TreeMapHierarchicalDataAdapterBehavior CreateBehavior() {
            return new TreeMapHierarchicalDataAdapterBehavior(this);
        }
        protected override TreeMapElement CreateObject() {
            return new TreeMapHierarchicalDataAdapter();
        }
        /// <summary>
        /// Disposes the base part first, then the behavior.
        /// </summary>
        protected override void DisposeOverride() {
            base.DisposeOverride();
            behavior.Dispose();
        }
        /// <summary>
        /// The base state is always copied; the behavior state is copied only when the source is
        /// also a TreeMapHierarchicalDataAdapter.
        /// </summary>
        public override void Assign(TreeMapElement obj) {
            base.Assign(obj);
            TreeMapHierarchicalDataAdapter source = obj as TreeMapHierarchicalDataAdapter;
            if(source != null) 
                behavior.Assign(source.behavior);
        }
    }
}
