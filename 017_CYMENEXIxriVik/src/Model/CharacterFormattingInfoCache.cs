/*
 * Keeps unique character formatting records for a document model, with two fixed entries ahead of
 * any others: the default record and a theme-fonts record, as the index constants name them.
 * CreateDefaultItem fills its record through SetDefaultValues. InitItems adds the theme-fonts
 * record after base initialisation so that it takes the second slot.
 */
#region Using Directives

#endregion

namespace CYMENEX.IxriVik.Model {
    #region CharacterFormattingInfoCache
    public class CharacterFormattingInfoCache : CYMENEX.Office.UniqueItemsCache<CharacterFormattingInfo> {
        /// <summary>
        /// Fixed positions let callers fetch the two built-in records without searching;
        /// InitialCount is how many records the cache holds once initialisation is done.
        /// </summary>
        public const int DefaultItemIndex = 0;
        public const int ThemeFontsItemIndex = 1;
        public const int InitialCount = 2;

        public CharacterFormattingInfoCache(CYMENEX.Office.DocumentModelUnitConverter unitConverter)
            : base(unitConverter, CYMENEX.Utils.DXCollectionUniquenessProviderType.MaximizePerformance) {
        }

        protected override CharacterFormattingInfo CreateDefaultItem(CYMENEX.Office.IDocumentModelUnitConverter unitConverter) {
            CharacterFormattingInfo result = new CharacterFormattingInfo();
            SetDefaultValues(result);
            return result;
        }
        protected override void InitItems(CYMENEX.Office.IDocumentModelUnitConverter unitConverter) {
            // The base call runs first so the theme-fonts record is added after it and sits at
            // ThemeFontsItemIndex.
            base.InitItems(unitConverter);


            // Unlike SetDefaultValues, this record gets no FontName or ShadingInfoIndex, so those
            // keep whatever the CharacterFormattingInfo constructor leaves.
            CharacterFormattingInfo themeFontsInfo = new CharacterFormattingInfo();
            themeFontsInfo.DoubleFontSize = RichEditControlCompatibility.DefaultDoubleFontSize; 
            themeFontsInfo.DoubleFontSizeComplexScript = RichEditControlCompatibility.DefaultDoubleFontSize;
            themeFontsInfo.ThemeFontAscii = ThemeFontType.MinorHAnsi;
            themeFontsInfo.ThemeFontHighAnsi = ThemeFontType.MinorHAnsi;
            themeFontsInfo.ThemeFontComplexScript = ThemeFontType.MinorBidi;
            themeFontsInfo.ThemeFontEastAsia = ThemeFontType.MinorEastAsia;
            themeFontsInfo.Scale = 100;
            themeFontsInfo.SnapToGrid = true;
            AddItemCore(themeFontsInfo);
        }

        /// <summary>
        /// Writes the baseline values onto an existing record in place; public and static so the
        /// merged cache can reuse it.
        /// </summary>
        public static void SetDefaultValues(CharacterFormattingInfo info) {
            info.FontName = RichEditControlCompatibility.DefaultFontName;
            info.DoubleFontSize = RichEditControlCompatibility.DefaultDoubleFontSize;
            info.DoubleFontSizeComplexScript = RichEditControlCompatibility.DefaultDoubleFontSize;
            info.Scale = 100;
            info.SnapToGrid = true;
            info.ThemeFontAscii = ThemeFontType.MinorHAnsi;
            info.ThemeFontHighAnsi = ThemeFontType.MinorHAnsi;
            info.ThemeFontComplexScript = ThemeFontType.MinorBidi;
            info.ThemeFontEastAsia = ThemeFontType.MinorEastAsia;
            info.ShadingInfoIndex = 0;
        }
    }
    #endregion
}
