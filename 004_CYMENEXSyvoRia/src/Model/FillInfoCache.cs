/*
 * Keeps a cache of unique FillInfo values for the document model. It is seeded at construction
 * with a plain fill followed by a Gray125 pattern fill.
 */
namespace CYMENEX.SyvoRia.Model {
    using CYMENEX.Office;
    using CYMENEX.Utils;

    public class FillInfoCache : UniqueItemsCache<FillInfo> {
        internal const int DefaultItemIndex = 0;
        public FillInfoCache(DocumentModelUnitConverter unitConverter)
            : base(unitConverter) {
            this.UniquenessProviderType = DXCollectionUniquenessProviderType.MaximizePerformance;
        }
        /// <summary>
        /// Items are appended in this order, so the plain FillInfo comes first and DefaultItemIndex
        /// 0 refers to it. The Gray125 fill follows it.
        /// </summary>
        protected override void InitItems(IDocumentModelUnitConverter unitConverter) {
            AppendItem(new FillInfo());
            FillInfo grayPercent12_5ToWhite = new FillInfo();
            grayPercent12_5ToWhite.PatternType = CYMENEX.Export.Xl.XlPatternType.Gray125;
            AppendItem(grayPercent12_5ToWhite);
        }
        /// <summary>
        /// Supplies a fresh FillInfo with default property values whenever the base cache asks for
        /// its default item.
        /// </summary>
        protected override FillInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
            return new FillInfo();
        }
    }
}
