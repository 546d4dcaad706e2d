/*
 * Builds TreeMap items from a flat data source. The public data-member properties all read and
 * write a FlatDataAdapterBehavior, which is given this adapter and a GroupController. The behavior
 * calls back through IFlatDataAdapter to create leaf and group items and to reach the item list
 * inherited from the base adapter. IGroupIndexProvider queries also go to the behavior.
 * GroupDataMemberCollection holds the grouping field names and can be built from one delimited
 * string.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.TreeMap;
using CYMENEX.TreeMap.Native;
using CYMENEX.Utils;

using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;
namespace CYMENEX.XtraTreeMap {

	public class TreeMapFlatDataAdapter : TreeMapDataAdapterBase, IFlatDataAdapter, IDataSourceProvider, IGroupIndexProvider {
		/// <summary>
		/// Holds all data-binding state; Assign copies it from another flat adapter's behavior.
		/// </summary>
		readonly FlatDataAdapterBehavior<TreeMapItem> behavior;
		/// <summary>
		/// Internal only. IFlatDataAdapter exposes it read-only, so it can be set only from inside
		/// this assembly.
		/// </summary>
		internal string ColorDataMember {
			get { return behavior.ColorDataMember; }
			set { behavior.ColorDataMember = value; }
		}
		[AttributeProvider(typeof(IListSource)), Category("Data"), DefaultValue(null)]
		[Description("Gets or sets the object that is the data source of the data adapter."), 
		XtraSerializableProperty(XtraSerializationVisibility.Referenced)]
		public object DataSource {
			get { return behavior.DataSource; }
			set { behavior.DataSource = value; }
		}
		[Category("Data"), Description("Specifies the name of an object in a data source providing data for a data adapter."),
		DefaultValue(""), Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral"), XtraSerializableProperty]
		public string DataMember {
			get { return behavior.DataMember; }
			set { behavior.DataMember = value; }
		}
		[Category("Data"), Description("Gets or sets the name of the data field whose values are used to automatically generate TreeMapItem.Value values."),
		DefaultValue(""), Editor("CYMENEX.XtraTreeMap.Design.DataMemberEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral"), XtraSerializableProperty]
		public string ValueDataMember {
			get { return behavior.ValueDataMember; }
			set { behavior.ValueDataMember = value; }
		}
		[Category("Data"), Description("Gets or sets the name of the data field whose values are used to automatically generate TreeMapItem.Label values."),
		DefaultValue(""), Editor("CYMENEX.XtraTreeMap.Design.DataMemberEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral"), XtraSerializableProperty]
		[TypeConverter("CYMENEX.XtraTreeMap.Design.MapColumnNameConverter,CYMENEX.XtraTreeMap.Design, Culture=neutral")]
		public string LabelDataMember {
			get { return behavior.LabelDataMember; }
			set { behavior.LabelDataMember = value; }
		}
		/// <summary>
		/// Hidden from designer code serialization. Its content is persisted by the Xtra
		/// serializer, and as a single string through GroupDataMembersSerializable.
		/// </summary>
		[Description("Gets or sets the names of data members of the data source used to group tree map items generated from the data source."), 
		XtraSerializableProperty(XtraSerializationVisibility.Content), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Editor("CYMENEX.XtraTreeMap.Design.StringCollectionEditor,CYMENEX.XtraTreeMap.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
		public GroupDataMemberCollection GroupDataMembers {
			get { return behavior.GroupDataMembers; }
		}
		/// <summary>
		/// Gives GroupDataMembers a string form for serialization. Both reading and writing go to
		/// the behavior, and an empty string is the default.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[NonTestableProperty]
		[XtraSerializableProperty]
		[DefaultValue("")]
		public string GroupDataMembersSerializable {
			get { return behavior.GroupDataMembersSerializable; }
			set { behavior.GroupDataMembersSerializable = value; }
		}
		public TreeMapFlatDataAdapter() : base() {
			// The same adapter instance is passed both to the behavior and to the GroupController
			// it uses.
			this.behavior = new FlatDataAdapterBehavior<TreeMapItem>(this, new GroupController(this));
		}
		string IFlatDataAdapter.ColorDataMember {
			get { return behavior.ColorDataMember; }
		}
		IList<IHierarchicalItem> IFlatDataAdapter.Items {
			get { return InnerItems; }
		}
		/// <summary>
		/// Leaf items carry the value, label, tag, color and source index from the data row. The
		/// fourth TreeMapItem argument is null here, whereas group items fill it with their label.
		/// </summary>
		IHierarchicalItem IFlatDataAdapter.CreateItem(double value, object labelObject, object tag, object color, int indexInSource) {
			return new TreeMapItem(value, labelObject, tag, null, color, indexInSource);
		}
		/// <summary>
		/// Group items get value 0.0 and no color, and the label returned by EditGroupLabel is
		/// passed in both label positions. For example, with an unchanged label "East", both
		/// arguments are "East".
		/// </summary>
		IHierarchicalItem IFlatDataAdapter.CreateGroupItem(int groupLevel, object labelObject, object tag, int indexInSource) {
			object label = EditGroupLabel(groupLevel, labelObject);
			return new TreeMapItem(0.0, label, tag, label, null, indexInSource);
		}
		/// <summary>
		/// Does nothing for this adapter.
		/// </summary>
		void IFlatDataAdapter.UpdateData() {
		}
		IEnumerable<string> IFlatDataAdapter.Groups { 
			get { return behavior.GroupDataMembers; }
		}
		int IGroupIndexProvider.GetGroupIndex(object groupValue) {
			return behavior.GetGroupIndex(groupValue);
		}
		protected override TreeMapElement CreateObject() {
			return new TreeMapFlatDataAdapter();
		}
		/// <summary>
		/// Hook for derived adapters to change a group's label per grouping level; the base returns
		/// the label unchanged.
		/// </summary>
		protected virtual object EditGroupLabel(int groupLevel, object labelObject) {
			return labelObject;
		}
		/// <summary>
		/// The base Assign replaces the items first. Behavior settings are copied only when the
		/// source is also a TreeMapFlatDataAdapter.
		/// </summary>
		public override void Assign(TreeMapElement obj) {
			base.Assign(obj);
			TreeMapFlatDataAdapter adapter = obj as TreeMapFlatDataAdapter;
			if(adapter != null)
				behavior.Assign(adapter.behavior);
		}
	}
	#region GroupDataMemberCollection
	public class GroupDataMemberCollection : TreeMapNotificationCollection<string> {
		internal GroupDataMemberCollection(string str) : base(str) { }
		public GroupDataMemberCollection() : base() { }
		/// <summary>
		/// Splits on the first character of separator only and trims each piece; empty pieces are
		/// kept. With separator ",", the string " Region , City" gives "Region" and "City", and
		/// "A,,B" gives "A", "" and "B". A null str or an empty separator throws.
		/// </summary>
		protected override void CreateCollection(string str, string separator) {
			str.Trim();
			string[] strings = str.Split(separator[0]);
			for(int i = 0; i < strings.Length; i++)
				InnerList.Add(strings[i].Trim());
		}
	}
	#endregion
}
