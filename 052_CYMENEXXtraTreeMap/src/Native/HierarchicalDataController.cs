/*
 * Builds tree map and sunburst item hierarchies from bound list data. A behavior object holds the
 * data source and type-keyed mappings. Its UpdateData clears the root items and passes the source
 * list to a data controller. The controller binds the list and creates one item for each row whose
 * exact runtime type has a mapping, reading value, label and color through that mapping's columns.
 * It then recurses into each row's non-empty children list. Column lookups are cached per row type
 * for one rebuild, and list or mapping changes trigger a full rebuild from the root.
 */
using CYMENEX;
using System;
using System.Collections;
using CYMENEX.Data;
using System.ComponentModel;
using System.Collections.Generic;
using CYMENEX.Data.Helpers;
using CYMENEX.TreeMap;
namespace CYMENEX.XtraTreeMap.Native {
    /// <summary>
    /// Generic loader shared by the tree map and sunburst controllers; subclasses supply item
    /// construction and access to child collections. It is its own data client and has no unbound
    /// columns.
    /// </summary>
    public abstract class HierarchicalDataController<T> :ListSourceDataController, IDataControllerData where T :class, IOwnedElement, IHierarchicalItem, new() {
        private readonly ISupportUpdateHierarchicalData behavior;
        /// <summary>
        /// Row type of the last bound list; lets OnListSourceChanged skip column repopulation when
        /// consecutive lists hold the same type.
        /// </summary>
        Type previousDataType;
        public HierarchicalDataController(ISupportUpdateHierarchicalData behavior)
            : base() {
            this.behavior = behavior;
            DataClient = this;
        }
        UnboundColumnInfoCollection IDataControllerData.GetUnboundColumns() {
            return null;
        }
        object IDataControllerData.GetUnboundData(int row, DataColumnInfo col, object value) {
            return null;
        }
        void IDataControllerData.SetUnboundData(int row, DataColumnInfo col, object value) {
        }
        protected abstract T CreateItem(double value, object labelObject, object sourceObject, int groupIndex, object color, IOwnedElement ownedCollection);
        protected abstract HierarchicalItemCollectionBase<T> GetChildren(T item);
        void LoadItems(HierarchicalItemCollectionBase<T> items, HierarchicalDataMapping[] mappings, int level, Dictionary<Type, ColumnInfos> columns) {
            // Children are collected first and loaded after the loop because UpdateData rebinds
            // ListSource; recursing mid-loop would switch the list whose rows are still being
            // read.
            Dictionary<T, IList> childDataSources = null;
            // Depth counter: root lists arrive with 0 and load at 1, their children at 2, and so
            // on.
            level++;
            int rowCount = ListSourceRowCount;
            for (int i = 0; i < rowCount; i++) {
                object rowObject = Helper.GetRow(i, null, false);
                DataColumnInfo valueColumn, labelColumn, colorColumn, childrenColumn;
                // Rows that are null, or whose exact type has no mapping, are skipped; a subclass
                // of a mapped type does not match.
                if (rowObject != null && GetColumns(columns, GetMappingByType(rowObject.GetType(), mappings), out valueColumn, out labelColumn, out colorColumn, out childrenColumn)) {
                    double value = Convert.ToDouble(valueColumn != null ? Helper.GetRowValue(i, valueColumn, null, false) : null, System.Globalization.CultureInfo.InvariantCulture);
                    object label = labelColumn != null ? Helper.GetRowValue(i, labelColumn, null, false) : null;
                    object color = colorColumn != null ? Helper.GetRowValue(i, colorColumn, null, false) : null;
                    // groupIndex is the row's position in the current list, not in the whole tree.
                    T item = CreateItem(value, label, rowObject, i, color, items);
                    items.AddInternal(item);
                    if (childrenColumn != null) {
                        object childDataSourceObject = Helper.GetRowValueDetail(i, childrenColumn);
                        IList childDataSource = MasterDetailHelper.GetDataSource(childDataSourceObject);
                        // Empty or unresolved child lists are never bound, which keeps
                        // OnListSourceChanged from reading the first row of an empty list.
                        if (childDataSource != null && childDataSource.Count > 0) {
                            if (childDataSources == null)
                                childDataSources = new Dictionary<T, IList>();
                            childDataSources.Add(item, childDataSource);
                        }
                    }
                }
            }
            if (childDataSources != null)
                foreach (KeyValuePair<T, IList> childDataSource in childDataSources)
                    UpdateData(childDataSource.Value, GetChildren(childDataSource.Key), mappings, level, columns);
        }
        /// <summary>
        /// Resolves the four columns for a mapping: from the controller's columns the first time a
        /// mapped type is seen, and from the cache afterwards. The cache is shared across all
        /// levels of one rebuild, so later lists of the same type reuse the columns found first.
        /// Returns false, with all outputs null, only when no mapping exists.
        /// </summary>
        bool GetColumns(Dictionary<Type, ColumnInfos> columnsCache, HierarchicalDataMapping mapping, out DataColumnInfo valueColumn, out DataColumnInfo labelColumn, out DataColumnInfo colorColumn, out DataColumnInfo childrenColumn) {
            if (mapping == null) {
                valueColumn = null;
                labelColumn = null;
                childrenColumn = null;
                colorColumn = null;
                return false;
            }
            ColumnInfos columnInfos;
            if (!columnsCache.TryGetValue(mapping.Type, out columnInfos)) {
                valueColumn = GetColumnInfo(mapping.ValueDataMember);
                labelColumn = GetColumnInfo(mapping.LabelDataMember);
                childrenColumn = GetColumnInfo(mapping.ChildrenDataMember);
                colorColumn = GetColumnInfo(mapping.ColorDataMember);
                columnsCache.Add(mapping.Type, new ColumnInfos(valueColumn, labelColumn, colorColumn, childrenColumn));
            }
            else {
                valueColumn = columnInfos.ValueColumn;
                labelColumn = columnInfos.LabelColumn;
                colorColumn = columnInfos.ColorColumn;
                childrenColumn = columnInfos.ChildrenColumn;
            }
            return true;
        }
        DataColumnInfo GetColumnInfo(string dataMember) {
            // Tries ordinary columns first and falls back to detail columns.
            DataColumnInfo childrenColumn = Columns[dataMember];
            if (childrenColumn != null)
                return childrenColumn;
            return DetailColumns[dataMember];
        }
        HierarchicalDataMapping GetMappingByType(Type type, HierarchicalDataMapping[] mappings) {
            for (int i = 0; i < mappings.Length; i++) {
                if (type == mappings[i].Type)
                    return mappings[i];
            }
            return null;
        }
        protected override void OnListSourceChanged() {
            // Reads the first row, so the bound list must be non-empty, which both callers of
            // UpdateData ensure. Base column handling reruns only when the row type changes:
            // parents of type A followed by children of type B reruns it, but a second list of B
            // does not.
            Type rowType = ListSource[0].GetType();
            if (previousDataType == rowType)
                return;
            previousDataType = rowType;
            base.OnListSourceChanged();
        }
        protected override void OnBindingListChanged(ListChangedEventArgs e) {
            base.OnBindingListChanged(e);
            // After the base handles the list change, the behavior rebuilds the whole hierarchy
            // from the root.
            behavior.UpdateData();
        }
        public void UpdateData(IList listSource, HierarchicalItemCollectionBase<T> items, HierarchicalDataMapping[] mappings, int level, Dictionary<Type, ColumnInfos> columns) {
            // The previous list is unsubscribed before rebinding, so only the list bound last
            // raises change notifications here.
            if (ListSource != null) {
                UnsubscribeListChanged(Helper.NotificationProvider, ListSource);
            }
            ListSource = listSource;
            if (listSource != null) {
                SubscribeListChanged(Helper.NotificationProvider, listSource);
            }
            LoadItems(items, mappings, level, columns);
        }
    }
    public class TreeMapHierarchicalDataController :HierarchicalDataController<TreeMapItem> {
        public TreeMapHierarchicalDataController(ISupportUpdateHierarchicalData behavior)
            : base(behavior) {
        }
        protected override TreeMapItem CreateItem(double value, object labelObject, object sourceObject, int groupIndex, object color, IOwnedElement ownedCollection) {
            // The item's owner is copied from the collection receiving it; the row object is
            // passed in two argument slots and the row index is not passed.
            return new TreeMapItem(value, labelObject, sourceObject, sourceObject, color, -1) { Owner = ownedCollection.Owner };
        }
        protected override HierarchicalItemCollectionBase<TreeMapItem> GetChildren(TreeMapItem item) {
            return item.Children;
        }
    }
    public class SunburstHierarchicalDataController : HierarchicalDataController<SunburstItem> {
        public SunburstHierarchicalDataController(ISupportUpdateHierarchicalData behavior)
            : base(behavior) {
        }
        protected override SunburstItem CreateItem(double value, object labelObject, object sourceObject, int groupIndex, object color, IOwnedElement ownedCollection) {
            // Sunburst items keep the row index as their group index and take the owner of the
            // receiving collection.
            return new SunburstItem(value, labelObject, sourceObject, groupIndex, color) { Owner = ownedCollection.Owner };
        }
        protected override HierarchicalItemCollectionBase<SunburstItem> GetChildren(SunburstItem item) {
            return item.Children;
        }
    }
    public abstract class HierarchicalDataAdapterBehavior<TItem, TMapping> :ISupportUpdateHierarchicalData where TItem :class, IOwnedElement, IHierarchicalItem, new() where TMapping :HierarchicalDataMapping {
        readonly IItemsHolder<TItem> dataAdapter;
        readonly DataMappingCollection<TMapping> mappings;
        readonly HierarchicalDataController<TItem> dataController;
        /// <summary>
        /// MasterDetailHelper turns this object into the root list; setting a different value
        /// notifies the adapter before the change and then rebuilds.
        /// </summary>
        object dataSource;
        public object DataSource {
            get { return dataSource; }
            set {
                if (dataSource != value) {
                    dataAdapter.PropertyChanging();
                    dataSource = value;
                    UpdateData();
                }
            }
        }
        public DataMappingCollection<TMapping> Mappings {
            get { return mappings; }
        }
        public HierarchicalDataAdapterBehavior(IItemsHolder<TItem> dataAdapter) {
            this.dataAdapter = dataAdapter;
            // The controller receives this behavior so that its list-change notifications can call
            // back into UpdateData.
            dataController = CreateDataController(this);
            mappings = CreateMappings();
            // Any change to the mapping collection triggers a full rebuild.
            mappings.CollectionChanged += (s, e) => UpdateData();
        }
        protected abstract HierarchicalDataController<TItem> CreateDataController(ISupportUpdateHierarchicalData behavior);
        protected abstract DataMappingCollection<TMapping> CreateMappings();
        void UpdateDataCore(object dataSource, HierarchicalItemCollectionBase<TItem> items, int level) {
            // Root items are cleared every time, so a null or empty source leaves the adapter with
            // no items.
            items.Clear();
            IList listSource = MasterDetailHelper.GetDataSource(dataSource);
            if (listSource != null && listSource.Count > 0) {
                // Each rebuild copies the mappings to an array and uses a fresh column cache, so
                // it sees one consistent set of mappings and resolves its columns anew.
                dataController.UpdateData(listSource, items, mappings.ToArray(), level, new Dictionary<Type, ColumnInfos>());
            }
        }
        public void UpdateData() {
            UpdateDataCore(dataSource, dataAdapter.Items, 0);
            // The adapter is told of a data change even when nothing was loaded.
            dataAdapter.PropertyChanged(UpdateType.Data);
        }
        public bool ShouldSerializeMappings() {
            return mappings.Count > 0;
        }
        public void ResetMappings() {
            mappings.Clear();
        }
        public void Assign(HierarchicalDataAdapterBehavior<TItem, TMapping> behavior) {
            mappings.Clear();
            // Replaces this behavior's mappings with the other behavior's entries.
            mappings.AddRange(behavior.mappings);
        }
        public int GetGroupIndex(object groupValue) {
            // Only a boxed int is accepted: 3 gives 3, while 3L or "3" gives -1.
            if (!(groupValue is int))
                return -1;
            return (int)groupValue;
        }
        public void Dispose() {
            // Disposes the data controller owned by this behavior.
            dataController.Dispose();
        }
    }
    public class TreeMapHierarchicalDataAdapterBehavior : HierarchicalDataAdapterBehavior<TreeMapItem, TreeMapHierarchicalDataMapping> {
        public TreeMapHierarchicalDataAdapterBehavior(IItemsHolder<TreeMapItem> dataAdapter)
            : base(dataAdapter) {
        }
        protected override HierarchicalDataController<TreeMapItem> CreateDataController(ISupportUpdateHierarchicalData behavior) {
            return new TreeMapHierarchicalDataController(behavior);
        }
        protected override DataMappingCollection<TreeMapHierarchicalDataMapping> CreateMappings() {
            return new TreeMapDataMappingCollection();
        }
    }
    public class SunburstHierarchicalDataAdapterBehavior :HierarchicalDataAdapterBehavior<SunburstItem, SunburstHierarchicalDataMapping> {
        public SunburstHierarchicalDataAdapterBehavior(IItemsHolder<SunburstItem> dataAdapter)
            : base(dataAdapter) {
        }
        protected override HierarchicalDataController<SunburstItem> CreateDataController(ISupportUpdateHierarchicalData behavior) {
            return new SunburstHierarchicalDataController(behavior);
        }
        protected override DataMappingCollection<SunburstHierarchicalDataMapping> CreateMappings() {
            return new SunburstDataMappingCollection();
        }
    }
}
