/*
 * Keeps the scheduler's appointment collection in step with an interval tree, an occurrence cache,
 * the reminders controller and, outside unbound mode, a bound data source reached through the
 * source object manager. Collection events drive the work. OnItemsCollectionChanging lets the
 * owning storage veto inserts and deletes, and OnItemsListChanged then sends each add, delete,
 * change or reset through ProcessNewItem or ProcessOldItem, which register or unregister the item
 * everywhere. Every added appointment gets property handlers: a change to a tree-relevant property
 * takes it out of the tree before the change and puts it back after. A Type change runs
 * ProcessTypeChanging and then ProcessTypeChanged, which pass state through previousType and
 * deletedPattern. A mapping change sets MappingsAreChanged, so the next read of Items or Tree
 * reloads first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Threading;
using CYMENEX.Data.Filtering;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler.Data;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Internal.Implementations;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler
{
	/// <summary>
	/// Appointment store bound to one SchedulerDataStorage; many members of the internal storage
	/// interfaces are implemented as no-ops or fixed values, and only the Reload event, the
	/// FilterHelper, the ActualMappings, LoadObjectsCore and RaiseReload members do real work.
	/// </summary>
	[Editor("CYMENEX.XtraScheduler.Design.AppointmentDataStorageTypeEditor,CYMENEX.XtraScheduler.Design", typeof(UITypeEditor))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AppointmentDataStorage : ItemDataStorage<Appointment>, IAppointmentStorage, IAppointmentStorageBase, IPersistentObjectStorage<Appointment>, IBatchUpdateable, IDisposable, IInternalAppointmentStorage, IInternalPersistentObjectStorage<Appointment>
	{
		/// <summary>
		/// Owning storage; labels, statuses, reminders, time zone engine and all appointment events
		/// are reached through it.
		/// </summary>
		private readonly SchedulerDataStorage storage;

		/// <summary>
		/// Collection whose events drive all bookkeeping here; subscribed once in the constructor,
		/// and the public Items getter may reload before returning it.
		/// </summary>
		private readonly AppointmentCollection items;

		/// <summary>
		/// Returned by the explicit IBatchUpdateable.BatchUpdateHelper, while that interface's own
		/// Begin, Cancel and EndUpdate do nothing.
		/// </summary>
		private readonly BatchUpdateHelper dummyUpdateHelper;

		private object dataSource;

		private string dataMember = "";

		private string filterString = "";

		/// <summary>
		/// Parsed form of filterString; both the Filter and FilterCriteria setters update the pair
		/// together.
		/// </summary>
		private CriteriaOperator filterCriteria;

		private bool resourceSharing;

		private readonly AppointmentTreeController tree;

		/// <summary>
		/// Type an appointment had before a Type change; set by ProcessTypeChanging, read and reset
		/// to null by ProcessTypeChanged, so it is null between changes.
		/// </summary>
		private AppointmentType? previousType;

		/// <summary>
		/// Pattern of an exception whose type is changing; it leaves the tree in
		/// ProcessTypeChanging and is put back in ProcessTypeChanged if the appointment becomes a
		/// base appointment.
		/// </summary>
		private Appointment deletedPattern;

		/// <summary>
		/// Property names whose change can move an appointment in the interval tree; any name
		/// beginning with RecurrenceInfo counts as RecurrenceInfo (see IsTreeProperty).
		/// </summary>
		private readonly HashSet<string> treeProperties;

		/// <summary>
		/// Created on first access through the FilterHelper member, with the mappings chosen by the
		/// unbound mode at that moment; later mode changes do not rebuild it.
		/// </summary>
		private SchedulerFilterHelper filterHelper;

		/// <summary>
		/// Per-appointment state opened by Begin and closed by End in OnAppointmentPropertyChanged;
		/// its CanCommit flags decide whether original occurrence intervals are written.
		/// </summary>
		private AppointmentPropertyDeferredCommitState.Tracker DeferredCommitTracker { get; } = new AppointmentPropertyDeferredCommitState.Tracker();

		/// <summary>
		/// Goes through the Items getter, so a pending mapping change reloads data before indexing.
		/// </summary>
		public Appointment this[int index] => Items[index];

		[Category("Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets an object that specifies how appointment properties map to the data source fields.")]
		public AppointmentMappingInfo Mappings
		{
			get;
			private set;
		}

		[Category("Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Provides access to the collection of objects, representing mappings of the appointments’ custom properties to appropriate data fields.")]
		[Editor(typeof(DXCollectionEditorBase), typeof(UITypeEditor))]
		public AppointmentCustomFieldMappingCollection CustomFieldMappings
		{
			get;
			private set;
		}

		[Description("Gets or sets a value indicating whether an appointment could be shared between multiple resources.")]
		[DefaultValue(false)]
		[DXCategory("Behavior")]
		public bool ResourceSharing
		{
			get
			{
				return resourceSharing;
			}
			set
			{
				// Only a real change notifies the source object manager, so assigning the same
				// value twice triggers no reload.
				if (resourceSharing != value)
				{
					resourceSharing = value;
					base.SourceObjectManager.NotifySourceChanged(raiseCurrentDataSourceChanged: true);
				}
			}
		}

		/// <summary>
		/// In bound mode both RecurrenceInfo and Type mappings are required; with RecurrenceInfo
		/// mapped but Type left empty this is false.
		/// </summary>
		[Browsable(false)]
		public bool SupportsRecurrence => base.UnboundMode || (!string.IsNullOrEmpty(Mappings.RecurrenceInfo) && !string.IsNullOrEmpty(Mappings.Type));

		[Browsable(false)]
		public bool SupportsReminders => base.UnboundMode || !string.IsNullOrEmpty(Mappings.ReminderInfo);

		[Description("Gets or sets the object used as the data source to store appointments for this AppointmentDataStorage.")]
		[AttributeProvider(typeof(IListSource))]
		[DXCategory("Data")]
		[DefaultValue(null)]
		public object DataSource
		{
			get
			{
				return dataSource;
			}
			set
			{
				// DataSource is typed object, so this compares references; an equal but distinct
				// object still counts as a change.
				if (dataSource != value)
				{
					dataSource = value;
					base.SourceObjectManager.NotifySourceChanged(raiseCurrentDataSourceChanged: true);
				}
			}
		}

		[DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
		[DXCategory("Data")]
		[Description("Gets or sets the data source member which supplies data to the storage object.")]
		public string DataMember
		{
			get
			{
				return dataMember;
			}
			set
			{
				if (!(dataMember == value))
				{
					dataMember = value;
					base.SourceObjectManager.NotifySourceChanged(raiseCurrentDataSourceChanged: true);
				}
			}
		}

		[Description("Gets or sets whether persistent object data is automatically fetched from the data source when it is modified.")]
		[DefaultValue(true)]
		[DXCategory("Behavior")]
		public bool AutoReload
		{
			get;
			set;
		}

		[Browsable(false)]
		public int Count => Items.Count;

		[Browsable(false)]
		public SchedulerDataStorage Storage => storage;

		[Browsable(false)]
		public AppointmentCollection Items
		{
			get
			{
				// A mapping change since the last load makes any read of Items reload data first,
				// so callers always see data matching the current mappings.
				if (MappingsAreChanged)
				{
					ReloadData();
				}
				return items;
			}
		}

		[DXCategory("Data")]
		[Description("Gets or set an expression used as a criteria to filter appointments in the storage.")]
		[DefaultValue("")]
		public string Filter
		{
			get
			{
				return filterString;
			}
			set
			{
				if (!(filterString == value))
				{
					// Parse runs before either field is assigned, so an exception from it leaves
					// filterString, filterCriteria and the loaded appointments unchanged.
					filterCriteria = CriteriaOperator.Parse(value);
					filterString = value;
					Storage.OnAppointmentsLoaded();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CriteriaOperator FilterCriteria
		{
			get
			{
				return filterCriteria;
			}
			set
			{
				// Reference comparison: assigning a new but equal criteria object still rebuilds
				// the string and notifies the storage.
				if (!ReferenceEquals(filterCriteria, value))
				{
					filterCriteria = value;
					// A null criteria leaves filterString null rather than an empty string.
					filterString = filterCriteria?.ToString();
					Storage.OnAppointmentsLoaded();
				}
			}
		}

		[Browsable(false)]
		public bool IsDisposed
		{
			get;
			private set;
		}

		[NotifyParentProperty(true)]
		[AutoFormatDisable]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(DXCollectionEditorBase), typeof(UITypeEditor))]
		[Category("Appearance")]
		[Description("Provides access to labels associated with this appointment storage.")]
		public PersistentAppointmentLabelCollection Labels => Storage.Labels.Items;

		[Browsable(false)]
		public PersistentAppointmentStatusCollection Statuses => Storage.Statuses.Items;

		[DefaultValue(true)]
		[AutoFormatDisable]
		[Description("")]
		[NotifyParentProperty(true)]
		[Category("Behavior")]
		public bool CommitIdToDataSource
		{
			get
			{
				return Mappings.CommitIdToDataSource;
			}
			set
			{
				// Stored on the mappings object, so the constructor can set it only after Mappings
				// exists.
				Mappings.CommitIdToDataSource = value;
			}
		}

		/// <summary>
		/// The cast holds because CreateSourceObjectManager below returns an
		/// AppointmentSourceObjectManager.
		/// </summary>
		internal AppointmentSourceObjectManager AppointmentSourceObjectManager => (AppointmentSourceObjectManager)base.SourceObjectManager;

		internal IAppointmentFactory AppointmentFactory
		{
			get;
			set;
		}

		bool IAppointmentStorage.CommitIdToDataSource
		{
			get
			{
				return CommitIdToDataSource;
			}
			set
			{
				CommitIdToDataSource = value;
			}
		}

		/// <summary>
		/// Set to true by OnMappingsChanged and to false in the constructor; while true, the Items
		/// getter calls ReloadData and the Tree getter calls LoadObjects.
		/// </summary>
		internal bool MappingsAreChanged
		{
			get;
			set;
		}

		IAppointmentLabelStorage IAppointmentStorageBase.Labels => Storage.Labels.Items;

		IAppointmentStatusStorage IAppointmentStorageBase.Statuses => Storage.Statuses.Items;

		/// <summary>
		/// Assigning through this interface has no effect; the getter returns the public Mappings.
		/// </summary>
		MappingInfoBase<Appointment> IPersistentObjectStorage<Appointment>.Mappings
		{
			get
			{
				return Mappings;
			}
			set
			{
			}
		}

		/// <summary>
		/// As with Mappings, the interface setter ignores its value.
		/// </summary>
		CustomFieldMappingCollectionBase<Appointment> IPersistentObjectStorage<Appointment>.CustomFieldMappings
		{
			get
			{
				return CustomFieldMappings;
			}
			set
			{
			}
		}

		NotificationCollection<Appointment> IPersistentObjectStorage<Appointment>.Items => Items;

		bool IPersistentObjectStorage<Appointment>.IsUpdateLocked => false;

		private event CollectionChangedEventHandler<Appointment> BeforeItemsChanged;

		/// <summary>
		/// Forwards to the private event, which OnItemsCollectionChanged raises for every
		/// collection change before it handles a Reset.
		/// </summary>
		event CollectionChangedEventHandler<Appointment> IInternalPersistentObjectStorage<Appointment>.BeforeItemsChanged
		{
			add
			{
				this.BeforeItemsChanged += value;
			}
			remove
			{
				this.BeforeItemsChanged -= value;
			}
		}

		bool IBatchUpdateable.IsUpdateLocked => false;

		BatchUpdateHelper IBatchUpdateable.BatchUpdateHelper => dummyUpdateHelper;

		IAppointmentFactory IInternalAppointmentStorage.AppointmentFactory => AppointmentFactory;

		event EventHandler IInternalAppointmentStorage.UIChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		event AppointmentsTransactionEventHandler IInternalAppointmentStorage.AppointmentsTransactionCompleted
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>
		/// Unbound mode uses the unbound mapping set, bound mode the mappings derived from the data
		/// source.
		/// </summary>
		MappingCollection IInternalPersistentObjectStorage<Appointment>.ActualMappings
		{
			get
			{
				if (!base.UnboundMode)
				{
					return base.SourceObjectManager.ActualMappings;
				}
				return base.SourceObjectManager.UnboundActualMappings;
			}
		}

		ISchedulerUnboundDataKeeper IInternalPersistentObjectStorage<Appointment>.UnboundDataKeeper => null;

		DataManager<Appointment> IInternalPersistentObjectStorage<Appointment>.DataManager => null;

		ISchedulerStorageBase IInternalPersistentObjectStorage<Appointment>.Storage => Storage;

		/// <summary>
		/// Built lazily, once; see filterHelper.
		/// </summary>
		SchedulerFilterHelper IInternalPersistentObjectStorage<Appointment>.FilterHelper
		{
			get
			{
				if (filterHelper == null)
				{
					filterHelper = new DataStorageFilterHelper(base.UnboundMode ? base.SourceObjectManager.UnboundActualMappings : base.SourceObjectManager.ActualMappings);
				}
				return filterHelper;
			}
		}

		bool IInternalPersistentObjectStorage<Appointment>.IsLoading => false;

		event EventHandler IInternalPersistentObjectStorage<Appointment>.MappingsChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		event EventHandler IInternalPersistentObjectStorage<Appointment>.FilterChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		event CancelListChangedEventHandler IInternalPersistentObjectStorage<Appointment>.AutoReloading
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>
		/// Subscriptions go straight to the source object manager's Reload event.
		/// </summary>
		event PersistentObjectStorageReloadEventHandler IInternalPersistentObjectStorage<Appointment>.Reload
		{
			add
			{
				AppointmentSourceObjectManager.Reload += value;
			}
			remove
			{
				AppointmentSourceObjectManager.Reload -= value;
			}
		}

		event EventHandler IInternalPersistentObjectStorage<Appointment>.ObjectCollectionCleared
		{
			add
			{
			}
			remove
			{
			}
		}

		event EventHandler IInternalPersistentObjectStorage<Appointment>.ObjectCollectionLoaded
		{
			add
			{
			}
			remove
			{
			}
		}

		event PersistentObjectCancelEventHandler IInternalPersistentObjectStorage<Appointment>.ObjectInserting
		{
			add
			{
			}
			remove
			{
			}
		}

		event PersistentObjectEventHandler IInternalPersistentObjectStorage<Appointment>.ObjectInserted
		{
			add
			{
			}
			remove
			{
			}
		}

		event PersistentObjectCancelEventHandler IInternalPersistentObjectStorage<Appointment>.ObjectDeleting
		{
			add
			{
			}
			remove
			{
			}
		}

		event PersistentObjectEventHandler IInternalPersistentObjectStorage<Appointment>.ObjectDeleted
		{
			add
			{
			}
			remove
			{
			}
		}

		event PersistentObjectStateChangingEventHandler IInternalPersistentObjectStorage<Appointment>.InternalObjectChanging
		{
			add
			{
			}
			remove
			{
			}
		}

		event PersistentObjectCancelEventHandler IInternalPersistentObjectStorage<Appointment>.ObjectChanging
		{
			add
			{
			}
			remove
			{
			}
		}

		event PersistentObjectEventHandler IInternalPersistentObjectStorage<Appointment>.ObjectChanged
		{
			add
			{
			}
			remove
			{
			}
		}

		event EventHandler IInternalPersistentObjectStorage<Appointment>.BeforeDisposeAllObjects
		{
			add
			{
			}
			remove
			{
			}
		}

		ISchedulerStorage IAppointmentStorage.Storage => Storage;

		ISchedulerStorageBase IPersistentObjectStorage<Appointment>.Storage => Storage;

		internal OccurrenceCache OccurrenceCache
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike Items, which calls ReloadData, a pending mapping change here makes the source
		/// object manager load objects before the tree is returned.
		/// </summary>
		internal AppointmentTreeController Tree
		{
			get
			{
				if (MappingsAreChanged)
				{
					base.SourceObjectManager.LoadObjects();
				}
				return tree;
			}
		}

		public AppointmentDataStorage(SchedulerDataStorage storage)
		{
			// Fields that set an appointment's time span or its recurrence, and with them its
			// place in the tree.
			treeProperties = new HashSet<string>(new string[5]
			{
				"Start",
				"End",
				"AllDay",
				"Duration",
				"RecurrenceInfo"
			});
			// storage must be assigned before the collection is created, since the constructor
			// passes Storage to it.
			this.storage = storage;
			items = new AppointmentItemCollection(Storage);
			// MappingsAreChanged is still false here, so reading Items does not trigger a reload
			// during construction.
			Items.CollectionChanging += OnItemsCollectionChanging;
			Items.CollectionChanged += OnItemsCollectionChanged;
			Items.ListChanged += OnItemsListChanged;
			Items.BeforeClear += OnItemsBeforeClear;
			Items.AfterRemove += OnItemsAfterRemove;
			Mappings = new AppointmentMappingInfo2(this);
			// Set before Mappings.Changed is subscribed on the next line, so this assignment
			// cannot reach OnMappingsChanged through that subscription.
			CommitIdToDataSource = true;
			Mappings.Changed += OnMappingsChanged;
			CustomFieldMappings = new AppointmentCustomFieldMappingCollection();
			CustomFieldMappings.CollectionChanged += OnMappingsChanged;
			dummyUpdateHelper = new BatchUpdateHelper(new DummyBatchUpdateHandler());
			AppointmentFactory = new AppointmentFactory2(Storage);
			tree = new AppointmentTreeController(Storage);
			OccurrenceCache = new OccurrenceCache();
			OccurrenceCache.OccurrenceAdded += OnOccurrenceAddedToCache;
			OccurrenceCache.OccurrenceRemoved += OnOccurrenceRemovedFromCache;
			MappingsAreChanged = false;
			AutoReload = true;
			resourceSharing = false;
		}

		/// <summary>
		/// Adding a pattern that has exceptions also adds each exception as its own item; the
		/// returned index is that of the pattern alone.
		/// </summary>
		public int Add(Appointment appointment)
		{
			int result = Items.Add(appointment);
			if (appointment.Type == AppointmentType.Pattern && appointment.HasExceptions)
			{
				foreach (Appointment exception in appointment.GetExceptions())
				{
					Items.Add(exception);
				}
			}
			return result;
		}

		/// <summary>
		/// Creates the appointment through CreateAppointment and adds it with Add, so a pattern's
		/// exceptions are added as well.
		/// </summary>
		public Appointment Add(AppointmentType type, DateTime start, DateTime end)
		{
			Appointment appointment = CreateAppointment(type, start, end);
			Add(appointment);
			return appointment;
		}

		public Appointment Add(AppointmentType type, DateTime start, TimeSpan duration)
		{
			Appointment appointment = CreateAppointment(type, start, duration);
			Add(appointment);
			return appointment;
		}

		public Appointment Add(AppointmentType type, DateTime start, DateTime end, string subject)
		{
			Appointment appointment = CreateAppointment(type, start, end, subject);
			Add(appointment);
			return appointment;
		}

		public Appointment Add(AppointmentType type, DateTime start, TimeSpan duration, string subject)
		{
			Appointment appointment = CreateAppointment(type, start, duration, subject);
			Add(appointment);
			return appointment;
		}

		public void AddRange(Appointment[] appointments)
		{
			// Capacity only grows: with capacity 10 and 4 new appointments it stays 10. Unlike
			// Add, pattern exceptions are not added separately.
			Items.Capacity = Math.Max(Items.Capacity, appointments.Length);
			Items.AddRange(appointments);
		}

		public void AddRange(IEnumerable<Appointment> appointments)
		{
			// Only an ICollection reveals its count up front; other sequences are added without
			// presizing, each through Items.Add, so pattern exceptions are not expanded.
			if (appointments is ICollection collection)
			{
				Items.Capacity = Math.Max(Items.Capacity, collection.Count);
			}
			foreach (Appointment appointment in appointments)
			{
				Items.Add(appointment);
			}
		}

		public void Remove(Appointment apt)
		{
			Items.Remove(apt);
		}

		public void Clear()
		{
			Items.Clear();
		}

		public bool Contains(Appointment apt)
		{
			return Items.Contains(apt);
		}

		public Appointment CreateAppointment(AppointmentType type)
		{
			return AppointmentFactory.CreateAppointment(type);
		}

		public Appointment CreateAppointment(AppointmentType type, DateTime start, DateTime end)
		{
			return CreateAppointment(type, start, end, null);
		}

		public Appointment CreateAppointment(AppointmentType type, DateTime start, TimeSpan duration)
		{
			return CreateAppointment(type, start, duration, null);
		}

		/// <summary>
		/// The type tested is that of the created appointment; for a pattern the recurrence start
		/// is copied from Start, so the series begins at the appointment's own start.
		/// </summary>
		public Appointment CreateAppointment(AppointmentType type, DateTime start, DateTime end, string subject)
		{
			Appointment appointment = AppointmentFactory.CreateAppointment(type);
			appointment.Start = start;
			appointment.End = end;
			appointment.Subject = subject;
			if (appointment.Type == AppointmentType.Pattern)
			{
				appointment.RecurrenceInfo.Start = appointment.Start;
			}
			return appointment;
		}

		/// <summary>
		/// Same as the DateTime overload, except End follows from Start plus duration.
		/// </summary>
		public Appointment CreateAppointment(AppointmentType type, DateTime start, TimeSpan duration, string subject)
		{
			Appointment appointment = AppointmentFactory.CreateAppointment(type);
			appointment.Start = start;
			appointment.Duration = duration;
			appointment.Subject = subject;
			if (appointment.Type == AppointmentType.Pattern)
			{
				appointment.RecurrenceInfo.Start = appointment.Start;
			}
			return appointment;
		}

		/// <summary>
		/// The base class is disposed first. Clearing Items afterwards raises BeforeClear, which
		/// disposes every appointment and clears the reminders controller.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				Mappings.Changed -= OnMappingsChanged;
				CustomFieldMappings.CollectionChanged -= OnMappingsChanged;
				Items.Clear();
				IsDisposed = true;
			}
		}

		public Appointment GetAppointmentById(object id)
		{
			return Items.GetAppointmentById(id);
		}

		/// <summary>
		/// After reading, the storage is told appointments were loaded before the collection-loaded
		/// event is raised.
		/// </summary>
		public void LoadFromXml(Stream stream)
		{
			Items.ReadXml(stream);
			Storage.OnAppointmentsLoaded();
			Storage.RaiseAppointmentCollectionLoaded();
		}

		public void LoadFromXml(string fileName)
		{
			Items.ReadXml(fileName);
			Storage.OnAppointmentsLoaded();
			Storage.RaiseAppointmentCollectionLoaded();
		}

		/// <summary>
		/// Writes the current items only; unlike loading, it raises no storage notification.
		/// </summary>
		public void SaveToXml(Stream stream)
		{
			Items.WriteXml(stream);
		}

		public void SaveToXml(string fileName)
		{
			Items.WriteXml(fileName);
		}

		/// <summary>
		/// The row handle is the bound source object; ProcessNewItem treats a null handle as an
		/// appointment with no source object yet.
		/// </summary>
		public object GetObjectRow(Appointment obj)
		{
			return obj.RowHandle;
		}

		public StringCollection GetColumnNames()
		{
			StringCollection stringCollection = new StringCollection();
			// Names come from the data fields the source object manager reports for the current
			// data source.
			string[] value = base.SourceObjectManager.GetDataFields().Select((DataFieldInfo f) => f.Name).ToArray();
			stringCollection.AddRange(value);
			return stringCollection;
		}

		public bool IsNewAppointment(Appointment appointment)
		{
			return Items.IsNewAppointment(appointment);
		}

		public override void ReloadData()
		{
			base.ReloadData();
		}

		internal void ClearOccurrenceCache()
		{
			OccurrenceCache.Clear();
		}

		/// <summary>
		/// Queries the tree with occurrences expanded through OccurrenceCache, then filters and
		/// optionally sorts. The LINQ chain is lazy and runs in the foreach, and the result
		/// collection has no uniqueness check.
		/// </summary>
		internal AppointmentBaseCollection GetAppointments(TimeInterval interval, string timeZoneId, IPredicate<Appointment> filter, bool sortResult = true)
		{
			IEnumerable<Appointment> enumerable = Tree.GetAppointments(interval, timeZoneId, withOccurrences: true, OccurrenceCache, CancellationToken.None);
			// A null filter makes the comparison null, not false, so both a null and an empty
			// filter skip filtering.
			if (filter?.IsEmpty == false)
			{
				enumerable = enumerable.Where((Appointment apt) => filter.Calculate(apt));
			}
			if (sortResult)
			{
				// The default comparer is built per call from this storage.
				AppointmentBaseComparer comparer = AppointmentItemComparerProvider.CreateDefaultAppointmentComparer(this);
				enumerable = enumerable.OrderBy((Appointment apt) => apt, comparer);
			}
			AppointmentBaseCollection appointmentBaseCollection = new AppointmentBaseCollection(DXCollectionUniquenessProviderType.None);
			foreach (Appointment item in enumerable)
			{
				appointmentBaseCollection.Add(item);
			}
			return appointmentBaseCollection;
		}

		/// <summary>
		/// Returns a lazy sequence: every enumeration queries the tree again. With a filter,
		/// cancellation stops further matches in Where; without one, only the token passed to the
		/// tree query applies.
		/// </summary>
		internal IEnumerable<Appointment> GetAppointmentsForLayoutContext(TimeInterval interval, string timeZoneId, AppointmentResourcesMatchFilter filter, AppointmentBaseComparer comparer, CancellationToken token = default(CancellationToken))
		{
			if (filter == null)
			{
				return Tree.GetAppointments(interval, timeZoneId, withOccurrences: true, OccurrenceCache, token).OrderBy((Appointment apt) => apt, comparer);
			}
			return Tree.GetAppointments(interval, timeZoneId, withOccurrences: true, OccurrenceCache, token)
				.Where((Appointment apt) => !token.IsCancellationRequested && filter.MatchAppointmentResourceIds(apt))
				.OrderBy((Appointment apt) => apt, comparer);
		}

		/// <summary>
		/// Both nearest-appointment searches and GetAppointmentDates delegate entirely to the tree.
		/// </summary>
		internal Dictionary<object, Appointment> GetNearestEarlierThanEndAppointments(TimeInterval searchInterval, string timeZoneId, AppointmentResourcesMatchFilter filter, CancellationToken token)
		{
			return Tree.GetNearestEarlierThanEndAppointments(searchInterval, timeZoneId, filter, token);
		}

		internal Dictionary<object, Appointment> GetNearestLaterThanStartAppointments(TimeInterval searchInterval, string timeZoneId, AppointmentResourcesMatchFilter filter, CancellationToken token)
		{
			return Tree.GetNearestLaterThanStartAppointments(searchInterval, timeZoneId, filter, token);
		}

		internal IList<DateTime> GetAppointmentDates(TimeInterval interval, string timeZoneId, AppointmentResourcesMatchFilter filter)
		{
			return Tree.GetAppointmentDates(interval, timeZoneId, filter);
		}

		/// <summary>
		/// Custom fields come from bound mappings, so unbound appointments get none.
		/// </summary>
		internal void CreateCustomFields(Appointment apt)
		{
			if (!base.UnboundMode)
			{
				base.SourceObjectManager.CreateCustomFields(apt);
			}
		}

		/// <summary>
		/// Defaults apply only to unset keys: with no labels defined, LabelKey stays null;
		/// otherwise it becomes the first label's Id. Statuses follow the same rule.
		/// </summary>
		internal void SetDefaultLabelAndStatusProperties(Appointment apt)
		{
			if (apt.LabelKey == null && Labels.Count > 0)
			{
				apt.LabelKey = Labels[0].Id;
			}
			if (apt.StatusKey == null && Statuses.Count > 0)
			{
				apt.StatusKey = Statuses[0].Id;
			}
		}

		internal override ISourceObjectManager<Appointment> CreateSourceObjectManager()
		{
			return new AppointmentSourceObjectManager(this);
		}

		/// <summary>
		/// Each mapping change notifies the source without raising the current data source event
		/// and queues a full storage load; only the first change while the flag is clear sets
		/// MappingsAreChanged and notifies the storage.
		/// </summary>
		protected void OnMappingsChanged(object sender, EventArgs e)
		{
			base.SourceObjectManager.NotifySourceChanged(raiseCurrentDataSourceChanged: false);
			Storage.EnqueueCompleteStorageLoad();
			if (!MappingsAreChanged)
			{
				MappingsAreChanged = true;
				Storage.OnAppointmentsLoaded();
			}
		}

		private void OnItemsCollectionChanging(object sender, CollectionChangingEventArgs<Appointment> e)
		{
			// Inserting and deleting events are skipped in batch mode and while the source manager
			// suppresses them; otherwise a false return from the storage handler cancels the
			// change.
			if (!base.SourceObjectManager.BatchMode && !base.SourceObjectManager.SuppressIngEvent)
			{
				if (e.Action == CollectionChangedAction.Add)
				{
					e.Cancel = !Storage.RaiseAppointmentInserting(e.Element);
				}
				if (e.Action == CollectionChangedAction.Remove)
				{
					e.Cancel = !Storage.RaiseAppointmentDeleting(e.Element);
				}
			}
		}

		private void OnItemsCollectionChanged(object sender, CollectionChangedEventArgs<Appointment> e)
		{
			this.BeforeItemsChanged?.Invoke(sender, e);
			if (e.Action == CollectionChangedAction.Reset)
			{
				Storage.RaiseAppointmentCollectionCleared();
			}
		}

		private void OnItemsListChanged(object sender, ListChangedEventArgs e)
		{
			// The as-cast yields null for plain ListChangedEventArgs; item cases then do nothing,
			// while Reset is still processed.
			ItemListChangedEventArgs itemListChangedEventArgs = e as ItemListChangedEventArgs;
			switch (e.ListChangedType)
			{
			case ListChangedType.ItemAdded:
			{
				if (itemListChangedEventArgs != null)
				{
					AppointmentItem appointmentItem = (AppointmentItem)itemListChangedEventArgs.NewItem;
					// The bracket around ProcessNewItem ends with CancelUpdate in a finally block,
					// so the item's update state is closed even if registration throws.
					appointmentItem.BeginUpdate();
					try
					{
						ProcessNewItem(appointmentItem);
					}
					finally
					{
						appointmentItem.CancelUpdate();
					}
					// The inserted notification is sent only outside batch mode and for items
					// already ready, inside the manager's reset lock.
					if (!base.SourceObjectManager.BatchMode && ((IInternalPersistentObject)appointmentItem).IsReady)
					{
						base.SourceObjectManager.LockReset(delegate
						{
							Storage.OnAppointmentInserted(appointmentItem);
						});
					}
				}
				break;
			}
			case ListChangedType.ItemDeleted:
			{
				if (itemListChangedEventArgs != null)
				{
					// Captured in a local so the deferred delegate below sees the removed item.
					AppointmentItem apt = (AppointmentItem)itemListChangedEventArgs.OldItem;
					ProcessOldItem(apt);
					if (!base.SourceObjectManager.BatchMode)
					{
						base.SourceObjectManager.LockReset(delegate
						{
							Storage.OnAppointmentDeleted(apt);
						});
					}
				}
				break;
			}
			case ListChangedType.ItemChanged:
			{
				if (itemListChangedEventArgs != null)
				{
					// A replaced item is unregistered fully and the new item registered fully,
					// rather than updated in place.
					ProcessOldItem((AppointmentItem)itemListChangedEventArgs.OldItem);
					ProcessNewItem((AppointmentItem)itemListChangedEventArgs.NewItem);
				}
				break;
			}
			case ListChangedType.Reset:
				ProcessReset();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Marks ownership, then for every item that is not an InvalidAppointment: default label
		/// and status, property handlers, time zone engine, occurrence cache for patterns, tree
		/// entry, source row in bound mode and reminders. An InvalidAppointment only gets the
		/// ownership flags.
		/// </summary>
		private void ProcessNewItem(AppointmentItem apt)
		{
			apt.AddedToItems = true;
			apt.AppointmentStorage = this;
			if (apt is InvalidAppointment)
			{
				return;
			}
			SetDefaultLabelAndStatusProperties(apt);
			SubscribeEvents(apt);
			apt.TimeZoneEngine = Storage.TimeZoneEngine;
			if (apt.Type == AppointmentType.Pattern)
			{
				apt.RecurrenceChain.RegisterOccurrenceCache(OccurrenceCache);
			}
			if (apt.IsBase)
			{
				Tree.Add(apt);
			}
			// An exception is not a tree entry itself; its pattern is added so the pattern's entry
			// reflects it.
			if (apt.IsException)
			{
				Tree.Add(apt.Pattern);
			}
			// Occurrences have no source row of their own here. An item without a row handle gets
			// a source object assigned; an item with one counts as handled only while it is not
			// ready.
			if (!base.UnboundMode && apt.Type != AppointmentType.Occurrence)
			{
				bool flag = false;
				if (apt.RowHandle == null)
				{
					flag = base.SourceObjectManager.AssignSourceObject(apt);
					CreateCustomFields(apt);
				}
				else
				{
					AppointmentItem appointmentItem = apt;
					flag = appointmentItem != null && !((IInternalPersistentObject)appointmentItem).IsReady;
				}
				if (!flag)
				{
					// If no source object was assigned, the row is added to the source under the
					// collection-changed locker, and the returned handle replaces the item's
					// RowHandle.
					base.SourceObjectManager.CollectionChangedLocker.Lock(delegate(AppointmentItem appointment)
					{
						appointment.RowHandle = base.SourceObjectManager.AddToSource(appointment.RowHandle);
					}, apt, NotifyCollectionChangedAction.Add);
				}
			}
			Storage.RemindersController.AddAppointment(apt);
		}

		/// <summary>
		/// Reminders are dropped first for every type. Occurrences only lose handlers and their
		/// source row; other types leave the tree when base and then get type-specific recurrence
		/// cleanup.
		/// </summary>
		private void ProcessOldItem(AppointmentItem apt)
		{
			Storage.RemindersController.RemoveAppointment(apt);
			apt.AddedToItems = false;
			if (apt.Type == AppointmentType.Occurrence)
			{
				UnsubscribeEvents(apt);
				if (!base.UnboundMode && apt.RowHandle != null)
				{
					base.SourceObjectManager.CollectionChangedLocker.Lock(delegate(object sourceObject)
					{
						base.SourceObjectManager.RemoveFromSource(sourceObject);
						// The occurrence keeps its RowHandle after removal only when this
						// compatibility setting is on.
						if (!SchedulerCompatibility.StoreDataSourceObjectsInOccurrences)
						{
							apt.RowHandle = null;
						}
					}, apt.RowHandle, NotifyCollectionChangedAction.Remove);
				}
			}
			else
			{
				if (apt.IsBase)
				{
					Tree.Remove(apt);
					UnsubscribeEvents(apt);
					if (!base.UnboundMode && apt.RowHandle != null)
					{
						base.SourceObjectManager.CollectionChangedLocker.Lock(delegate(object sourceObject)
						{
							base.SourceObjectManager.RemoveFromSource(sourceObject);
						}, apt.RowHandle, NotifyCollectionChangedAction.Remove);
					}
				}
				// A removed pattern drops its exceptions without raising per-exception changes.
				if (apt.Type == AppointmentType.Pattern)
				{
					((RecurrenceChain2)apt.RecurrenceChain).ClearExceptionsSilently();
				}
				if (apt.Type == AppointmentType.ChangedOccurrence && apt.RecurrencePattern != null)
				{
					// A changed occurrence is deleted from its pattern's chain, unsubscribed and
					// added back to Items inside an update bracket, so it goes through this
					// storage's add handling again.
					apt.BeginUpdate();
					try
					{
						apt.Pattern.RecurrenceChain.DeleteOccurrence(apt);
						UnsubscribeEvents(apt);
						Items.Add(apt);
					}
					finally
					{
						apt.EndUpdate();
					}
				}
				else if (apt.Type == AppointmentType.DeletedOccurrence && apt.RecurrencePattern != null)
				{
					// A deleted occurrence is taken off its pattern's chain and, when bound and
					// backed by a row, its row leaves the source.
					apt.Pattern.RecurrenceChain.DeleteOccurrence(apt);
					if (!base.UnboundMode && apt.RowHandle != null)
					{
						base.SourceObjectManager.CollectionChangedLocker.Lock(delegate(object sourceObject)
						{
							base.SourceObjectManager.RemoveFromSource(sourceObject);
						}, apt.RowHandle, NotifyCollectionChangedAction.Remove);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the tree from scratch and reregisters every item; unsubscribing first stops
		/// ProcessNewItem from attaching a second copy of each handler.
		/// </summary>
		private void ProcessReset()
		{
			Tree.ClearAll();
			foreach (AppointmentItem item in Items)
			{
				UnsubscribeEvents(item);
				ProcessNewItem(item);
			}
			Storage.OnAppointmentsLoaded();
		}

		/// <summary>
		/// Removed appointments are disposed unless they are Occurrence or DeletedOccurrence.
		/// </summary>
		private void OnItemsAfterRemove(object sender, ItemListChangedEventArgs e)
		{
			Appointment appointment = (Appointment)e.OldItem;
			if (appointment.Type != AppointmentType.Occurrence && appointment.Type != AppointmentType.DeletedOccurrence)
			{
				appointment.Dispose();
			}
		}

		/// <summary>
		/// Runs before the collection empties: the reminders controller is cleared and every
		/// appointment disposed while Items still holds them.
		/// </summary>
		private void OnItemsBeforeClear(object sender, EventArgs e)
		{
			Storage?.RemindersController?.Clear();
			Items.ForEach(delegate(Appointment apt)
			{
				apt.Dispose();
			});
		}

		private void SubscribeEvents(AppointmentItem apt)
		{
			apt.PropertyChanging += OnAppointmentPropertyChanging;
			apt.PropertyChanged += OnAppointmentPropertyChanged;
		}

		private void UnsubscribeEvents(AppointmentItem apt)
		{
			apt.PropertyChanging -= OnAppointmentPropertyChanging;
			apt.PropertyChanged -= OnAppointmentPropertyChanged;
		}

		/// <summary>
		/// Folds sub-properties into one name: "RecurrenceInfo.Start" becomes "RecurrenceInfo" and
		/// matches, while "Subject" does not.
		/// </summary>
		private bool IsTreeProperty(string propertyName)
		{
			string text = propertyName;
			if (text.StartsWith("RecurrenceInfo"))
			{
				text = "RecurrenceInfo";
			}
			return treeProperties.Contains(text);
		}

		/// <summary>
		/// The changing event goes to the storage only when the args request it and events are not
		/// suppressed. A false answer cancels the change and the tree is left untouched; otherwise
		/// the appointment leaves the tree before the value changes.
		/// </summary>
		private void OnAppointmentPropertyChanging(object sender, PropertyChangingEventArgs e)
		{
			AppointmentItem appointmentItem = (AppointmentItem)sender;
			if (e is AdvPropertyChangingEventArgs advPropertyChangingEventArgs && advPropertyChangingEventArgs.ShouldRaiseEvent && !base.SourceObjectManager.SuppressIngEvent && !Storage.RaiseAppointmentChanging(appointmentItem, advPropertyChangingEventArgs.PropertyName, advPropertyChangingEventArgs.OldValue, advPropertyChangingEventArgs.NewValue))
			{
				advPropertyChangingEventArgs.Cancel = true;
			}
			else if (e.PropertyName == "Type")
			{
				ProcessTypeChanging(appointmentItem);
			}
			else if (IsTreeProperty(e.PropertyName))
			{
				if (appointmentItem.IsBase)
				{
					Tree.Remove(appointmentItem);
				}
				// For an occurrence the pattern's tree entry is removed instead, since the
				// occurrence has no entry of its own.
				if (appointmentItem.IsOccurrence && appointmentItem.Pattern != null)
				{
					Tree.Remove(appointmentItem.Pattern);
				}
			}
		}

		private void OnAppointmentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Property changes made while occurrence source objects are being created are ignored
			// entirely.
			if (!((AppointmentSourceObjectManager)base.SourceObjectManager).OccurrenceSourceObjectCreating)
			{
				AppointmentItem appointmentItem = (AppointmentItem)sender;
				AppointmentPropertyDeferredCommitState appointmentPropertyDeferredCommitState = DeferredCommitTracker.Begin(appointmentItem);
				if (!base.UnboundMode)
				{
					// RecurrencePattern and RecurrenceIndex also rewrite the RecurrenceInfo
					// column, then still save under their own names below; a Duration change is
					// written as End, not Duration.
					if (e.PropertyName == "RecurrencePattern" || e.PropertyName == "RecurrenceIndex")
					{
						base.SourceObjectManager.SavePropertyValue(appointmentItem, "RecurrenceInfo");
					}
					if (e.PropertyName == "Duration")
					{
						base.SourceObjectManager.SavePropertyValue(appointmentItem, "End");
					}
					else
					{
						base.SourceObjectManager.SavePropertyValue(appointmentItem, e.PropertyName);
					}
					if (e.PropertyName == "RecurrenceInfo")
					{
						appointmentPropertyDeferredCommitState.CommitOriginalInterval();
					}
				}
				// Reminder alert times depend on Start, so they are recomputed here.
				if (e.PropertyName == "Start")
				{
					appointmentItem.Reminders.ForEach(delegate(Reminder x)
					{
						x.UpdateAlertInfo();
					});
				}
				if (e.PropertyName == "Type")
				{
					ProcessTypeChanged(appointmentItem);
					appointmentPropertyDeferredCommitState.CommitOriginalInterval();
				}
				else if (IsTreeProperty(e.PropertyName))
				{
					if (appointmentItem.IsBase)
					{
						Tree.Add(appointmentItem);
					}
					if (appointmentItem.IsException)
					{
						Tree.Add(appointmentItem.RecurrencePattern);
					}
				}
				// Any change to a pattern drops its cached occurrences so they are regenerated
				// from the new values.
				if (appointmentItem.Type == AppointmentType.Pattern)
				{
					OccurrenceCache.RemoveOccurrences(appointmentItem.RecurrenceInfoId);
				}
				// Editing a plain occurrence turns it into a changed occurrence; a Type change
				// itself is left alone, since ProcessTypeChanged handled it.
				if (appointmentItem.Type == AppointmentType.Occurrence && e.PropertyName != "Type")
				{
					appointmentItem.SetType(AppointmentType.ChangedOccurrence, false);
				}
				if (e.PropertyName == "Start" || e.PropertyName == "End" || e.PropertyName == "Duration")
				{
					appointmentPropertyDeferredCommitState.CommitOriginalInterval();
				}
				// An exception's change resets its pattern's query time and, in bound mode, marks
				// the pattern's original interval for saving.
				if (appointmentItem.IsException && appointmentItem.Pattern != null)
				{
					appointmentItem.Pattern.ResetQueryTime();
					if (!base.UnboundMode)
					{
						appointmentPropertyDeferredCommitState.CommitPatternOriginalInterval();
					}
				}
				// The tracker entry is closed before the CanCommit flags are read and the original
				// intervals written.
				DeferredCommitTracker.End(appointmentItem);
				if (appointmentPropertyDeferredCommitState.CanCommitOriginalInterval)
				{
					SaveOriginalInterval(appointmentItem);
				}
				if (appointmentPropertyDeferredCommitState.CanCommitPatternOriginalInterval)
				{
					SaveOriginalInterval(appointmentItem.RecurrencePattern);
				}
				// Change events are raised inside the reset lock.
				base.SourceObjectManager.LockReset(delegate
				{
					Storage.RaiseItemPropertyChanged(appointmentItem, e.PropertyName);
					Storage.OnAppointmentChanged(appointmentItem, new List<string>
					{
						e.PropertyName
					});
				});
				// The id lookup is refreshed after an Id change, so GetAppointmentById finds the
				// appointment under its new id.
				if (e.PropertyName == "Id")
				{
					Storage.Appointments.Items.UpdateIdHash(appointmentItem);
				}
				Storage.RemindersController.UpdateAppointment(appointmentItem);
			}
		}

		/// <summary>
		/// Nothing is written under the reset lock, for a null appointment or for a plain
		/// occurrence; otherwise both original occurrence bounds are saved to the source.
		/// </summary>
		private void SaveOriginalInterval(Appointment apt)
		{
			if (!base.SourceObjectManager.IsResetLock && apt != null && apt.Type != AppointmentType.Occurrence)
			{
				base.SourceObjectManager.SavePropertyValue(apt, "OriginalOccurrenceStart");
				base.SourceObjectManager.SavePropertyValue(apt, "OriginalOccurrenceEnd");
			}
		}

		/// <summary>
		/// Removes the appointment from the tree using its old type and records that type; for an
		/// exception its pattern is saved in deletedPattern and also leaves the tree. A pattern
		/// silently drops its exceptions.
		/// </summary>
		private void ProcessTypeChanging(AppointmentItem apt)
		{
			if (apt.IsBase)
			{
				Tree.Remove(apt);
			}
			if (apt.IsException)
			{
				deletedPattern = apt.RecurrencePattern;
				Tree.Remove(apt.RecurrencePattern);
			}
			previousType = apt.Type;
			if (apt.Type == AppointmentType.Pattern)
			{
				((RecurrenceChain2)apt.RecurrenceChain).ClearExceptionsSilently();
			}
		}

		/// <summary>
		/// Reinserts by the new type and handles transitions. Occurrence to ChangedOccurrence:
		/// leaves the cache, copies the pattern's reminders and joins Items. ChangedOccurrence to
		/// Occurrence: leaves Items and joins the cache. Normal to Pattern: rebuilds reminders,
		/// registers the cache and, when bound, the pattern load cache.
		/// </summary>
		private void ProcessTypeChanged(AppointmentItem apt)
		{
			if (apt.IsBase)
			{
				Tree.Add(apt);
			}
			if (apt.IsException && apt.RecurrencePattern != null)
			{
				Tree.Add(apt.RecurrencePattern);
			}
			if (apt.Type == AppointmentType.Occurrence && previousType.HasValue && previousType.Value.IsException())
			{
				Tree.Add(apt.RecurrencePattern);
			}
			if (apt.IsBase && previousType.HasValue && previousType.Value.IsException() && deletedPattern != null)
			{
				Tree.Add(deletedPattern);
			}
			if (apt.Type == AppointmentType.Pattern && previousType == AppointmentType.Normal)
			{
				apt.CreateRemindersFromCollection(apt.Reminders, true, false);
			}
			if (previousType.HasValue && previousType.Value == AppointmentType.Occurrence)
			{
				OccurrenceCache.RemoveOccurrence(apt);
				if (apt.Pattern != null)
				{
					apt.CreateRemindersFromCollection(apt.Pattern.Reminders, true, false);
				}
				if (!base.UnboundMode)
				{
					base.SourceObjectManager.SavePropertyValue(apt, "Reminders");
				}
				IInternalPersistentObject persistentObject = apt;
				// An item that is not yet ready is marked ready and announced as inserted, instead
				// of being added to Items.
				if (persistentObject.IsReady)
				{
					Items.Add(apt);
				}
				else
				{
					persistentObject.IsReady = true;
					base.SourceObjectManager.LockReset(delegate
					{
						Storage.OnAppointmentInserted(apt);
					});
				}
			}
			if (apt.Type == AppointmentType.Occurrence)
			{
				Items.Remove(apt);
				OccurrenceCache.AddOccurrence(apt);
			}
			if (apt.IsBase)
			{
				if (!base.UnboundMode)
				{
					base.SourceObjectManager.SavePropertyValue(apt, "RecurrenceInfo");
				}
				if (apt.Type == AppointmentType.Pattern)
				{
					apt.RecurrenceChain.RegisterOccurrenceCache(OccurrenceCache);
					if (!base.UnboundMode)
					{
						AppointmentSourceObjectManager.AddPatternToLoadCache(apt);
					}
				}
			}
			// Cleared on every exit so the next type change starts from null state.
			deletedPattern = null;
			previousType = null;
		}

		/// <summary>
		/// Occurrences created by the cache are attached to this storage and get property handlers.
		/// When bound and AssignSourceObject reports true, that row is removed from the source at
		/// once under the locker.
		/// </summary>
		private void OnOccurrenceAddedToCache(object sender, OccurrenceCacheEventArgs e)
		{
			AppointmentItem appointmentItem = (AppointmentItem)e.Occurrence;
			appointmentItem.AppointmentStorage = this;
			SubscribeEvents(appointmentItem);
			if (!base.UnboundMode && base.SourceObjectManager.AssignSourceObject(appointmentItem))
			{
				base.SourceObjectManager.CollectionChangedLocker.Lock(delegate(AppointmentItem apt)
				{
					base.SourceObjectManager.RemoveFromSource(apt.RowHandle);
				}, appointmentItem, NotifyCollectionChangedAction.Remove);
			}
		}

		/// <summary>
		/// Mirrors OnOccurrenceAddedToCache; the source row is not touched here.
		/// </summary>
		private void OnOccurrenceRemovedFromCache(object sender, OccurrenceCacheEventArgs e)
		{
			UnsubscribeEvents((AppointmentItem)e.Occurrence);
		}

		void IPersistentObjectStorage<Appointment>.AppendBaseMappings(MappingCollection target)
		{
		}

		void IPersistentObjectStorage<Appointment>.CreateCustomFields(Appointment apt)
		{
			CreateCustomFields(apt);
		}

		void IAppointmentStorageBase.SetAppointmentFactory(IAppointmentFactory factory)
		{
			AppointmentFactory = factory;
		}

		void IPersistentObjectStorage<Appointment>.ValidateDataSource()
		{
		}

		void IBatchUpdateable.BeginUpdate()
		{
		}

		void IBatchUpdateable.CancelUpdate()
		{
		}

		void IBatchUpdateable.EndUpdate()
		{
		}

		bool IInternalAppointmentStorage.RaiseLoadException(Exception exception)
		{
			return RaiseLoadException(exception);
		}

		AppointmentBaseCollection IInternalAppointmentStorage.GetAppointmentsExpandingPatterns(TimeInterval interval)
		{
			return new AppointmentBaseCollection();
		}

		AppointmentBaseCollection IInternalAppointmentStorage.GetAppointmentsExpandingPatterns(TimeInterval interval, bool recurringOnly)
		{
			return new AppointmentBaseCollection();
		}

		void IInternalAppointmentStorage.AttachStorage(ISchedulerStorageBase storage)
		{
		}

		void IInternalPersistentObjectStorage<Appointment>.LoadObjects(bool keepNonPersistentInformation)
		{
		}

		/// <summary>
		/// Runs the handler directly, with no loading state around it.
		/// </summary>
		void IInternalPersistentObjectStorage<Appointment>.LoadObjectsCore(bool keepNonPersistentInformation, LoadObjectsCoreHandler handler)
		{
			handler();
		}

		void IInternalPersistentObjectStorage<Appointment>.CommitExistingObject(Appointment obj)
		{
		}

		void IInternalPersistentObjectStorage<Appointment>.CommitNewObject(Appointment obj)
		{
		}

		void IInternalPersistentObjectStorage<Appointment>.RollbackExistingObject(Appointment obj)
		{
		}

		void IInternalPersistentObjectStorage<Appointment>.AppendDefaultMappings(MappingCollection target)
		{
		}

		void IInternalPersistentObjectStorage<Appointment>.AppendMappings(MappingCollection target)
		{
		}

		void IInternalPersistentObjectStorage<Appointment>.AppendCustomMappings()
		{
		}

		void IInternalPersistentObjectStorage<Appointment>.ValidateDataSourceCore(StringCollection errors, DataFieldInfoCollection fields, MappingCollection mappings)
		{
		}

		void IInternalPersistentObjectStorage<Appointment>.BeginInit()
		{
		}

		void IInternalPersistentObjectStorage<Appointment>.EndInit()
		{
		}

		/// <summary>
		/// Rebuilds the tree from the current Items; keepNonPersistentInformation is not used, and
		/// reading Tree may load objects first if mappings changed.
		/// </summary>
		void IInternalPersistentObjectStorage<Appointment>.RaiseReload(bool keepNonPersistentInformation)
		{
			Tree.LoadAppointments(Items);
		}
	}
}
