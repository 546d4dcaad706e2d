/*
 * Keeps a cache of unique GradientFillInfo values, with a newly constructed GradientFillInfo
 * serving as the default item.
 */
namespace CYMENEX.SyvoRia.Model {
    using CYMENEX.Office;
    using CYMENEX.Utils;

    public class GradientFillInfoCache : UniqueItemsCache<GradientFillInfo> {
        internal const int DefaultItemIndex = 0;
        public GradientFillInfoCache(DocumentModelUnitConverter unitConverter)
            : base(unitConverter) {
            this.UniquenessProviderType = DXCollectionUniquenessProviderType.MaximizePerformance;
        }
        /// <summary>
        /// Returns a new instance on each call, so callers never share one default object through
        /// this method.
        /// </summary>
        protected override GradientFillInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
            GradientFillInfo result = new GradientFillInfo();
            return result;
        }
    }
}
