/*
 * Keeps a cache of unique GradientStopInfo values, with a newly constructed GradientStopInfo
 * serving as the default item.
 */
namespace CYMENEX.SyvoRia.Model {
    using CYMENEX.Office;
    using CYMENEX.Utils;

    public class GradientStopInfoCache : UniqueItemsCache<GradientStopInfo> {
        internal const int DefaultItemIndex = 0;
        public GradientStopInfoCache(DocumentModelUnitConverter unitConverter)
            : base(unitConverter) {
            this.UniquenessProviderType = DXCollectionUniquenessProviderType.MaximizePerformance;
        }
        /// <summary>
        /// Returns a new GradientStopInfo on each call, with every property left at its default.
        /// </summary>
        protected override GradientStopInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
            GradientStopInfo result = new GradientStopInfo();
            return result;
        }
    }
}
