/*
 * Keeps the scheduler's appointment dependencies in an in-memory collection and mirrors changes
 * into a bound data source through the base class's SourceObjectManager. The constructor hooks the
 * collection's events: adds and removes first ask the owning SchedulerDataStorage for permission,
 * then ProcessNewItem and ProcessOldItem attach or detach per-item handlers and push rows to or
 * from the source unless UnboundMode is set. Property edits on an item are saved to its source row
 * and then reported to the owning storage. A change to either mapping object sets
 * MappingsAreChanged, and the Items getter calls ReloadData whenever that flag is set. Many
 * interface members are empty, return fixed values, or ignore their subscribers.
 */
namespace CYMENEX.XtraScheduler {
    #region Using...
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing.Design;
    using System.Linq;
    using System.Windows.Forms;
    using CYMENEX.Data.Filtering;
    using CYMENEX.Data.Native;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Xml;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraScheduler.Internal;
    using CYMENEX.XtraScheduler.Internal.Implementations;
    using CYMENEX.XtraScheduler.Native;
    #endregion
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Editor("CYMENEX.XtraScheduler.Design.DependencyDataStorageTypeEditor,CYMENEX.XtraScheduler.Design", typeof(UITypeEditor))]
    public class AppointmentDependencyDataStorage : ItemDataStorage<AppointmentDependency>, IAppointmentDependencyStorage, IInternalAppointmentDependencyStorage {
		/// <summary>
		/// Owning scheduler storage; it receives every Raise…/On… notification and gets final say
		/// on inserts, deletes and edits.
		/// </summary>
		readonly SchedulerDataStorage storage;
		/// <summary>
		/// Created once in the constructor; public members read it through the Items property, so a
		/// pending mapping change is handled before the collection is used.
		/// </summary>
		readonly AppointmentDependencyCollection items;
		/// <summary>
		/// Returned by IBatchUpdateable.BatchUpdateHelper; the BeginUpdate, EndUpdate and
		/// CancelUpdate members of that interface are empty here.
		/// </summary>
		readonly BatchUpdateHelper dummyUpdateHelper;
		object dataSource;
		/// <summary>
		/// Starts as "" to match the DefaultValue("") on DataMember.
		/// </summary>
		string dataMember = ""; 
		/// <summary>
		/// filterCriteria and filterString are kept in step by the Filter and FilterCriteria
		/// setters.
		/// </summary>
		CriteriaOperator filterCriteria;
		string filterString = ""; 
		/// <summary>
		/// Created lazily on first FilterHelper access and then cached.
		/// </summary>
		SchedulerFilterHelper filterHelper;
        /// <summary>
        /// Handlers are attached to the collection before the mapping objects exist, and AutoReload
        /// starts true to match its DefaultValue attribute.
        /// </summary>
        public AppointmentDependencyDataStorage(SchedulerDataStorage storage) {
            this.storage = storage;
            // The scheduler storage is handed to the collection, which later reads
            // Storage.AppointmentDependencies from it to build its XML converter.
            items = new AppointmentDependencyItemCollection(storage);
            Items.CollectionChanging += OnItemsCollectionChanging;
            Items.CollectionChanged += OnItemsCollectionChanged;
            Items.ListChanged += OnItemsChanged;
            Items.BeforeClear += OnItemsBeforeClear;
            Items.AfterRemove += OnItemsAfterRemove;
            this.Mappings = new AppointmentDependencyMappingInfo2(this);
            // Mappings and CustomFieldMappings share one handler, so a change to either marks the
            // mappings as changed.
            Mappings.Changed += OnMappingsChanged;
            this.CustomFieldMappings = new AppointmentDependencyCustomFieldMappingCollection();
            CustomFieldMappings.CollectionChanged += OnMappingsChanged;
            this.dummyUpdateHelper = new BatchUpdateHelper(new DummyBatchUpdateHandler());
            this.AppointmentDependencyFactory = new AppointmentDependencyFactory2();
            this.AutoReload = true;
        }
		#region Public Properties
		[Browsable(false)]
		public AppointmentDependencyCollection Items {
			// Every member that goes through Items (Count, the indexer, Add, Remove, Clear, the
			// XML methods) can trigger ReloadData here first.
			get {
				if(MappingsAreChanged)
					ReloadData();
				return items;
			}
		}
		[Category("Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets an object that specifies bindings established between persistent properties of the appointment dependencies maintained by the current storage and appropriate fields in the data source.")]
		public AppointmentDependencyMappingInfo Mappings { get; private set; }
		[Category("Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Provides access to the collection of objects specifying how the custom properties of an appointment dependency map to the corresponding data fields.")]
		[Editor(typeof(CYMENEX.Utils.Design.DXCollectionEditorBase), typeof(UITypeEditor))]
		public AppointmentDependencyCustomFieldMappingCollection CustomFieldMappings { get; private set; }
		[DefaultValue(null)]
		[DXCategory("Data")]
		[Description("Gets or sets the object used as the data source to store appointment dependencies.")]
		[AttributeProvider(typeof(IListSource))]
		public object DataSource {
			get { return dataSource; }
			set {
				// Reference comparison on object, so assigning the same source again sends no
				// notification.
				if(dataSource == value)
					return;
				dataSource = value;
				// Tells the source manager the bound source changed, passing true;
				// OnMappingsChanged passes false for mapping changes.
				SourceObjectManager.NotifySourceChanged(true);
			}
		}
		[DefaultValue("")]
		[DXCategory("Data")]
		[Description("Gets or sets the data source member which supplies data to the storage.")]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
		public string DataMember {
			get { return dataMember; }
			set {
				// String comparison, so assigning an equal member name is ignored.
				if(dataMember == value)
					return;
				dataMember = value;
				SourceObjectManager.NotifySourceChanged(true);
			}
		}
		[Browsable(false)]
		public SchedulerDataStorage Storage { get { return storage; } }
		[DefaultValue(true)]
		[DXCategory("Behavior")]
		[Description("Gets or sets whether dependencies are automatically fetched from the data source when it is modified.")]
		public bool AutoReload { get; set; }
        [Browsable(false)]
		public int Count { get { return Items.Count; } }
		[DefaultValue("")]
		[DXCategory("Data")]
		[Description("Gets or set an expression used as a criteria to filter dependencies in the storage.")]
		public string Filter {
			get { return filterString; }
			set {
				if(filterString == value)
					return;
				// Parsing happens before either field is written, so if Parse throws the old
				// filter string and criteria stay as they were.
				this.filterCriteria = CriteriaOperator.Parse(value);
				filterString = value;
                // The owning storage is told the dependencies were loaded so it can apply the new
                // filter.
                Storage.OnAppointmentDependenciesLoaded();
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CriteriaOperator FilterCriteria {
			get { return filterCriteria; }
			set {
				// Reference comparison: an equal criteria built separately still counts as a
				// change and triggers the notification.
				if(Object.ReferenceEquals(filterCriteria, value))
					return;
				// A null criteria is stored as an empty filter string; otherwise the string is the
				// criteria's ToString.
				filterString = Object.ReferenceEquals(value, null) ? "" : value.ToString();
				filterCriteria = value;
				Storage.OnAppointmentDependenciesLoaded();
			}
		}
		[Browsable(false)]
		public bool IsDisposed { get; private set; }
		#endregion
        internal IAppointmentDependencyFactory AppointmentDependencyFactory { get; set; }
        /// <summary>
        /// Both IsUpdateLocked members always report false; this storage never holds an update
        /// lock.
        /// </summary>
        bool IPersistentObjectStorage<AppointmentDependency>.IsUpdateLocked {
            get { return false; }
        }
        bool IBatchUpdateable.IsUpdateLocked {
            get { return false; }
        }
        BatchUpdateHelper IBatchUpdateable.BatchUpdateHelper {
            get { return dummyUpdateHelper; }
        }
        #region IPersistentObjectStorage<AppointmentDependency> Members
        MappingInfoBase<AppointmentDependency> IPersistentObjectStorage<AppointmentDependency>.Mappings {
            get { return Mappings; }
            // The setter discards its value, so the mapping objects built in the constructor
            // cannot be replaced through the interface.
            set { }
        }
        CustomFieldMappingCollectionBase<AppointmentDependency> IPersistentObjectStorage<AppointmentDependency>.CustomFieldMappings {
            get { return CustomFieldMappings; }
            set { }
        }
        NotificationCollection<AppointmentDependency> IPersistentObjectStorage<AppointmentDependency>.Items {
            get { return Items; }
        }
        ISchedulerStorageBase IPersistentObjectStorage<AppointmentDependency>.Storage {
            get { return Storage; }
        }
        #endregion
        #region IInternalAppointmentDependencyStorage Members
        IAppointmentDependencyFactory IInternalAppointmentDependencyStorage.DependencyFactory {
            get { return AppointmentDependencyFactory; }
        }
        #endregion
        #region IInternalPersistentObjectStorage<AppointmentDependency> Members
        MappingCollection IInternalPersistentObjectStorage<AppointmentDependency>.ActualMappings {
            // In unbound mode the source manager's unbound mappings are returned instead of the
            // bound ones.
            get { return !UnboundMode ? base.SourceObjectManager.ActualMappings : base.SourceObjectManager.UnboundActualMappings; }
        }
        CYMENEX.XtraScheduler.Data.ISchedulerUnboundDataKeeper IInternalPersistentObjectStorage<AppointmentDependency>.UnboundDataKeeper {
            // No unbound data keeper and no data manager are provided; both members return null.
            get { return null; }
        }
        CYMENEX.XtraScheduler.Data.DataManager<AppointmentDependency> IInternalPersistentObjectStorage<AppointmentDependency>.DataManager {
            get { return null; }
        }
        ISchedulerStorageBase IInternalPersistentObjectStorage<AppointmentDependency>.Storage {
            get { return Storage; }
        }
        SchedulerFilterHelper IInternalPersistentObjectStorage<AppointmentDependency>.FilterHelper {
            // The mapping set is chosen from UnboundMode at the first call only; the cached helper
            // is reused afterwards even if the mode changes.
            get { return filterHelper ?? (filterHelper = new DataStorageFilterHelper(UnboundMode ? base.SourceObjectManager.UnboundActualMappings : base.SourceObjectManager.ActualMappings)); }
        }
        bool IInternalPersistentObjectStorage<AppointmentDependency>.IsDisposed {
            get { return IsDisposed; }
        }
        bool IInternalPersistentObjectStorage<AppointmentDependency>.IsLoading {
            get { return false; }
        }
		/// <summary>
		/// Raised from OnItemsCollectionChanged for every collection change, ahead of the cleared
		/// notification; subscribers reach it through the explicit interface event below.
		/// </summary>
		private event CollectionChangedEventHandler<AppointmentDependency> BeforeItemsChanged;
        #region Explicit Subscriptions
        event CollectionChangedEventHandler<AppointmentDependency> IInternalPersistentObjectStorage<AppointmentDependency>.BeforeItemsChanged {
            add { this.BeforeItemsChanged += value; }
            remove { this.BeforeItemsChanged -= value; }
        }
        /// <summary>
        /// This event and all the explicit events below accept add and remove but keep no handler,
        /// so nothing subscribed through them is ever called.
        /// </summary>
        event EventHandler IInternalAppointmentDependencyStorage.UIChanged {
            add { }
            remove { }
        }
        event EventHandler IInternalPersistentObjectStorage<AppointmentDependency>.MappingsChanged {
            add { }
            remove { }
        }
        event EventHandler IInternalPersistentObjectStorage<AppointmentDependency>.FilterChanged {
            add { }
            remove { }
        }
        event CancelListChangedEventHandler IInternalPersistentObjectStorage<AppointmentDependency>.AutoReloading {
            add { }
            remove { }
        }
        event PersistentObjectStorageReloadEventHandler IInternalPersistentObjectStorage<AppointmentDependency>.Reload {
            add { }
            remove { }
        }
        event EventHandler IInternalPersistentObjectStorage<AppointmentDependency>.ObjectCollectionCleared {
            add { }
            remove { }
        }
        event EventHandler IInternalPersistentObjectStorage<AppointmentDependency>.ObjectCollectionLoaded {
            add { }
            remove { }
        }
        event PersistentObjectCancelEventHandler IInternalPersistentObjectStorage<AppointmentDependency>.ObjectInserting {
            add { }
            remove { }
        }
        event PersistentObjectEventHandler IInternalPersistentObjectStorage<AppointmentDependency>.ObjectInserted {
            add { }
            remove { }
        }
        event PersistentObjectCancelEventHandler IInternalPersistentObjectStorage<AppointmentDependency>.ObjectDeleting {
            add { }
            remove { }
        }
        event PersistentObjectEventHandler IInternalPersistentObjectStorage<AppointmentDependency>.ObjectDeleted {
            add { }
            remove { }
        }
        event PersistentObjectStateChangingEventHandler IInternalPersistentObjectStorage<AppointmentDependency>.InternalObjectChanging {
            add { }
            remove { }
        }
        event PersistentObjectCancelEventHandler IInternalPersistentObjectStorage<AppointmentDependency>.ObjectChanging {
            add { }
            remove { }
        }
        event PersistentObjectEventHandler IInternalPersistentObjectStorage<AppointmentDependency>.ObjectChanged {
            add { }
            remove { }
        }
        event EventHandler IInternalPersistentObjectStorage<AppointmentDependency>.BeforeDisposeAllObjects {
            add { }
            remove { }
        }
        #endregion
		#endregion
		#region Public Indexers
        /// <summary>
        /// Read-only; reads through Items, so it can trigger a reload first.
        /// </summary>
        public AppointmentDependency this[int index] { get { return Items[index]; } }
		#endregion
		#region Public Methods
		public int Add(AppointmentDependency dependency) {
            return Items.Add(dependency);
		}
		/// <summary>
		/// The factory builds the dependency and it is added through Add; the created object is
		/// returned and the index from Add is dropped.
		/// </summary>
		public AppointmentDependency Add(object parentId, object dependentId) {
            AppointmentDependency dependency = CreateAppointmentDependency(parentId, dependentId);
			Add(dependency);
			return dependency;
		}
		public AppointmentDependency Add(object parentId, object dependentId, AppointmentDependencyType type) {
            AppointmentDependency dependency = CreateAppointmentDependency(parentId, dependentId, type);
			Add(dependency);
			return dependency;
		}
        public void AddRange(AppointmentDependency[] dependencies) {
            // Capacity becomes the larger of the current capacity and the array length, e.g.
            // capacity 4 and 10 new items gives 10 before the range is added.
            Items.Capacity = Math.Max(Items.Capacity, dependencies.Length);
            Items.AddRange(dependencies);
        }
        public void AddRange(IEnumerable<AppointmentDependency> dependencies) {
            // Only an ICollection reveals its count up front, so other sequences are added without
            // presizing.
            ICollection collection = dependencies as ICollection;
            if (collection != null)
                Items.Capacity = Math.Max(Items.Capacity, collection.Count);
            // Each dependency goes through Items.Add on its own, raising the add events once per
            // item.
            foreach (AppointmentDependency dependency in dependencies)
                Items.Add(dependency);
        }
		public void Remove(AppointmentDependency dependency) {
			Items.Remove(dependency);
		}
		public void Clear() {
			Items.Clear();
		}
		/// <summary>
		/// Builds a dependency through the current factory without adding it to the storage.
		/// </summary>
		public AppointmentDependency CreateAppointmentDependency(object parentId, object dependentId) {
            return AppointmentDependencyFactory.CreateAppointmentDependency(parentId, dependentId);
		}
		public AppointmentDependency CreateAppointmentDependency(object parentId, object dependentId, AppointmentDependencyType type) {
            return AppointmentDependencyFactory.CreateAppointmentDependency(parentId, dependentId, type);
		}
        public override void ReloadData() {
            base.ReloadData();
        }
        #endregion
        /// <summary>
        /// After the base is disposed, the mapping handlers are detached; Clear then runs
        /// OnItemsBeforeClear, which disposes every item before IsDisposed is set.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if(disposing) {
                Mappings.Changed -= OnMappingsChanged;
                CustomFieldMappings.CollectionChanged -= OnMappingsChanged;
                Items.Clear();
                IsDisposed = true;
            }
        }
        #region Persistent
        public void LoadFromXml(string fileName) {
            Items.ReadXml(fileName);
        }
        public void LoadFromXml(System.IO.Stream stream) {
            Items.ReadXml(stream);
        }
        public void SaveToXml(string fileName) {
            Items.WriteXml(fileName);
        }
        public void SaveToXml(System.IO.Stream stream) {
            Items.WriteXml(stream);
        }
        public object GetObjectRow(AppointmentDependency obj) {
            // Assumes the object implements IPersistentObject; the row handle may be null when no
            // source row has been assigned.
            return ((IPersistentObject)obj).RowHandle;
        }
        public System.Collections.Specialized.StringCollection GetColumnNames() {
            System.Collections.Specialized.StringCollection results = new System.Collections.Specialized.StringCollection();
            // Column names come from the source manager's data fields, in its order.
            results.AddRange(SourceObjectManager.GetDataFields().Select(f => f.Name).ToArray());
            return results;
        }
        internal void CreateCustomFields(AppointmentDependency dependency) {
            // In unbound mode no custom fields are created.
            if(!UnboundMode)
                SourceObjectManager.CreateCustomFields(dependency);
        }
        internal override ISourceObjectManager<AppointmentDependency> CreateSourceObjectManager() {
            // The cast picks the IPersistentObjectStorage view of this storage as the manager's
            // owner.
            return new AppointmentDependencySourceObjectManager((IPersistentObjectStorage<AppointmentDependency>)this);
        }
        #endregion
        /// <summary>
        /// Replaces the factory used by the CreateAppointmentDependency and Add(parentId,
        /// dependentId) overloads.
        /// </summary>
        void IAppointmentDependencyStorage.SetAppointmentDependencyFactory(IAppointmentDependencyFactory factory) {
            AppointmentDependencyFactory = factory;
        }
        /// <summary>
        /// These validation, custom-field and base-mapping hooks and the batch update methods do
        /// nothing.
        /// </summary>
        void IPersistentObjectStorage<AppointmentDependency>.ValidateDataSource() { }
        void IPersistentObjectStorage<AppointmentDependency>.CreateCustomFields(AppointmentDependency obj) { }
        void IPersistentObjectStorage<AppointmentDependency>.AppendBaseMappings(MappingCollection target) { }
        void IBatchUpdateable.BeginUpdate() { }
        void IBatchUpdateable.EndUpdate() { }
        void IBatchUpdateable.CancelUpdate() { }
        /// <summary>
        /// Set by OnMappingsChanged and read by the Items getter to decide whether to reload.
        /// </summary>
        internal bool MappingsAreChanged { get; set; }
        /// <summary>
        /// The source is notified and a full storage load is queued on every mapping change; only
        /// the flag update is skipped when it is already set.
        /// </summary>
        void OnMappingsChanged(object sender, EventArgs e) {
            SourceObjectManager.NotifySourceChanged(false);
            Storage.EnqueueCompleteStorageLoad();
            if (MappingsAreChanged)
                return;
            MappingsAreChanged = true;
        }
        void OnItemsCollectionChanging(object sender, CollectionChangingEventArgs<AppointmentDependency> e) {
            // Nothing is asked of the storage during batch mode or while Ing-events are
            // suppressed, so the change goes ahead.
            if (SourceObjectManager.BatchMode || SourceObjectManager.SuppressIngEvent)
                return;
            // For an add or a remove the owning storage can veto: a false result cancels the
            // change; other actions are never cancelled here.
            if (e.Action == CollectionChangedAction.Add)
                e.Cancel = !Storage.RaiseAppointmentDependencyInserting(e.Element);
            if (e.Action == CollectionChangedAction.Remove)
                e.Cancel = !Storage.RaiseAppointmentDependencyDeleting(e.Element);
        }
        void OnItemsCollectionChanged(object sender, CollectionChangedEventArgs<AppointmentDependency> e) {
            // Internal subscribers hear of every collection change first; a Clear then also raises
            // the public collection-cleared notification.
            if (this.BeforeItemsChanged != null)
                this.BeforeItemsChanged(sender, e);
            if (e.Action == CollectionChangedAction.Clear)
                Storage.RaiseAppointmentDependencyCollectionCleared();
        }
        void OnItemsChanged(object sender, ListChangedEventArgs e) {
            ItemListChangedEventArgs eTyped = e as ItemListChangedEventArgs;
            AppointmentDependencyItem dependency;
            switch (e.ListChangedType) {
                case ListChangedType.ItemAdded:
                    // Plain ListChangedEventArgs carry no item, so such notifications are ignored.
                    if (eTyped == null)
                        break;
                    dependency = (AppointmentDependencyItem)eTyped.NewItem;
                    ProcessNewItem(dependency);
                    // In batch mode the item is still wired up and synced, but the inserted
                    // notification to the storage is skipped.
                    if (SourceObjectManager.BatchMode)
                        break;
                    Storage.OnAppointmentDependencyInserted(dependency);
                    break;
                case ListChangedType.ItemDeleted:
                    eTyped = e as ItemListChangedEventArgs;
                    if (eTyped == null)
                        break;
                    dependency = (AppointmentDependencyItem)eTyped.OldItem;
                    // The removed item is detached and its source row removed before the storage
                    // hears of the deletion.
                    ProcessOldItem(dependency);
                    if (SourceObjectManager.BatchMode)
                        break;
                    Storage.OnAppointmentDependencyDeleted(dependency);
                    break;
                // A replaced item is released and its successor wired up, with no notification to
                // the owning storage.
                case ListChangedType.ItemChanged:
                    eTyped = e as ItemListChangedEventArgs;
                    if (eTyped == null)
                        break;
                    ProcessOldItem((AppointmentDependencyItem)eTyped.OldItem);
                    ProcessNewItem((AppointmentDependencyItem)eTyped.NewItem);
                    break;
                case ListChangedType.Reset:
                    // After a reset every current item is processed again as new; its handlers
                    // are detached first, so it is subscribed once.
                    ProcessReset();
                    break;
            }
        }
        /// <summary>
        /// Attaches handlers, points the item back at this storage, then syncs it with the source
        /// unless UnboundMode is set.
        /// </summary>
        void ProcessNewItem(AppointmentDependencyItem dependency) {
            SubscribeEvents(dependency);
            dependency.AppointmentDependencyStorage = this;
            if (!UnboundMode) {
                bool added = false;
                // An item with no row handle gets a source object assigned and custom fields
                // created; one that already has a row handle skips both.
                if (dependency.RowHandle == null) {
                    added = SourceObjectManager.AssignSourceObject(dependency);
                    CreateCustomFields(dependency);
                }
                // When no source object was assigned, the item's row handle is added to the source
                // inside CollectionChangedLocker.Lock with an Add action; e.g. after a reset, an
                // item that kept its row handle goes straight here.
                if (!added)
                    SourceObjectManager.CollectionChangedLocker.Lock(o => SourceObjectManager.AddToSource(o), dependency.RowHandle, NotifyCollectionChangedAction.Add);
            }
        }
        void ProcessOldItem(AppointmentDependencyItem dependency) {
            UnsubscribeEvents(dependency);
            // Unbound items and items without a row handle have nothing to remove from the source.
            if (!UnboundMode && dependency.RowHandle != null)
                SourceObjectManager.CollectionChangedLocker.Lock(o => { SourceObjectManager.RemoveFromSource(o); }, dependency.RowHandle, NotifyCollectionChangedAction.Remove);
        }
        void ProcessReset() {
            // Items that already have a row handle are added to the source again through
            // ProcessNewItem.
            foreach (AppointmentDependencyItem dependency in Items) {
                UnsubscribeEvents(dependency);
                ProcessNewItem(dependency);
            }
        }
        /// <summary>
        /// Must stay paired with UnsubscribeEvents, which removes exactly these two handlers.
        /// </summary>
        void SubscribeEvents(AppointmentDependencyItem dependency) {
            dependency.StateChanging += OnAppointmentDependencyStateChanging;
            dependency.PropertyChanged += OnAppointmentDependencyPropertyChanged;
        }
        void UnsubscribeEvents(AppointmentDependencyItem dependency) {
            dependency.StateChanging -= OnAppointmentDependencyStateChanging;
            dependency.PropertyChanged -= OnAppointmentDependencyPropertyChanged;
        }
        void OnAppointmentDependencyStateChanging(object sender, PersistentObjectStateChangingEventArgs e) {
            // Only objects already in the Existing state are vetted, and not while Ing-events are
            // suppressed; a false answer from the storage cancels the property change.
            if (e.State != PersistentObjectState.Existing || SourceObjectManager.SuppressIngEvent)
                return;
            e.Cancel = !Storage.RaiseAppointmentDependencyChanging((AppointmentDependency)e.Object, e.PropertyName, e.OldValue, e.NewValue);
        }
        void OnAppointmentDependencyPropertyChanged(object sender, PropertyChangedEventArgs e) {
            AppointmentDependencyItem item = (AppointmentDependencyItem)sender;
            // The new value is saved to the source row before any change notification goes out.
            if (!UnboundMode)
                SourceObjectManager.SavePropertyValue(item, e.PropertyName);
            // The item-property and dependency-changed notifications to the owning storage run
            // inside LockReset and PropertyLocker.Lock.
            SourceObjectManager.LockReset(() => SourceObjectManager.PropertyLocker.Lock(
                    (AppointmentDependencyItem dependency, string propertyName) => {
                        Storage.RaiseItemPropertyChanged(dependency, e.PropertyName);
                        Storage.OnAppointmentDependencyChanged(dependency);
                    }, item, e.PropertyName, item, ""
                ));
        }
        void OnItemsBeforeClear(object sender, EventArgs e) {
            // Every item is disposed before the collection is emptied.
            Items.ForEach(res => res.Dispose());
        }
        /// <summary>
        /// A removed dependency is disposed as soon as it leaves the collection.
        /// </summary>
        void OnItemsAfterRemove(object sender, ItemListChangedEventArgs e) {
            ((AppointmentDependency)e.OldItem).Dispose();
        }
        #region IInternalAppointmentDependencyStorage
        bool IInternalAppointmentDependencyStorage.Contains(object id1, object id2) {
            // Looks a dependency up by the pair of ids, delegating to the collection.
            return Items.Contains(id1, id2);
        }
        AppointmentDependencyBaseCollection IInternalAppointmentDependencyStorage.GetAllDependenciesById(object id) {
            // Returns the dependencies the collection finds for the given id.
            return Items.GetAllDependenciesById(id);
        }
        #endregion
        #region IInternalPersistentObjectStorage<AppointmentDependency> Members
        /// <summary>
        /// These mapping, initialization, commit, load and rollback members do nothing here.
        /// </summary>
        void IInternalPersistentObjectStorage<AppointmentDependency>.AppendMappings(MappingCollection target){}
        void IInternalPersistentObjectStorage<AppointmentDependency>.AppendCustomMappings() {}
        void IInternalPersistentObjectStorage<AppointmentDependency>.AppendDefaultMappings(MappingCollection target){}
        void IInternalAppointmentDependencyStorage.AttachStorage(ISchedulerStorageBase storage) { }
        void IInternalPersistentObjectStorage<AppointmentDependency>.BeginInit() { }
        void IInternalPersistentObjectStorage<AppointmentDependency>.EndInit() { }
        void IInternalPersistentObjectStorage<AppointmentDependency>.CommitExistingObject(AppointmentDependency obj) {}
        void IInternalPersistentObjectStorage<AppointmentDependency>.CommitNewObject(AppointmentDependency obj) { }
        void IInternalPersistentObjectStorage<AppointmentDependency>.LoadObjects(bool keepNonPersistentInformation) {}
        /// <summary>
        /// The handler runs at once with no loading state around it, and
        /// keepNonPersistentInformation is ignored.
        /// </summary>
        void IInternalPersistentObjectStorage<AppointmentDependency>.LoadObjectsCore(bool keepNonPersistentInformation, LoadObjectsCoreHandler handler) {
            handler();
        }
        void IInternalPersistentObjectStorage<AppointmentDependency>.RaiseReload(bool keepNonPersistentInformation) {}
        void IInternalPersistentObjectStorage<AppointmentDependency>.RollbackExistingObject(AppointmentDependency obj) {}
        /// <summary>
        /// Performs no checks and adds nothing to the errors collection.
        /// </summary>
        void IInternalPersistentObjectStorage<AppointmentDependency>.ValidateDataSourceCore(System.Collections.Specialized.StringCollection errors, DataFieldInfoCollection fields, MappingCollection mappings) {}
        #endregion
    }
}
