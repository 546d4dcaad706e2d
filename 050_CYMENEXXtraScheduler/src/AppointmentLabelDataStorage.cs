/*
 * Keeps the scheduler's appointment labels in a list that can also be bound to an external data
 * source through label mappings and custom field mappings. Each add, delete, change or reset of
 * the list comes back as a list event. The handler subscribes to or drops each label's property
 * changes, links the label to this storage and, when bound, adds or removes its source row through
 * the source object manager. A change to either set of mappings notifies that manager, queues a
 * full load on the parent storage and marks the storage dirty, so the next read of Items reloads
 * data first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Data;
using System.Drawing.Design;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils;
using CYMENEX.Data.Filtering;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraScheduler {
	#region AppointmentLabelDataStorage
	[
	Editor("CYMENEX.XtraScheduler.Design.LabelDataStorageTypeEditor,CYMENEX.XtraScheduler.Design", typeof(UITypeEditor)),
	TypeConverter(typeof(ExpandableObjectConverter))
	]
	public class AppointmentLabelDataStorage : ItemDataStorage<AppointmentLabel>, IPersistentObjectStorage<AppointmentLabel>, IBatchUpdateable, IDisposable {
		readonly SchedulerDataStorage storage;
		readonly PersistentAppointmentLabelCollection items;
		/// <summary>
		/// Built once in the constructor and returned by IBatchUpdateable.BatchUpdateHelper; this
		/// class's own BeginUpdate, EndUpdate and CancelUpdate are empty.
		/// </summary>
		readonly BatchUpdateHelper dummyUpdateHelper;
		object dataSource;
		string dataMember = ""; 
		public AppointmentLabelDataStorage(SchedulerDataStorage storage) {
			this.storage = storage;
			dummyUpdateHelper = new BatchUpdateHelper(new DummyBatchUpdateHandler());
 			// The list starts from GetDefaultCollection rather than empty, so a new storage holds
 			// whatever labels that method supplies.
 			this.items = PersistentAppointmentLabelCollection.GetDefaultCollection();
			// With BeforeClear and AfterRemove both disposing labels, the list owns its items: any
			// label cleared or removed through it is disposed.
			Items.BeforeClear += new EventHandler(OnItemsBeforeClear);
			Items.ListChanged += new ListChangedEventHandler(OnItemsChanged);
			Items.AfterRemove += new EventHandler<ItemListChangedEventArgs>(OnItemsAfterRemove);
			Mappings = new LabelMappingInfo(this);
			// Label mappings and custom field mappings share OnMappingsChanged, so editing either
			// one has the same effect.
			Mappings.Changed += new EventHandler(OnMappingsChanged);
			CustomFieldMappings = new AppointmentLabelCustomFieldMappingCollection();
			CustomFieldMappings.CollectionChanged += OnMappingsChanged;
		}
		public AppointmentLabel this[int index] { get { return Items.GetByIndex(index); } }
		[Browsable(false)]
		public PersistentAppointmentLabelCollection Items { 
			// Every member that goes through Items, including Count, the indexer, Add, Remove and
			// Clear, first runs a pending reload when the mappings have changed.
			get {
				if(MappingsAreChanged)
					ReloadData();
				return items;
			} 
		}
		[
		DefaultValue(null), 
		AttributeProvider(typeof(IListSource)),
		DXCategory("Data"),
		Description("Gets or sets the source from which this AppointmentLabelDataStorage should retrieve Labels.")
		]
		public object DataSource {
			get { return dataSource; }
			set {
				// Reference comparison, so assigning the same object again does not notify the
				// source object manager.
				if(dataSource == value)
					return;
				dataSource = value;
				SourceObjectManager.NotifySourceChanged(true);
			}
		}
		[
		DefaultValue(""),
		Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor)),
		DXCategory("Data"),
		Description("Gets or sets the data source field which supplies data to the storage object.")
		]
		public string DataMember {
			get { return dataMember; }
			set {
				// Strings compare by value here, so setting an equal member name is a no-op.
				if(dataMember == value)
					return;
				dataMember = value;
				SourceObjectManager.NotifySourceChanged(true);
			}
		}
		[Browsable(false)]
		public int Count {
			get { return Items.Count; }
		}
		[Browsable(false)]
		public SchedulerDataStorage Storage { get { return storage; } }
		[
		Category("Data"),
		Description("Gets an object that specifies how Label properties map to the data source fields."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public LabelMappingInfo Mappings { get; private set; }
		[
		Category("Data"),
		Description("Provides access to custom field mappings for Labels."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public AppointmentLabelCustomFieldMappingCollection CustomFieldMappings { get; private set; }
		[
		DefaultValue(DXColorSavingType.Auto),
		DXCategory("Data"),
		Description("Gets or sets the type of values stored in the data source field mapped to the LabelMappingInfo.Color property.")
		]
		public DXColorSavingType ColorSaving {
			// The setting lives on Mappings, not on this storage, so it travels with the mapping
			// info.
			get { return Mappings.ColorSaving; }
			set { Mappings.ColorSaving = value; }
		}
		[Browsable(false)]
		public bool IsDisposed { get; private set; }
		internal bool MappingsAreChanged { get; set; }
		#region IPersistentObjectStorage Members
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue("")
		]
		string IPersistentObjectStorage<AppointmentLabel>.Filter { get { return ""; } set { } }
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		CYMENEX.Data.Filtering.CriteriaOperator IPersistentObjectStorage<AppointmentLabel>.FilterCriteria { get { return null; } set { } }
		MappingInfoBase<AppointmentLabel> IPersistentObjectStorage<AppointmentLabel>.Mappings { get { return Mappings; } set {  } }
		CustomFieldMappingCollectionBase<AppointmentLabel> IPersistentObjectStorage<AppointmentLabel>.CustomFieldMappings { get { return CustomFieldMappings; } set { } }
		NotificationCollection<AppointmentLabel> IPersistentObjectStorage<AppointmentLabel>.Items { get { return Items; } }
		bool IPersistentObjectStorage<AppointmentLabel>.AutoReload { get; set; }
		ISchedulerStorageBase IPersistentObjectStorage<AppointmentLabel>.Storage { get { return Storage; } }
		bool IPersistentObjectStorage<AppointmentLabel>.IsUpdateLocked { get { return false; } }
		#endregion
		bool IBatchUpdateable.IsUpdateLocked { get { return false; } }
		BatchUpdateHelper IBatchUpdateable.BatchUpdateHelper { get { return dummyUpdateHelper; } }
		public int Add(AppointmentLabel label) {
			return Items.Add(label);
		}
		/// <summary>
		/// Each Add overload returns the label found at the index the list reports for the new
		/// item.
		/// </summary>
		public AppointmentLabel Add(string displayName, string menuCaption) {
			int index = Items.Add(displayName, menuCaption);
			return Items[index];
		}
		public AppointmentLabel Add(SchedulerColorId colorId, string displayName, string menuCaption) {
			int index = Items.Add(colorId, displayName, menuCaption);
			return Items[index];
		}
		public AppointmentLabel Add(Color color, string displayName, string menuCaption) {
			int index = Items.Add(color, displayName, menuCaption);
			return Items[index];
		}
		public void AddRange(IEnumerable<AppointmentLabel> labels) {
			ICollection collection = labels as ICollection;
			// Only grows the list: with capacity 16, adding 40 labels raises it to 40, while
			// adding 5 leaves it at 16.
			if(collection != null)
				Items.Capacity = Math.Max(Items.Capacity, collection.Count);
			// Labels are added one at a time, so each raises its own ItemAdded event and is bound
			// on its own.
			foreach(AppointmentLabel label in labels)
				Add(label);
		}
		public bool Remove(AppointmentLabel label) {
			return Items.Remove(label);
		}
		public bool Contains(AppointmentLabel label) {
			return Items.Contains(label);
		}
		public void Clear() {
			Items.Clear();
		}
		public override void ReloadData() {
			base.ReloadData();
		}
		/// <summary>
		/// The base class is disposed before the labels; Clear then disposes each label through the
		/// BeforeClear handler.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if(disposing) {
				Clear();
				IsDisposed = true;
			}			
		}
		public Object GetObjectRow(AppointmentLabel obj) {
			// The row handle is the source object bound to the label; it is null until
			// ProcessNewItem assigns one in bound mode.
			return obj.RowHandle;
		}
		public StringCollection GetColumnNames() {
			StringCollection columns = new StringCollection();
			// Column names come from the data fields that the source object manager reports for
			// the current source.
			columns.AddRange(SourceObjectManager.GetDataFields().Select(f => f.Name).ToArray());
			return columns;
		}
		internal override ISourceObjectManager<AppointmentLabel> CreateSourceObjectManager() {
			return new AppointmentLabelSourceObjectManager(this);
		}
		protected void OnMappingsChanged(object sender, EventArgs e) {
			SourceObjectManager.NotifySourceChanged(false);
			Storage.EnqueueCompleteStorageLoad();
			// Setting the flag makes the next read of Items reload data.
			if(!MappingsAreChanged)
				MappingsAreChanged = true;
		}
		void CreateCustomFields(AppointmentLabel label) {
			// Custom fields come from source columns, so unbound storages skip them.
			if(!UnboundMode)
				SourceObjectManager.CreateCustomFields(label);
		}
		void IPersistentObjectStorage<AppointmentLabel>.CreateCustomFields(AppointmentLabel obj) {
			CreateCustomFields(obj);
		}
		void OnItemsChanged(object sender, ListChangedEventArgs e) {
			// Events whose arguments are not ItemListChangedEventArgs carry no item, so the add,
			// delete and change cases then do nothing.
			ItemListChangedEventArgs args = e as ItemListChangedEventArgs;
			switch(e.ListChangedType) {
				case ListChangedType.ItemAdded:
					if(args != null) {
						AppointmentLabel label = (AppointmentLabel)args.NewItem;
						ProcessNewItem(label);
						// In batch mode the parent storage is not told about each inserted label.
						if(!SourceObjectManager.BatchMode)
							Storage.OnLabelInserted();
					}
					break;
				case ListChangedType.ItemDeleted:
					args = e as ItemListChangedEventArgs;
					if(args != null) {
						AppointmentLabel label = (AppointmentLabel)args.OldItem;
						ProcessOldItem(label);
						if(!SourceObjectManager.BatchMode)
							Storage.OnLabelDeleted();
					}
					break;
				case ListChangedType.ItemChanged:
					args = e as ItemListChangedEventArgs;
					if(args != null) {
						// A replaced item is handled as a delete followed by an add: the old label
						// is unhooked and its row removed, then the new label is hooked and its
						// row added.
						ProcessOldItem((AppointmentLabel)args.OldItem);
						ProcessNewItem((AppointmentLabel)args.NewItem);
					}
					break;
				case ListChangedType.Reset:
					// A Reset re-binds every label currently in the list; ProcessReset drops each
					// label's handler before ProcessNewItem subscribes it, so it is attached once.
					ProcessReset();
					break;
			}
		}
		void OnItemsBeforeClear(object sender, EventArgs e) {
			Items.ForEach(label => label.Dispose());
		}
		void OnItemsAfterRemove(object sender, ItemListChangedEventArgs e) {
			((AppointmentLabel)e.OldItem).Dispose();
		}
		/// <summary>
		/// Links a label to this storage and, when bound, to a source row; ProcessReset calls it
		/// for labels already in the list.
		/// </summary>
		void ProcessNewItem(AppointmentLabel label) {
			SubscribeEvents(label);
			label.AppointmentLabelStorage = this;
			if(!UnboundMode) {
				bool cancel = false;
				// Only labels without a row get a new source object and custom fields; labels that
				// already have a row keep it.
				if(label.RowHandle == null) {
					cancel = SourceObjectManager.AssignSourceObject(label);
					CreateCustomFields(label);
				}
				// If AssignSourceObject reports a cancel, the label stays in the list but no row
				// is added to the source.
				if(!cancel)
					SourceObjectManager.CollectionChangedLocker.Lock(sourceObject => SourceObjectManager.AddToSource(sourceObject), label.RowHandle, NotifyCollectionChangedAction.Add);
			}
		}
		void ProcessOldItem(AppointmentLabel label) {
			UnsubscribeEvents(label);
			// Unbound labels and labels that never got a row have nothing to remove from the
			// source.
			if(!UnboundMode && label.RowHandle != null)
				SourceObjectManager.CollectionChangedLocker.Lock(sourceObject => { SourceObjectManager.RemoveFromSource(sourceObject); }, label.RowHandle, NotifyCollectionChangedAction.Remove);
		}
		void ProcessReset() {
			foreach(AppointmentLabel label in Items) {
				UnsubscribeEvents(label);
				ProcessNewItem(label);
			}
		}
		void SubscribeEvents(AppointmentLabel label) {
			label.PropertyChanged += OnLabelPropertyChanged;
		}
		void UnsubscribeEvents(AppointmentLabel label) {
			label.PropertyChanged -= OnLabelPropertyChanged;
		}
		/// <summary>
		/// In bound mode the changed value is first saved to the source, then the parent is told
		/// through PropertyLocker, keyed by this label and property name.
		/// </summary>
		void OnLabelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			AppointmentLabel label = (AppointmentLabel)sender;
			if(!UnboundMode)
				SourceObjectManager.SavePropertyValue(label, e.PropertyName);
			SourceObjectManager.PropertyLocker.Lock(
				(l, propertyName) => {
					Storage.RaiseItemPropertyChanged(l, e.PropertyName);
					Storage.OnLabelChanged();
				}, label, e.PropertyName, label, string.Empty);
		}
		/// <summary>
		/// This storage adds no base mappings to the target collection.
		/// </summary>
		void IPersistentObjectStorage<AppointmentLabel>.AppendBaseMappings(MappingCollection target) {
		}
		void IBatchUpdateable.BeginUpdate() {
		}
		void IBatchUpdateable.EndUpdate() {
		}
		void IBatchUpdateable.CancelUpdate() {
		}
		/// <summary>
		/// This storage does no data source check.
		/// </summary>
		void IPersistentObjectStorage<AppointmentLabel>.ValidateDataSource() {
		}
	}
	#endregion
}
