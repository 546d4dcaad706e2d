/*
 * Loads scheduler labels and appointments from a bound data source into their storage collections,
 * and queues deferred work to run when the UI is idle. Two managers derive from the generic
 * SourceObjectManager base. Each supplies its field mappings, a data-helper factory for DataTable,
 * IEnumerable, BindingSource and ITypedList sources, and the way a loaded item is placed into the
 * storage collection. The appointment manager also keeps a load cache keyed by recurrence id, so
 * exception rows can be matched to their pattern and duplicate exceptions caught. ActionQueue
 * collects delegates and runs them all on the next Application.Idle or timer tick, whichever comes
 * first.
 */
namespace CYMENEX.XtraScheduler.Internal {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler;
    using CYMENEX.XtraScheduler.Data;
    using CYMENEX.XtraScheduler.Diagnostics;
    using CYMENEX.XtraScheduler.Internal.Caching;
    using CYMENEX.XtraScheduler.Native;
    using CYMENEX.XtraScheduler.Internal.Implementations;

    /// <summary>
    /// Binds appointment labels to a data source through four mapped members: Id, DisplayName,
    /// MenuCaption and Color. Mapping settings and the change flag are read through to the owning
    /// AppointmentLabelDataStorage rather than kept here, so edits on the storage are seen at the
    /// next load.
    /// </summary>
    class AppointmentLabelSourceObjectManager :
        SourceObjectManager<AppointmentLabel, AppointmentLabelDataStorage, LabelMappingInfo, AppointmentLabelCustomFieldMappingCollection, IAppointmentLabelDataHelper> {

        public AppointmentLabelSourceObjectManager(AppointmentLabelDataStorage itemStorage)
            : base(itemStorage) {
        }
        public override LabelMappingInfo Mappings { get { return ItemStorage.Mappings; } }
        public override AppointmentLabelCustomFieldMappingCollection CustomFieldMappings {
            get { return ItemStorage.CustomFieldMappings; }
        }
        /// <summary>
        /// This flag belongs to the storage; BeforeLoadObjects resets it there at the start of each
        /// load attempt.
        /// </summary>
        internal override bool MappingsAreChanged { get { return ItemStorage.MappingsAreChanged; } }

        protected override object OriginalSource { get { return ItemStorage.DataSource; } }
        protected override string IdMappingName { get { return LabelMappingInfo.IdMemberName; } }
        protected override IAppointmentLabelDataHelper CreateDataHelper(DataTable dataTable) { return new AppointmentLabelDataTableDataHelper(dataTable); }
        protected override IAppointmentLabelDataHelper CreateDataHelper(IEnumerable enumerable) { return new AppointmentLabelEnumerableDataHelper(enumerable); }
        /// <summary>
        /// The BindingSource helper is the only helper that is handed this manager as well as its
        /// source.
        /// </summary>
        protected override IAppointmentLabelDataHelper CreateDataHelper(BindingSource source, string dataMember) { return new AppointmentLabelBindingSourceDataHelper(source, dataMember, this); }
        protected override IAppointmentLabelDataHelper CreateDataHelper(ITypedList typedList) { return new AppointmentLabelTypedListDataHelper(typedList); }
        /// <summary>
        /// Each call pairs a fixed member name with the field name the user mapped, plus that
        /// member's converter and conversion behavior. The same four members appear in
        /// GetUnboundActualMappings, so adding a member means editing both methods and
        /// CreateMappingCore.
        /// </summary>
        protected override void AddActualMappings() {
            AddMapping(ActualMappings, LabelMappingInfo.IdMemberName, Mappings.Id, Mappings.IdConverter, Mappings.IdConversionBehavior);
            AddMapping(ActualMappings, LabelMappingInfo.DisplayNameMemberName, Mappings.DisplayName, Mappings.DisplayNameConverter, Mappings.DisplayNameConversionBehavior);
            AddMapping(ActualMappings, LabelMappingInfo.MenuCaptionMemberName, Mappings.MenuCaption, Mappings.MenuCaptionConverter, Mappings.MenuCaptionConversionBehavior);
            AddMapping(ActualMappings, LabelMappingInfo.ColorMemberName, Mappings.Color, Mappings.ColorConverter, Mappings.ColorConversionBehavior);
        }
        /// <summary>
        /// Lists the same four members as AddActualMappings, but with no source field names, in a
        /// new collection on every call.
        /// </summary>
        protected override ActualMappingCollection GetUnboundActualMappings() {
            ActualMappingCollection result = new ActualMappingCollection();
            AddUnboundMapping(result, LabelMappingInfo.IdMemberName);
            AddUnboundMapping(result, LabelMappingInfo.DisplayNameMemberName);
            AddUnboundMapping(result, LabelMappingInfo.MenuCaptionMemberName);
            AddUnboundMapping(result, LabelMappingInfo.ColorMemberName);
            return result;
        }
        /// <summary>
        /// A null or empty name yields no mapping. Any name not matched by a case falls through to
        /// AppointmentCustomFieldMapping, the same custom-field mapping type the appointment
        /// manager uses.
        /// </summary>
        protected override MappingBase CreateMappingCore(string name) {
            if (String.IsNullOrEmpty(name)) return null;
            switch (name) {
                case LabelMappingInfo.IdMemberName: return new AppointmentLabelIdMapping();
                case LabelMappingInfo.DisplayNameMemberName: return new AppointmentLabelDisplayNameMapping();
                case LabelMappingInfo.MenuCaptionMemberName: return new AppointmentLabelMenuCaptionMapping();
                case LabelMappingInfo.ColorMemberName:
                    // ColorSaving is copied from the storage mappings when the mapping is built,
                    // so a later change to Mappings.ColorSaving only affects mappings created
                    // afterwards.
                    AppointmentLabelColorMapping colorMapping = new AppointmentLabelColorMapping() { ColorSaving = Mappings.ColorSaving };
                    // The source field type is looked up only once the manager reports IsReady.
                    // The first data field whose Name equals Mappings.Color supplies SourceType.
                    // For example, if Mappings.Color is "LabelColor" and the source exposes an
                    // Int32 field named LabelColor, SourceType becomes Int32. If no field matches,
                    // SourceType keeps its default.
                    if (IsReady) {
                        DataFieldInfo colorDataFieldInfo = GetDataFields().FirstOrDefault(f => f.Name == Mappings.Color);
                        if (colorDataFieldInfo != null) {
                            colorMapping.SourceType = colorDataFieldInfo.Type;
                        }
                    }
                    return colorMapping;
                default:
                    return new AppointmentCustomFieldMapping();
            }
        }
        /// <summary>
        /// New labels are created by the storage's own collection, with an empty string as the
        /// argument.
        /// </summary>
        protected override AppointmentLabel CreateObjectItem() {
            return ItemStorage.Items.CreateNewLabel(String.Empty);
        }
        protected override object RaiseCreateSourceObject(AppointmentLabel item) {
            return ItemStorage.Storage.RaiseCreateSourceObject(item);
        }
        /// <summary>
        /// With replace set, the item at index is overwritten in place. Otherwise it is inserted at
        /// index, shifting later items up by one.
        /// </summary>
        protected override void PutItemToCollection(int index, AppointmentLabel item, bool replace) {
            if (replace)
                ItemStorage.Items.SetItemValue(index, item);
            else
                ItemStorage.Items.Insert(index, item);
        }
        /// <summary>
        /// The storage flag is cleared before the base check runs, so it is reset even when the
        /// base returns false.
        /// </summary>
        protected override bool BeforeLoadObjects() {
            ItemStorage.MappingsAreChanged = false;
            return base.BeforeLoadObjects();
        }
        /// <summary>
        /// The storage is told that labels were loaded only for loads made in batch mode.
        /// </summary>
        protected override void AfterLoadObjects() {
            if (BatchMode)
                ItemStorage.Storage.OnLabelsLoaded();
        }
    }
}
namespace CYMENEX.XtraScheduler.Internal {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler;
    using CYMENEX.XtraScheduler.Data;
    using CYMENEX.XtraScheduler.Diagnostics;
    using CYMENEX.XtraScheduler.Internal.Caching;
    using CYMENEX.XtraScheduler.Native;
    using CYMENEX.XtraScheduler.Internal.Implementations;

