/*
 * Turns a flat data source into sunburst items, optionally grouped by a list of data member names.
 * All binding settings live in a FlatDataAdapterBehavior. The behavior drives generation through
 * the IFlatDataAdapter members, asking this adapter to create leaf and group items and reading the
 * target list from InnerItems. A group label passes through the virtual EditGroupLabel before its
 * group item is built. Assign copies the behavior's settings when cloning.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.TreeMap;
using CYMENEX.TreeMap.Native;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;

namespace CYMENEX.XtraTreeMap {
    public class SunburstFlatDataAdapter : SunburstDataAdapterBase, IFlatDataAdapter, IDataSourceProvider, IGroupIndexProvider {
        /// <summary>
        /// Created once in the constructor together with a GroupController bound to this adapter,
        /// and then shared by every property below.
        /// </summary>
        readonly FlatDataAdapterBehavior<SunburstItem> behavior;
        string IFlatDataAdapter.ColorDataMember { get { return behavior.ColorDataMember; } }
        /// <summary>
        /// The internal setter lets library code set the color member, which has no public property
        /// on this class.
        /// </summary>
        internal string ColorDataMember { get { return behavior.ColorDataMember; } set { behavior.ColorDataMember = value; } }
        [AttributeProvider(typeof(IListSource)), Category(CategoryName.Data), DefaultValue(null)]
        [Description("Gets or sets the object that is the data adapter’s data source.")]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public object DataSource { get { return behavior.DataSource; } set { behavior.DataSource = value; } }
        [Description("Specifies the data source object’s name that provides data for the data adapter.")]
        [Category(CategoryName.Data), DefaultValue("")]
        [Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [XtraSerializableProperty]
        public string DataMember { get { return behavior.DataMember; } set { behavior.DataMember = value; } }
        [Description("Gets or sets the name of the data field whose values are used to generate SunburstItem.Value values.")]
        [Category(CategoryName.Data), DefaultValue("")]
        [Editor("CYMENEX.XtraTreeMap.Design.DataMemberEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("CYMENEX.XtraTreeMap.Design.MapColumnNameConverter,CYMENEX.XtraTreeMap.Design, Culture=neutral")]
        [XtraSerializableProperty]
        public string ValueDataMember { get { return behavior.ValueDataMember; } set { behavior.ValueDataMember = value; } }
        [Description("Gets or sets the name of the data field whose values are used to automatically generate SunburstItem.Label values.")]
        [Category(CategoryName.Data), DefaultValue("")]
        [Editor("CYMENEX.XtraTreeMap.Design.DataMemberEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("CYMENEX.XtraTreeMap.Design.MapColumnNameConverter,CYMENEX.XtraTreeMap.Design, Culture=neutral")]
        [XtraSerializableProperty]
        public string LabelDataMember { get { return behavior.LabelDataMember; } set { behavior.LabelDataMember = value; } }
        [Description("Gets or sets the names of data source members used to group sunburst items generated from the data source.")]
        [Editor("CYMENEX.XtraTreeMap.Design.StringCollectionEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public GroupDataMemberCollection GroupDataMembers { get { return behavior.GroupDataMembers; } }
        /// <summary>
        /// String form of GroupDataMembers for the serializer, since the collection property itself
        /// is hidden from serialization.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [NonTestableProperty]
        [XtraSerializableProperty()]
        [DefaultValue("")]
        public string GroupDataMembersSerializable { get { return behavior.GroupDataMembersSerializable; } set { behavior.GroupDataMembersSerializable = value; } }
        public SunburstFlatDataAdapter()
            : base() {
            behavior = new FlatDataAdapterBehavior<SunburstItem>(this, new GroupController(this));
        }
        IList<IHierarchicalItem> IFlatDataAdapter.Items { get { return InnerItems; } }
        /// <summary>
        /// A leaf item takes its value, label, tag and color from the source row. The fourth
        /// constructor argument is null, and indexInSource is not used.
        /// </summary>
        IHierarchicalItem IFlatDataAdapter.CreateItem(double value, object labelObject, object tag, object color, int indexInSource) {
            return new SunburstItem(value, labelObject, tag, null, color);
        }
        /// <summary>
        /// A group item has value 0 and passes the edited label both as its label and as the fourth
        /// argument. For example, a level-0 group labelled "East" yields an item with value 0 and
        /// label "East" unless a subclass rewrites it.
        /// </summary>
        IHierarchicalItem IFlatDataAdapter.CreateGroupItem(int groupLevel, object labelObject, object tag, int indexInSource) {
            var newLabel = EditGroupLabel(groupLevel, labelObject);
            return new SunburstItem(0, newLabel, tag, newLabel, null);
        }

        void IFlatDataAdapter.UpdateData() {
            behavior.UpdateData();
        }
        /// <summary>
        /// Group member names are returned in their collection order.
        /// </summary>
        IEnumerable<string> IFlatDataAdapter.Groups { get { return behavior.GroupDataMembers; } }
        int IGroupIndexProvider.GetGroupIndex(object groupValue) {
            return behavior.GetGroupIndex(groupValue);
        }

        protected override SunburstElement CreateObject() {
            return new SunburstFlatDataAdapter();
        }
        /// <summary>
        /// A subclass can override this to change a group label per level; the default returns it
        /// unchanged.
        /// </summary>
        protected virtual object EditGroupLabel(int groupLevel, object labelObject) {
            return labelObject;
        }
        /// <summary>
        /// Behavior settings are copied only from another flat adapter; any other source
        /// contributes only base state.
        /// </summary>
        public override void Assign(SunburstElement obj) {
            base.Assign(obj);
            SunburstFlatDataAdapter source = obj as SunburstFlatDataAdapter;
            if(source != null)
                behavior.Assign(source.behavior);
        }
    }
}
