/*
 * Gathers a timeline cache's values during import, then builds the model's TimelineCache from them
 * in one call.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    public class ImportTimelineCacheInfo
    {
        public ImportTimelineCacheInfo(DocumentModel documentModel)
        {
            this.PivotTables = new ReferencedPivotTableCollection(documentModel);
        }

        public string Name { get; set; }
        public string SourceName { get; set; }
        public ReferencedPivotTableCollection PivotTables { get; }
        public TimelineState State { get; set; }
        public TimelinePivotFilter Filter { get; set; }

        public TimelineCache ToCache()
        {
            // Filter and State are assigned after construction, so whatever each holds, including
            // an unset value, goes to the cache unchanged.
            return new TimelineCache(Name, SourceName, PivotTables) { Filter = Filter, State = State };
        }
    }
}