    /// <summary>
    /// Binds appointments to a data source. Each source row becomes an AppointmentItem; recurrence
    /// rows are also tracked by recurrence id so that patterns, changed occurrences and deleted
    /// occurrences can be tied together during one load.
    /// </summary>
    class AppointmentSourceObjectManager :
        SourceObjectManager<Appointment, AppointmentDataStorage, AppointmentMappingInfo, AppointmentCustomFieldMappingCollection, IAppointmentDataHelper> {
        /// <summary>
        /// Maps a recurrence info id to the pattern and exceptions seen so far in the current load.
        /// It is created on first use by RecurrentAptCache and emptied in ClearItems.
        /// </summary>
        Dictionary<object, RecurrentAppointmentInfo> recurrentAptCache;

        public AppointmentSourceObjectManager(AppointmentDataStorage storage)
            : base(storage) {
        }
        public override AppointmentMappingInfo Mappings { get { return ItemStorage.Mappings; } }
        public override AppointmentCustomFieldMappingCollection CustomFieldMappings {
            get { return ItemStorage.CustomFieldMappings; }
        }
        internal override bool MappingsAreChanged { get { return ItemStorage.MappingsAreChanged; } }

        protected override string IdMappingName {
            get { return AppointmentMappingInfo.IdMemberName; }
        }

        protected override object OriginalSource { get { return ItemStorage.DataSource; } }
        /// <summary>
        /// Relies on CreateActualMappingsCore producing an AppointmentActualMappingCollection; with
        /// any other collection type the as-cast yields null.
        /// </summary>
        private AppointmentActualMappingCollection AppointmentActualMappings { get { return ActualMappings as AppointmentActualMappingCollection; } }
        private Dictionary<object, RecurrentAppointmentInfo> RecurrentAptCache {
            get { return recurrentAptCache ?? (recurrentAptCache = new Dictionary<object, RecurrentAppointmentInfo>()); }
        }
        private bool CommitIdToDataSource { get { return Mappings.CommitIdToDataSource; } }

        /// <summary>
        /// Returns the cached pattern for a recurrence id. A null id, or a null cache entry, gives
        /// null.
        /// </summary>
        public Appointment FindPatternInLoadCache(object recurrenceInfoId) {
            if (recurrenceInfoId == null)
                return null;
            RecurrentAppointmentInfo info = RecurrentAptCache.Get(recurrenceInfoId);
            if (info == null)
                return null;
            return info.Pattern;
        }

        /// <summary>
        /// Registers a pattern under its RecurrenceInfo.Id only if no pattern is cached for that id
        /// yet, so the first pattern wins. SortOutAppointment, by contrast, overwrites the cached
        /// pattern.
        /// </summary>
        public void AddPatternToLoadCache(Appointment pattern) {
            RecurrentAppointmentInfo info = RecurrentAptCache.GetOrAdd(pattern.RecurrenceInfo.Id, 
                () => new RecurrentAppointmentInfo());
            if (info.Pattern == null)
                info.Pattern = pattern;
        }

        /// <summary>
        /// The cache is cleared together with the items, so patterns from an earlier load cannot
        /// match rows of the next one.
        /// </summary>
        protected override void ClearItems() {
            base.ClearItems();
            RecurrentAptCache.Clear();
        }
        protected override ActualMappingCollection CreateActualMappingsCore() {
            return new AppointmentActualMappingCollection();
        }

        /// <summary>
        /// Label, Status and ResourceId use the overload taking a second member name (LabelKey,
        /// StatusKey, ResourceIds), so each binds under two member names. GetUnboundActualMappings
        /// mirrors this list and must be kept in step with it.
        /// </summary>
        protected override void AddActualMappings() {
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.TimeZoneIdMemberName, 
                Mappings.TimeZoneId, Mappings.TimeZoneIdConverter, Mappings.TimeZoneIdConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.AllDayMemberName, 
                Mappings.AllDay, Mappings.AllDayConverter, Mappings.AllDayConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.StartMemberName, 
                Mappings.Start, Mappings.StartConverter, Mappings.StartConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.EndMemberName, 
                Mappings.End, Mappings.EndConverter, Mappings.EndConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.IdMemberName, 
                Mappings.AppointmentId, Mappings.AppointmentIdConverter, Mappings.AppointmentIdConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.SubjectMemberName, 
                Mappings.Subject, Mappings.SubjectConverter, Mappings.SubjectConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.DescriptionMemberName, 
                Mappings.Description, Mappings.DescriptionConverter, Mappings.DescriptionConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.LocationMemberName, 
                Mappings.Location, Mappings.LocationConverter, Mappings.LocationConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.LabelMemberName, AppointmentMappingInfo.LabelKeyMemberName, 
                Mappings.Label, Mappings.LabelConverter, Mappings.LabelConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.StatusMemberName, AppointmentMappingInfo.StatusKeyMemberName, 
                Mappings.Status, Mappings.StatusConverter, Mappings.StatusConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.ResourceIdMemberName, AppointmentMappingInfo.ResourceIdsMemberName, 
                Mappings.ResourceId, Mappings.ResourceIdConverter, Mappings.ResourceIdConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.OriginalOccurrenceStartMemberName, 
                Mappings.OriginalOccurrenceStart, Mappings.OriginalOccurrenceStartConverter, Mappings.OriginalOccurrenceStartConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.OriginalOccurrenceEndMemberName, 
                Mappings.OriginalOccurrenceEnd, Mappings.OriginalOccurrenceEndConverter, Mappings.OriginalOccurrenceEndConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.RecurrenceInfoMemberName, 
                Mappings.RecurrenceInfo, Mappings.RecurrenceInfoConverter, Mappings.RecurrenceInfoConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.RemindersMemberName,
                Mappings.ReminderInfo, Mappings.ReminderInfoConverter, Mappings.ReminderInfoConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.TypeMemberName, 
                Mappings.Type, Mappings.TypeConverter, Mappings.TypeConversionBehavior);
            AddMapping(AppointmentActualMappings, AppointmentMappingInfo.PercentCompleteMemberName, 
                Mappings.PercentComplete, Mappings.PercentCompleteConverter, Mappings.PercentCompleteConversionBehavior);
        }

