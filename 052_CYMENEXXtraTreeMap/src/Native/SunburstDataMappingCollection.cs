/*
 * Typed mapping collection for sunburst hierarchical data mappings.
 */
namespace CYMENEX.XtraTreeMap.Native {
    public class SunburstDataMappingCollection :DataMappingCollection<SunburstHierarchicalDataMapping> {
        public SunburstDataMappingCollection() : base() {
        }
    }
}
