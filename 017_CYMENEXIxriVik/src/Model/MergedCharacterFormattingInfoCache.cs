/*
 * Keeps unique merged character formatting records, whose default entry at DefaultItemIndex gets
 * the same baseline values as the plain character formatting cache.
 */
#region Using Directives


#endregion

namespace CYMENEX.IxriVik.Model {
    #region MergedCharacterFormattingInfoCache
    public class MergedCharacterFormattingInfoCache : CYMENEX.Office.UniqueItemsCache<MergedCharacterFormattingInfo> {
        public const int DefaultItemIndex = 0;

        public MergedCharacterFormattingInfoCache(CYMENEX.Office.DocumentModelUnitConverter unitConverter)
            : base(unitConverter, CYMENEX.Utils.DXCollectionUniquenessProviderType.MaximizePerformance) {
        }

        protected override MergedCharacterFormattingInfo CreateDefaultItem(CYMENEX.Office.IDocumentModelUnitConverter unitConverter) {
            MergedCharacterFormattingInfo result = new MergedCharacterFormattingInfo();
            // Reuses the plain cache's setter, so any change to those defaults changes the default
            // records of both caches.
            CharacterFormattingInfoCache.SetDefaultValues(result);
            return result;
        }
    }
    #endregion
}
