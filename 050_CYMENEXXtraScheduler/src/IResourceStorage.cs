/*
 * Resource storage contract combining base, persistent, batch-update and disposal interfaces, plus
 * custom field mappings.
 */
namespace CYMENEX.XtraScheduler {
    using CYMENEX.Utils;
    using System;

    public interface IResourceStorage : IResourceStorageBase, IPersistentObjectStorage<Resource>, IBatchUpdateable, IDisposable 
    {
        ResourceCustomFieldMappingCollection CustomFieldMappings { get; }
    }
}
