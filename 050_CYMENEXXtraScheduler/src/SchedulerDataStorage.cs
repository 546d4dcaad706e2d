/*
 * Acts as a designer-visible scheduler component that owns five child storages (appointments,
 * resources, labels, statuses and appointment dependencies) and connects them to visual clients
 * and to user event handlers. The child storages call the internal On... methods when items
 * change. Those methods raise the public events at once and pass the internal "loaded"
 * notifications through the ActionQueue, which either defers them or batches them when force-sync
 * mode is on. Appointment reads go through GetAppointmentsCore, which picks a time zone from the
 * caller and builds a filter from the Filter string and the FilterAppointment event.
 * FetchAppointments is raised only after a smart-fetch check that remembers the last fetched
 * interval. Reminder alerts from the RemindersController are forwarded to public and internal
 * subscribers.
 */
namespace CYMENEX.XtraScheduler {
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Xml.Serialization;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Design;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraEditors.Filtering;
    using CYMENEX.XtraScheduler.Design;
    using CYMENEX.XtraScheduler.Exchange;
    using CYMENEX.XtraScheduler.iCalendar;
    using CYMENEX.XtraScheduler.Internal;
    using CYMENEX.XtraScheduler.Localization;
    using CYMENEX.XtraScheduler.Native;
    using Algorithms = CYMENEX.Utils.Algorithms;

    #endregion

