using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Data;
using System.IO;
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal.Implementations;
using System.Collections.Specialized;
using CYMENEX.XtraScheduler.Data;
using CYMENEX.XtraScheduler.Utils;
using CYMENEX.XtraEditors;
using CriteriaOperator = CYMENEX.Data.Filtering.CriteriaOperator;
using DXColor = System.Drawing.Color;
using System.Windows.Forms;
using System.Linq;

namespace CYMENEX.XtraScheduler {
	#region ResourceDataStorage
	/// <summary>
	/// Keeps the scheduler's resources in one collection and bridges it to an optional bound data
	/// source. It raises the owning storage's resource events and caches filtered, visible and
	/// tree-sorted views of the collection, dropping those views whenever anything that affects
	/// them changes.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter)), Editor("CYMENEX.XtraScheduler.Design.ResourceDataStorageTypeEditor,CYMENEX.XtraScheduler.Design", typeof(UITypeEditor))]
	public class ResourceDataStorage : ItemDataStorage<Resource>, IResourceStorage, IInternalResourceStorage, IPersistentObjectStorage<Resource>, IBatchUpdateable, IDisposable {
		#region Fields
		readonly SchedulerDataStorage storage;
		readonly ResourceCollection items;
		/// <summary>
		/// Starts as an empty string, while resourceTreeFilterString starts as null, so the two
		/// filter strings differ before anything is assigned.
		/// </summary>
		string dataMember = ""; 
		readonly BatchUpdateHelper dummyUpdateHelper;
		object dataSource;
		/// <summary>
		/// Kept in step with filterCriteria by both the Filter and FilterCriteria setters, so
		/// either one can be read back after the other is set.
		/// </summary>
		string filterString = "";
		CriteriaOperator filterCriteria = null;
		/// <summary>
		/// The second, tree-level criterion. It is applied only when a caller asks for the
		/// resources-tree filter, on top of filterCriteria.
		/// </summary>
		CriteriaOperator resourceTreeFilterCriteria = null;
		string resourceTreeFilterString = null;
		/// <summary>
		/// Built lazily by the FilterHelper getter and set back to null by ReloadData, so it is
		/// rebuilt against the mappings in force at the next access.
		/// </summary>
		SchedulerFilterHelper filterHelper = null;
		/// <summary>
		/// Holds the results of the Get*Resources methods under fixed keys. Every handler that
		/// changes items, properties, expansion, mappings, filters or sort columns clears it, so a
		/// stale view is never returned.
		/// </summary>
		private FilteredResourcesCache FilteredResourcesCache { get; } = new FilteredResourcesCache();
		readonly ResourcesTreeColumnInfos resourcesTreeSortedColumns;
		/// <summary>
		/// Relays changes in resourcesTreeSortedColumns to SortedColumnsListenerChanged, which
		/// drops the cache and tells the storage.
		/// </summary>
		NotificationCollectionChangedListener<ResourcesTreeColumnInfo> sortedColumnsListener = null;
		#endregion
		public ResourceDataStorage(SchedulerDataStorage storage) {
			this.storage = storage;
			// The collection is built before any handler is attached. Events raised while it is
			// being constructed are therefore not seen here.
			this.items = new ResourceCollection(storage);
			this.Items.CollectionChanging += new CollectionChangingEventHandler<Resource>(OnItemsCollectionChanging);
			this.Items.CollectionChanged += new CollectionChangedEventHandler<Resource>(OnItemsCollectionChanged);
			// ListChanged drives the per-item work: subscribing to each item, writing to the data
			// source and raising inserted and deleted notifications.
			this.Items.ListChanged += OnItemsChanged;
			this.Items.BeforeClear += new EventHandler(OnItemsBeforeClear);
			this.Items.AfterRemove += OnItemsAfterRemove;			
			// Mappings and MappingsInternal are the same object. Mappings is the public view, and
			// MappingsInternal gives access to ColorSavingType.
			this.Mappings = this.MappingsInternal = new ResourceMappingInfo2(this);
			this.Mappings.Changed += new EventHandler(OnMappingsChanged);
			this.CustomFieldMappings = new ResourceCustomFieldMappingCollection();
			this.CustomFieldMappings.CollectionChanged += new CollectionChangedEventHandler<MappingBase>(OnMappingsChanged);
			// The helper wraps a handler that does nothing, and the IBatchUpdateable begin and end
			// methods below are empty, so batch updates on this storage have no effect.
			this.dummyUpdateHelper = new BatchUpdateHelper(new DummyBatchUpdateHandler());
			this.ResourceFactory = new ResourceFactory2(this); 
			this.resourcesTreeSortedColumns = new ResourcesTreeColumnInfos();
			this.sortedColumnsListener = new NotificationCollectionChangedListener<ResourcesTreeColumnInfo>(this.resourcesTreeSortedColumns);
			this.sortedColumnsListener.Changed += SortedColumnsListenerChanged;
			// Matches the DefaultValue(true) attribute on AutoReload, so the designer does not
			// serialize the default.
			this.AutoReload = true;
		}
		#region Properties
		[Category("Data"),
		Description("Gets an object that allows the persistent properties of the resources maintained by the current storage to be bound to appropriate fields in the data source."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ResourceMappingInfo Mappings { get; private set; }
		[Category("Data"),
		Description("Provides access to the collection of objects, representing mappings of the resources’ custom properties to appropriate data fields."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor(typeof(DXCollectionEditorBase), typeof(UITypeEditor))]
		public ResourceCustomFieldMappingCollection CustomFieldMappings { get; private set; }
		[Browsable(false)]
		public ResourceCollection Items {
			get {
				// Any read of Items reloads the data first while mappings are marked as changed.
				// The indexer, Count, Add and every other member that goes through this property
				// can therefore trigger a reload.
				if (MappingsAreChanged) ReloadData();
				return items; 
			} 
		}
		[DefaultValue(DXColorSavingType.Auto)]
		[Description("Gets or sets a type of format to store the color information."), DXCategory(CategoryName.Behavior)]
		public DXColorSavingType ColorSaving {
			get { return MappingsInternal.ColorSavingType; }
			set { MappingsInternal.ColorSavingType = value; }
		}
		[DefaultValue(null), DXCategory(CategoryName.Data), Description("Gets or sets the object used as the data source to store resources."),
		AttributeProvider(typeof(IListSource))]
		public object DataSource {
			get { return dataSource; }
			set {
				// This is a reference comparison, so assigning the same source object again does
				// not cause a second source-changed notification.
				if (dataSource == value) return;
				dataSource = value;
				// Passes true, while OnMappingsChanged passes false for the same call.
				SourceObjectManager.NotifySourceChanged(true);
			}
		}
		[DefaultValue(""), DXCategory(CategoryName.Data), Description("Gets or sets the data source member which supplies data to the storage."),
		Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
		public string DataMember {
			get { return dataMember; }
			set {
				if (dataMember == value) return;
				dataMember = value;
				SourceObjectManager.NotifySourceChanged(true);
			}
		}
		[Browsable(false)]
		public SchedulerDataStorage Storage { get { return storage; } }
		[DefaultValue(true), DXCategory(CategoryName.Behavior), Description("Gets or sets whether resources are automatically fetched from the data source when it is modified.")]
		public bool AutoReload { get; set; }
		#endregion
		#region IResourceStorage  Members
		/// <summary>
		/// Goes through the Items getter, so indexing can trigger a pending reload. An index out of
		/// range fails in the collection.
		/// </summary>
		public Resource this[int index] { get { return Items[index]; } }		
		[Browsable(false)]
		public int Count {
			get { return Items.Count; }
		}
		#endregion
		[DefaultValue(""), DXCategory(CategoryName.Data), Description("Gets or set an expression used as a criteria to filter resources in the storage.")]
		public string Filter {
			get { return filterString; }
			set {
				if (filterString == value)
					return;
				FilteredResourcesCache.Clear();
				// The text is parsed before the fields are assigned. If parsing throws, both the
				// string and the criteria keep their old values, and only the cache has been
				// cleared.
				this.filterCriteria = CriteriaOperator.Parse(value);
				this.filterString = value;
				// Passes false, while the tree-filter setters pass true, so the storage can tell a
				// main-filter change from a tree-filter change.
				Storage.OnResourcesLoaded(false);
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CriteriaOperator FilterCriteria {
			get { return filterCriteria; }
			set {
				if (filterCriteria == value) return;
				FilteredResourcesCache.Clear();
				// Setting null stores an empty string, so Filter never returns null after
				// FilterCriteria is cleared.
				filterString = value.ReferenceEqualsNull() ? "" : value.ToString();
				this.filterCriteria = value;
				Storage.OnResourcesLoaded(false);
			}
		}
		internal CriteriaOperator ResourceTreeFilterCriteria {
			get { return resourceTreeFilterCriteria; }
			set {
				// A change is skipped only when the criteria compare equal. Each accepted change
				// refreshes the string form and notifies the storage with true.
				if (resourceTreeFilterCriteria == value)
					return;
				FilteredResourcesCache.Clear();
				resourceTreeFilterString = value.ReferenceEqualsNull() ? "" : value.ToString();
				this.resourceTreeFilterCriteria = value;
				Storage.OnResourcesLoaded(true);
			}
		}
		[Browsable(false)]
		public bool IsDisposed { get; private set; }
		#region IResourceStorageBase  Members
		/// <summary>
		/// The interface setter ignores the value. Mappings can be replaced only through the class
		/// itself.
		/// </summary>
		MappingInfoBase<Resource> IPersistentObjectStorage<Resource>.Mappings {
			get { return Mappings; }
			set { }
		}
		CustomFieldMappingCollectionBase<Resource> IPersistentObjectStorage<Resource>.CustomFieldMappings {
			get { return CustomFieldMappings; }
			set { }
		}
		NotificationCollection<Resource> IPersistentObjectStorage<Resource>.Items { get { return Items; } }
		/// <summary>
		/// Converts in both directions. A stored Auto reads back as VSNetColor, and writing
		/// VSNetColor stores ArgbColor, so a round trip through this interface does not keep Auto.
		/// </summary>
		ColorSavingType IResourceStorageBase.ColorSaving {
			get { return ConvertColorSaving(ColorSaving); }
			set { ColorSaving = ConvertColorSaving(value); }
		}
		ISchedulerStorageBase IPersistentObjectStorage<Resource>.Storage { get { return storage; } }
		ISchedulerStorageBase IInternalPersistentObjectStorage<Resource>.Storage {
			get { return storage; }
		}
		/// <summary>
		/// Updates are never reported as locked, in line with the empty BeginUpdate and EndUpdate
		/// below.
		/// </summary>
		bool IPersistentObjectStorage<Resource>.IsUpdateLocked { get { return false; } }
		bool IBatchUpdateable.IsUpdateLocked { get { return false; } }
		BatchUpdateHelper IBatchUpdateable.BatchUpdateHelper { get { return this.dummyUpdateHelper; } }
		#endregion
		#region IInternalResourceStorage  Members
		ResourcesTreeColumnInfos IInternalResourceStorage.ResourcesTreeSortedColumns { get { return this.resourcesTreeSortedColumns; } }
		/// <summary>
		/// Toggles caching in FilteredResourcesCache.
		/// </summary>
		internal bool EnableCache {
			get { return FilteredResourcesCache.Enabled; }
			set { FilteredResourcesCache.Enabled = value; }
		}
		string IInternalResourceStorage.ResourcesTreeFilter {
			get { return ResourcesTreeFilter; }
			set { ResourcesTreeFilter = value; }
		}
		internal ResourceMappingInfo2 MappingsInternal { get; private set; }
		IResourceFactory IInternalResourceStorage.ResourceFactory { get { return ResourceFactory; } }
		internal IResourceFactory ResourceFactory { get; set; }
		MappingCollection IInternalPersistentObjectStorage<Resource>.ActualMappings {
			// In unbound mode the unbound mapping set is used instead of the one derived from the
			// data source.
			get { return UnboundMode ? SourceObjectManager.UnboundActualMappings : SourceObjectManager.ActualMappings; }
		}
		SchedulerFilterHelper IInternalPersistentObjectStorage<Resource>.FilterHelper {
			get {
				// Created once and then reused until ReloadData sets the field to null. It uses
				// whichever mapping set matches UnboundMode at the moment it is created.
				return filterHelper ?? (filterHelper = new DataStorageFilterHelper(UnboundMode ? this.SourceObjectManager.UnboundActualMappings : this.SourceObjectManager.ActualMappings));
			}
		}
		/// <summary>
		/// This storage supplies no unbound-data keeper and no data manager, so callers through
		/// this interface receive null.
		/// </summary>
		ISchedulerUnboundDataKeeper IInternalPersistentObjectStorage<Resource>.UnboundDataKeeper { get { return null; } }
		DataManager<Resource> IInternalPersistentObjectStorage<Resource>.DataManager { get { return null; } }
		bool IInternalPersistentObjectStorage<Resource>.IsLoading { get { return false; } }
		/// <summary>
		/// Set by OnMappingsChanged. While it is true, every read of Items calls ReloadData.
		/// </summary>
		internal bool MappingsAreChanged { get; set; }
		internal string ResourcesTreeFilter {
			get { return resourceTreeFilterString; }
			set {
				if (resourceTreeFilterString == value)
					return;
				FilteredResourcesCache.Clear();
				// The same parse-then-assign order as Filter, but it notifies the storage with
				// true because this is the tree filter.
				this.resourceTreeFilterCriteria = CriteriaOperator.Parse(value);
				this.resourceTreeFilterString = value;
				Storage.OnResourcesLoaded(true);
			}
		}
		/// <summary>
		/// Raised at the start of OnItemsCollectionChanged, before the cache is cleared and before
		/// any reset notification.
		/// </summary>
		private event CollectionChangedEventHandler<Resource> BeforeItemsChanged;
		event CollectionChangedEventHandler<Resource> IInternalPersistentObjectStorage<Resource>.BeforeItemsChanged {
			add { BeforeItemsChanged += value; }
			remove { BeforeItemsChanged -= value; }
		}
		// NO OP members
		event PersistentObjectEventHandler IInternalResourceStorage.ResourceVisibilityChanged {
			add { }
			remove { }
		}
		event EventHandler IInternalResourceStorage.SortedColumnsChanged {
			add { }
			remove { }
		}
		event EventHandler IInternalPersistentObjectStorage<Resource>.MappingsChanged {
			add { }
			remove { }
		}
		event EventHandler IInternalPersistentObjectStorage<Resource>.FilterChanged {
			add { }
			remove { }
		}
		event CancelListChangedEventHandler IInternalPersistentObjectStorage<Resource>.AutoReloading {
			add { }
			remove { }
		}
		event PersistentObjectStorageReloadEventHandler IInternalPersistentObjectStorage<Resource>.Reload {
			add { }
			remove { }
		}
		event EventHandler IInternalPersistentObjectStorage<Resource>.ObjectCollectionCleared {
			add { }
			remove { }
		}
		event EventHandler IInternalPersistentObjectStorage<Resource>.ObjectCollectionLoaded {
			add { }
			remove { }
		}
		event PersistentObjectCancelEventHandler IInternalPersistentObjectStorage<Resource>.ObjectInserting {
			add { }
			remove { }
		}
		event PersistentObjectEventHandler IInternalPersistentObjectStorage<Resource>.ObjectInserted {
			add { }
			remove { }
		}
		event PersistentObjectCancelEventHandler IInternalPersistentObjectStorage<Resource>.ObjectDeleting {
			add { }
			remove { }
		}
		event PersistentObjectEventHandler IInternalPersistentObjectStorage<Resource>.ObjectDeleted {
			add { }
			remove { }
		}
		event PersistentObjectStateChangingEventHandler IInternalPersistentObjectStorage<Resource>.InternalObjectChanging {
			add { }
			remove { }
		}
		event PersistentObjectCancelEventHandler IInternalPersistentObjectStorage<Resource>.ObjectChanging {
			add { }
			remove { }
		}
		event PersistentObjectEventHandler IInternalPersistentObjectStorage<Resource>.ObjectChanged {
			add { }
			remove { }
		}
		event EventHandler IInternalPersistentObjectStorage<Resource>.BeforeDisposeAllObjects {
			add { }
			remove { }
		}
		#endregion
		#region Public methods
		/// <summary>
		/// Every Add overload goes through Items, so the collection-changing handler below can veto
		/// it through the storage's inserting event.
		/// </summary>
		public int Add(Resource resource) {
			return Items.Add(resource);
		}
		/// <summary>
		/// The resource is created through ResourceFactory and then added. The created instance is
		/// returned, not the collection index.
		/// </summary>
		public Resource Add(object id) {
			Resource resource = CreateResource(id);
			Add(resource);
			return resource;
		}
		public Resource Add(object id, string caption) {
			Resource resource = CreateResource(id, caption);
			Add(resource);
			return resource;
		}
		public Resource Add(object id, string caption, Color color) {
			Resource resource = CreateResource(id, caption, color);
			Add(resource);
			return resource;
		}
		public void AddRange(Resource[] resources) {
			// Capacity becomes the larger of the current capacity and the incoming length. For
			// example, a current capacity of 4 and 10 new resources gives 10.
			Items.Capacity = Math.Max(Items.Capacity, resources.Length);
			Items.AddRange(resources);
		}
		/// <summary>
		/// Capacity is reserved only when the sequence is an ICollection. Items are then added one
		/// at a time, so each addition raises its own change events.
		/// </summary>
		public void AddRange(IEnumerable<Resource> resources) {
			ICollection collection = resources as ICollection;
			if (collection != null)
				Items.Capacity = Math.Max(Items.Capacity, collection.Count);
			foreach (Resource resource in resources)
				Items.Add(resource);
		}
		public void Clear() {
			// Clearing first raises BeforeClear, whose handler disposes every resource in the
			// collection.
			Items.Clear();
		}
		public bool Contains(Resource resource) {
			return Items.Contains(resource);
		}
		public void Remove(Resource resource) {
			Items.Remove(resource);
		}
		/// <summary>
		/// base.Dispose runs before the handlers are detached. Items.Clear then disposes each
		/// resource through OnItemsBeforeClear, and IsDisposed is set only at the end.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (disposing) {
				this.Mappings.Changed -= new EventHandler(OnMappingsChanged);
				this.CustomFieldMappings.CollectionChanged -= new CollectionChangedEventHandler<MappingBase>(OnMappingsChanged);
				this.sortedColumnsListener.Changed -= SortedColumnsListenerChanged;
				this.Items.Clear();
				this.IsDisposed = true;
			}
		}
		public Resource CreateResource(object id) {
			// The factory result is cast to ResourceItem. A factory set through SetResourceFactory
			// must return that type, or this line throws InvalidCastException.
			ResourceItem resource = (ResourceItem)ResourceFactory.CreateResource();
			resource.SetId(id);
			return resource;
		}
		public Resource CreateResource(object id, string caption) {
			ResourceItem resource = (ResourceItem)ResourceFactory.CreateResource();
			resource.SetId(id);
			resource.Caption = caption;
			return resource;
		}
		public Resource CreateResource(object id, string caption, Color color) {
			ResourceItem resource = (ResourceItem)ResourceFactory.CreateResource();
			resource.SetId(id);
			resource.Caption = caption;
			resource.Color = color;
			return resource;
		}
		/// <summary>
		/// The lookup goes through Items, so a pending mapping reload happens first.
		/// </summary>
		public Resource GetResourceById(object resourceId) {
			return Items.GetResourceById(resourceId);
		}
		public void LoadFromXml(string fileName) {
			// The XML load and save overloads all use the Items getter, so they also trigger a
			// pending reload.
			Items.ReadXml(fileName);
		}
		public void LoadFromXml(Stream stream) {
			Items.ReadXml(stream);
		}
		public void SaveToXml(string fileName) {
			Items.WriteXml(fileName);
		}
		public void SaveToXml(Stream stream) {
			Items.WriteXml(stream);
		}
		public override void ReloadData(){
			// The filter helper is dropped before the base reload, so the next FilterHelper read
			// uses the mappings the reload has just set up.
			this.filterHelper = null;
			base.ReloadData();
		}
		public object GetObjectRow(Resource obj) {
			// Reads the row handle through the IPersistentObject interface. It is null for a
			// resource with no source row yet.
			return ((IPersistentObject)obj).RowHandle;
		}
		public StringCollection GetColumnNames() {
			StringCollection result = new StringCollection();
			// Lists the name of each data field the source object manager reports for the current
			// source.
			result.AddRange(SourceObjectManager.GetDataFields().Select(f => f.Name).ToArray());
			return result;
		}
		#endregion
		#region IInternalResourceStorage.GetVisibleFilteredResources 
		/// <summary>
		/// Sorts all items into a tree, keeps the expanded ones, and then applies both filters and
		/// the Visible check. The result is cached under one key.
		/// </summary>
		internal ResourceBaseCollection GetVisibleFilteredResources() {
			ResourceBaseCollection result = FilteredResourcesCache.Get(FilteredResourcesCache.GetVisibleFilteredResources);
			if (result != null)
				return result;
			ResourceBaseCollection sortedResources = new ResourceHierarchyHelper().GetSortedResourcesTree(Items, Storage);
			var expandedResources = new ResourceHierarchyHelper().GetExpandedResources(sortedResources);
			result = FilterAndRemoveHiddenResources(expandedResources, true);
			FilteredResourcesCache.Set(FilteredResourcesCache.GetVisibleFilteredResources, result);
			return result;
		}
		internal ResourceBaseCollection GetVisibleResources(bool useResourcesTreeFilter) {
			// Separate cache keys for true and false keep the two variants from overwriting each
			// other.
			object key = useResourcesTreeFilter ? FilteredResourcesCache.GetVisibleResourcesTrue : FilteredResourcesCache.GetVisibleResourcesFalse;
			ResourceBaseCollection result = FilteredResourcesCache.Get(key);
			if (result != null)
				return result;
			// Unlike GetVisibleFilteredResources, this works on Items in collection order, with no
			// tree sorting and no expansion step.
			result = FilterAndRemoveHiddenResources(Items, useResourcesTreeFilter);
			FilteredResourcesCache.Set(key, result);
			return result;
		}
		#endregion
		#region IInternalResourceStorage.GetFilteredResources
		/// <summary>
		/// Filters only and ignores Visible. Hidden resources are kept as long as they pass the
		/// predicate.
		/// </summary>
		internal ResourceBaseCollection GetFilteredResources(bool useResourcesTreeFilter) {
			object key = useResourcesTreeFilter ? FilteredResourcesCache.GetFilteredResourcesTrue : FilteredResourcesCache.GetFilteredResourcesFalse;
			ResourceBaseCollection result = FilteredResourcesCache.Get(key);
			if (result != null)
				return result;
			IPredicate<Resource> predicate = CreateResourceExternalFilterCore(useResourcesTreeFilter);
			// When no filter applies, the whole of Items is copied without running a
			// ResourceFilter.
			if (predicate is EmptyResourceFilterPredicate)
				result = new ResourceBaseCollection(Items);
			else {
				ResourceFilter filter = new ResourceFilter(predicate);
				filter.Process(Items);
				result = new ResourceBaseCollection(filter.DestinationCollection);
			}
			FilteredResourcesCache.Set(key, result);
			return result;
		}
		#endregion
		#region IInternalResourceStorage.GetFilteredResourcesTree
		internal ResourceBaseCollection GetFilteredResourcesTree() {
			ResourceBaseCollection result = FilteredResourcesCache.Get(FilteredResourcesCache.GetFilteredResourcesTree);
			if (result != null)
				return result;
			// The first pass applies only the main filter and any event filter. The second pass
			// applies them again together with the tree filter and drops hidden resources, and the
			// survivors are then sorted into a tree.
			ResourceBaseCollection sortedResources = GetFilteredResources(false);
			ResourceBaseCollection visibleResources = FilterAndRemoveHiddenResources(sortedResources, true);
			result = new ResourceHierarchyHelper().GetSortedResourcesTree(visibleResources, Storage);
			FilteredResourcesCache.Set(FilteredResourcesCache.GetFilteredResourcesTree, result);
			return result;
		}
		#endregion
		#region IInternalResourceStorage.FilterAndRemoveHiddenResources
		/// <summary>
		/// For example, with 5 resources of which 3 pass the predicate and 1 of those is hidden,
		/// the result holds 2.
		/// </summary>
		internal ResourceBaseCollection FilterAndRemoveHiddenResources(ResourceBaseCollection resources, bool useResourcesTreeFilter) {
			IPredicate<Resource> predicate = CreateResourceExternalFilterCore(useResourcesTreeFilter);
			IList<Resource> processedResources;
			if (!(predicate is EmptyResourceFilterPredicate)) {
				ResourceFilter filter = new ResourceFilter(predicate);
				filter.Process(resources);
				processedResources = filter.DestinationCollection;
			} else
				processedResources = resources;
			// No uniqueness check is made, so a duplicate in the input is kept.
			ResourceBaseCollection result = new ResourceBaseCollection(DXCollectionUniquenessProviderType.None);
			// The pre-filter count is an upper bound, because the visibility pass can only remove
			// entries.
			result.Capacity = processedResources.Count;
			for (int i = 0; i < processedResources.Count; i++)
				if (processedResources[i].Visible)
					result.Add(processedResources[i]);
			return result;
		}
		#endregion
		#region CreateResourceExternalFilterCore
		/// <summary>
		/// Combines up to three conditions: the main criteria, the tree criteria when asked for,
		/// and the storage's filter-resource event when it has subscribers. With none, it returns
		/// an empty marker, and with exactly one, it returns that predicate unwrapped.
		/// </summary>
		IPredicate<Resource> CreateResourceExternalFilterCore(bool useResourcesTreeFilter) {
			CompositeResourcePredicate predicate = new CompositeResourcePredicate();
			if(!FilterCriteria.ReferenceEqualsNull())
				predicate.Items.Add(new FilterResourcePredicate(this, FilterCriteria));
			if (useResourcesTreeFilter && !ResourceTreeFilterCriteria.ReferenceEqualsNull())
				predicate.Items.Add(new FilterResourcePredicate(this, ResourceTreeFilterCriteria, false));
			// A null Storage counts as having no subscription.
			if (Storage?.HasFilterResourceSubscription() ?? false)
				predicate.Items.Add(new FilterResourceViaStorageEventPredicate(Storage));
			// Callers test for EmptyResourceFilterPredicate and skip filtering when they find it,
			// so this marker stands for "no filter".
			if (predicate.Items.Count == 0)
				return new EmptyResourceFilterPredicate();
			if (predicate.Items.Count == 1)
				return predicate.Items[0];
			return predicate;
		}
		#endregion
		internal void AfterLoadObjects() {
			// In batch mode the per-item inserted notifications are skipped, so one loaded
			// notification is sent here in their place.
			if(SourceObjectManager.BatchMode)
				Storage.OnResourcesLoaded(false);
			Storage.RaiseResourceCollectionLoaded();
			// The cache is cleared last, after the notifications. Handlers that read views while
			// those notifications are being raised still get the cached results from before the
			// load.
			FilteredResourcesCache.Clear();
		}
		internal void CreateCustomFields(Resource res) {
			// In unbound mode there is no source row to hold custom fields, so nothing is created.
			if(!UnboundMode)
				SourceObjectManager.CreateCustomFields(res);
		}
		internal override ISourceObjectManager<Resource> CreateSourceObjectManager() {
			return new ResourceSourceObjectManager(this);
		}
		#region OnFilterEventChanged
		internal void OnFilterEventChanged(bool eventEnabled) {
			// Passes the state of event-based filtering on to the cache.
			FilteredResourcesCache.FilterViaEventEnabled = eventEnabled;
		}
		#endregion
		#region OnMappingsChanged
		void OnMappingsChanged(object sender, EventArgs e) {
			// These two calls run on every mapping change. The cache clear, the flag and the
			// loaded notification run only until MappingsAreChanged is set, so a burst of changes
			// notifies once.
			SourceObjectManager.NotifySourceChanged(false);
			Storage.EnqueueCompleteStorageLoad();
			if (MappingsAreChanged) return;
			FilteredResourcesCache.Clear();
			MappingsAreChanged = true;
			Storage.OnResourcesLoaded(false);
		}
		#endregion
		#region OnItemsCollectionChanging
		void OnItemsCollectionChanging(object sender, CollectionChangingEventArgs<Resource> e) {
			// In batch mode, or while events are suppressed, additions and removals go ahead
			// without asking the storage.
			if (SourceObjectManager.BatchMode || SourceObjectManager.SuppressIngEvent)
				return;
			if (e.Action == CollectionChangedAction.Add)
				e.Cancel = !Storage.RaiseResourceInserting(e.Element);
			if (e.Action == CollectionChangedAction.Remove)
				e.Cancel = !Storage.RaiseResourceDeleting(e.Element);
		}
		#endregion
		#region OnItemsCollectionChanged
		void OnItemsCollectionChanged(object sender, CollectionChangedEventArgs<Resource> e) {
			BeforeItemsChanged?.Invoke(sender, e);
			FilteredResourcesCache.Clear();
			// A reset arrives here as a cleared notification. Re-processing the items happens
			// separately in OnItemsChanged.
			if (e.Action == CollectionChangedAction.Reset)
				Storage.RaiseResourceCollectionCleared();
		}
		#endregion
		#region OnItemsChanged
		void OnItemsChanged(object sender, ListChangedEventArgs e) {
			ItemListChangedEventArgs ea = e as ItemListChangedEventArgs;
			// The cache is cleared for every kind of list change, even when the arguments carry no
			// item and nothing else is done.
			FilteredResourcesCache.Clear();
			ResourceItem resource;
			switch (e.ListChangedType) {
				case ListChangedType.ItemAdded:
					// Plain ListChangedEventArgs carry no item, so additions, deletions and
					// changes without ItemListChangedEventArgs are skipped.
					if (ea == null)
						break;
					resource = (ResourceItem)ea.NewItem;
					ProcessNewItem(resource);
					// Per-item inserted and deleted notifications are skipped in batch mode, and
					// AfterLoadObjects sends one summary notification instead.
					if(!SourceObjectManager.BatchMode)
						Storage.OnResourceInserted(resource);
					break;
				case ListChangedType.ItemDeleted:
					ea = e as ItemListChangedEventArgs;
					if (ea == null)
						break;
					resource = (ResourceItem)ea.OldItem; 
					ProcessOldItem(resource);
					if(!SourceObjectManager.BatchMode)
						Storage.OnResourceDeleted(resource);
					break;
				case ListChangedType.ItemChanged:
					ea = e as ItemListChangedEventArgs;
					if (ea == null)
						break;
					// A replaced item is handled as a removal of the old one followed by an
					// addition of the new one. No inserted or deleted event is raised for this.
					ProcessOldItem((ResourceItem)ea.OldItem);
					ProcessNewItem((ResourceItem)ea.NewItem);
					break;
				case ListChangedType.ItemMoved:
					break;
				case ListChangedType.Reset:
					ProcessReset();
					break;
			}
		}
		/// <summary>
		/// Subscribes before anything else, so the item's property changes are tracked even if
		/// writing to the source fails later.
		/// </summary>
		private void ProcessNewItem(ResourceItem res) {
			SubscribeEvents(res);
			res.ResourceStorage = this;
			if(!UnboundMode) {
				bool setSourceObject = false;
				// A null row handle means the resource has no source row yet. AssignSourceObject
				// tries to attach one, and custom fields are created for it either way.
				if(res.RowHandle == null) {
					setSourceObject = SourceObjectManager.AssignSourceObject(res);
					CreateCustomFields(res);
				}
				// If no source object was assigned here, the row is added to the data source
				// inside the collection-changed locker, tagged as an Add.
				if (!setSourceObject)
					SourceObjectManager.CollectionChangedLocker.Lock((sourceObject) => SourceObjectManager.AddToSource(sourceObject), res.RowHandle, NotifyCollectionChangedAction.Add);					
			}
		}
		private void ProcessOldItem(ResourceItem res) {
			UnsubscribeEvents(res);
			// Only bound resources that already have a row are removed from the data source. Event
			// handlers are detached in every case.
			if (!UnboundMode && res.RowHandle != null)
				SourceObjectManager.CollectionChangedLocker.Lock((sourceObject) => { SourceObjectManager.RemoveFromSource(sourceObject); }, res.RowHandle, NotifyCollectionChangedAction.Remove);				
		}
		/// <summary>
		/// After a reset, every current item is processed again as new. Handlers are detached
		/// first, so each item is subscribed once.
		/// </summary>
		void ProcessReset() {
			foreach (ResourceItem res in Items) {
				UnsubscribeEvents(res);
				ProcessNewItem(res);
			}
		}
		#endregion
		#region Subscibe/Unsubscribe
		void SubscribeEvents(ResourceItem res) {
			// Every handler attached here must be detached in UnsubscribeEvents. Otherwise
			// ProcessReset would attach a second copy of it.
			res.StateChanging += OnResourceStateChanging;
			res.PropertyChanged += OnResourcePropertyChanged;
			res.ExpandedChanged += OnExpandedChanged;
		}
		void UnsubscribeEvents(ResourceItem res) {
			res.StateChanging -= OnResourceStateChanging;
			res.PropertyChanged -= OnResourcePropertyChanged;	
			res.ExpandedChanged -= OnExpandedChanged;
		}
		#endregion
		/// <summary>
		/// Expanding or collapsing a node changes the tree views, so the cache is dropped.
		/// </summary>
		void OnExpandedChanged(object sender, EventArgs e) {
			FilteredResourcesCache.Clear();
		}
		#region OnResourceStateChanging
		void OnResourceStateChanging(object sender, PersistentObjectStateChangingEventArgs e) {
			// Only the Changing state is forwarded, and not while events are suppressed. The
			// storage can veto the change through Cancel.
			if (e.State != PersistentObjectState.Changing || SourceObjectManager.SuppressIngEvent)
				return;
			e.Cancel = !Storage.RaiseResourceChanging((Resource)e.Object, e.PropertyName, e.OldValue, e.NewValue);
		}
		#endregion
		#region OnResourcePropertyChanged
		void OnResourcePropertyChanged(object sender, PropertyChangedEventArgs e) {
			FilteredResourcesCache.Clear();
			ResourceItem item = (ResourceItem)sender;
			// In bound mode the new value is written to the data source before any notification is
			// raised.
			if(!UnboundMode)
				SourceObjectManager.SavePropertyValue(item, e.PropertyName);
			// The notifications run inside the property locker. A change to Visible raises a
			// visibility notification, and any other property raises a general changed
			// notification.
			SourceObjectManager.PropertyLocker.Lock(
				(resource, propertyName) => {
					Storage.RaiseItemPropertyChanged(resource, e.PropertyName);
					if(propertyName == "Visible")
						Storage.OnResourceVisibilityChanged(resource);
					else
						Storage.OnResourceChanged(resource);
				}, item, e.PropertyName, item);
		}
		#endregion
		#region OnItemsBeforeClear
		void OnItemsBeforeClear(object sender, EventArgs e) {
			// Disposes every resource just before the collection empties, so resources taken from
			// a cleared storage are already disposed.
			Items.ForEach(res => ((IDisposable)res).Dispose());
		}
		#endregion
		#region OnItemsAfterRemove
		void OnItemsAfterRemove(object sender, ItemListChangedEventArgs e) {
			((ResourceItem)e.OldItem).Dispose();
		}
		#endregion
		#region SortedColumnsListenerChanged
		void SortedColumnsListenerChanged(object sender, EventArgs e) {
			// With no storage there is nothing to notify, and the cache is left as it is.
			if(Storage == null)
				return;
			FilteredResourcesCache.Clear();
			Storage.OnResourceSortedColumnsChanged();
		}
		#endregion
		#region ConvertColorSaving
		/// <summary>
		/// Maps the interface enum onto the storage's own enum. Any value not listed throws
		/// NotSupportedException.
		/// </summary>
		DXColorSavingType ConvertColorSaving(ColorSavingType value) {
			switch (value) {
				case ColorSavingType.VSNetColor:
					return DXColorSavingType.ArgbColor;
				case ColorSavingType.OleColor:
					return DXColorSavingType.OleColor;
				case ColorSavingType.ColorInstance:
					return DXColorSavingType.ColorInstance;
			};
			throw new NotSupportedException();
		}
		/// <summary>
		/// Auto is reported as VSNetColor, and ColorString as ColorInstance. Any other value throws
		/// NotSupportedException.
		/// </summary>
		ColorSavingType ConvertColorSaving(DXColorSavingType value) {
			switch (value) {
				case DXColorSavingType.Auto:
				case DXColorSavingType.ArgbColor:
					return ColorSavingType.VSNetColor;
				case DXColorSavingType.OleColor:
					return ColorSavingType.OleColor;
				case DXColorSavingType.ColorString:
				case DXColorSavingType.ColorInstance:
					return ColorSavingType.ColorInstance;
			};
			throw new NotSupportedException();
		}
		#endregion
		#region IResourceStorageBase  Members		
		void IPersistentObjectStorage<Resource>.CreateCustomFields(Resource obj) {
			CreateCustomFields(obj);
		}
		/// <summary>
		/// Replaces the factory that all later CreateResource calls use.
		/// </summary>
		void IResourceStorageBase.SetResourceFactory(IResourceFactory factory) {
			ResourceFactory = factory;
		}
		#endregion
		#region IResourceStorageBase  Members
		void IPersistentObjectStorage<Resource>.AppendBaseMappings(MappingCollection target) { }
		#endregion
		#region IInternalResourceStorage Members
		void IInternalResourceStorage.AttachStorage(ISchedulerStorageBase storage) { }
		#endregion
		#region IBatchUpdateable Members
		/// <summary>
		/// Batch updates are empty here. Batch behaviour comes from SourceObjectManager.BatchMode
		/// instead.
		/// </summary>
		void IBatchUpdateable.BeginUpdate() { }
		void IBatchUpdateable.EndUpdate() { }
		void IBatchUpdateable.CancelUpdate() { }
		#endregion
		#region IInternalStorageBaseEditable
		void IInternalPersistentObjectStorage<Resource>.AppendCustomMappings() { }
		void IInternalPersistentObjectStorage<Resource>.AppendDefaultMappings(MappingCollection target) { }
		void IInternalPersistentObjectStorage<Resource>.AppendMappings(MappingCollection target) { }
		void IInternalPersistentObjectStorage<Resource>.CommitExistingObject(Resource obj) { }
		void IInternalPersistentObjectStorage<Resource>.CommitNewObject(Resource obj) { }
		void IInternalPersistentObjectStorage<Resource>.RollbackExistingObject(Resource obj) { }
		#endregion
		#region IInternalStorageBase
		void IInternalPersistentObjectStorage<Resource>.BeginInit() { }
		void IInternalPersistentObjectStorage<Resource>.EndInit() { }
		void IInternalPersistentObjectStorage<Resource>.LoadObjects(bool keepNonPersistentInformation) { }
		/// <summary>
		/// Runs the handler at once, with no loading state around it, in line with IsLoading always
		/// returning false.
		/// </summary>
		void IInternalPersistentObjectStorage<Resource>.LoadObjectsCore(bool keepNonPersistentInformation, LoadObjectsCoreHandler handler) {
			handler();
		}
		void IInternalPersistentObjectStorage<Resource>.RaiseReload(bool keepNonPersistentInformation) { }
		/// <summary>
		/// Data source validation does nothing here, so no errors are ever added.
		/// </summary>
		void IPersistentObjectStorage<Resource>.ValidateDataSource() { }
		void IInternalPersistentObjectStorage<Resource>.ValidateDataSourceCore(StringCollection errors, DataFieldInfoCollection fields, MappingCollection mappings) { }
		#endregion
	}
	#endregion
}
