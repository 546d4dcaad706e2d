/*
 * Connects a tree map or sunburst control to a replaceable data adapter and keeps ownership in
 * step. Setting DataAdapter detaches the old adapter by clearing its owner and unsubscribing from
 * DataAdapterChanged. It then attaches the new one, giving it this controller's Owner and
 * subscribing, and reports a data update. Ownership goes to the adapter itself when it implements
 * IOwnedElement, and otherwise to each of its items.
 */
using CYMENEX;
using System.Collections.Generic;
using CYMENEX.TreeMap;
namespace CYMENEX.XtraTreeMap.Native {
    public abstract class DataController :HierarchicalElement {
        public DataController(HierarchicalElement treeMap)
            : base(treeMap) {
        }
        /// <summary>
        /// Items of the current adapter, or null when there is no adapter or it has no items, so
        /// callers check for null before enumerating.
        /// </summary>
        public abstract IEnumerable<IHierarchicalItem> Items { get; }
        void SetOwnerForItems(HierarchicalElement owner) {
            foreach (IHierarchicalItem item in Items) {
                IOwnedElement ownedItem = item as IOwnedElement;
                if (ownedItem != null)
                    ownedItem.Owner = owner;
            }
        }
        /// <summary>
        /// Adapters that don't own their items need the owner applied again after a change, since
        /// the item set may be new. A null sender skips this step but still triggers the data
        /// update.
        /// </summary>
        protected void OnDataAdapterDataChanged(object sender, DataAdapterChangedEventArgs e) {
            if (sender != null && !(sender is IOwnedElement) && Items != null)
                SetOwnerForItems(Owner);
            ProcessChanged(UpdateType.Data);
        }
        /// <summary>
        /// An owned adapter takes the owner itself; only when the adapter is not IOwnedElement are
        /// its items given the owner one by one. Passing null as owner detaches them.
        /// </summary>
        protected void ChangeAdapterOwner(IOwnedElement ownedElement, HierarchicalElement owner) {
            if (ownedElement != null)
                ownedElement.Owner = owner;
            else if (Items != null)
                SetOwnerForItems(owner);
        }
    }
    public class TreeMapDataController : DataController {
        ITreeMapDataAdapter dataAdapter;
        public ITreeMapDataAdapter DataAdapter {
            get { return dataAdapter; }
            set {
                // Assigning the same adapter again does nothing, so no duplicate event
                // subscription or update occurs.
                if (dataAdapter != value) {
                    if (dataAdapter != null)
                        UnregisterDataAdapter(dataAdapter);
                    dataAdapter = value;
                    // Register ignores null, so clearing the adapter only unregisters the old one
                    // and reports the change.
                    RegisterDataAdapter(dataAdapter);
                    ProcessChanged(UpdateType.Data);
                }
            }
        }
        public override IEnumerable<IHierarchicalItem> Items {
            get {
                if (dataAdapter == null || dataAdapter.Items == null)
                    return null;
                return dataAdapter.Items;
            }
        }
        public TreeMapDataController(HierarchicalElement treeMap)
            : base(treeMap) {
        }
        void RegisterDataAdapter(ITreeMapDataAdapter adapter) {
            if (adapter != null) {
                ChangeAdapterOwner(adapter as IOwnedElement, Owner);
                adapter.DataAdapterChanged += OnDataAdapterDataChanged;
            }
        }
        void UnregisterDataAdapter(ITreeMapDataAdapter adapter) {
            ChangeAdapterOwner(adapter as IOwnedElement, null);
            adapter.DataAdapterChanged -= OnDataAdapterDataChanged;
        }
        protected override HierarchicalElement CreateObjectForCloneCore() {
            // Clones start with a null owner.
            return new TreeMapDataController(null);
        }
        /// <summary>
        /// Follows the ShouldSerialize/Reset naming pattern: only a non-null adapter is persisted.
        /// </summary>
        public bool ShouldSerializeDataAdapter() {
            return dataAdapter != null;
        }
        public void ResetDataAdapter() {
            dataAdapter = null;
        }
    }
    public class SunburstDataController :DataController {
        ISunburstDataAdapter dataAdapter;
        /// <summary>
        /// Same detach/attach sequence as TreeMapDataController, typed for sunburst adapters.
        /// </summary>
        public ISunburstDataAdapter DataAdapter {
            get { return dataAdapter; }
            set {
                if (dataAdapter != value) {
                    if (dataAdapter != null)
                        UnregisterDataAdapter(dataAdapter);
                    dataAdapter = value;
                    RegisterDataAdapter(dataAdapter);
                    ProcessChanged(UpdateType.Data);
                }
            }
        }
        public override IEnumerable<IHierarchicalItem> Items {
            get {
                if (dataAdapter == null || dataAdapter.Items == null)
                    return null;
                return dataAdapter.Items;
            }
        }
        public SunburstDataController(HierarchicalElement treeMap)
            : base(treeMap) {
        }
        void RegisterDataAdapter(ISunburstDataAdapter adapter) {
            if (adapter != null) {
                ChangeAdapterOwner(adapter as IOwnedElement, Owner);
                adapter.DataAdapterChanged += OnDataAdapterDataChanged;
            }
        }
        void UnregisterDataAdapter(ISunburstDataAdapter adapter) {
            ChangeAdapterOwner(adapter as IOwnedElement, null);
            adapter.DataAdapterChanged -= OnDataAdapterDataChanged;
        }
        protected override HierarchicalElement CreateObjectForCloneCore() {
            return new SunburstDataController(null);
        }
    }
}