    /// <summary>
    /// The storage implements both the public and the internal scheduler interfaces. Many internal
    /// interface members have empty bodies or return constants, so the internal contracts are only
    /// partly used here. The members with real logic are the appointment queries, filtering, smart
    /// fetch, reminder forwarding and the change-notification methods further down.
    /// </summary>
    [
    DXToolboxItem(true),
    CYMENEX.Utils.ToolboxTabName("DX.24.1: Scheduling"),
    ToolboxBitmap(typeof(SchedulerDataStorage), "Bitmaps256.SchedulerStorage.bmp"),
    Designer("CYMENEX.XtraScheduler.Design.SchedulerDataStorageDesigner,CYMENEX.XtraScheduler.Design", "System.ComponentModel.Design.IDesigner, System, Version=4.0.0.0, Culture=neutral"),
    ]
    public class SchedulerDataStorage : Component,
        ISchedulerStorage,
        ISchedulerStorageBase,
        IBatchUpdateable,
        ISupportReminders,
        ISupportTimeZoneEngine,
        IDisposable,
        IDisposeState,
        IInternalSchedulerStorage,
        IInternalSchedulerStorageBase,
        IFilteredComponentsProvider,
        ISupportInitialize,
        IForceSyncModeClient {
        /// <summary>
        /// Each child storage is created in the constructor with this component as its owner and
        /// set to null in Dispose. After disposal the matching public property (here Appointments)
        /// returns null.
        /// </summary>
        AppointmentDataStorage appointmentStorage;
        ResourceDataStorage resourceStorage;
        AppointmentLabelDataStorage labelStorage;
        AppointmentStatusDataStorage statusStorage;
        AppointmentDependencyDataStorage dependencyStorage;
        /// <summary>
        /// Returned from IBatchUpdateable.BatchUpdateHelper. In this class BeginUpdate, EndUpdate
        /// and CancelUpdate are empty and IsUpdateLocked always returns false.
        /// </summary>
        readonly BatchUpdateHelper dummyUpdateHelper;
        /// <summary>
        /// Holds the inner scheduler controls registered through IInternalSchedulerStorageBase. A
        /// HashSet keeps each control only once. It is set to null in Dispose, and
        /// UnregisterClientControl checks for that.
        /// </summary>
        HashSet<IStorageVisualClient> clientControls;
        /// <summary>
        /// Held while FetchAppointments handlers run (see RaiseFetchAppointments). While it is
        /// held, OnResourceChanged and OnResourceInserted still raise their public events but skip
        /// queuing InternalResourceCollectionLoaded.
        /// </summary>
        readonly SchedulerLocker changeResourceNotificationLocker = new SchedulerLocker();
        /// <summary>
        /// Only read and written through IInternalSchedulerStorageBase.Reloaded; no logic in this
        /// class acts on it.
        /// </summary>
        bool reloaded;
        
        #region Properties

        /// <summary>
        /// Contains an appointment only while its AppointmentsInserted handlers run.
        /// OnAppointmentChanged checks it so that property changes made during that window do not
        /// raise AppointmentsChanged when the source object manager reports those properties as
        /// locked.
        /// </summary>
        private HashSet<Appointment> AppointmentInsertingInProgress { get; } = new HashSet<Appointment>();

        #region DesignerProperties / DesignerSerializationVisibility.Content
        [
        Category("Data"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Gets a storage object that contains appointments.")
        ]
        public AppointmentDataStorage Appointments { get { return appointmentStorage; } }

        [
        Category("Data"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Gets the object which manages resources for appointments.")
        ]
        public ResourceDataStorage Resources { get { return resourceStorage; } }

        [
        Category("Data"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Gets a storage object that contains appointment labels.")
        ]
        public AppointmentLabelDataStorage Labels { get { return labelStorage; } }

        [
        Category("Data"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Gets a storage object that contains appointment statuses.")
        ]
        public AppointmentStatusDataStorage Statuses { get { return statusStorage; } }

        [
        Category("Data"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Gets a storage object which manages dependencies between appointments.")
        ]
        public AppointmentDependencyDataStorage AppointmentDependencies { get { return dependencyStorage; } }
        #endregion

        [
        DefaultValue(DateTimeSavingMode.UseStorageTimeZone),
        Category("Behavior"),
        Description("Gets or sets in what time zone to store the appointment dates.")
        ]
        public DateTimeSavingMode DateTimeSavingMode {
            get { return Appointments.Mappings.DateTimeSavingMode; }
            set {
                if (Appointments.Mappings.DateTimeSavingMode == value)
                    return;
                Appointments.Mappings.DateTimeSavingMode = value;
            }
        }
        [
        Browsable(false)
        ]
        public bool SupportsRecurrence { get { return Appointments.SupportsRecurrence; } }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public bool CacheResources {
            get { return Resources.EnableCache; }
            set { Resources.EnableCache = value; }
        }

        [
        Browsable(false)
        ]
        public bool SupportsReminders { get { return Appointments.SupportsReminders; } }

        [
        DefaultValue(true),
        Category("Behavior"),
        Description("Gets or sets whether the Reminder availability for appointments is enabled.")
        ]
        public bool EnableReminders {
            get { return RemindersController.Enabled; }
            set {
                if (EnableReminders == value)
                    return;
                if (value) {
                    SubscribeRemindersControllerEvents();
                }
                else {
                    UnsubscribeRemindersControllerEvents();
                }
                RemindersController.Enabled = value;
            }
        }

        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public bool RemindersEnabled {
            get { return EnableReminders && SupportsReminders; }
        }

        [
        DefaultValue(true),
        Category("Behavior"),
        Description("Gets or sets whether certain internal criteria for raising the SchedulerDataStorage.FetchAppointments event are applied to reduce the number of data requests.")
        ]
        public bool EnableSmartFetch { get; set; }

        [
        DefaultValue(true),
        Category("Behavior"),
        Description("Gets or sets whether to raise the FetchAppointments event when the EnableSmartFetch property is switched on and visible resources are changed.")
        ]
        public bool FetchOnVisibleResourcesChanged { get; set; }

        [
        DefaultValue(15000),
        Category("Behavior"),
        Description("Gets or sets the time interval a reminder’s alert time should be checked (in milliseconds).")
        ]
        public int RemindersCheckInterval {
            get { return RemindersController.CheckInterval; }
            set {
                RemindersController.CheckInterval = value;
            }
        }
        [
        DefaultValue(DstBehaviorType.None),
        Category("Behavior"),
        Description("Gets or sets the reminder’s behavior if the reminder alert falls within the interval that actually doesn’t exist because of the Daylight Saving Time shift.")
        ]
        public DstBehaviorType ReminderDstBehaviorType { get; set; }

        [
        DefaultValue(true),
        Category("Behavior"),
        Description("Gets or sets whether the scheduler saves the appointment time zone information.")
        ]
        public bool EnableTimeZones { get; set; }

        [
        Description("Gets or sets the time zone in which the SchedulerDataStorage operates."),
        Category("Behavior"),
        TypeConverter(typeof(TimeZoneIdStringTypeConverter)),
        Localizable(false),
        XtraSerializableProperty()
        ]
        public string TimeZoneId {
            get { return ((TimeZoneEngineBase)TimeZoneEngine).OperationTimeZone.Id; }
            set {
                if (value == timeZoneId)
                    return;
                TimeZoneInfo info;
                // If the lookup throws for any reason, the value is stored as null and the engine
                // falls back to the local zone. For example, an unknown id leaves timeZoneId null,
                // so ShouldSerializeTimeZoneId returns false and the designer writes nothing.
                try {
                    info = TimeZoneEngineBase.FindSystemTimeZoneById(value);
                }
                catch {
                    value = null;
                    info = TimeZoneEngine.Local;
                }
                timeZoneId = value;
                ((TimeZoneEngineBase)TimeZoneEngine).OperationTimeZone = info;
                // Changing the zone reloads every child storage and sets ForceFetch, so the next
                // view request raises FetchAppointments even if smart fetch would skip it.
                RefreshData();
            }
        }

        [
        Browsable(false)
        ]
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Queue for the deferred internal notifications raised by EnqueueOrRunAction and
        /// EnqueueCompleteStorageLoad. It is disposed in Dispose but never set to null.
        /// </summary>
        internal ActionQueue ActionQueue { get; private set; }
        internal TimeZoneEngine TimeZoneEngine { get; private set; }
        internal RemindersController RemindersController { get; private set; }
        /// <summary>
        /// Set by RefreshData and cleared by CanFetchAppointments the next time smart fetch runs.
        /// While it is set, the next fetch request always raises FetchAppointments.
        /// </summary>
        protected internal bool ForceFetch { get; set; }

        IAppointmentStorage ISchedulerStorage.Appointments { get { return Appointments; } }
        IAppointmentStorageBase ISchedulerStorageBase.Appointments { get { return Appointments; } }
        IResourceStorage ISchedulerStorage.Resources { get { return Resources; } }
        IResourceStorageBase ISchedulerStorageBase.Resources { get { return Resources; } }
        IAppointmentDependencyStorage ISchedulerStorageBase.AppointmentDependencies { get { return AppointmentDependencies; } }
        bool ISchedulerStorageBase.ResourceSharing { get { return Appointments.ResourceSharing; } }
        bool ISchedulerStorageBase.RemindersEnabled { get { return SupportsReminders && EnableReminders; } }
        /// <summary>
        /// True only if appointments, labels and statuses are all unbound. Resources and
        /// dependencies do not take part in this test.
        /// </summary>
        bool ISchedulerStorageBase.UnboundMode { get { return Appointments.UnboundMode && Labels.UnboundMode && Statuses.UnboundMode; } }
        bool ISchedulerStorageBase.IsUpdateLocked { get { return false; } }
        bool IInternalSchedulerStorageBase.UnboundMode { get { return Appointments.UnboundMode && Labels.UnboundMode && Statuses.UnboundMode; } }
        bool IInternalSchedulerStorage.ForceFetch {
            get { return ForceFetch; }
            set { ForceFetch = value; }
        }
        bool IBatchUpdateable.IsUpdateLocked { get { return false; } }
        BatchUpdateHelper IBatchUpdateable.BatchUpdateHelper { get { return dummyUpdateHelper; } }
        TimeZoneInfo ISupportTimeZoneEngine.DefaultAppointmentTimeZone {
            get { return TimeZoneEngine.DefaultAppointmentTimeZone; }
            set { TimeZoneEngine.DefaultAppointmentTimeZone = value; }
        }
        /// <summary>
        /// Replacing the engine does not reload data or refresh views; only the reference is
        /// swapped. Assigning the same instance is ignored.
        /// </summary>
        TimeZoneEngine IInternalSchedulerStorageBase.TimeZoneEngine {
            get { return TimeZoneEngine; }
            set {
                if (ReferenceEquals(TimeZoneEngine, value))
                    return;
                TimeZoneEngine = value;
            }
        }
        /// <summary>
        /// True either from the component's own DesignMode or from the global design-time flag, so
        /// code hosted outside a designer site can still detect design time.
        /// </summary>
        bool IInternalSchedulerStorageBase.DesignModeProtected { get { return DesignMode || DesignTimeTools.IsDesignMode; } }
        /// <summary>
        /// Always null; reminders here run through RemindersController rather than through a
        /// ReminderEngine.
        /// </summary>
        ReminderEngine IInternalSchedulerStorageBase.RemindersEngine { get { return null; } }
        /// <summary>
        /// Always reports false, and the setter discards the value, so an appointment cache is
        /// never turned on through this interface.
        /// </summary>
        bool IInternalSchedulerStorageBase.AppointmentCacheEnabled {
            get { return false; }
            set { }
        }
        bool IInternalSchedulerStorageBase.Reloaded {
            get { return reloaded; }
            set { reloaded = value; }
        }
        /// <summary>
        /// Both flags report only whether a handler is attached to the matching public event.
        /// </summary>
        bool IInternalSchedulerStorageBase.IsFilterAppointmentHandled { get { return FilterAppointment != null; } }
        bool IInternalSchedulerStorageBase.IsFetchHandled { get { return FetchAppointments != null; } }
        /// <summary>
        /// Exposes the forceSync field, which EnqueueOrRunAction uses to choose between batching
        /// and deferring.
        /// </summary>
        bool IForceSyncModeClient.ForceSync { get { return forceSync; } }
        #endregion

        /// <summary>
        /// The public constructor turns timers on, so reminders are checked on a timer and internal
        /// notifications are deferred through the ActionQueue.
        /// </summary>
        public SchedulerDataStorage()
            : this(true) {
        }
        /// <summary>
        /// The id as the user assigned it. It is null when never set or when the lookup failed, and
        /// decides whether the designer serializes TimeZoneId.
        /// </summary>
        string timeZoneId;
        /// <summary>
        /// A copy of the interval that last caused FetchAppointments under smart fetch. It stays
        /// null until the first such fetch, and a null value forces the next one.
        /// </summary>
        TimeInterval lastFetchInterval;
        /// <summary>
        /// When true, EnqueueOrRunAction hands actions to ActionQueue.Batch instead of
        /// EnqueueAction. It is set by CreateWithoutTimers and toggled through
        /// IForceSyncModeClient.
        /// </summary>
        bool forceSync;

        /// <summary>
        /// Builds a storage whose reminders controller has no timers and whose force-sync flag is
        /// already set, so internal notifications are batched rather than deferred. This suits code
        /// that has no message loop.
        /// </summary>
        public static SchedulerDataStorage CreateWithoutTimers() {
            return new SchedulerDataStorage(false);
        }

        /// <summary>
        /// The appointment storage must exist before the reminders controller, because the
        /// controller is built from it. The controller events are subscribed before EnableReminders
        /// is assigned. The behavior flags are then set to the values declared in their
        /// DefaultValue attributes.
        /// </summary>
        internal SchedulerDataStorage(bool enableTimers) {
            appointmentStorage = new AppointmentDataStorage(this);
            RemindersController = new RemindersController(appointmentStorage, enableTimers);
            if (!enableTimers) {
                forceSync = true;
            }
            resourceStorage = new ResourceDataStorage(this);
            labelStorage = new AppointmentLabelDataStorage(this);
            statusStorage = new AppointmentStatusDataStorage(this);
            dependencyStorage = new AppointmentDependencyDataStorage(this);
            ActionQueue = new ActionQueue();
            TimeZoneEngine = new TimeZoneEngine();
            dummyUpdateHelper = new BatchUpdateHelper(new DummyBatchUpdateHandler());
            clientControls = new HashSet<IStorageVisualClient>();
            SubscribeRemindersControllerEvents();
            EnableReminders = true;
            EnableSmartFetch = true;
            FetchOnVisibleResourcesChanged = true;
            EnableTimeZones = true;
            RemindersCheckInterval = 15000;
        }

        /// <summary>
        /// Adds itself to the designer-generated container so the container disposes it with the
        /// form. A null container is ignored.
        /// </summary>
        public SchedulerDataStorage(IContainer components)
            : this() {
            if (components != null)
                components.Add(this);
        }


        /// <summary>
        /// BeforeDispose is raised first, while all storages are still alive, so listeners can
        /// still read them. Reminder events are unsubscribed before the controller is disposed. The
        /// storages are then disposed and their fields set to null, so members that use them
        /// afterwards see null.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {
                if (disposing) {
                    if (BeforeDispose != null)
                        BeforeDispose(this, EventArgs.Empty);
                    ActionQueue.Dispose();
                    if (RemindersController != null) {
                        UnsubscribeRemindersControllerEvents();
                        RemindersController.Dispose();
                    }
                    if (appointmentStorage != null)
                        appointmentStorage.Dispose();
                    if (resourceStorage != null)
                        resourceStorage.Dispose();
                    if (dependencyStorage != null)
                        dependencyStorage.Dispose();
                    if (statusStorage != null)
                        statusStorage.Dispose();
                    if (labelStorage != null)
                        labelStorage.Dispose();
                    appointmentStorage = null;
                    resourceStorage = null;
                    dependencyStorage = null;
                    statusStorage = null;
                    labelStorage = null;
                    clientControls = null;
                    RemindersController = null;
                }
            }
            finally {
                IsDisposed = true;
                base.Dispose(disposing);
            }
        }
        /// <summary>
        /// Queries the single span given by the collection's Interval property rather than each
        /// interval separately.
        /// </summary>
        public AppointmentBaseCollection GetAppointments(TimeIntervalCollection intervals) { return GetAppointments(intervals.Interval); }
        public AppointmentBaseCollection GetAppointments(DateTime start, DateTime end) { return GetAppointments(new TimeInterval(start, end)); }
        /// <summary>
        /// Passes this storage as the caller, so DetermineTimeZoneId resolves to TimeZoneId and
        /// results are computed in the storage's own zone.
        /// </summary>
        public AppointmentBaseCollection GetAppointments(TimeInterval interval) {
            return GetAppointmentsCore(interval, this);
        }
        public Appointment CreateAppointment(AppointmentType type) { return Appointments.CreateAppointment(type); }
        public Appointment CreateAppointment(AppointmentType type, DateTime start, DateTime end) { return Appointments.CreateAppointment(type, start, end); }
        public Appointment CreateAppointment(AppointmentType type, DateTime start, TimeSpan duration) { return Appointments.CreateAppointment(type, start, duration); }
        public Appointment CreateAppointment(AppointmentType type, DateTime start, DateTime end, string subject) { return Appointments.CreateAppointment(type, start, end, subject); }
        public Appointment CreateAppointment(AppointmentType type, DateTime start, TimeSpan duration, string subject) { return Appointments.CreateAppointment(type, start, duration, subject); }
        public Resource CreateResource(object resourceId) { return Resources.CreateResource(resourceId); }
        public Resource CreateResource(object resourceId, string resourceCaption) { return Resources.CreateResource(resourceId, resourceCaption); }
        public AppointmentDependency CreateAppointmentDependency(object parentId, object dependentId) { return AppointmentDependencies.CreateAppointmentDependency(parentId, dependentId); }
        public AppointmentDependency CreateAppointmentDependency(object parentId, object dependentId, AppointmentDependencyType type) { return AppointmentDependencies.CreateAppointmentDependency(parentId, dependentId, type); }
        /// <summary>
        /// Each of these Outlook factory methods returns a new object on every call; no instance is
        /// cached on the storage.
        /// </summary>
        public AppointmentExporter CreateOutlookExporter()
        {
            return new CYMENEX.XtraScheduler.Outlook.OutlookExport(this);
        }
        public AppointmentExportSynchronizer CreateOutlookExportSynchronizer()
        {
            return new CYMENEX.XtraScheduler.Outlook.OutlookExportSynchronizer(this);
        }
        public AppointmentImporter CreateOutlookImporter()
        {
            return new CYMENEX.XtraScheduler.Outlook.OutlookImport(this);
        }

        public AppointmentImportSynchronizer CreateOutlookImportSynchronizer()
        {
            return new CYMENEX.XtraScheduler.Outlook.OutlookImportSynchronizer(this);
        }
        /// <summary>
        /// FileMode.Create overwrites an existing file. FileShare.Read lets other readers open it
        /// during export, and the using block closes the file even if the export throws.
        /// </summary>
        public void ExportToICalendar(string path) {
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read)) {
                ExportToICalendar(stream);
            }
        }
        /// <summary>
        /// Writes to the caller's stream and leaves it open; the caller stays responsible for
        /// closing it.
        /// </summary>
        public void ExportToICalendar(Stream stream) {
            iCalendarExporter exporter = new iCalendarExporter(this);
            if (exporter != null)
                exporter.Export(stream);
        }

        /// <summary>
        /// The MemoryStream is local and disposed as soon as Export returns, and nothing from it is
        /// returned. Any lasting effect therefore comes only from what the exporter itself does.
        /// </summary>
        public void ExportToOutlook()
        {
            var exporter = CreateOutlookExporter();
            if (exporter != null) {
                using (var stream = new MemoryStream()) {
                    exporter.Export(stream);
                }
            }
        }

        /// <summary>
        /// Same file handling as ExportToICalendar: an existing file is replaced and stays readable
        /// by others while it is written.
        /// </summary>
        public void ExportToVCalendar(string path) {
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read)) {
                ExportToVCalendar(stream);
            }
        }
        public void ExportToVCalendar(Stream stream) {
            XtraScheduler.VCalendar.VCalendarExporter exporter = new XtraScheduler.VCalendar.VCalendarExporter(this);
            if (exporter != null)
                exporter.Export(stream);
        }
        /// <summary>
        /// FileMode.Open throws if the file does not exist. The file is closed after import even on
        /// failure.
        /// </summary>
        public void ImportFromICalendar(string path) {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                ImportFromICalendar(stream);
            }
        }
        public void ImportFromICalendar(Stream stream) {
            iCalendarImporter importer = new iCalendarImporter(this);
            if (importer != null)
                importer.Import(stream);
        }

        /// <summary>
        /// As with ExportToOutlook, the local MemoryStream is discarded after Import, so results
        /// come only through the importer's own effects on this storage.
        /// </summary>
        public void ImportFromOutlook()
        {
            var importer = CreateOutlookImporter();
            if (importer != null) {
                using (var stream = new MemoryStream()) {
                    importer.Import(stream);
                }
            }
        }

        /// <summary>
        /// Opens an existing file only, with shared read access, and closes it after import.
        /// </summary>
        public void ImportFromVCalendar(string path) {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                ImportFromVCalendar(stream);
            }
        }
        public void ImportFromVCalendar(Stream stream) {
            XtraScheduler.VCalendar.VCalendarImporter importer = new XtraScheduler.VCalendar.VCalendarImporter(this);
            if (importer != null)
                importer.Import(stream);
        }
        /// <summary>
        /// The field name must be assigned to ForeignIdFieldName before Synchronize runs, because
        /// the synchronizer reads it while matching items. Here the direction is from this storage
        /// toward Outlook.
        /// </summary>
        public void SynchronizeOutlookWithStorage(string outlookEntryIdFieldName)
        {
            var syncronizer = CreateOutlookExportSynchronizer();
            if (syncronizer != null) {
                syncronizer.ForeignIdFieldName = outlookEntryIdFieldName;
                syncronizer.Synchronize();
            }
        }
        /// <summary>
        /// Same sequence as above with the import synchronizer, so Outlook data flows into this
        /// storage.
        /// </summary>
        public void SynchronizeStorageWithOutlook(string outlookEntryIdFieldName)
        {
            var syncronizer = CreateOutlookImportSynchronizer();
            if (syncronizer != null) {
                syncronizer.ForeignIdFieldName = outlookEntryIdFieldName;
                syncronizer.Synchronize();
            }
        }

        /// <summary>
        /// Looks the label up by id in Labels.Items and dereferences the result directly to read
        /// its Color.
        /// </summary>
        public Color GetLabelColor(object labelId) { return Labels.Items.GetById(labelId).Color; }
        public object GetObjectRow(IPersistentObject obj) { return obj.RowHandle; }
        /// <summary>
        /// Dispatches on the runtime type in a fixed order: appointment, resource, label, status,
        /// dependency. Any other type, or a null obj, falls through to null.
        /// </summary>
        public object GetObjectValue(IPersistentObject obj, string columnName) {
            Appointment appointment = obj as Appointment;
            if (appointment != null) return Appointments.GetObjectValue(appointment, columnName);

            Resource resource = obj as Resource;
            if (resource != null) return Resources.GetObjectValue(resource, columnName);

            AppointmentLabel label = obj as AppointmentLabel;
            if (label != null) return Labels.GetObjectValue(label, columnName);

            AppointmentStatus status = obj as AppointmentStatus;
            if (status != null) return Statuses.GetObjectValue(status, columnName);

            AppointmentDependency dependency = obj as AppointmentDependency;
            if (dependency != null) return AppointmentDependencies.GetObjectValue(dependency, columnName);

            return null;
        }

        /// <summary>
        /// Uses the same type dispatch as GetObjectValue. An object of any other type is ignored
        /// without an error.
        /// </summary>
        public void SetObjectValue(IPersistentObject obj, string columnName, object val) {
            Appointment appointment = obj as Appointment;
            if (appointment != null) {
                Appointments.SetObjectValue(appointment, columnName, val);
                return;
            }
            Resource resource = obj as Resource;
            if (resource != null) {
                Resources.SetObjectValue(resource, columnName, val);
                return;
            }
            AppointmentLabel label = obj as AppointmentLabel;
            if (label != null) {
                Labels.SetObjectValue(label, columnName, val);
                return;
            }
            AppointmentStatus status = obj as AppointmentStatus;
            if (status != null) {
                Statuses.SetObjectValue(status, columnName, val);
                return;
            }
            AppointmentDependency dependency = obj as AppointmentDependency;
            if (dependency != null) {
                AppointmentDependencies.SetObjectValue(dependency, columnName, val);
                return;
            }
        }
        public Resource GetResourceById(object resourceId) { return Resources.GetResourceById(resourceId); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RefreshData(bool updateViewInfo) {
            RefreshData();
            if (updateViewInfo)
                ActionQueue.ForceRunAllQueuedActions();
        }

        public void RefreshData() {
            // ForceFetch is set before reloading so that the next fetch request raises
            // FetchAppointments regardless of the remembered interval. Statuses, labels and
            // resources reload before appointments, and dependencies reload last.
            ForceFetch = true;
            Statuses.ReloadData();
            Labels.ReloadData();
            Resources.ReloadData();
            Appointments.ReloadData();
            AppointmentDependencies.ReloadData();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the appointment type does not implement
        /// IIdProvider.
        /// </summary>
        public void SetAppointmentId(Appointment apt, object id) {
            ((IIdProvider)apt).SetId(id);
        }

        /// <summary>
        /// Goes through the explicit ISupportReminders member, which does nothing once Dispose has
        /// cleared the controller.
        /// </summary>
        public void TriggerAlerts() {
            ((ISupportReminders)this).TriggerAlerts();
        }

        /// <summary>
        /// Both ISupportInitialize members are empty, so designer initialization does not defer any
        /// work here.
        /// </summary>
        public void BeginInit() {
        }

        public void EndInit() {
        }

        protected AppointmentBaseCollection GetAppointmentsCore(TimeInterval interval, object callerObject) {
            // The filter argument is the external predicate, or null when neither a Filter string
            // nor a FilterAppointment handler is present.
            return Appointments.GetAppointments(interval, DetermineTimeZoneId(callerObject), CreateAppointmentExternalFilterPredicate(), true);
        }

        /// <summary>
        /// Resolution order: a caller implementing ITimeZoneHost supplies its own zone; the storage
        /// itself yields TimeZoneId; anything else, including null, gets the local zone id. For
        /// example, a view hosting a custom zone sees appointments converted to that zone, while
        /// GetAppointments called on the storage uses the storage zone.
        /// </summary>
        string DetermineTimeZoneId(object callerObject) {
            ITimeZoneHost timeZoneHost = callerObject as ITimeZoneHost;
            if (timeZoneHost != null)
                return timeZoneHost.TimeZone.Id;
            if (ReferenceEquals(callerObject, this))
                return TimeZoneId;
            return TimeZoneEngine.Local.Id;
        }

        /// <summary>
        /// Collects up to two predicates. With none it returns an EmptyAppointmentPredicate. With
        /// one it returns that predicate unwrapped, for example just the FilterAppointmentPredicate
        /// when a Filter string is set and no handler is attached. With both it returns the
        /// composite. Callers test for the empty type to skip filtering.
        /// </summary>
        IPredicate<Appointment> CreateAppointmentExternalFilterCore() {
            CompositeAppointmentPredicate predicate = new CompositeAppointmentPredicate();
            if (!string.IsNullOrEmpty(Appointments.Filter))
                predicate.Items.Add(new FilterAppointmentPredicate(Appointments));
            if (FilterAppointment != null)
                predicate.Items.Add(new FilterAppointmentViaStorageEventPredicate(this));
            if (predicate.Items.Count == 0)
                return new EmptyAppointmentPredicate();
            if (predicate.Items.Count == 1)
                return predicate.Items[0];
            return predicate;
        }

        /// <summary>
        /// The designer finds ShouldSerialize and Reset by naming convention. A zone is written
        /// only when timeZoneId holds a non-empty value, and Reset assigns null through the
        /// TimeZoneId setter.
        /// </summary>
        bool ShouldSerializeTimeZoneId() {
            return !string.IsNullOrEmpty(timeZoneId);
        }

        void ResetTimeZoneId() {
            TimeZoneId = null;
        }

        #region IBatchUpdateable implementation
        /// <summary>
        /// The IBatchUpdateable members are empty here, so BeginUpdate and EndUpdate calls do not
        /// postpone any notification.
        /// </summary>
        void IBatchUpdateable.BeginUpdate() {
        }

        void IBatchUpdateable.EndUpdate() {
        }

        void IBatchUpdateable.CancelUpdate() {
        }

        void IInternalSchedulerStorageBase.AfterAppointmentsLoaded() {
        }

        /// <summary>
        /// Counts every item in the appointment storage, with no filtering and no interval.
        /// </summary>
        int IInternalSchedulerStorageBase.CalcTotalAppointmentCountForExchange()
        {
            return Appointments.Items.Count;
        }

        /// <summary>
        /// Unlike the core builder, this returns null when no filtering is configured.
        /// FilterAppointments and GetAppointmentsCore treat null as "keep everything", which also
        /// avoids creating a predicate object.
        /// </summary>
        IPredicate<Appointment> CreateAppointmentExternalFilterPredicate() {
            if (string.IsNullOrEmpty(Appointments.Filter) && FilterAppointment == null)
                return null;
            return CreateAppointmentExternalFilterCore();
        }

        /// <summary>
        /// This path always returns a predicate object, using the empty predicate type when nothing
        /// filters.
        /// </summary>
        IPredicate<Appointment> IInternalSchedulerStorageBase.CreateAppointmentExternalFilter() {
            return CreateAppointmentExternalFilterCore();
        }

        IPredicate<Appointment> IInternalSchedulerStorageBase.CreateAppointmentExternalFilterPredicate() {
            return CreateAppointmentExternalFilterPredicate();
        }

        /// <summary>
        /// The empty appointment predicate maps to the empty occurrence predicate, so callers can
        /// still detect "no filter" by type. Any other predicate is wrapped to test occurrences.
        /// </summary>
        IPredicate<OccurrenceInfo> IInternalSchedulerStorageBase.CreateOccurrenceInfoExternalFilter() {
            var appointmentPredicate = CreateAppointmentExternalFilterCore();
            var predicate = appointmentPredicate as EmptyAppointmentPredicate;
            if (predicate != null)
                return new EmptyOccurrenceInfoPredicate();
            return new FilterOccurrenceInfoPredicate(appointmentPredicate);
        }

        /// <summary>
        /// Same shape as the appointment filter: nothing configured gives the empty predicate, a
        /// single source is returned alone, and two sources are combined.
        /// </summary>
        IPredicate<AppointmentDependency> CreateAppointmentDependencyExternalFilter() {
            CompositeAppointmentDependencyPredicate predicate = new CompositeAppointmentDependencyPredicate();
            if (!string.IsNullOrEmpty(AppointmentDependencies.Filter))
                predicate.Items.Add(new FilterAppointmentDependencyPredicate(AppointmentDependencies));
            if (FilterDependency != null)
                predicate.Items.Add(new FilterAppointmentDependencyViaStorageEventPredicate(this));
            if (predicate.Items.Count == 0)
                return new EmptyAppointmentDependencyFilterPredicate();
            if (predicate.Items.Count == 1)
                return predicate.Items[0];
            return predicate;
        }

        void IInternalSchedulerStorageBase.FetchAppointments(TimeInterval interval, object callerObject) {
            RaiseFetchAppointmentsCore(interval, callerObject);
        }

        ResourceBaseCollection IInternalSchedulerStorageBase.GetVisibleFilteredResources() {
            return Resources.GetVisibleFilteredResources();
        }

        /// <summary>
        /// The result is presized to the input count and does not enforce uniqueness. With the
        /// empty predicate every dependency is copied unchanged; otherwise only those that pass the
        /// filter are copied. The input collection is never modified.
        /// </summary>
        AppointmentDependencyBaseCollection IInternalSchedulerStorageBase.FilterDependencies(AppointmentDependencyBaseCollection aptDependencies) {
            AppointmentDependencyCollection result = new AppointmentDependencyCollection(DXCollectionUniquenessProviderType.None);
            result.Capacity = aptDependencies.Count;

            IPredicate<AppointmentDependency> predicate = CreateAppointmentDependencyExternalFilter();
            if (predicate is EmptyAppointmentDependencyFilterPredicate) {
                result.AddRange(aptDependencies);
                return result;
            }
            var processor = new AppointmentDependencyFilter(predicate);
            processor.Process(aptDependencies);
            result.AddRange(processor.DestinationCollection);
            return result;
        }

        /// <summary>
        /// Returns null, not an empty dictionary, when the filter has no resources. findPrevApt
        /// picks the search direction: later starts when false, earlier ends when true.
        /// </summary>
        Dictionary<object, Appointment> IInternalSchedulerStorageBase.FindNearestAppointmentInterval(TimeInterval searchInterval, string timeZoneId, AppointmentResourcesMatchFilter filter, bool findPrevApt, CancellationToken token) {
            if (filter.Resources == null || filter.Resources.Count == 0)
                return null;
            if (!findPrevApt) {
                return Appointments.GetNearestLaterThanStartAppointments(searchInterval, timeZoneId, filter, token);
            }
            return Appointments.GetNearestEarlierThanEndAppointments(searchInterval, timeZoneId, filter, token);
        }

        /// <summary>
        /// The fetch check runs first so a FetchAppointments handler can load data for the interval
        /// before dates are collected. A null zone id yields an empty DateCollection instead of a
        /// query.
        /// </summary>
        IList<DateTime> IInternalSchedulerStorageBase.GetAppointmentDates(TimeInterval interval, object callerObject, AppointmentResourcesMatchFilter filter) {
            RaiseFetchAppointmentsCore(interval, callerObject);
            string planedTimeZoneId = DetermineTimeZoneId(callerObject);
            if (planedTimeZoneId == null)
                return new DateCollection();
            return Appointments.GetAppointmentDates(interval, planedTimeZoneId, filter);
        }

        /// <summary>
        /// Shared entry for view-driven fetches. The decision is made in CanFetchAppointments, and
        /// the event itself is raised in RaiseFetchAppointments.
        /// </summary>
        void RaiseFetchAppointmentsCore(TimeInterval interval, object callerObject) {
            if (CanFetchAppointments(interval, callerObject))
                RaiseFetchAppointments(interval);
        }

        /// <summary>
        /// Without a FetchAppointments handler nothing is fetched, and ForceFetch and the
        /// remembered interval stay unchanged. The caller's smart-fetch options are read before the
        /// EnableSmartFetch check, but they only matter at the last step.
        /// </summary>
        bool CanFetchAppointments(TimeInterval interval, object callerObject) {
            if (FetchAppointments == null)
                return false;
            ISmartFetchOptions options = null;
            ISupportsSmartFetch supportsSmartFetch = callerObject as ISupportsSmartFetch;
            if (supportsSmartFetch != null)
                options = supportsSmartFetch.Options;
            // With smart fetch off, every request fetches. ForceFetch is not cleared and
            // lastFetchInterval is not updated on this path.
            if (!EnableSmartFetch)
                return true;
            // The first fetch, or the first after RefreshData, always raises the event and records
            // a copy of the interval as the new baseline.
            if (ForceFetch || lastFetchInterval == null) {
                ForceFetch = false;
                lastFetchInterval = interval.Clone(false);
                return true;
            }
            // A request outside the baseline refetches and becomes the new baseline. For example,
            // with a baseline of 08:00-18:00, a request for 09:00-12:00 lies inside it and falls
            // through, while 16:00-20:00 is not contained and triggers a fetch that moves the
            // baseline to 16:00-20:00.
            if (!lastFetchInterval.IntersectsWithExcludingBoundsEx(interval) || !lastFetchInterval.Contains(interval)) {
                lastFetchInterval = interval.Clone(false);
                return true;
            }
            // A request inside the baseline fetches again only when visible resources changed and
            // FetchOnVisibleResourcesChanged is on. The baseline is left as it is.
            if (FetchOnVisibleResourcesChanged && options != null && options.VisibleResourcesChanged)
                return true;
            return false;
        }

        AppointmentBaseCollection ISchedulerStorageBase.GetAppointmentsCore(TimeInterval interval, object callerObject) {
            return GetAppointmentsCore(interval, callerObject);
        }

        /// <summary>
        /// Returns a new empty list on every call, so no filtered components are exposed.
        /// </summary>
        ICollection IFilteredComponentsProvider.GetFilteredComponents() {
            return new List<IFilteredComponent>();
        }

        ResourceBaseCollection IInternalSchedulerStorageBase.GetFilteredResources(bool useResourcesTreeFilter) {
            return Resources.GetFilteredResources(useResourcesTreeFilter);
        }

        ResourceBaseCollection IInternalSchedulerStorageBase.GetFilteredResourcesTree() {
            return Resources.GetFilteredResourcesTree();
        }

        /// <summary>
        /// Passing null as the predicate skips both the Filter string and the FilterAppointment
        /// event, while keeping the caller's time zone.
        /// </summary>
        AppointmentBaseCollection IInternalSchedulerStorageBase.GetNonFilteredAppointments(TimeInterval interval, object callerObject) {
            return Appointments.GetAppointments(interval, DetermineTimeZoneId(callerObject), null, true);
        }

        /// <summary>
        /// Keeps only appointments whose Type is Normal, in storage order. The capacity uses the
        /// total count as an upper bound, and the external filter is then applied to the selection.
        /// </summary>
        AppointmentBaseCollection IInternalSchedulerStorageBase.GetNonRecurringAppointments() {
            AppointmentBaseCollection result = new AppointmentBaseCollection(DXCollectionUniquenessProviderType.None);
            result.Capacity = Appointments.Count;
            foreach (Appointment apt in Appointments.Items.Where(apt => apt.Type == AppointmentType.Normal)) {
                result.Add(apt);
            }
            return FilterAppointments(result);
        }

        ResourceBaseCollection IInternalSchedulerStorageBase.GetVisibleResources(bool useResourcesTreeFilter) {
            return Resources.GetVisibleResources(useResourcesTreeFilter);
        }

        /// <summary>
        /// Both ends must exist and pass the external filter. Otherwise the dependency is treated
        /// as outside every interval, so a dependency with a hidden or missing end is not reported.
        /// </summary>
        bool IInternalSchedulerStorageBase.IsDependencyIntersectsInterval(AppointmentDependency dependency, TimeInterval interval) {
            Appointment parent = Appointments.GetAppointmentById(dependency.ParentId);
            Appointment dependent = Appointments.GetAppointmentById(dependency.DependentId);
            if (!CheckDependencyAppointmentsVisibility(parent, dependent))
                return false;
            TimeInterval dependencyTimeInterval = GetDependencyTimeInterval(parent, dependent);
            return dependencyTimeInterval.IntersectsWithExcludingBounds(interval);
        }

        /// <summary>
        /// The span covers both appointments. For example, a parent at 09:00-10:00 and a dependent
        /// at 13:00-14:00 give 09:00-14:00.
        /// </summary>
        TimeInterval GetDependencyTimeInterval(Appointment parent, Appointment dependent) {
            DateTime start = Algorithms.Min(parent.Start, dependent.Start);
            DateTime end = Algorithms.Max(parent.End, dependent.End);
            return new TimeInterval(start, end);
        }

        /// <summary>
        /// Puts both appointments through the same filter used for queries. The dependency counts
        /// as visible only if both survive, which the check for a count of two expresses.
        /// </summary>
        bool CheckDependencyAppointmentsVisibility(Appointment parent, Appointment dependent) {
            if (parent == null || dependent == null)
                return false;

            AppointmentBaseCollection dependencyAppointments = new AppointmentBaseCollection();
            dependencyAppointments.Add(parent);
            dependencyAppointments.Add(dependent);

            dependencyAppointments = FilterAppointments(dependencyAppointments);
            return dependencyAppointments.Count == 2;
        }

        /// <summary>
        /// Returns the very same collection when no filter applies, and a new collection otherwise.
        /// Callers must not assume they receive a copy.
        /// </summary>
        AppointmentBaseCollection FilterAppointments(AppointmentBaseCollection appointments) {
            IPredicate<Appointment> predicate = CreateAppointmentExternalFilterPredicate();
            if (predicate == null)
                return appointments;
            AppointmentsFilter filter = new AppointmentsFilter(predicate);
            filter.Process(appointments);
            AppointmentBaseCollection result = new AppointmentBaseCollection(DXCollectionUniquenessProviderType.None);
            result.Capacity = filter.DestinationCollection.Count;
            result.AddRange(filter.DestinationCollection);
            return result;
        }

        void RaiseReminderAlert(ReminderEventArgs e) {
            if (ReminderAlert != null)
                ReminderAlert(this, e);
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift entries that are still to be visited.
        /// Notifications both handled and marked Ignore are removed from the shared args, which
        /// public ReminderAlert handlers have already seen. The internal event fires only if some
        /// notifications remain.
        /// </summary>
        void RaiseNotIgnoredInnerReminderAlert(ReminderEventArgs e) {
            for (int i = e.AlertNotifications.Count - 1; i >= 0; i--) {
                ReminderAlertNotification alert = e.AlertNotifications[i];
                if (alert.Handled && alert.Ignore)
                    e.AlertNotifications.RemoveAt(i);
            }
            if (e.AlertNotifications.Count > 0 && InternalReminderAlert != null)
                InternalReminderAlert(this, e);
        }

        /// <summary>
        /// The unsubscribe method creates a new delegate for the same target and method. Delegate
        /// equality compares those, so the removal still detaches the handler added here.
        /// </summary>
        void SubscribeRemindersControllerEvents() {
            RemindersController.ReminderAlert += new ReminderEventHandler(OnRemindersAlerted);
            RemindersController.FilterReminder += OnFilterReminder;
        }

        void UnsubscribeRemindersControllerEvents() {
            RemindersController.ReminderAlert -= new ReminderEventHandler(OnRemindersAlerted);
            RemindersController.FilterReminder -= OnFilterReminder;
        }

        void OnFilterReminder(object sender, ReminderCancelEventArgs e) {
            RaiseFilterReminderAlert(e);
        }

        /// <summary>
        /// The handler sets Cancel directly on the args supplied by the reminders controller, which
        /// then reads that flag.
        /// </summary>
        void RaiseFilterReminderAlert(ReminderCancelEventArgs ea) {
            if (FilterReminderAlert == null)
                return;
            FilterReminderAlert(this, ea);
        }

        /// <summary>
        /// Checks only that both ids are present; it does not test whether the appointments exist.
        /// </summary>
        bool IInternalSchedulerStorageBase.IsDependencyValid(AppointmentDependency dependency) {
            return dependency.ParentId != null && dependency.DependentId != null;
        }

        /// <summary>
        /// These storage callbacks have empty bodies in this class; the cancellable change events
        /// are raised by the Raise...ing methods further down instead.
        /// </summary>
        void IInternalSchedulerStorageBase.OnAppointmentChanging(object sender, PersistentObjectCancelEventArgs e) {
        }

        void IInternalSchedulerStorageBase.OnAppointmentDeleting(object sender, PersistentObjectCancelEventArgs e) {
        }

        void IInternalSchedulerStorageBase.OnAppointmentInserting(object sender, PersistentObjectCancelEventArgs e) {
        }

        void IInternalSchedulerStorageBase.OnAppointmentPropertyChanging(object sender, PropertyChangingEventArgs e) {
        }

        void IInternalSchedulerStorageBase.OnAppointmentsAutoReloading(object sender, CancelListChangedEventArgs e) {
        }

        void IInternalSchedulerStorageBase.OnObjectBeforeChildDeleted(object sender, EventArgs e) {
        }

        void IInternalSchedulerStorageBase.OnRemindersAlerted(object sender, ReminderEventArgs e) {
            OnRemindersAlerted(sender, e);
        }

        /// <summary>
        /// Public subscribers always see the full set of alerts first. The internal pass that
        /// follows removes ignored notifications from the same args before telling internal
        /// listeners.
        /// </summary>
        void OnRemindersAlerted(object sender, ReminderEventArgs e) {
            RaiseReminderAlert(e);
            RaiseNotIgnoredInnerReminderAlert(e);
        }

        void IInternalSchedulerStorageBase.OnResourceChanging(object sender, PersistentObjectCancelEventArgs e) {
        }

        void IInternalSchedulerStorageBase.OnResourceDeleting(object sender, PersistentObjectCancelEventArgs e) {
        }

        void IInternalSchedulerStorageBase.OnResourceInserting(object sender, PersistentObjectCancelEventArgs e) {
        }

        void IInternalSchedulerStorageBase.OnResourcesAutoReloading(object sender, CancelListChangedEventArgs e) {
        }

        void IInternalSchedulerStorageBase.RaiseAppointmentCollectionCleared() {
            RaiseAppointmentCollectionCleared();
        }

        void IInternalSchedulerStorageBase.RaiseAppointmentCollectionLoaded() {
            RaiseAppointmentCollectionLoaded();
        }

        void IInternalSchedulerStorageBase.RaiseAppointmentsChanged(AppointmentBaseCollection appointments) {
            RaiseAppointmentsChanged(appointments);
        }

        void IInternalSchedulerStorageBase.RaiseAppointmentsDeleted(AppointmentBaseCollection appointments) {
            RaiseAppointmentsDeleted(appointments);
        }

        void IInternalSchedulerStorageBase.RaiseAppointmentsInserted(AppointmentBaseCollection appointments) {
            RaiseAppointmentsInserted(appointments);
        }

        /// <summary>
        /// Returns false without raising anything. View-driven fetching reaches FetchAppointments
        /// through the interface's FetchAppointments(interval, caller) member, which applies the
        /// smart-fetch check.
        /// </summary>
        bool IInternalSchedulerStorageBase.RaiseFetchAppointments(TimeInterval interval) {
            return false;
        }

        bool IInternalSchedulerStorageBase.RaiseFilterAppointment(Appointment apt) {
            return RaiseFilterAppointment(apt);
        }

        bool IInternalSchedulerStorageBase.RaiseFilterDependency(AppointmentDependency dependency) {
            return RaiseFilterDependency(dependency);
        }

        bool IInternalSchedulerStorageBase.RaiseFilterResource(Resource resource) {
            return RaiseFilterResource(resource);
        }

        /// <summary>
        /// Unlike GetAppointmentsCore, this overload takes a resource-match filter and a sort flag
        /// from the caller.
        /// </summary>
        AppointmentBaseCollection IInternalSchedulerStorageBase.GetAppointments(TimeInterval interval, object callerObject, AppointmentResourcesMatchFilter filter, bool sortResult) {
            return Appointments.GetAppointments(interval, DetermineTimeZoneId(callerObject), filter, sortResult);
        }

        bool IInternalSchedulerStorage.RaisePrepareAppointmentFilterColumn(FilterColumn filterColumn) {
            return RaisePrepareAppointmentFilterColumn(filterColumn);
        }

        bool IInternalSchedulerStorage.RaisePrepareResourceFilterColumn(FilterColumn filterColumn) {
            return RaisePrepareResourceFilterColumn(filterColumn);
        }

        void IInternalSchedulerStorageBase.RaiseResourceCollectionCleared() {
            RaiseResourceCollectionCleared();
        }

        void IInternalSchedulerStorageBase.RaiseResourceCollectionLoaded() {
            RaiseResourceCollectionLoaded();
        }

        void IInternalSchedulerStorageBase.RaiseResourcesChanged(ResourceBaseCollection resources) {
            RaiseResourcesChanged(resources);
        }

        void IInternalSchedulerStorageBase.RaiseResourcesDeleted(ResourceBaseCollection resources) {
            RaiseResourcesDeleted(resources);
        }

        void IInternalSchedulerStorageBase.RaiseResourcesInserted(ResourceBaseCollection resources) {
            RaiseResourcesInserted(resources);
        }

        #endregion

        /// <summary>
        /// Replaces the factory each storage uses to create new items; existing items are left as
        /// they are.
        /// </summary>
        void ISchedulerStorageBase.SetAppointmentFactory(IAppointmentFactory appointmentFactory) {
            Appointments.AppointmentFactory = appointmentFactory;
        }

        void ISchedulerStorageBase.SetResourceFactory(IResourceFactory resourceFactory) {
            Resources.ResourceFactory = resourceFactory;
        }

        void ISchedulerStorageBase.SetAppointmentDependencyFactory(IAppointmentDependencyFactory appointmentDependencyFactory) {
            AppointmentDependencies.AppointmentDependencyFactory = appointmentDependencyFactory;
        }

        /// <summary>
        /// Both setters are empty: the child storages are fixed at construction and cannot be
        /// swapped through this interface.
        /// </summary>
        void IInternalSchedulerStorageBase.SetAppointmentStorage(IAppointmentStorageBase appointmentStorage) {
        }

        void IInternalSchedulerStorageBase.SetResourceStorage(IResourceStorageBase resourceStorage) {
        }
        #region ISupportReminders Members
        /// <summary>
        /// Does nothing after Dispose has cleared the controller; otherwise checks reminders
        /// immediately instead of waiting for the timer.
        /// </summary>
        void ISupportReminders.TriggerAlerts() {
            if (RemindersController == null)
                return;
            RemindersController.TriggerAlerts();
        }
        #endregion
        #region IInternalSchedulerStorageBase Members
        /// <summary>
        /// Returns the live set, not a copy, and null after disposal.
        /// </summary>
        HashSet<IStorageVisualClient> IInternalSchedulerStorageBase.GetClientControls() {
            return clientControls;
        }
        void IInternalSchedulerStorageBase.RegisterClientControl(InnerSchedulerControl innerControl) {
            clientControls.Add(innerControl);
        }
        void IInternalSchedulerStorageBase.UnregisterClientControl(InnerSchedulerControl innerControl) {
            if (clientControls == null)
                return;
            clientControls.Remove(innerControl);
        }
        /// <summary>
        /// Skipped once the controller has been disposed and cleared.
        /// </summary>
        void IInternalSchedulerStorageBase.RecreateReminderTimer() {
            if (RemindersController != null)
                RemindersController.RecreateTimer();
        }
        void IInternalSchedulerStorageBase.RaiseInternalResourceVisibilityChanged() {
            RaiseInternalResourceVisibilityChanged();
        }

        #endregion
        #region ISupportReminders Members
        void ISupportReminders.TriggerAlerts(DateTime currentTime) {
            if (RemindersController != null)
                RemindersController.TriggerAlerts(currentTime);
        }
        #endregion

        #region IForceSyncModeClient Members

        /// <summary>
        /// Turning this on makes later internal notifications go through ActionQueue.Batch; turning
        /// it off returns to deferred queuing.
        /// </summary>
        void IForceSyncModeClient.SetForceSyncMode() {
            forceSync = true;
        }
        void IForceSyncModeClient.ResetForceSyncMode() {
            forceSync = false;
        }

        #endregion

        #region IInternalSchedulerStorage Members

        void IInternalSchedulerStorage.ClearOccurrenceCache() {
            Appointments.ClearOccurrenceCache();
        }
        #endregion

        /// <summary>
        /// EnqueueFirstAction puts the mapping reload ahead of notifications that are already
        /// queued, so listeners run against reloaded data.
        /// </summary>
        internal void EnqueueCompleteStorageLoad() {
            ActionQueue.EnqueueFirstAction(CompleteStorageLoad);
        }

        /// <summary>
        /// Only storages whose mappings changed are reloaded. Statuses and dependencies are not
        /// checked here.
        /// </summary>
        void CompleteStorageLoad() {
            if (Labels.MappingsAreChanged)
                Labels.ReloadData();
            if (Appointments.MappingsAreChanged)
                Appointments.ReloadData();
            if (Resources.MappingsAreChanged)
                Resources.ReloadData();
        }

        /// <summary>
        /// Resolves the time zone from the caller in the same way as GetAppointments; the comparer
        /// and token are passed on unchanged.
        /// </summary>
        internal IEnumerable<Appointment> GetAppointmentsForLayoutContext(TimeInterval interval, object callerObject, AppointmentResourcesMatchFilter filter, AppointmentBaseComparer comparer, CancellationToken token = default(CancellationToken)) {
            return Appointments.GetAppointmentsForLayoutContext(interval, DetermineTimeZoneId(callerObject), filter, comparer, token);
        }

        internal void OnAppointmentChanged(Appointment apt, IEnumerable<string> itemPropertyNames) {
            // A change to an update-locked appointment raises nothing, including the internal
            // notification.
            if (apt.IsUpdateLocked)
                return;
            // AppointmentsChanged is suppressed only when both conditions hold: the appointment is
            // inside its own insert notification and the changed properties are locked. The
            // internal notification below is queued in every case that gets this far.
            if (!(AppointmentInsertingInProgress.Contains(apt) && appointmentStorage.AppointmentSourceObjectManager.IsPropertiesLocked(apt, itemPropertyNames)))
                RaiseAppointmentsChanged(new AppointmentBaseCollection(DXCollectionUniquenessProviderType.None) { apt });
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }
        internal void OnAppointmentInserted(Appointment apt) {
            // The try/finally removes the appointment from the in-progress set even if an
            // AppointmentsInserted handler throws, so later changes are not wrongly suppressed.
            AppointmentInsertingInProgress.Add(apt);
            try {
                RaiseAppointmentsInserted(new AppointmentBaseCollection(DXCollectionUniquenessProviderType.None) { apt });
            }
            finally {
                AppointmentInsertingInProgress.Remove(apt);
            }
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }
        internal void OnAppointmentDeleted(Appointment apt) {
            RaiseAppointmentsDeleted(new AppointmentBaseCollection(DXCollectionUniquenessProviderType.None) { apt });
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }
        internal void OnAppointmentsLoaded() {
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }

        internal void OnResourceSortedColumnsChanged() {
            RaiseInternalResourceSortedColumnsChanged();
        }

        internal void OnResourceChanged(Resource res) {
            RaiseResourcesChanged(new ResourceBaseCollection(DXCollectionUniquenessProviderType.None) { res });
            // Skipped while a FetchAppointments handler runs, so resources created or edited
            // during a fetch do not queue a resource reload notice for each item.
            changeResourceNotificationLocker.DoIfNotLocked(() =>
            {
                EnqueueOrRunAction(RaiseInternalResourceCollectionLoaded);
            });
        }
        internal void OnResourceInserted(Resource res) {
            RaiseResourcesInserted(new ResourceBaseCollection(DXCollectionUniquenessProviderType.None) { res });
            changeResourceNotificationLocker.DoIfNotLocked(() =>
            {
                EnqueueOrRunAction(RaiseInternalResourceCollectionLoaded);
            });
        }
        /// <summary>
        /// Unlike changes and inserts, deletions always queue the internal notification, even
        /// during a fetch.
        /// </summary>
        internal void OnResourceDeleted(Resource res) {
            RaiseResourcesDeleted(new ResourceBaseCollection(DXCollectionUniquenessProviderType.None) { res });
            EnqueueOrRunAction(RaiseInternalResourceCollectionLoaded);
        }
        /// <summary>
        /// Raises the public change event and then queues the visibility notification instead of
        /// the collection-loaded one.
        /// </summary>
        internal void OnResourceVisibilityChanged(Resource res) {
            RaiseResourcesChanged(new ResourceBaseCollection(DXCollectionUniquenessProviderType.None) { res });
            EnqueueOrRunAction(RaiseInternalResourceVisibilityChanged);
        }
        internal void OnResourcesLoaded(bool shouldForceAction = false) {
            // A forced call raises the internal event right away, bypassing both the queue and
            // force-sync batching.
            if (shouldForceAction) {
                RaiseInternalResourceCollectionLoaded();
                return;
            }
            EnqueueOrRunAction(RaiseInternalResourceCollectionLoaded);
        }

        /// <summary>
        /// Label and status changes all queue the appointment-level internal notification; there is
        /// no separate internal label or status event.
        /// </summary>
        internal void OnLabelChanged() {
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }
        internal void OnLabelInserted() {
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }
        internal void OnLabelDeleted() {
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }
        internal void OnLabelsLoaded() {
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }

        internal void OnStatusChanged() {
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }
        internal void OnStatusInserted() {
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }
        internal void OnStatusDeleted() {
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }
        internal void OnStatusesLoaded() {
            EnqueueOrRunAction(RaiseInternalAppointmentCollectionLoaded);
        }
        /// <summary>
        /// Each dependency notification raises its public event first and then queues the internal
        /// dependency notification.
        /// </summary>
        internal void OnAppointmentDependencyChanged(AppointmentDependency dependency) {
            RaiseAppointmentDependenciesChanged(new AppointmentDependencyBaseCollection(DXCollectionUniquenessProviderType.None) { dependency });
            EnqueueOrRunAction(RaiseInternalDependencyCollectionLoaded);
        }
        internal void OnAppointmentDependencyInserted(AppointmentDependency dependency) {
            RaiseAppointmentDependenciesInserted(new AppointmentDependencyBaseCollection(DXCollectionUniquenessProviderType.None) { dependency });
            EnqueueOrRunAction(RaiseInternalDependencyCollectionLoaded);
        }
        internal void OnAppointmentDependencyDeleted(AppointmentDependency dependency) {
            RaiseAppointmentDependenciesDeleted(new AppointmentDependencyBaseCollection(DXCollectionUniquenessProviderType.None) { dependency });
            EnqueueOrRunAction(RaiseInternalDependencyCollectionLoaded);
        }
        internal void OnAppointmentDependenciesLoaded() {
            EnqueueOrRunAction(RaiseInternalDependencyCollectionLoaded);
        }
        protected internal virtual void RaiseAppointmentCollectionCleared() {
            if (AppointmentCollectionCleared != null)
                AppointmentCollectionCleared(this, EventArgs.Empty);
        }
        protected internal virtual void RaiseAppointmentCollectionLoaded() {
            if (AppointmentCollectionLoaded != null)
                AppointmentCollectionLoaded(this, EventArgs.Empty);
        }
        /// <summary>
        /// Returns true when no handler exists or no handler cancels. Only then is the internal
        /// property-changing notice sent, so an edit cancelled through AppointmentChanging does not
        /// reach internal listeners.
        /// </summary>
        protected internal virtual bool RaiseAppointmentChanging(Appointment apt, string propertyName, object oldValue, object newValue) {
            bool result = true;
            if (AppointmentChanging != null) {
                AdvPersistentObjectCancelEventArgs ea = new AdvPersistentObjectCancelEventArgs(apt, propertyName, oldValue, newValue);
                AppointmentChanging(this, ea);
                result = !ea.Cancel;
            }
            if (result)
                RaiseAppointmentPropertyChanging(apt, propertyName, oldValue, newValue);
            return result;
        }

        /// <summary>
        /// The appointment itself is passed as the sender, not the storage, so listeners can
        /// identify the item.
        /// </summary>
        void RaiseAppointmentPropertyChanging(Appointment apt, string propertyName, object oldValue, object newValue) {
            if (InternalAppointmentPropertyChanging == null)
                return;
            InternalAppointmentPropertyChanging(apt, new AdvPropertyChangingEventArgs(propertyName, oldValue, newValue));
        }
        protected internal virtual void RaiseAppointmentsChanged(AppointmentBaseCollection appointments) {
            // In source batch mode no AppointmentsChanged event is raised at all. Otherwise
            // handlers run while both source object managers have resets locked.
            if (Appointments.AppointmentSourceObjectManager.BatchMode)
                return;
            LockResetFromSource(() =>
            {
                if (AppointmentsChanged != null)
                    AppointmentsChanged(this, new PersistentObjectsEventArgs(appointments));

            });
        }
        /// <summary>
        /// Returns true to allow the deletion. A handler cancels it by setting Cancel.
        /// </summary>
        protected internal virtual bool RaiseAppointmentDeleting(Appointment apt) {
            if (AppointmentDeleting == null)
                return true;
            PersistentObjectCancelEventArgs ea = new PersistentObjectCancelEventArgs(apt);
            AppointmentDeleting(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual void RaiseAppointmentsDeleted(AppointmentBaseCollection appointments) {
            LockResetFromSource(() =>
            {
                if (AppointmentsDeleted != null)
                    AppointmentsDeleted(this, new PersistentObjectsEventArgs(appointments));
            });

        }
        protected internal virtual bool RaiseAppointmentInserting(Appointment apt) {
            if (AppointmentInserting == null)
                return true;
            PersistentObjectCancelEventArgs ea = new PersistentObjectCancelEventArgs(apt);
            AppointmentInserting(this, ea);
            return !ea.Cancel;
        }
        /// <summary>
        /// Inserted handlers also run under the reset locks, so changes they make do not reset the
        /// source objects in the middle of the notification.
        /// </summary>
        protected internal virtual void RaiseAppointmentsInserted(AppointmentBaseCollection appointments) {
            LockResetFromSource(() =>
            {
                if (AppointmentsInserted != null)
                    AppointmentsInserted(this, new PersistentObjectsEventArgs(appointments));
            });

        }
        /// <summary>
        /// The args describe a list Reset with no indexes. A handler cancels the automatic reload
        /// by setting Cancel.
        /// </summary>
        protected internal virtual bool RaiseAppointmentCollectionAutoReloading() {
            if (AppointmentCollectionAutoReloading == null)
                return true;
            CancelListChangedEventArgs ea = new CancelListChangedEventArgs(ListChangedType.Reset, -1, -1);
            AppointmentCollectionAutoReloading(this, ea);
            return !ea.Cancel;
        }

        /// <summary>
        /// The resource lock is the outer one and the appointment lock the inner one; the action
        /// runs while both are held, and each is released when its LockReset call returns.
        /// </summary>
        private void LockResetFromSource(Action action) {
            Resources.SourceObjectManager.LockReset(() => {
                Appointments.SourceObjectManager.LockReset(() =>
                {
                    action();
                });
            });
        }

        /// <summary>
        /// With forceSync on, the action goes through Batch; otherwise EnqueueAction queues it for
        /// later, so several changes in a row can share deferred notification work.
        /// </summary>
        private void EnqueueOrRunAction(Action action) {
            if (forceSync) {
                ActionQueue.Batch(action);
            }
            else
                ActionQueue.EnqueueAction(action);
        }

        /// <summary>
        /// These raise helpers are the actions passed to EnqueueOrRunAction, so they normally run
        /// after the triggering change has returned.
        /// </summary>
        void RaiseInternalAppointmentCollectionLoaded() {
            if (InternalAppointmentCollectionLoaded != null)
                InternalAppointmentCollectionLoaded(this, EventArgs.Empty);
        }
        void RaiseInternalResourceCollectionLoaded() {
            if (InternalResourceCollectionLoaded != null)
                InternalResourceCollectionLoaded(this, EventArgs.Empty);
        }
        void RaiseInternalResourceSortedColumnsChanged() {
            if (InternalResourceSortedColumnsChanged != null)
                InternalResourceSortedColumnsChanged(this, EventArgs.Empty);
        }
        void RaiseInternalResourceVisibilityChanged() {
            if (InternalResourceVisibilityChanged != null)
                InternalResourceVisibilityChanged(this, EventArgs.Empty);
        }
        void RaiseInternalDependencyCollectionLoaded() {
            if (InternalDependencyCollectionLoaded != null)
                InternalDependencyCollectionLoaded(this, EventArgs.Empty);
        }

        protected internal virtual bool RaiseFetchAppointments(TimeInterval interval) {
            // enterCount is a reentrancy guard. A fetch requested while a FetchAppointments
            // handler is still running returns false and raises nothing. The method returns true
            // whenever it was not nested, even if no handler is attached.
            if (enterCount == 0) {
                enterCount++;
                try {
                if (FetchAppointments != null) {
                    // The handler runs through ActionQueue.Batch with the interval, inside the
                    // resource-notification lock, so resources added while loading do not queue
                    // reload notices one by one.
                    ActionQueue.Batch((TimeInterval ti) => changeResourceNotificationLocker.DoLockedAction(() =>
                    {
                        FetchAppointments(this, new FetchAppointmentsEventArgs(ti));
                    }), interval);
                }
                }
                finally {
                    enterCount--;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zero when no fetch is in progress; RaiseFetchAppointments increments it around the
        /// handler call and decrements it in finally.
        /// </summary>
        protected int enterCount;
        /// <summary>
        /// True keeps the appointment; a handler hides it by setting Cancel. The same event also
        /// decides, through its null check, whether the filter predicates include the event.
        /// </summary>
        protected internal virtual bool RaiseFilterAppointment(Appointment apt) {
            if (FilterAppointment == null)
                return true;
            PersistentObjectCancelEventArgs ea = new PersistentObjectCancelEventArgs(apt);
            FilterAppointment(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual bool RaiseFilterDependency(AppointmentDependency dependency) {
            if (FilterDependency == null)
                return true;
            PersistentObjectCancelEventArgs ea = new PersistentObjectCancelEventArgs(dependency);
            FilterDependency(this, ea);
            return !ea.Cancel;
        }
        /// <summary>
        /// Backing field for the custom FilterResource accessors. Every add notifies the resource
        /// storage with true, even for a second handler. A remove notifies with false only once the
        /// last handler is gone.
        /// </summary>
        PersistentObjectCancelEventHandler filterResource;
        public event PersistentObjectCancelEventHandler FilterResource {
            add {
                filterResource += value;
                Resources.OnFilterEventChanged(true);
            }
            remove {
                filterResource -= value;
                if (filterResource == null)
                    Resources.OnFilterEventChanged(false);
            }
        }
        /// <summary>
        /// True keeps the resource; the backing field is invoked directly because the event has
        /// custom accessors.
        /// </summary>
        protected internal virtual bool RaiseFilterResource(Resource resource) {
            if (!HasFilterResourceSubscription())
                return true;
            PersistentObjectCancelEventArgs ea = new PersistentObjectCancelEventArgs(resource);
            filterResource(this, ea);
            return !ea.Cancel;
        }
        internal bool HasFilterResourceSubscription() {
            return filterResource != null;
        }
        /// <summary>
        /// Unlike the overload used by the controller, this one builds its own args and returns
        /// true to keep the reminder.
        /// </summary>
        protected internal virtual bool RaiseFilterReminderAlert(Reminder reminder) {
            if (FilterReminderAlert == null)
                return true;
            ReminderCancelEventArgs ea = new ReminderCancelEventArgs(reminder);
            FilterReminderAlert(this, ea);
            return !ea.Cancel;
        }

        /// <summary>
        /// Both prepare methods return true when no handler exists or the column is not cancelled;
        /// a cancelled column is left out by the caller.
        /// </summary>
        protected internal virtual bool RaisePrepareAppointmentFilterColumn(FilterColumn filterColumn) {
            if (PrepareAppointmentFilterColumn == null)
                return true;
            PrepareFilterColumnEventArgs ea = new PrepareFilterColumnEventArgs(filterColumn);
            PrepareAppointmentFilterColumn(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual bool RaisePrepareResourceFilterColumn(FilterColumn filterColumn) {
            if (PrepareResourceFilterColumn == null)
                return true;
            PrepareFilterColumnEventArgs ea = new PrepareFilterColumnEventArgs(filterColumn);
            PrepareResourceFilterColumn(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual bool RaiseResourceCollectionAutoReloading() {
            if (ResourceCollectionAutoReloading == null)
                return true;
            CancelListChangedEventArgs ea = new CancelListChangedEventArgs(ListChangedType.Reset, -1, -1);
            ResourceCollectionAutoReloading(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual void RaiseResourceCollectionCleared() {
            if (ResourceCollectionCleared != null)
                ResourceCollectionCleared(this, EventArgs.Empty);
        }
        protected internal virtual void RaiseResourceCollectionLoaded() {
            if (ResourceCollectionLoaded != null)
                ResourceCollectionLoaded(this, EventArgs.Empty);
        }
        /// <summary>
        /// Unlike RaiseAppointmentChanging, no internal property-changing notice follows a
        /// successful resource change.
        /// </summary>
        protected internal virtual bool RaiseResourceChanging(Resource res, string propertyName, object oldValue, object newValue) {
            if (ResourceChanging == null)
                return true;
            AdvPersistentObjectCancelEventArgs ea = new AdvPersistentObjectCancelEventArgs(res, propertyName, oldValue, newValue);
            ResourceChanging(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual void RaiseResourcesChanged(ResourceBaseCollection resources) {
            if (ResourcesChanged != null)
                ResourcesChanged(this, new PersistentObjectsEventArgs(resources));
        }
        protected internal virtual bool RaiseResourceDeleting(Resource res) {
            if (ResourceDeleting == null)
                return true;
            PersistentObjectCancelEventArgs ea = new PersistentObjectCancelEventArgs(res);
            ResourceDeleting(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual void RaiseResourcesDeleted(ResourceBaseCollection resources) {
            if (ResourcesDeleted != null)
                ResourcesDeleted(this, new PersistentObjectsEventArgs(resources));
        }
        protected internal virtual bool RaiseResourceInserting(Resource res) {
            if (ResourceInserting == null)
                return true;
            PersistentObjectCancelEventArgs ea = new PersistentObjectCancelEventArgs(res);
            ResourceInserting(this, ea);
            return !ea.Cancel;
        }
        /// <summary>
        /// The args are created before the null check, so they are allocated even when no handler
        /// is attached.
        /// </summary>
        protected internal virtual void RaiseResourcesInserted(ResourceBaseCollection resources) {
            PersistentObjectsEventArgs ea = new PersistentObjectsEventArgs(resources);
            if (ResourcesInserted != null)
                ResourcesInserted(this, ea);
        }
        protected internal virtual bool RaiseAppointmentDependencyInserting(AppointmentDependency dependency) {
            if (AppointmentDependencyInserting == null)
                return true;
            PersistentObjectCancelEventArgs ea = new PersistentObjectCancelEventArgs(dependency);
            AppointmentDependencyInserting(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual void RaiseAppointmentDependenciesInserted(AppointmentDependencyBaseCollection dependencies) {
            if (AppointmentDependenciesInserted != null)
                AppointmentDependenciesInserted(this, new PersistentObjectsEventArgs(dependencies));
        }
        protected internal virtual bool RaiseAppointmentDependencyChanging(AppointmentDependency dependency, string propertyName, object oldValue, object newValue) {
            if (AppointmentDependencyChanging == null)
                return true;
            AdvPersistentObjectCancelEventArgs ea = new AdvPersistentObjectCancelEventArgs(dependency, propertyName, oldValue, newValue);
            AppointmentDependencyChanging(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual void RaiseAppointmentDependenciesChanged(AppointmentDependencyBaseCollection dependencies) {
            if (AppointmentDependenciesChanged != null)
                AppointmentDependenciesChanged(this, new PersistentObjectsEventArgs(dependencies));
        }
        protected internal virtual bool RaiseAppointmentDependencyDeleting(AppointmentDependency dependency) {
            if (AppointmentDependencyDeleting == null)
                return true;
            PersistentObjectCancelEventArgs ea = new PersistentObjectCancelEventArgs(dependency);
            AppointmentDependencyDeleting(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual void RaiseAppointmentDependenciesDeleted(AppointmentDependencyBaseCollection dependencies) {
            if (AppointmentDependenciesDeleted != null)
                AppointmentDependenciesDeleted(this, new PersistentObjectsEventArgs(dependencies));
        }
        protected internal virtual bool RaiseAppointmentDependencyCollectionAutoReloading() {
            if (AppointmentDependencyCollectionAutoReloading == null)
                return true;
            CancelListChangedEventArgs ea = new CancelListChangedEventArgs(ListChangedType.Reset, -1, -1);
            AppointmentDependencyCollectionAutoReloading(this, ea);
            return !ea.Cancel;
        }
        protected internal virtual void RaiseAppointmentDependencyCollectionLoaded() {
            if (AppointmentDependencyCollectionLoaded != null)
                AppointmentDependencyCollectionLoaded(this, EventArgs.Empty);
        }
        protected internal virtual void RaiseAppointmentDependencyCollectionCleared() {
            if (AppointmentDependencyCollectionCleared != null)
                AppointmentDependencyCollectionCleared(this, EventArgs.Empty);
        }
        /// <summary>
        /// Wraps the collection in new args, unlike the controller path, which reuses the args it
        /// was given.
        /// </summary>
        protected internal virtual void RaiseReminderAlert(ReminderAlertNotificationCollection alertNotifications) {
            if (ReminderAlert != null)
                ReminderAlert(this, new ReminderEventArgs(alertNotifications));
        }

        /// <summary>
        /// Returns null when no handler exists or when the handler leaves SourceObject unset.
        /// </summary>
        protected internal virtual object RaiseCreateSourceObject(IPersistentObject obj) {
            if (CreateSourceObject == null)
                return null;
            var e = new CreateSourceObjectEventArgs(obj);
            CreateSourceObject(this, e);
            return e.SourceObject;
        }

        /// <summary>
        /// The item is the sender, so handlers see which object changed and the args carry only the
        /// property name.
        /// </summary>
        protected internal virtual void RaiseItemPropertyChanged(IPersistentObject item, string propertyName) {
            if (ItemPropertyChanged != null) {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                ItemPropertyChanged(item, e);
            }
        }

        public event PersistentObjectCancelEventHandler AppointmentInserting;
        public event PersistentObjectsEventHandler AppointmentsInserted;
        public event PersistentObjectCancelEventHandler AppointmentChanging;
        public event PersistentObjectsEventHandler AppointmentsChanged;
        public event PersistentObjectCancelEventHandler AppointmentDeleting;
        public event PersistentObjectsEventHandler AppointmentsDeleted;
        public event CancelListChangedEventHandler AppointmentCollectionAutoReloading;
        public event EventHandler AppointmentCollectionLoaded;
        public event EventHandler AppointmentCollectionCleared;
        public event PersistentObjectCancelEventHandler ResourceInserting;
        public event PersistentObjectsEventHandler ResourcesInserted;
        public event PersistentObjectCancelEventHandler ResourceChanging;
        public event PersistentObjectsEventHandler ResourcesChanged;
        public event PersistentObjectCancelEventHandler ResourceDeleting;
        public event PersistentObjectsEventHandler ResourcesDeleted;
        public event CancelListChangedEventHandler ResourceCollectionAutoReloading;
        public event EventHandler ResourceCollectionLoaded;
        public event EventHandler ResourceCollectionCleared;
        public event PersistentObjectCancelEventHandler AppointmentDependencyInserting;
        public event PersistentObjectsEventHandler AppointmentDependenciesInserted;
        public event PersistentObjectCancelEventHandler AppointmentDependencyChanging;
        public event PersistentObjectsEventHandler AppointmentDependenciesChanged;
        public event PersistentObjectCancelEventHandler AppointmentDependencyDeleting;
        public event PersistentObjectsEventHandler AppointmentDependenciesDeleted;
        public event CancelListChangedEventHandler AppointmentDependencyCollectionAutoReloading;
        public event EventHandler AppointmentDependencyCollectionLoaded;
        public event EventHandler AppointmentDependencyCollectionCleared;
        /// <summary>
        /// Whether a handler is attached also decides CanFetchAppointments and IsFetchHandled; with
        /// no handler, smart-fetch state never changes.
        /// </summary>
        public event FetchAppointmentsEventHandler FetchAppointments;
        /// <summary>
        /// Attaching or detaching a handler changes which predicate the filter builders return on
        /// their next call.
        /// </summary>
        public event PersistentObjectCancelEventHandler FilterAppointment;
        public event PersistentObjectCancelEventHandler FilterDependency;
        public event EventHandler<ReminderCancelEventArgs> FilterReminderAlert;
        public event ReminderEventHandler ReminderAlert;
        public event PrepareFilterColumnEventHandler PrepareAppointmentFilterColumn;
        public event PrepareFilterColumnEventHandler PrepareResourceFilterColumn;

        public event EventHandler<CreateSourceObjectEventArgs> CreateSourceObject;
        public event PropertyChangedEventHandler ItemPropertyChanged;
        /// <summary>
        /// These interface events have empty accessors: subscriptions are discarded and the events
        /// are never raised by this class.
        /// </summary>
        event EventHandler IInternalSchedulerStorageBase.AfterFetchAppointments { add { } remove { } }
        event EventHandler IInternalSchedulerStorageBase.BeforeInternalAppointmentCollectionDispose { add { } remove { } }
        event EventHandler IInternalSchedulerStorageBase.InternalAppointmentCollectionCleared { add { } remove { } }
        /// <summary>
        /// The internal event is exposed through the interface by forwarding accessors, so
        /// interface subscribers receive the notifications queued by EnqueueOrRunAction.
        /// </summary>
        internal event EventHandler InternalAppointmentCollectionLoaded;
        event EventHandler IInternalSchedulerStorageBase.InternalAppointmentCollectionLoaded {
            add {
                InternalAppointmentCollectionLoaded += value;
            }
            remove {
                InternalAppointmentCollectionLoaded -= value;
            }
        }
        event PersistentObjectsEventHandler IInternalSchedulerStorageBase.InternalAppointmentsInserted { add { } remove { } }
        event PersistentObjectsEventHandler IInternalSchedulerStorageBase.InternalAppointmentsChanged { add { } remove { } }
        event PersistentObjectsEventHandler IInternalSchedulerStorageBase.InternalAppointmentsDeleted { add { } remove { } }
        internal event EventHandler InternalResourceCollectionLoaded;
        event EventHandler IInternalSchedulerStorageBase.InternalResourceCollectionLoaded {
            add {
                InternalResourceCollectionLoaded += value;
            }
            remove {
                InternalResourceCollectionLoaded -= value;
            }
        }
        event EventHandler IInternalSchedulerStorageBase.InternalResourceCollectionCleared { add { } remove { } }
        event PersistentObjectsEventHandler IInternalSchedulerStorageBase.InternalResourcesInserted { add { } remove { } }
        event PersistentObjectsEventHandler IInternalSchedulerStorageBase.InternalResourcesChanged { add { } remove { } }
        event PersistentObjectsEventHandler IInternalSchedulerStorageBase.InternalResourcesDeleted { add { } remove { } }
        internal event EventHandler InternalResourceVisibilityChanged;
        event EventHandler IInternalSchedulerStorageBase.InternalResourceVisibilityChanged { add { InternalResourceVisibilityChanged += value; } remove { InternalResourceVisibilityChanged -= value; } }
        internal event EventHandler InternalDependencyCollectionLoaded;
        event EventHandler IInternalSchedulerStorageBase.InternalDependencyCollectionLoaded { add { InternalDependencyCollectionLoaded += value; } remove { InternalDependencyCollectionLoaded -= value; } }
        event EventHandler IInternalSchedulerStorageBase.InternalDependencyCollectionCleared { add { } remove { } }
        event PersistentObjectsEventHandler IInternalSchedulerStorageBase.InternalDependenciesInserted { add { } remove { } }
        event PersistentObjectsEventHandler IInternalSchedulerStorageBase.InternalDependenciesChanged { add { } remove { } }
        event PersistentObjectsEventHandler IInternalSchedulerStorageBase.InternalDependenciesDeleted { add { } remove { } }
        event EventHandler IInternalSchedulerStorageBase.InternalAppointmentMappingsChanged { add { } remove { } }
        event EventHandler IInternalSchedulerStorageBase.InternalAppointmentUIObjectsChanged { add { } remove { } }
        event EventHandler IInternalSchedulerStorageBase.InternalResourceMappingsChanged { add { } remove { } }
        internal event EventHandler InternalResourceSortedColumnsChanged;
        event EventHandler IInternalSchedulerStorageBase.InternalResourceSortedColumnsChange { add { InternalResourceSortedColumnsChanged += value; } remove { InternalResourceSortedColumnsChanged -= value; } }
        event EventHandler IInternalSchedulerStorageBase.InternalDependencyMappingsChanged { add { } remove { } }
        event EventHandler IInternalSchedulerStorageBase.InternalDependencyUIObjectsChanged { add { } remove { } }
        event EventHandler IInternalSchedulerStorageBase.InternalDeferredNotifications { add { } remove { } }
        /// <summary>
        /// Raised at the start of Dispose while the child storages still exist.
        /// </summary>
        internal event EventHandler BeforeDispose;
        event EventHandler IInternalSchedulerStorageBase.BeforeDispose { add { BeforeDispose += value; } remove { BeforeDispose -= value; } }
        event EventHandler IInternalSchedulerStorageBase.UpdateUI { add { } remove { } }
        /// <summary>
        /// Receives only reminder alerts that were not both handled and ignored, after public
        /// ReminderAlert handlers have run.
        /// </summary>
        protected internal event ReminderEventHandler InternalReminderAlert;
        event ReminderEventHandler IInternalSchedulerStorageBase.InternalReminderAlert { add { InternalReminderAlert += value; } remove { InternalReminderAlert -= value; } }
        /// <summary>
        /// Raised by RaiseAppointmentChanging only after an AppointmentChanging handler has not
        /// cancelled the change.
        /// </summary>
        private event PropertyChangingEventHandler InternalAppointmentPropertyChanging;
        event PropertyChangingEventHandler IInternalSchedulerStorageBase.AppointmentPropertyChanging { add { InternalAppointmentPropertyChanging += value; } remove { InternalAppointmentPropertyChanging -= value; } }
    }
}
