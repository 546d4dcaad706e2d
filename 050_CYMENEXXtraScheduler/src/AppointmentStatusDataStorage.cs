/*
 * Holds the appointment status list of a scheduler storage and keeps it in step with an optional
 * bound data source through the source object manager. Add, delete, change and reset events from
 * the list pass each status through ProcessNewItem or ProcessOldItem. These attach or detach its
 * property handler and, when bound, add or remove its row in the source. Property changes are
 * saved to the source and reported to the owning storage. A mapping change sets
 * MappingsAreChanged, so reads of Items reload objects from the source. Clearing or removing
 * statuses disposes them.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Collections.Specialized;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler.Internal;
using System.Linq;

namespace CYMENEX.XtraScheduler {
	#region AppointmentStatusDataStorage
	[
	Editor("CYMENEX.XtraScheduler.Design.StatusDataStorageTypeEditor,CYMENEX.XtraScheduler.Design", typeof(UITypeEditor)),
	TypeConverter(typeof(ExpandableObjectConverter))
	]
	public class AppointmentStatusDataStorage : ItemDataStorage<AppointmentStatus>, IPersistentObjectStorage<AppointmentStatus> {
		/// <summary>
		/// Owning storage; it receives the insert, delete and change notifications raised below.
		/// </summary>
		readonly SchedulerDataStorage storage;
		readonly PersistentAppointmentStatusCollection items;
		/// <summary>
		/// Returned through IBatchUpdateable; BeginUpdate, EndUpdate and CancelUpdate here do
		/// nothing.
		/// </summary>
		readonly BatchUpdateHelper dummyUpdateHelper;
		object dataSource;
		string dataMember = string.Empty;
		public AppointmentStatusDataStorage(SchedulerDataStorage storage) {
			this.storage = storage;
			this.dummyUpdateHelper = new BatchUpdateHelper(new DummyBatchUpdateHandler());
			// The list starts from the default statuses. Its handlers are attached only
			// afterwards, so statuses already in it do not go through ProcessNewItem here.
			this.items = PersistentAppointmentStatusCollection.GetDefaultCollection();
			Items.ListChanged += OnItemsChanged;
			Items.BeforeClear += OnItemsBeforeClear;
			Items.AfterRemove += OnItemsAfterRemove;
			// Changes to both Mappings and CustomFieldMappings lead to OnMappingsChanged.
			this.Mappings = new StatusMappingInfo(this);
			Mappings.Changed += OnMappingsChanged;
			this.CustomFieldMappings = new AppointmentStatusCustomFieldMappingCollection();
			CustomFieldMappings.CollectionChanged += OnMappingsChanged;
		}
		/// <summary>
		/// Goes through Items, so any pending reload from changed mappings runs before indexing.
		/// </summary>
		public new AppointmentStatus this[int index] { get { return Items.GetByIndex(index); } }
		#region Properties
		[Browsable(false)]
		public new PersistentAppointmentStatusCollection Items {
			// While MappingsAreChanged is true, every read calls LoadObjects first. Count, the
			// indexer and the Add, Remove and Clear methods all read through this getter.
			get {
				if (MappingsAreChanged)
					SourceObjectManager.LoadObjects();
				return items;
			}
		}
		[AttributeProvider(typeof(IListSource))]
		[DXCategory("Data")]
		[DefaultValue(null)]
		[Description("Gets or sets the source from which this AppointmentStatusDataStorage should retrieve Statuses.")]
		public object DataSource {
			get { return dataSource; }
			set {
				// Reference comparison; assigning the same object again does not notify. A new
				// source calls NotifySourceChanged with true, whereas a mapping change passes
				// false.
				if (dataSource == value)
					return;
				dataSource = value;
				SourceObjectManager.NotifySourceChanged(true);
			}
		}
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
		[DXCategory("Data")]
		[DefaultValue("")]
		[Description("Gets or sets the data source field which supplies data to the storage object.")]
		public string DataMember {
			get { return dataMember; }
			set {
				if (dataMember == value)
					return;
				dataMember = value;
				SourceObjectManager.NotifySourceChanged(true);
			}
		}
		[Browsable(false)]
		public int Count { get { return Items.Count; } }
		[Browsable(false)]
		public SchedulerDataStorage Storage { get { return storage; } }
		[Category("Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets an object that specifies how Status properties map to the data source fields.")]
		public StatusMappingInfo Mappings { get; private set; }
		[Category("Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Provides access to custom field mappings for Statuses.")]
		public AppointmentStatusCustomFieldMappingCollection CustomFieldMappings { get; private set; }
		[DXCategory("Data")]
		[DefaultValue(BrushSavingType.Auto)]
		[Description("Gets or sets the type of values stored in the data source field mapped to the StatusMappingInfo.Brush property.")]
		public BrushSavingType BrushSaving {
			get { return Mappings.BrushSaving; }
			set { Mappings.BrushSaving = value; }
		}
		[Browsable(false)]
		public bool IsDisposed { get; private set; }
		#endregion
		#region IPersistentObjectStorage
		/// <summary>
		/// Set by OnMappingsChanged and read by the Items getter.
		/// </summary>
		internal bool MappingsAreChanged { get; set; }
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue("")]
		string IPersistentObjectStorage<AppointmentStatus>.Filter { get { return ""; } set { } }
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		CYMENEX.Data.Filtering.CriteriaOperator IPersistentObjectStorage<AppointmentStatus>.FilterCriteria { get { return null; } set { } }
		MappingInfoBase<AppointmentStatus> IPersistentObjectStorage<AppointmentStatus>.Mappings { get { return this.Mappings; } set { } }
		CustomFieldMappingCollectionBase<AppointmentStatus> IPersistentObjectStorage<AppointmentStatus>.CustomFieldMappings { get { return this.CustomFieldMappings; } set { } }
		NotificationCollection<AppointmentStatus> IPersistentObjectStorage<AppointmentStatus>.Items { get { return this.Items; } }
		/// <summary>
		/// Stored but not read anywhere else in this class.
		/// </summary>
		bool IPersistentObjectStorage<AppointmentStatus>.AutoReload { get;  set; }
		ISchedulerStorageBase IPersistentObjectStorage<AppointmentStatus>.Storage { get { return this.Storage; } }
		bool IPersistentObjectStorage<AppointmentStatus>.IsUpdateLocked { get { return false; } }
		/// <summary>
		/// Always false, so callers never see the storage as locked.
		/// </summary>
		bool IBatchUpdateable.IsUpdateLocked { get { return false; } }
		BatchUpdateHelper IBatchUpdateable.BatchUpdateHelper { get { return dummyUpdateHelper; } }
		#endregion
		#region Add/Remove methods
		public int Add(AppointmentStatus status) {
			return Items.Add(status);
		}
		public AppointmentStatus Add(string displayName, string menuCaption) {
			// Items.Add returns the index of the new status, which is used to return it. For
			// example, with three statuses already present it returns 3, and Items[3] is the new
			// one.
			int newItemIndex = Items.Add(displayName, menuCaption);
			return Items[newItemIndex];
		}
		public AppointmentStatus Add(System.Drawing.Color color, string displayName, string menuCaption) {
			int newItemIndex = Items.Add(color, displayName, menuCaption);
			return Items[newItemIndex];
		}
		public AppointmentStatus Add(System.Drawing.Brush brush, string displayName, string menuCaption) {
			// A brush-based status is always created with the UserDefined type.
			int newItemIndex = Items.Add(AppointmentStatusType.UserDefined, displayName, menuCaption, brush);
			return Items[newItemIndex];
		}
		public void AddRange(IEnumerable<AppointmentStatus> statuses) {
			System.Collections.ICollection colStatuses = statuses as System.Collections.ICollection;
			// For a sized collection the capacity grows to at least its count and never shrinks.
			// For example, capacity 4 with 10 statuses becomes 10, while capacity 20 stays 20.
			// Each status then goes through Add, so each raises its own add event.
			if (colStatuses != null) Items.Capacity = Math.Max(Items.Capacity, colStatuses.Count);
			foreach (AppointmentStatus status in statuses)
				Add(status);
		}
		public bool Remove(AppointmentStatus status) {
			return Items.Remove(status);
		}
		public bool Contains(AppointmentStatus status) {
			return Items.Contains(status);
		}
		public void Clear() {
			Items.Clear();
		}
		#endregion
		protected override void Dispose(bool disposing) {
			// Base disposal runs first. Clear then triggers BeforeClear, which disposes every
			// status before the list empties.
			base.Dispose(disposing);
			if (disposing) {
				Clear();
				IsDisposed = true;
			}
		}
		public object GetObjectRow(AppointmentStatus obj) {
			// The status's row in the bound source; ProcessNewItem treats null as not yet attached
			// to a row.
			return obj.RowHandle;
		}
		public StringCollection GetColumnNames() {
			StringCollection res = new StringCollection();
			// Column names come from the data fields that the source object manager exposes.
			res.AddRange(SourceObjectManager.GetDataFields().Select(f => f.Name).ToArray());
			return res;
		}
		#region ReloadData
		public override void ReloadData() {
			base.ReloadData();
		}
		#endregion
		internal override ISourceObjectManager<AppointmentStatus> CreateSourceObjectManager() {
			return new AppointmentStatusSourceObjectManager(this);
		}
		#region OnMappingsChanged
		protected void OnMappingsChanged(object sender, EventArgs e) {
			// Notifies the source manager and queues a full storage load on every mapping change.
			// The flag only ever moves to true here; the early return just skips setting it again.
			SourceObjectManager.NotifySourceChanged(false);
			Storage.EnqueueCompleteStorageLoad();
			if (MappingsAreChanged)
				return;
			MappingsAreChanged = true;
		}
		#endregion
		void CreateCustomFields(AppointmentStatus status) {
			// In unbound mode no custom fields are created.
			if (!UnboundMode)
				SourceObjectManager.CreateCustomFields(status);
		}
		void IPersistentObjectStorage<AppointmentStatus>.CreateCustomFields(AppointmentStatus obj) {
			CreateCustomFields(obj);
		}
		void OnItemsChanged(object sender, ListChangedEventArgs e) {
			ItemListChangedEventArgs itemArgs = e as ItemListChangedEventArgs;
			// Add, delete and change events are handled only when their arguments are
			// ItemListChangedEventArgs. The owning storage hears of inserts and deletes only
			// outside batch mode. A changed item detaches the old status and attaches the new one
			// but tells the storage nothing.
			switch (e.ListChangedType) {
				case ListChangedType.ItemAdded:
					if (itemArgs != null) {
						AppointmentStatus newStatus = (AppointmentStatus)itemArgs.NewItem;
						ProcessNewItem(newStatus);
						if (!this.SourceObjectManager.BatchMode)
							this.Storage.OnStatusInserted();
					}
					break;
				case ListChangedType.ItemDeleted:
					itemArgs = e as ItemListChangedEventArgs;
					if (itemArgs != null) {
						AppointmentStatus oldStatus = (AppointmentStatus)itemArgs.OldItem;
						ProcessOldItem(oldStatus);
						if (!this.SourceObjectManager.BatchMode)
							this.Storage.OnStatusDeleted();
					}
					break;
				case ListChangedType.ItemChanged:
					itemArgs = e as ItemListChangedEventArgs;
					if (itemArgs != null) {
						ProcessOldItem((AppointmentStatus)itemArgs.OldItem);
						ProcessNewItem((AppointmentStatus)itemArgs.NewItem);
					}
					break;
				case ListChangedType.Reset:
					ProcessReset();
					break;
			}
		}
		void OnItemsBeforeClear(object sender, EventArgs e) {
			// Disposes each status while it is still in the list, before the clear empties it.
			Items.ForEach(delegate(AppointmentStatus status) { status.Dispose(); });
		}
		void OnItemsAfterRemove(object sender, ItemListChangedEventArgs e) {
			((AppointmentStatus)e.OldItem).Dispose();
		}
		void ProcessNewItem(AppointmentStatus status) {
			// Attaches the property handler and the back reference in every mode. When bound and
			// the status has no row yet, it tries to attach a source object and creates custom
			// fields. If that step was skipped or returned false, the status's current RowHandle
			// is passed to AddToSource through CollectionChangedLocker for an Add action.
			SubscribeEvents(status);
			status.AppointmentStatusStorage = this;
			if (!UnboundMode) {
				bool assignSourceObject = false;
				if (status.RowHandle == null) {
					assignSourceObject = this.SourceObjectManager.AssignSourceObject(status);
					CreateCustomFields(status);
				}
				if (!assignSourceObject) {
					this.SourceObjectManager.CollectionChangedLocker.Lock<object, object>(delegate(object sourceObject) {
							return this.SourceObjectManager.AddToSource(sourceObject);
						}, status.RowHandle, NotifyCollectionChangedAction.Add);
				}
			}
		}
		void ProcessOldItem(AppointmentStatus status) {
			// The handler is always detached. A source row is removed only when bound and the
			// status has a row handle.
			UnsubscribeEvents(status);
			if (!UnboundMode && status.RowHandle != null) {
				this.SourceObjectManager.CollectionChangedLocker.Lock<object>(delegate(object sourceObject) {
						this.SourceObjectManager.RemoveFromSource(sourceObject);
					}, status.RowHandle, NotifyCollectionChangedAction.Remove);
			}
		}
		/// <summary>
		/// After a reset each status is handled like a new one; its handler is detached first, so
		/// it is subscribed once.
		/// </summary>
		void ProcessReset() {
			foreach (AppointmentStatus status in Items) {
				UnsubscribeEvents(status);
				ProcessNewItem(status);
			}
		}
		void SubscribeEvents(AppointmentStatus status) {
			// Each call makes a new delegate. The matching -= still removes it because delegates
			// with the same target and method compare equal.
			status.PropertyChanged += new PropertyChangedEventHandler(OnStatusPropertyChanged);
		}
		void UnsubscribeEvents(AppointmentStatus status) {
			status.PropertyChanged -= new PropertyChangedEventHandler(OnStatusPropertyChanged);
		}
		void OnStatusPropertyChanged(object sender, PropertyChangedEventArgs e) {
			AppointmentStatus status = (AppointmentStatus)sender;
			// When bound, the new value is written to the source before anyone is notified. The
			// storage's property-changed and status-changed notifications then run through
			// PropertyLocker with this status and property name.
			if (!UnboundMode)
				SourceObjectManager.SavePropertyValue(status, e.PropertyName);
			SourceObjectManager.PropertyLocker.Lock<AppointmentStatus, string>(delegate(AppointmentStatus lockedStatus, string propertyName) {
					this.Storage.RaiseItemPropertyChanged(lockedStatus, e.PropertyName);
					this.Storage.OnStatusChanged();
				}, status, e.PropertyName, status, String.Empty);
		}
		#region IPersistentObjectStorage
		/// <summary>
		/// These members have no effect for statuses. Base mappings, batch updates and data source
		/// validation all do nothing.
		/// </summary>
		void IPersistentObjectStorage<AppointmentStatus>.AppendBaseMappings(MappingCollection target) {
		}
		void IBatchUpdateable.BeginUpdate() {
		}
		void IBatchUpdateable.EndUpdate() {
		}
		void IBatchUpdateable.CancelUpdate() {
		}
		void IPersistentObjectStorage<AppointmentStatus>.ValidateDataSource() {
		}
		#endregion
	}
	#endregion
}
