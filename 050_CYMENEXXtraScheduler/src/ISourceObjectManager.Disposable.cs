/*
 * Declares an internal disposable manager, generic over persistent items, that moves values
 * between items and their source objects. It loads objects, one property or all properties, saves
 * properties, adds to and removes from the source, and reads and writes source object properties.
 * Mappings, lockers and mode flags are exposed as properties.
 */
namespace CYMENEX.XtraScheduler {
    using System;
    using CYMENEX.XtraScheduler.Internal;
    using CYMENEX.XtraScheduler.Native;

    internal interface ISourceObjectManager<TItem> : IDisposable where TItem : IPersistentObject
    {
        ActualMappingCollection ActualMappings { get; set; }
        CollectionChangedLocker CollectionChangedLocker { get; set; }
        PropertyNameLocker PropertyLocker { get; set; }
        ActualMappingCollection UnboundActualMappings { get; }
        bool BatchMode { get; set; }
        bool IsReady { get; set; }
        bool SuppressIngEvent { get; set; }
        DataFieldInfoCollection GetDataFields();
        object AddToSource(object sourceObject);
        bool AssignSourceObject(TItem item);
        void CreateCustomFields(TItem item);
        /// <summary>
        /// Returns success as a bool and the value through the out parameter.
        /// </summary>
        bool GetSourceObjectPropertyValue(IPersistentObject item, object sourceObject, string propertyName, out object propertyValue);
        void LoadObjects();
        void LoadPropertyValue(TItem item, string sourceObjectPropertyName);
        void LoadAllProperties(TItem item);
        void NotifySourceChanged(bool reload);
        void RemoveFromSource(object sourceObject);
        void SavePropertyValue(TItem item, string itemPropertyName);
        void SetSourceObjectPropertyValue(object sourceObject, string propertyName, object value);
        /// <summary>
        /// LockReset receives the work as an Action, and IsResetLock exposes the lock state.
        /// </summary>
        void LockReset(Action action);
        bool IsResetLock { get; }
    }
}