        protected override ActualMappingCollection GetUnboundActualMappings() {
            AppointmentActualMappingCollection result = new AppointmentActualMappingCollection();
            AddUnboundMapping(result, AppointmentMappingInfo.TimeZoneIdMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.AllDayMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.StartMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.EndMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.IdMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.SubjectMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.DescriptionMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.LocationMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.LabelMemberName, AppointmentMappingInfo.LabelKeyMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.StatusMemberName, AppointmentMappingInfo.StatusKeyMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.ResourceIdMemberName, AppointmentMappingInfo.ResourceIdsMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.OriginalOccurrenceStartMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.OriginalOccurrenceEndMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.RecurrenceInfoMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.RemindersMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.TypeMemberName);
            AddUnboundMapping(result, AppointmentMappingInfo.PercentCompleteMemberName);
            return result;
        }
        /// <summary>
        /// A null or empty name yields no mapping, and unknown names become custom-field mappings.
        /// The Start, End, OriginalOccurrenceStart, OriginalOccurrenceEnd, RecurrenceInfo and
        /// TimeZoneId mappings receive the storage's DateTimeSavingMode as it is when the mapping
        /// is created.
        /// </summary>
        protected override MappingBase CreateMappingCore(string name) {
            if (String.IsNullOrEmpty(name)) return null;
            switch (name) {
                case AppointmentMappingInfo.IdMemberName: return new AppointmentIdMapping(CommitIdToDataSource);
                case AppointmentMappingInfo.StartMemberName: 
                    return new AppointmentStartMapping(ItemStorage.Storage.DateTimeSavingMode);
                case AppointmentMappingInfo.EndMemberName:
                    return new AppointmentEndMapping(ItemStorage.Storage.DateTimeSavingMode);
                case AppointmentMappingInfo.AllDayMemberName: return new AppointmentAllDayMapping();
                case AppointmentMappingInfo.SubjectMemberName: return new AppointmentSubjectMapping();
                case AppointmentMappingInfo.DescriptionMemberName: return new AppointmentDescriptionMapping();
                case AppointmentMappingInfo.LocationMemberName: return new AppointmentLocationMapping();
                case AppointmentMappingInfo.LabelMemberName: return new AppointmentLabelMapping();
                case AppointmentMappingInfo.StatusMemberName: return new AppointmentStatusMapping();
                // When the storage has ResourceSharing on, the shared-resource variant is used
                // instead of the single-resource mapping.
                case AppointmentMappingInfo.ResourceIdMemberName:
                    if (!ItemStorage.ResourceSharing)
                        return new AppointmentResourceIdMapping();
                    else
                        return new AppointmentSharedResourceIdMapping();
                case AppointmentMappingInfo.OriginalOccurrenceStartMemberName:
                    return new AppointmentOriginalOccurrenceStartMapping(ItemStorage.Storage.DateTimeSavingMode);
                case AppointmentMappingInfo.OriginalOccurrenceEndMemberName:
                    return new AppointmentOriginalOccurrenceEndMapping(ItemStorage.Storage.DateTimeSavingMode);
                case AppointmentMappingInfo.RecurrenceInfoMemberName:
                    return new AppointmentRecurrenceInfoMapping(ItemStorage.Storage.DateTimeSavingMode);
                case AppointmentMappingInfo.RemindersMemberName: return new AppointmentReminderInfoMapping();
                case AppointmentMappingInfo.TypeMemberName: return new AppointmentTypeMapping();
                case AppointmentMappingInfo.TimeZoneIdMemberName: 
                    return new AppointmentTimeZoneInfoMapping(ItemStorage.Storage.DateTimeSavingMode);
                case AppointmentMappingInfo.PercentCompleteMemberName: 
                    return new AppointmentPercentCompleteMapping();
                default: 
                    return new AppointmentCustomFieldMapping();
            }
        }
        protected override Appointment CreateObjectItem() {
            return new AppointmentItem();
        }
        /// <summary>
        /// Builds one appointment from a source row. When recurrence is supported, only the
        /// recurrence essentials are filled first, so a duplicate exception can be detected before
        /// the full fill. Failures during filling or sorting go to RaiseLoadException; when that
        /// returns false the exception is rethrown, otherwise loading goes on with whatever was
        /// filled.
        /// </summary>
        protected override void LoadObjectCore(object sourceObject, int index, bool replace) {
            AppointmentItem apt = (AppointmentItem)CreateObjectItemCore();
            // The time zone engine is assigned before any field is filled from the source.
            apt.TimeZoneEngine = ItemStorage.Storage.TimeZoneEngine;
            if (ItemStorage.SupportsRecurrence) {
                try {
                    AppointmentActualMappings.FillRecurrenceEssential(apt, sourceObject);
                    // The item starts with an empty ReminderCollection.
                    apt.CreateRemindersFromCollection(new ReminderCollection(), false, false);
                } catch (Exception e) {
                    if (!ItemStorage.RaiseLoadException(e))
                        throw;
                }
                // The duplicate check works only if the pattern row was loaded earlier in the same
                // pass; an exception row read before its pattern finds nothing in the cache and is
                // not checked. For example, if a second row claims RecurrenceIndex 3 of a cached
                // pattern that already reports an exception at index 3, that row is stored as an
                // InvalidAppointmentItem and never fully filled.
                if (apt.IsException) {
                    Appointment pattern = FindPatternInLoadCache(apt.RecurrenceInfoId);
                    if (pattern != null && pattern.FindException(apt.RecurrenceIndex) != null) {
                        apt.ActualMappings = AppointmentActualMappings;
                        // mark the appointment invalid as it represents a duplicate exception
                        InvalidAppointmentItem invalidApt = new InvalidAppointmentItem();
                        invalidApt.AssignInternal(apt);
                        // The invalid item keeps the source row as its RowHandle, so it still
                        // refers to its row.
                        invalidApt.RowHandle = sourceObject;
                        PutItemToCollection(index, invalidApt, replace);
                        return;
                    }
                }
            }
            try {
                // This is the full fill of all mapped fields. FillKind.Recurrence is used whenever
                // the storage supports recurrence, otherwise FillKind.Normal.
                AppointmentActualMappings.FillPersistentObject(apt, sourceObject, 
                    ItemStorage.SupportsRecurrence ? FillKind.Recurrence : FillKind.Normal);
            } catch (Exception e) {
                if (!ItemStorage.RaiseLoadException(e))
                    throw;
            }
            apt.ActualMappings = AppointmentActualMappings;
            apt.RowHandle = sourceObject;
            // If sorting fails and the load-exception handler accepts the error, the item is
            // stored at the same index as an InvalidAppointmentItem instead, so the row still
            // occupies its slot.
            try {
                SortOutAppointment(apt, index, replace);
            } catch (Exception e) {
                if (!ItemStorage.RaiseLoadException(e))
                    throw;
                InvalidAppointmentItem invalidApt = new InvalidAppointmentItem();
                invalidApt.AssignInternal(apt);
                invalidApt.RowHandle = sourceObject;
                PutItemToCollection(index, invalidApt, replace);
            }
        }
        /// <summary>
        /// The storage raises its auto-reloading event, and the mappings-changed flag is reset only
        /// when that call returns true. The same value is returned to the base loader.
        /// </summary>
        protected override bool BeforeLoadObjects() {
            bool result = ItemStorage.Storage.RaiseAppointmentCollectionAutoReloading();
            if (result)
                ItemStorage.MappingsAreChanged = false;
            return result;
        }
        /// <summary>
        /// The occurrence cache, when present, is emptied after every load. OnAppointmentsLoaded
        /// runs only in batch mode, while RaiseAppointmentCollectionLoaded runs after every load.
        /// </summary>
        protected override void AfterLoadObjects() {
            if (ItemStorage.OccurrenceCache != null)
                ItemStorage.OccurrenceCache.Clear();
            if (BatchMode)
                ItemStorage.Storage.OnAppointmentsLoaded();
            ItemStorage.Storage.RaiseAppointmentCollectionLoaded();
        }
        protected override IAppointmentDataHelper CreateDataHelper(DataTable dataTable) { return new AppointmentDataTableDataHelper(dataTable); }
        protected override IAppointmentDataHelper CreateDataHelper(IEnumerable enumerable) { return new AppointmentEnumerableDataHelper(enumerable); }
        protected override IAppointmentDataHelper CreateDataHelper(BindingSource source, string dataMember) { return new AppointmentBindingSourceDataHelper(source, dataMember, this); }
        protected override IAppointmentDataHelper CreateDataHelper(ITypedList typedList) { return new AppointmentTypedListDataHelper(typedList); }
        protected override void PutItemToCollection(int index, Appointment apt, bool replace) {
            if (replace)
                ItemStorage.Items.SetItemValue(index, apt);
            else
                ItemStorage.Items.Insert(index, apt);
        }
        protected override object RaiseCreateSourceObject(Appointment item) {
            return ItemStorage.Storage.RaiseCreateSourceObject(item);
        }
        /// <summary>
        /// The compatibility switch forces a source object for every item. Otherwise an Occurrence
        /// gets no source object unless an InsertionContext is active; for example, an Occurrence
        /// with no active context returns false, while a Normal appointment returns true.
        /// </summary>
        protected override bool ShouldCreateSourceObject(Appointment item) {
            if (SchedulerCompatibility.StoreDataSourceObjectsInOccurrences)
                return true;
            if (InsertionContext.IsActive == false && item.Type == AppointmentType.Occurrence)
                return false;
            return true;
        }
        /// <summary>
        /// Routes a filled appointment by type. Normal items and occurrences go straight into the
        /// collection. A pattern is recorded in the cache, overwriting any earlier pattern for that
        /// id, and then added. A changed or deleted occurrence takes the cached pattern out of
        /// ItemStorage.Tree, is added to the cache entry's exceptions, and is then stored. Any
        /// other type is disposed and never placed, so no slot is filled for that index.
        /// </summary>
        void SortOutAppointment(AppointmentItem apt, int index, bool replace) {
            switch (apt.Type) {
                case AppointmentType.Normal:
                case AppointmentType.Occurrence:
                    PutItemToCollection(index, apt, replace);
                    break;
                case AppointmentType.Pattern:
                    object id1 = ((IInternalAppointment)apt).RecurrenceInfoId;
                    RecurrentAppointmentInfo info1 = RecurrentAptCache.GetOrAdd(id1, 
                        () => new RecurrentAppointmentInfo());
                    info1.Pattern = apt;
                    PutItemToCollection(index, apt, replace);
                    break;
                case AppointmentType.ChangedOccurrence:
                case AppointmentType.DeletedOccurrence:
                    object id2 = ((IInternalAppointment)apt).RecurrenceInfoId;
                    RecurrentAppointmentInfo info2 = RecurrentAptCache.GetOrAdd(id2, 
                        () => new RecurrentAppointmentInfo());
                    ItemStorage.Tree.Remove(info2.Pattern);
                    info2.AddException(apt);
                    PutItemToCollection(index, apt, replace);
                    break;
                default:
                    apt.Dispose();
                    break;
            }
        }
    }
}
namespace CYMENEX.XtraScheduler.Internal {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Defers delegates until the application is idle. Enqueueing starts one wait on both
    /// Application.Idle and a WinForms timer, and whichever fires first runs the whole queue on the
    /// UI thread. After disposal, enqueue calls do nothing.
    /// </summary>
    internal class ActionQueue {
        /// <summary>
        /// A linked list allows adding at either end and removing a matched entry from anywhere in
        /// the queue.
        /// </summary>
        readonly LinkedList<ActionStorage> actionQueue = new LinkedList<ActionStorage>();
        Timer idleTimer;
        readonly Stopwatch swIdleTime = new Stopwatch();
        /// <summary>
        /// Running totals of the time reported by each ActionStorage.RunAction and the number of
        /// actions run; together they give AvgActionTime.
        /// </summary>
        double totalActionTime;
        int totalActionNumber;
        /// <summary>
        /// Set while subscribed to Application.Idle with the timer running, so repeated enqueues do
        /// not subscribe twice.
        /// </summary>
        bool waitingIdle;

