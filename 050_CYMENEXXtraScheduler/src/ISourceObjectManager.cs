/*
 * Keeps a storage's item list in step with an external data source, and writes item changes back
 * to that source. ProcessChangedProperties builds a data helper from the storage's DataSource and
 * DataMember and decides IsReady. When ready, it rebuilds the actual mappings and attaches the
 * event wrapper to the helper's enumerable source. Change notifications from the source go to
 * OnSourceCollectionChanged, which loads, removes, moves or replaces single items or reloads them
 * all, then raises Reload. In the other direction, SavePropertyValue, AssignSourceObject and the
 * AddToSource, InsertToSource and RemoveFromSource methods push item data into source objects,
 * emulating a change notification when the source raises none.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Data.Helpers;
    using CYMENEX.XtraScheduler.Internal;
    using CYMENEX.XtraScheduler.Native;
    using CYMENEX.XtraScheduler.Services;
    using CYMENEX.XtraScheduler.Services.Internal;
    using CYMENEX.XtraScheduler.Utils;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows.Forms;

    /// <summary>
    /// Contract through which an item storage loads its items from a data source and sends item
    /// edits back to source objects.
    /// </summary>
    internal interface ISourceObjectManager<TItem> where TItem : IPersistentObject {
        bool IsReady { get; set; }
        CollectionChangedLocker CollectionChangedLocker { get; set; }
        PropertyNameLocker PropertyLocker { get; set; }
        ActualMappingCollection ActualMappings { get; set; }
        ActualMappingCollection UnboundActualMappings { get; }
        bool BatchMode { get; set; }

        bool SuppressIngEvent { get; set; }

        void LoadObjects();
        void ReplaceObject(object sourceObject, int index);
        void RemoveObject(int oldIndex);
        void MoveObject(int oldIndex, int newIndex);
        void SavePropertyValue(TItem item, string itemPropertyName);
        void LoadPropertyValue(TItem item, string sourceObjectPropertyName);
        void LoadAllProperties(TItem item);

        void NotifySourceChanged(bool reload);
        bool GetSourceObjectPropertyValue(IPersistentObject item, object sourceObject, string propertyName, out object propertyValue);
        void SetSourceObjectPropertyValue(object sourceObject, string propertyName, object value);
        void CreateCustomFields(TItem item);
        bool AssignSourceObject(TItem item);
        object AddToSource(object sourceObject);
        object InsertToSource(object  sourceObject, int index);
        void RemoveFromSource(object sourceObject);
        DataFieldInfoCollection GetDataFields();
        bool IsResetLock { get; }
        void LockReset(Action action);
    }

    /// <summary>
    /// Subclasses supply the mappings, the data helper factories, item creation and item placement;
    /// this base class drives loading and synchronisation.
    /// </summary>
    internal abstract class SourceObjectManager<TItem, TItemStorage, TMappings, TCustomFieldMappings, TDataHelper> : ISourceObjectManager<TItem>, IDisposable
        where TItem : IPersistentObject
        where TItemStorage : IPersistentObjectStorage<TItem>
        where TMappings : MappingInfoBase<TItem>
        where TCustomFieldMappings : CustomFieldMappingCollectionBase<TItem>
        where TDataHelper : IDataHelper<TItem> {
        /// <summary>
        /// Backing field read and written only through IsReady, whose setter reacts to the change.
        /// </summary>
        private bool isReady;
        /// <summary>
        /// Built on first access to UnboundActualMappings and then kept.
        /// </summary>
        private ActualMappingCollection unboundActualMapping;
        /// <summary>
        /// Held while LockReset runs its action; during that time Reset notifications from the
        /// source do not reload the items.
        /// </summary>
        readonly SchedulerLocker resetLocker = new SchedulerLocker();

        /// <summary>
        /// The wrapper is subscribed once here. DataHelper and ActualMappings stay unset and
        /// IsReady stays false until ProcessChangedProperties runs, so most members return early
        /// before then.
        /// </summary>
        protected SourceObjectManager(TItemStorage itemStorage) {
            PropertyLocker = new PropertyNameLocker();
            ItemStorage = itemStorage;
            EventWrapper = new CollectionEventWrapper();
            EventWrapper.CollectionChanged += OnSourceCollectionChanged;
            CollectionChangedLocker = new CollectionChangedLocker();
            BatchMode = false;
        }

        public bool IsReady {
            get { return isReady; }
            // Setting the current value does nothing. Only a change to false clears the manager:
            // mappings are cleared, the wrapper is detached and SourceObjectType is reset.
            set {
                if (isReady == value)
                    return;
                isReady = value;
                if (!IsReady)
                    ClearManager();
            }
        }
        public CollectionChangedLocker CollectionChangedLocker { get; set; }
        public PropertyNameLocker PropertyLocker { get; set; }
        public ActualMappingCollection ActualMappings { get; set; }
        /// <summary>
        /// The first read combines GetUnboundActualMappings with every custom field mapping, then
        /// caches the result, so later custom field changes do not reach it.
        /// </summary>
        public ActualMappingCollection UnboundActualMappings { get { return unboundActualMapping ?? (unboundActualMapping = CreateUnboundActualMappings()); } }
        public bool BatchMode { get; set; }

        public bool SuppressIngEvent { get; set; }

        protected TItemStorage ItemStorage { get; set; }
        /// <summary>
        /// Shared by EnsureSourceObjectCreated and ProcessNewItem. While it is active, an Add
        /// notification from the source is attached to the pending item instead of producing a new
        /// item.
        /// </summary>
        protected SourceObjectInsertionContext InsertionContext { get; } = new SourceObjectInsertionContext();
        protected TDataHelper DataHelper { get; private set; }
        protected Type SourceObjectType { get; set; }
        private CollectionEventWrapper EventWrapper { get; set; }

        internal event PersistentObjectStorageReloadEventHandler Reload;

        /// <summary>
        /// Rebuilds the whole item list from the source. If BeforeLoadObjects returns false, the
        /// method stops before clearing, so the existing items remain.
        /// </summary>
        public void LoadObjects() {
            if (!IsReady)
                return;
            if (!BeforeLoadObjects())
                return;
            ClearItems();
            // Capacity only grows. For example, capacity 16 with Count 100 becomes 100, while
            // capacity 200 with Count 100 stays 200.
            if (DataHelper.SupportsCount)
                ItemStorage.Items.Capacity = Math.Max(ItemStorage.Items.Capacity, DataHelper.Count);
            // The index increases once per enumerated object, so each item's position matches the
            // enumeration order of the source.
            int index = 0;
            foreach (object sourceObject in DataHelper.EnumerableSource) {
                CollectionChangedLocker.Lock(
                    delegate(object obj, int idx) {
                        LoadObjectCore(obj, idx, false);
                    },
                    sourceObject, index++, NotifyCollectionChangedAction.Add);
            }
            AfterLoadObjects();
        }
        /// <summary>
        /// An index of -1 marks an unknown position; such calls, null objects and calls made while
        /// not ready are ignored.
        /// </summary>
        public void LoadObject(object sourceObject, int index) {
            if (!IsReady || sourceObject == null || index == -1)
                return;
            CollectionChangedLocker.Lock(
                delegate(object obj, int idx) {
                    LoadObjectCore(obj, idx, false);
                },
                sourceObject, index, NotifyCollectionChangedAction.Add);
        }
        /// <summary>
        /// If the data helper finds the stored item's RowHandle equal to the incoming object, only
        /// RowHandle is refreshed and the item instance is kept. Otherwise a new item is built from
        /// the object and placed with replace set to true.
        /// </summary>
        public void ReplaceObject(object sourceObject, int index) {
            if (!IsReady || sourceObject == null || index == -1)
                return;
            CollectionChangedLocker.Lock(
                delegate(object obj, int idx) {
                    TItem targetItem = ItemStorage.Items[idx];
                    if (!DataHelper.AreSourceObjectsEquals(targetItem.RowHandle, sourceObject))
                        LoadObjectCore(obj, idx, true);
                    else
                        targetItem.RowHandle = sourceObject;
                },
                sourceObject, index, NotifyCollectionChangedAction.Replace, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Remove);
        }
        /// <summary>
        /// Does not check IsReady or the range, so oldIndex must be a valid position in Items.
        /// </summary>
        public void RemoveObject(int oldIndex) {
            CollectionChangedLocker.Lock(
                delegate(int index) {
                    ItemStorage.Items.RemoveAt(index);
                },
                oldIndex, NotifyCollectionChangedAction.Remove);
                }
        /// <summary>
        /// The RowHandle is read before removal because removal discards the item. Reloading at
        /// newIndex builds a new item from the same source object, so item identity is not kept
        /// across a move.
        /// </summary>
        public void MoveObject(int oldIndex, int newIndex) {
            object sourceObject = ItemStorage.Items[oldIndex].RowHandle;
            RemoveObject(oldIndex);
            LoadObject(sourceObject, newIndex);
        }
        /// <summary>
        /// Creates a source object for the item first if it has none, then writes through the
        /// mapping found by the item property name. Names with no mapping are ignored. The lock key
        /// is the item plus the mapping's Member, which is what IsPropertiesLocked checks.
        /// </summary>
        public void SavePropertyValue(TItem item, string itemPropertyName) {
            if (item == null || string.IsNullOrEmpty(itemPropertyName))
                return;
            if (!IsReady)
                return;
            try {
                EnsureSourceObjectCreated(item, itemPropertyName);
                MappingBase mapping = ActualMappings.GetByItemPropertyName(itemPropertyName);
                if (mapping != null)
                    PropertyLocker.Lock(delegate (TItem i, MappingBase m) {
                        DataHelper.SavePropertyValue(i, m);
                    },
                    item, mapping, item, mapping.Member);
            } catch (Exception e) {
                // Applies only when the storage's load-exception handler does not take the error.
                // Mapping exceptions are rethrown as they are; any other exception is wrapped with
                // a message naming the property.
                if (!RaiseLoadException(e)) {
                    if (e is ActualMappingException)
                        throw;
                    throw new Exception("Cannot set the " + itemPropertyName + " property.", e);
                }
            }
        }

        /// <summary>
        /// Works in the opposite direction to SavePropertyValue: the mapping is looked up by source
        /// member name and the value flows from the source object into the item.
        /// </summary>
        public void LoadPropertyValue(TItem item, string sourceObjectPropertyName) {
            if (!IsReady)
                return;
            try {
                MappingBase mapping = ActualMappings.GetByMember(sourceObjectPropertyName);
                if (mapping != null)
                    PropertyLocker.Lock(delegate(TItem i, MappingBase m) {
                        DataHelper.LoadPropertyValue(i, m);
                    }, item, mapping, item, sourceObjectPropertyName);
            }
            catch (Exception e) {
                if (!RaiseLoadException(e))
                    throw;
            }
        }
        /// <summary>
        /// Fills every mapped property from the item's RowHandle under one lock keyed with an empty
        /// property name.
        /// </summary>
        public void LoadAllProperties(TItem item) {
            if (!IsReady)
                return;
            try {
                PropertyLocker.Lock(
                    delegate(TItem i) {
                        ActualMappings.FillPersistentObject(i, i.RowHandle);
                    },
                    item, item, string.Empty);
            }
            catch (Exception e) {
                if (!RaiseLoadException(e))
                    throw;
            }
        }
        /// <summary>
        /// Always rebuilds the helper and the mappings. The items are reloaded, and Reload raised,
        /// only when reload is true.
        /// </summary>
        public void NotifySourceChanged(bool reload) {
            ProcessChangedProperties();
            if (reload) {
                ProcessReset();
                RaiseReload();
            }
        }
        /// <summary>
        /// The id is read through the mapping registered under the subclass's IdMappingName.
        /// </summary>
        public object GetSourceObjectId(object sourceObject) {
            if (!IsReady)
                return null;
            return DataHelper.GetSourceObjectId(sourceObject, ActualMappings[IdMappingName]);
        }
        /// <summary>
        /// Installed as the mappings' read action in CreateActualMappings. A failed read is wrapped
        /// in ActualMappingException; if the load-exception handler takes it, the method returns
        /// false and propertyValue stays null, otherwise the exception is thrown.
        /// </summary>
        public bool GetSourceObjectPropertyValue(IPersistentObject item, object sourceObject, string propertyName, out object propertyValue) {
            propertyValue = null;
            try {
                propertyValue = DataHelper.GetSourceObjectPropertyValue(sourceObject, propertyName);
            } catch (Exception e) {
                ThrowExceptionIfNeeded(e, propertyName);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Installed as the mappings' write action. Failures are handled like reads in
        /// GetSourceObjectPropertyValue.
        /// </summary>
        public void SetSourceObjectPropertyValue(object sourceObject, string propertyName, object value) {
            try {
                DataHelper.SetSourceObjectPropertyValue(sourceObject, propertyName, value);
            } catch (Exception e) {
                ThrowExceptionIfNeeded(e, propertyName);
            }
        }
        /// <summary>
        /// Adds a custom field only when none with the mapping's name exists, so repeated calls add
        /// no duplicates. Each mapping's load-exception callback is also pointed at this manager.
        /// </summary>
        public void CreateCustomFields(TItem item) {
            if (!IsReady || CustomFieldMappings == null)
                return;
            foreach (MappingBase mapping in CustomFieldMappings) {
                mapping.RaiseLoadException = RaiseLoadException;
                if (item.CustomFields.GetFieldByName(mapping.Name) == null)
                    item.CustomFields.Add(new CustomField() { Name = mapping.Name });
            }
        }
        /// <summary>
        /// Creates a source object, copies the item's values into it and links it as RowHandle.
        /// EndEdit is called only when the helper reports a newly added object. Returns that flag,
        /// and returns false when the manager is not ready or no object was created.
        /// </summary>
        public bool AssignSourceObject(TItem item) {
            if (!IsReady)
                return false;
            return CollectionChangedLocker.Lock(delegate (TItem i) {
                bool addNew = false;
                object sourceObject = CreateSourceObject(item, out addNew);
                if (sourceObject != null) {
                    ActualMappings.FillDataObject(sourceObject, item);
                    if (addNew)
                        DataHelper.EndEdit(sourceObject);
                    item.RowHandle = sourceObject;
                }
                return addNew;
            }, item, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Remove);
        }
        /// <summary>
        /// Clears the wrapper's flag before adding. If the source raised no notification and its
        /// count is known, an Add is emulated at the last index, for example index 4 when Count is
        /// 5 after the add. When not ready, the input is returned and nothing is added.
        /// </summary>
        public object AddToSource(object sourceObject) {
            if (sourceObject == null)
                return null;
            object result = sourceObject;
            if (!IsReady)
                return result;
            EventWrapper.CollectionEventRaised = false;
            result = DataHelper.AddToSource(sourceObject);
            if (!EventWrapper.CollectionEventRaised) {
                if (DataHelper.SupportsCount)
                    EventWrapper.EmulateCollectionChangedEvent(NotifyCollectionChangedAction.Add, result, DataHelper.Count - 1);
            }
            return result;
        }
        /// <summary>
        /// Same emulation as AddToSource, but at the caller's index.
        /// </summary>
        public object InsertToSource(object sourceObject, int index) {
            if (sourceObject == null)
                return null;
            object result = sourceObject;
            if (!IsReady)
                return sourceObject;
            EventWrapper.CollectionEventRaised = false;
            result = DataHelper.InsertToSource(sourceObject, index);
            if (!EventWrapper.CollectionEventRaised) {
                if (DataHelper.SupportsCount)
                    EventWrapper.EmulateCollectionChangedEvent(NotifyCollectionChangedAction.Add, result, index);
            }
            return result;
        }
        /// <summary>
        /// The helper returns the removed index, where -1 means not found and no event is emulated.
        /// The emulated Remove carries a new object because ProcessOldItem reads only the old
        /// starting index.
        /// </summary>
        public void RemoveFromSource(object sourceObject) {
            if (sourceObject == null)
                return;
            if (!IsReady)
                return;
            EventWrapper.CollectionEventRaised = false;
            int index = DataHelper.RemoveFromSource(sourceObject);
            if (!EventWrapper.CollectionEventRaised && index != -1)
                EventWrapper.EmulateCollectionChangedEvent(NotifyCollectionChangedAction.Remove, new object(), index);
        }
        public DataFieldInfoCollection GetDataFields() {
            return DataHelper.GetDataFields(SourceObjectType);
        }

        public bool IsResetLock { get { return resetLocker.IsLocked; } }
        /// <summary>
        /// While the action runs, OnSourceCollectionChanged skips ProcessReset for Reset
        /// notifications but still raises Reload. Exceptions from the action go to the
        /// load-exception handler and are rethrown if it does not take them.
        /// </summary>
        public void LockReset(Action action) {
            resetLocker.DoLockedAction(
                () => { 
                    try {
                        action.Invoke();
                    } catch (Exception e) {
                        if (!RaiseLoadException(e))
                            throw;
                    }
                });
        }

        /// <summary>
        /// Returns true only if each mapped property's member is locked for the item. Unmapped
        /// names and empty members are skipped, so an empty or fully unmapped list gives true,
        /// while null names or missing mappings give false.
        /// </summary>
        internal bool IsPropertiesLocked(TItem item, IEnumerable<string> itemPropertyNames) {
            if (itemPropertyNames == null || ActualMappings == null)
                return false;
            foreach (string itemPropertyName in itemPropertyNames) {
                string memberName = ActualMappings.GetByItemPropertyName(itemPropertyName)?.Member;
                if (!string.IsNullOrEmpty(memberName) && !PropertyLocker.IsPropertyLocked(item, memberName))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Custom fields are added before the caller fills the item, so mapped custom field values
        /// have a field to land in.
        /// </summary>
        protected internal TItem CreateObjectItemCore() {
            TItem result = CreateObjectItem();
            CreateCustomFields(result);
            return result;
        }
        /// <summary>
        /// Hook run before the list is cleared; returning false cancels the whole reload.
        /// </summary>
        protected virtual bool BeforeLoadObjects () {
            return true;
        }
        protected virtual void AfterLoadObjects () {
        }
        protected virtual ActualMappingCollection CreateActualMappingsCore() {
            return new ActualMappingCollection();
        }
        /// <summary>
        /// If filling fails and the load-exception handler takes the error, the item is still
        /// linked and placed with whatever values were filled before the failure.
        /// </summary>
        protected virtual void LoadObjectCore(object sourceObject, int index, bool replace) {
            TItem item = CreateObjectItemCore();
            try {
                ActualMappings.FillPersistentObject(item, sourceObject);
            } catch (Exception e) {
                if (!RaiseLoadException(e))
                    throw;
            }
            ((IInternalPersistentObject)item).ActualMappings = ActualMappings;
            item.RowHandle = sourceObject;
            PutItemToCollection(index, item, replace);
        }
        /// <summary>
        /// The read and write actions are set before AddActualMappings runs. Custom field mappings
        /// are added last, keyed by their Name.
        /// </summary>
        protected void CreateActualMappings() {
            ActualMappings = CreateActualMappingsCore();
            ActualMappings.GetSourceObjectPropertyValueAction = GetSourceObjectPropertyValue;
            ActualMappings.SetSourceObjectPropertyValueAction = SetSourceObjectPropertyValue;
            AddActualMappings();
            foreach (MappingBase mapping in CustomFieldMappings)
                AddMapping(ActualMappings, mapping);
        }

        /// <summary>
        /// While MappingsAreChanged is true, every notification is treated as Reset, causing a full
        /// reload. Reload is raised after every notification, including a Reset skipped under
        /// LockReset.
        /// </summary>
        protected virtual void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            NotifyCollectionChangedAction action = MappingsAreChanged ? NotifyCollectionChangedAction.Reset : e.Action;
            switch (action) {
                case NotifyCollectionChangedAction.Add:
                    ProcessNewItem(e);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    ProcessOldItem(e);
                    break;
                case NotifyCollectionChangedAction.Move:
                    ProcessMoveItem(e);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    ProcessReplaceItem(e);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    if (!resetLocker.IsLocked)
                        ProcessReset();
                    break;
            }
            RaiseReload();
        }
        /// <summary>
        /// SuppressIngEvent stays true while the item is processed and is cleared in finally, also
        /// on the early return. Without an insertion context, the new source object is loaded as a
        /// fresh item.
        /// </summary>
        protected void ProcessNewItem(NotifyCollectionChangedEventArgs e) {
            SuppressIngEvent = true;
            try {
                if (!InsertionContext.IsActive) {
                    LoadObject(e.NewItems[0], e.NewStartingIndex);
                } else {
                    // If the pending item's IsReady flag is already cleared, the notification is
                    // ignored; clearing it here makes a second Add for the same pending item do
                    // nothing.
                    if (!((IInternalPersistentObject)InsertionContext.Item).IsReady)
                        return;
                    ((IInternalPersistentObject)InsertionContext.Item).IsReady = false;
                    // ShouldFillObject is true only while EnsureSourceObjectCreated is creating
                    // the object; in its later step that method fills the object itself, so only
                    // the link and placement happen here.
                    if (InsertionContext.ShouldFillObject)
                        ActualMappings.FillDataObject(e.NewItems[0], InsertionContext.Item);
                    ((IInternalPersistentObject)InsertionContext.Item).ActualMappings = ActualMappings;
                    TItem item = InsertionContext.Item;
                    item.RowHandle = e.NewItems[0];
                    if (InsertionContext.ShouldFillObject)
                        DataHelper.EndEdit(e.NewItems[0]);
                    PutItemToCollection(e.NewStartingIndex, InsertionContext.Item, false);
                }
            } catch (Exception e2) {
                if (!RaiseLoadException(e2))
                    throw;
            } finally {
                SuppressIngEvent = false;
            }
        }
        /// <summary>
        /// Clears SuppressIngEvent in finally, so the flag is reset even when removal throws; the
        /// two handlers below work the same way.
        /// </summary>
        protected void ProcessOldItem(NotifyCollectionChangedEventArgs e) {
            SuppressIngEvent = true;
            try {
                RemoveObject(e.OldStartingIndex);
            }
            catch (Exception) {
                throw;
            }
            finally {
                SuppressIngEvent = false;
            }
        }
        protected void ProcessReplaceItem(NotifyCollectionChangedEventArgs e) {
            SuppressIngEvent = true;
            try {
                ReplaceObject(e.NewItems[0], e.NewStartingIndex);
            }
            catch (Exception) {
                throw;
            }
            finally {
                SuppressIngEvent = false;
            }
        }
        protected void ProcessMoveItem(NotifyCollectionChangedEventArgs e) {
            SuppressIngEvent = true;
            try {
                MoveObject(e.OldStartingIndex, e.NewStartingIndex);
            }
            catch (Exception) {
                throw;
            }
            finally {
                SuppressIngEvent = false;
            }
        }
        /// <summary>
        /// BatchMode stays true for the whole reload and is reset in finally, even if loading
        /// throws.
        /// </summary>
        protected void ProcessReset() {
            BatchMode = true;
            try {
                LoadObjects();
            }
            catch (Exception) {
                throw;
            }
            finally {
                BatchMode = false;
            }
        }
        /// <summary>
        /// Disposes the old helper before building a new one. The new helper is built from the
        /// storage's DataSource and DataMember, but only when OriginalSource is set.
        /// </summary>
        protected void ProcessChangedProperties() {
            if (DataHelper != null) {
                DataHelper.Dispose();
                DataHelper = default(TDataHelper);
            }
            if (OriginalSource != null) {
                DataHelper = GetDataSourceDataHelper(ItemStorage.DataSource, ItemStorage.DataMember);
                SourceObjectType = GetSourceObjectType(DataHelper.EnumerableSource);
            }
            bool isReadyOld = IsReady;
            // Ready requires a source, an enumerable from the helper and every required mapping.
            // Going from ready to not ready also clears the items, beyond what the IsReady setter
            // clears.
            IsReady = OriginalSource != null && DataHelper.EnumerableSource != null && Mappings.CheckRequiredMappings();
            if (isReadyOld && !IsReady)
                ClearItems();
            // Mappings are rebuilt and the wrapper is attached again on every call while ready.
            if (IsReady) {
                CreateActualMappings();
                EventWrapper.SetSource(DataHelper.EnumerableSource);
            }
        }
        protected Type GetSourceObjectType(object source) {
            if (source == null) return null;
            return GetSourceObjectTypeCore(source);
        }
        /// <summary>
        /// An empty field name adds no entry, so lookups for that property return null and the
        /// property is neither saved nor loaded.
        /// </summary>
        protected void AddMapping(ActualMappingCollection mappings, string propertyName, string fieldName, ISchedulerMappingConverter converter, MappingConversionBehavior conversionBehavior) {
            if (String.IsNullOrEmpty(fieldName)) return;
            MappingBase mapping = CreateMapping(propertyName, fieldName, converter, conversionBehavior);
            mappings.AddByItemPropertyName(propertyName, mapping);
        }
        /// <summary>
        /// Both names key the same mapping instance.
        /// </summary>
        protected void AddMapping(ActualMappingCollection mappings, string propertyName, string alternatePropertyName, string fieldName, ISchedulerMappingConverter converter, MappingConversionBehavior conversionBehavior) {
            if (String.IsNullOrEmpty(fieldName)) return;
            MappingBase mapping = CreateMapping(propertyName, fieldName, converter, conversionBehavior);
            mappings.AddByItemPropertyName(propertyName, mapping);
            mappings.AddByItemPropertyName(alternatePropertyName, mapping);
        }
        protected void AddMapping(ActualMappingCollection mappings, MappingBase mapping) {
            if (mapping == null)
                return;
            mappings.AddByItemPropertyName(mapping.Name, mapping);
        }
        /// <summary>
        /// Unbound mappings use the property name as member, with no converter.
        /// </summary>
        protected void AddUnboundMapping(ActualMappingCollection mappings, string propertyName) {
            MappingBase mapping = CreateMapping(propertyName, propertyName, null, MappingConversionBehavior.None);
            mappings.AddByItemPropertyName(propertyName, mapping);
        }
        protected void AddUnboundMapping(ActualMappingCollection mappings, string propertyName, string alternatePropertyName) {
            MappingBase mapping = CreateMapping(propertyName, propertyName, null, MappingConversionBehavior.None);
            mappings.AddByItemPropertyName(propertyName, mapping);
            mappings.AddByItemPropertyName(alternatePropertyName, mapping);
        }

        protected virtual void ClearItems() {
            ItemStorage.Items.Clear();
        }
        protected virtual bool ShouldCreateSourceObject(TItem item) { return true; }
        /// <summary>
        /// Leaves Items untouched; callers that need the list emptied call ClearItems.
        /// </summary>
        protected void ClearManager() {
            if (ActualMappings != null)
                ActualMappings.Clear();
            EventWrapper.SetSource(null);
            SourceObjectType = null;
        }
        /// <summary>
        /// Checks run in order: the subclass veto, then an object supplied by
        /// RaiseCreateSourceObject, then the helper. A supplied object leaves addNew false, so
        /// AssignSourceObject does not call EndEdit on it.
        /// </summary>
        object CreateSourceObject(TItem item, out bool addNew) {
            addNew = false;
            if (!IsReady)
                return null;
            if (!ShouldCreateSourceObject(item))
                return null;
            object res = RaiseCreateSourceObject(item);
            if (res != null)
                return res;
            return DataHelper.CreateSourceObject(item, SourceObjectType, out addNew);
        }
        void RaiseReload() {
            if (Reload != null)
                Reload(this, new PersistentObjectStorageReloadEventArgs(true));
        }

        public bool OccurrenceSourceObjectCreating {
            get {
                return InsertionContext.IsActive;
            }
        }
        /// <summary>
        /// Returns at once if the item already has a source object or the compatibility flag is
        /// set. In the first step, an Add raised during creation is filled and linked by
        /// ProcessNewItem, which sets RowHandle. If that did not happen, the second step fills the
        /// object and calls EndEdit with ShouldFillObject false, then adds it. The resulting Add
        /// notification, real or emulated, only links the item.
        /// </summary>
        void EnsureSourceObjectCreated(TItem item, string itemPropertyName) {
            if (item.RowHandle != null)
                return;
            if (SchedulerCompatibility.StoreDataSourceObjectsInOccurrences)
                return;
            CollectionChangedLocker.Lock(delegate (TItem i) {
                bool addNew = false;
                object sourceObject = null;
                using (InsertionContext.Activate(item, true))
                    sourceObject = CreateSourceObject(item, out addNew);
                if (item.RowHandle == null) {
                    using (InsertionContext.Activate(item, false)) {
                        ActualMappings.FillDataObject(sourceObject, item);
                        DataHelper.EndEdit(sourceObject);
                        if (item.RowHandle == null)
                            AddToSource(sourceObject);
                    }
                }
            }, item, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Remove);
        }
        /// <summary>
        /// Tries in order: an array's element type, the row type of the list type, and for a source
        /// whose type name starts with xpoNamespacePrefix the ClassType of its ObjectClassInfo read
        /// by reflection. A BindingSource is resolved recursively through its DataSource.
        /// </summary>
        Type GetSourceObjectTypeCore(object source) {
            if (source == null) return null;
            Type listType = ListDataControllerHelper.GetListType(source);
            if (listType.IsArray)
                return listType.GetElementType();
            bool isLateBound;
            Type result = ListDataControllerHelper.GetRowType(listType, out isLateBound);
            const string xpoNamespacePrefix = "CYMENEX.Xpo";
            if (result == null && source.GetType().FullName.StartsWith(xpoNamespacePrefix)) {
                object XpClassInfo = ReflectionUtils.GetPropertyValue(source, "ObjectClassInfo");
                if (XpClassInfo != null)
                    return (Type)ReflectionUtils.GetPropertyValue(XpClassInfo, "ClassType");
            }
            if (result == null && source is BindingSource)
                return GetSourceObjectTypeCore(((BindingSource)source).DataSource);
            return result;
        }
        /// <summary>
        /// Every mapping sends its load errors to this manager's handler.
        /// </summary>
        MappingBase CreateMapping(string propertyName, string fieldName, ISchedulerMappingConverter converter, MappingConversionBehavior conversionBehavior) {
            MappingBase mapping = CreateMappingCore(propertyName);
            mapping.Name = propertyName;
            mapping.Member = fieldName;
            mapping.Converter = converter;
            mapping.ConverterBehaviour = conversionBehavior;
            mapping.RaiseLoadException = RaiseLoadException;
            return mapping;
        }
        public abstract TMappings Mappings { get; }
        public abstract TCustomFieldMappings CustomFieldMappings { get; }
        internal abstract bool MappingsAreChanged { get; }

#region Load Mappings
        protected abstract object OriginalSource { get; }
        protected abstract string IdMappingName { get; }
        protected abstract ActualMappingCollection GetUnboundActualMappings();
        protected abstract MappingBase CreateMappingCore(string name);
        protected abstract TItem CreateObjectItem();
        protected abstract TDataHelper CreateDataHelper(DataTable dataTable);
        protected abstract TDataHelper CreateDataHelper(IEnumerable enumerable);
        protected abstract TDataHelper CreateDataHelper(BindingSource source, string dataMember);
        protected abstract TDataHelper CreateDataHelper(ITypedList typedList);
        /// <summary>
        /// A Type gives an empty List of that type. A DataSet with no member uses its table only
        /// when it has exactly one, and null otherwise. An IListSource is unwrapped, and ITypedList
        /// is tried before IEnumerable. The last fallback reads the property named by dataMember
        /// through reflection; any failure there is swallowed and the default is returned.
        /// </summary>
        TDataHelper GetDataSourceDataHelper(object dataSource, string dataMember) {
            object itemsSource = dataSource;
            Type type = itemsSource as Type;
            if (type != null) {
                return CreateDataHelper((IEnumerable)(Activator.CreateInstance(typeof(List<>).MakeGenericType(type)) as IList));
            }
            BindingSource bindingSource = itemsSource as BindingSource;
            if (bindingSource != null) {
                return CreateDataHelper(bindingSource, dataMember);
            }
            DataTable table = itemsSource as DataTable;
            if (table != null) {
                return CreateDataHelper(table);
            }
            DataSet ds = itemsSource as DataSet;
            if (ds != null) {
                DataTable selTable;
                if (string.IsNullOrEmpty(dataMember))
                    selTable = (ds.Tables.Count == 1) ? selTable = ds.Tables[0] : null;
                else
                    selTable = ds.Tables[dataMember];
                return CreateDataHelper(selTable);
            }
            IListSource ls = itemsSource as IListSource;
            if (ls != null) itemsSource = ls.GetList();
            ITypedList typedList = itemsSource as ITypedList;
            if (typedList != null) return CreateDataHelper(typedList);
            IEnumerable enumerable = itemsSource as IEnumerable;
            if (enumerable != null) return CreateDataHelper(enumerable);
            if (!string.IsNullOrEmpty(dataMember)) {
                try {
                    enumerable = ReflectionUtils.GetPropertyValue(itemsSource, dataMember) as IEnumerable;
                    if (enumerable != null)
                        return CreateDataHelper(enumerable);
                } catch { }
            }
            return default(TDataHelper);
        }
        protected abstract void PutItemToCollection(int index, TItem item, bool replace);
        protected abstract void AddActualMappings();
        /// <summary>
        /// Only an ItemDataStorage can handle load errors; with any other storage this returns
        /// false and callers rethrow.
        /// </summary>
        bool RaiseLoadException(Exception e) {
            ItemDataStorage<TItem> itemStorage = ItemStorage as ItemDataStorage<TItem>;
            if (itemStorage == null)
                return false;
            return itemStorage.RaiseLoadException(e);
        }
        /// <summary>
        /// Wraps the error so it names the property, and throws the wrapper unless the handler
        /// takes it.
        /// </summary>
        void ThrowExceptionIfNeeded(Exception e, string propertyName) {
            ActualMappingException mappingException = new ActualMappingException(propertyName, e);
            if(!RaiseLoadException(mappingException))
                throw mappingException;
        }
        ActualMappingCollection CreateUnboundActualMappings() {
            ActualMappingCollection unboundMappings = GetUnboundActualMappings();
            foreach (MappingBase mapping in CustomFieldMappings) {
                AddMapping(unboundMappings, mapping);
            }
            return unboundMappings;
        }
        protected abstract object RaiseCreateSourceObject(TItem item);
#endregion Load Mappings

#region IDisposable
        /// <summary>
        /// The wrapper is set to null after disposal, so a second call does nothing.
        /// </summary>
        public void Dispose() {
            if(EventWrapper != null)
                EventWrapper.Dispose();
            EventWrapper = null;
        }
#endregion IDisposable

        /// <summary>
        /// Activate returns the context itself, so a using block deactivates it on exit. A second
        /// Activate replaces the first, so only one pending item is tracked at a time.
        /// </summary>
        protected class SourceObjectInsertionContext : IDisposable {
            public IDisposable Activate(TItem item, bool shouldFillObject) {
                Item = item;
                ShouldFillObject = shouldFillObject;
                IsActive = true;
                return this;
            }

            public void Deactivate() {
                Item = default(TItem);
                IsActive = false;
                ShouldFillObject = false;
            }

            void IDisposable.Dispose() {
                Deactivate();
            }
            public TItem Item { get; private set; }
            public bool ShouldFillObject { get; private set; }
            public bool IsActive { get; private set; }
        }
    }
}