        public ActionQueue() {
            this.idleTimer = new Timer();
            // The 200 ms interval applies only until PrepareDeferredActions replaces it with
            // AvgActionTime.
            this.idleTimer.Interval = 200;
            this.idleTimer.Tick += new EventHandler(OnIdle);
        }
        public int Count { get { return actionQueue.Count; } }
        public bool IsDisposed { get; private set; }
        /// <summary>
        /// Gives the rounded mean time per action, never below 1, or 200 before any action has run.
        /// For example, a total of 10.4 over 3 actions gives Math.Round(3.47) = 3. The value is
        /// used as the timer interval in milliseconds.
        /// </summary>
        int AvgActionTime {
            get {
                if (totalActionNumber != 0)
                    return Math.Max((int)Math.Round(totalActionTime / totalActionNumber), 1);
                return 200;
            }
        }
        /// <summary>
        /// A matching earlier entry is removed before the new one is appended, so enqueueing the
        /// same action twice leaves one entry at the end of the queue.
        /// </summary>
        public void EnqueueAction(Action updateAction) {
            if (IsDisposed)
                return;
            RemovePreviousAction(updateAction);
            actionQueue.AddLast(ActionStorage.Store(updateAction));
            PrepareDeferredActions();
        }
        /// <summary>
        /// Like EnqueueAction, but the entry goes to the front, so it runs before anything already
        /// queued.
        /// </summary>
        public void EnqueueFirstAction(Action updateAction) {
            if (IsDisposed)
                return;
            RemovePreviousAction(updateAction);
            actionQueue.AddFirst(ActionStorage.Store(updateAction));
            PrepareDeferredActions();
        }
        /// <summary>
        /// RemovePreviousAction receives only the delegate, not the argument, so whether an entry
        /// queued with a different argument is dropped depends solely on ActionEquals against the
        /// delegate.
        /// </summary>
        public void EnqueueAction<T>(Action<T> updateAction, T arg) {
            if (IsDisposed)
                return;
            RemovePreviousAction(updateAction);
            actionQueue.AddLast(ActionStorage.Store(updateAction, arg));
            PrepareDeferredActions();
        }
        public void EnqueueAction<T1, T2>(Action<T1, T2> updateAction, T1 arg1, T2 arg2) {
            if (IsDisposed)
                return;
            RemovePreviousAction(updateAction);
            actionQueue.AddLast(ActionStorage.Store<T1, T2>(updateAction, arg1, arg2));
            PrepareDeferredActions();
        }
        /// <summary>
        /// Cancels the pending idle wait and runs every queued action synchronously, in queue
        /// order.
        /// </summary>
        public void ForceRunAllQueuedActions() {
            StopWaitingIdle();
            RunQueuedActions();
        }
        /// <summary>
        /// If the queue is empty at the start, the action runs with no flush afterwards, even if it
        /// enqueues work. Otherwise the queue is flushed in the finally block, so queued work runs
        /// even when the action throws.
        /// </summary>
        public void Batch(Action action) {
            if (Count == 0) {
                action();
                return;
            }
            try {
                action();
            } finally {
                ForceRunAllQueuedActions();
            }
        }
        public void Batch<T>(Action<T> action, T arg) {
            if (Count == 0) {
                action(arg);
                return;
            }
            try {
                action(arg);
            } finally {
                ForceRunAllQueuedActions();
            }
        }
        /// <summary>
        /// Queued actions are discarded without running, and the idle wait is cancelled.
        /// </summary>
        public void CancelAll() {
            StopWaitingIdle();
            actionQueue.Clear();
        }
        void RemovePreviousAction(Delegate updateAction) {
            // Only the first entry that ActionEquals matches is removed.
            ActionStorage item = actionQueue.FirstOrDefault(a => a.ActionEquals(updateAction));
            if (item != null)
                actionQueue.Remove(item);
        }
        /// <summary>
        /// Starts a single idle wait, with the timer interval taken from AvgActionTime.
        /// </summary>
        void PrepareDeferredActions() {
            if (waitingIdle)
                return;
            if (IsDisposed)
                return;
            Application.Idle += new EventHandler(OnIdle);
            this.idleTimer.Interval = AvgActionTime;
            this.idleTimer.Start();
            waitingIdle = true;
        }
        /// <summary>
        /// Serves both the timer tick and Application.Idle. It stops both sources first, so the
        /// queue is run once per wait.
        /// </summary>
        void OnIdle(object sender, EventArgs e) {
            if (IsDisposed)
                return;
            StopWaitingIdle();
            RunQueuedActions();
        }
        void StopWaitingIdle() {
            if (IsDisposed)
                return;
            this.idleTimer.Stop();
            // A fresh delegate to the same method and target compares equal, so this removes the
            // subscription added in PrepareDeferredActions.
            Application.Idle -= new EventHandler(OnIdle);
            waitingIdle = false;
        }
        /// <summary>
        /// Each entry is removed before it runs. Actions enqueued during the loop are therefore run
        /// in the same pass, though their enqueue also starts a new idle wait. If an action throws,
        /// the loop stops and the remaining entries stay queued.
        /// </summary>
        void RunQueuedActions() {
            if (IsDisposed)
                return;
            while (actionQueue.Count > 0) {
                ActionStorage action = actionQueue.First.Value;
                actionQueue.RemoveFirst();
                swIdleTime.Restart();
                totalActionTime += action.RunAction();
                totalActionNumber++;
            }
        }
        /// <summary>
        /// CancelAll runs before IsDisposed is set, because StopWaitingIdle does nothing once
        /// disposed. Without that order, the Application.Idle subscription would stay in place.
        /// Repeated calls return early.
        /// </summary>
        public void Dispose() {
            if (IsDisposed)
                return;
            CancelAll();
            IsDisposed = true;
            if (this.idleTimer != null) {
                this.idleTimer.Tick -= new EventHandler(OnIdle);
                this.idleTimer.Dispose();
                this.idleTimer = null;
            }
        }
    }
}
