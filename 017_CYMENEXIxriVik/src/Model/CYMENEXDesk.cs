/*
 * Converts shading patterns to and from integer densities, works out the background colour a
 * shading produces, and stores shadings as deduplicated records. A ShadingInfo keeps only a
 * pattern and two indices into a document's colour cache. CalculateActualColor and
 * CalculateActualColorForExport turn those indices into RGB values and pass them to
 * ShadingHelper.GetActualBackColor. ShadingInfoCache and RichEditColorModelInfoCache give their
 * dictionaries value comparers, so records with equal contents share one index. Copy rebuilds a
 * shading in another model, because indices only mean something inside their own caches. Two
 * static tables translate theme colour values into scheme colour values and theme colour indices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Utils;
#pragma warning disable 1591



namespace CYMENEX.IxriVik.Model {
    #region ShadingHelper
    /// <summary>
    /// Holds one fixed table of 41 pattern/density pairs and builds two lookups from it in the
    /// static constructor. All methods only read those lookups, so the class holds no state that
    /// changes after that constructor.
    /// </summary>
    public static class ShadingHelper {
        #region Fields
        /// <summary>
        /// Kept in insertion order, so GetShadingPattern can find a pattern by its position as well
        /// as by its density.
        /// </summary>
        static readonly List<ShadingPatternInfo> infos = new List<ShadingPatternInfo>();
        /// <summary>
        /// Maps a density to its pattern. CalculateShadingPattern reads it.
        /// </summary>
        static readonly Dictionary<int, ShadingPattern> shadingPatterns = new Dictionary<int, ShadingPattern>();
        /// <summary>
        /// Maps a pattern to its density. CalculateShadingPatternValue and both GetActualBackColor
        /// overloads read it.
        /// </summary>
        static readonly Dictionary<ShadingPattern, int> patternMultipliers = new Dictionary<ShadingPattern, int>();
        #endregion
        /// <summary>
        /// Runs once before first use. Dictionary.Add throws on a duplicate key, so every density
        /// and every pattern in the table below must appear only once.
        /// </summary>
        static ShadingHelper() {
            #region Fill infos collection
            // Densities rise in steps of 25, from 0 for Clear to 1000 for Solid. The gray formula
            // in GetActualBackColor treats a density divided by 1000 as the share of the cell the
            // pattern covers.
            infos.Add(new ShadingPatternInfo(0, ShadingPattern.Clear));
            infos.Add(new ShadingPatternInfo(25, ShadingPattern.Pct2));
            infos.Add(new ShadingPatternInfo(50, ShadingPattern.Pct5));
            infos.Add(new ShadingPatternInfo(75, ShadingPattern.Pct7));
            infos.Add(new ShadingPatternInfo(100, ShadingPattern.Pct10));
            infos.Add(new ShadingPatternInfo(125, ShadingPattern.Pct12));
            infos.Add(new ShadingPatternInfo(150, ShadingPattern.Pct15));
            infos.Add(new ShadingPatternInfo(175, ShadingPattern.Pct17));
            infos.Add(new ShadingPatternInfo(200, ShadingPattern.Pct20));
            infos.Add(new ShadingPatternInfo(225, ShadingPattern.Pct22));
            infos.Add(new ShadingPatternInfo(250, ShadingPattern.Pct25));
            infos.Add(new ShadingPatternInfo(275, ShadingPattern.Pct27));
            infos.Add(new ShadingPatternInfo(300, ShadingPattern.Pct30));
            infos.Add(new ShadingPatternInfo(325, ShadingPattern.Pct32));
            infos.Add(new ShadingPatternInfo(350, ShadingPattern.Pct35));
            infos.Add(new ShadingPatternInfo(375, ShadingPattern.Pct37));
            infos.Add(new ShadingPatternInfo(400, ShadingPattern.Pct40));
            infos.Add(new ShadingPatternInfo(425, ShadingPattern.Pct42));
            infos.Add(new ShadingPatternInfo(450, ShadingPattern.Pct45));
            infos.Add(new ShadingPatternInfo(475, ShadingPattern.Pct47));
            infos.Add(new ShadingPatternInfo(500, ShadingPattern.Pct50));
            infos.Add(new ShadingPatternInfo(525, ShadingPattern.Pct52));
            infos.Add(new ShadingPatternInfo(550, ShadingPattern.Pct55));
            infos.Add(new ShadingPatternInfo(575, ShadingPattern.Pct57));
            infos.Add(new ShadingPatternInfo(600, ShadingPattern.Pct60));
            infos.Add(new ShadingPatternInfo(625, ShadingPattern.Pct62));
            infos.Add(new ShadingPatternInfo(650, ShadingPattern.Pct65));
            infos.Add(new ShadingPatternInfo(675, ShadingPattern.Pct67));
            infos.Add(new ShadingPatternInfo(700, ShadingPattern.Pct70));
            infos.Add(new ShadingPatternInfo(725, ShadingPattern.Pct72));
            infos.Add(new ShadingPatternInfo(750, ShadingPattern.Pct75));
            infos.Add(new ShadingPatternInfo(775, ShadingPattern.Pct77));
            infos.Add(new ShadingPatternInfo(800, ShadingPattern.Pct80));
            infos.Add(new ShadingPatternInfo(825, ShadingPattern.Pct82));
            infos.Add(new ShadingPatternInfo(850, ShadingPattern.Pct85));
            infos.Add(new ShadingPatternInfo(875, ShadingPattern.Pct87));
            infos.Add(new ShadingPatternInfo(900, ShadingPattern.Pct90));
            infos.Add(new ShadingPatternInfo(925, ShadingPattern.Pct92));
            infos.Add(new ShadingPatternInfo(950, ShadingPattern.Pct95));
            infos.Add(new ShadingPatternInfo(975, ShadingPattern.Pct97));
            infos.Add(new ShadingPatternInfo(1000, ShadingPattern.Solid));
            #endregion
            // Both lookups are filled from the same entries, so they stay exact inverses of each
            // other.
            int count = infos.Count;
            for (int i = 0; i < count; i++) {
                shadingPatterns.Add(infos[i].ShadingPatternValue, infos[i].ShadingPattern);
                patternMultipliers.Add(infos[i].ShadingPattern, infos[i].ShadingPatternValue);
            }
        }
        /// <summary>
        /// Returns the dictionary itself, not a copy, so a caller that changes it also changes what
        /// CalculateShadingPatternValue and GetActualBackColor see.
        /// </summary>
        public static Dictionary<ShadingPattern, int> PatternMultipliers { get { return patternMultipliers; } }

        /// <summary>
        /// Unknown densities fall back to Clear instead of throwing. For example, 250 gives Pct25,
        /// but 37 is not in the table and gives Clear.
        /// </summary>
        public static ShadingPattern CalculateShadingPattern(int shadingPatternValue) {
            ShadingPattern result;
            if (!shadingPatterns.TryGetValue(shadingPatternValue, out result))
                return ShadingPattern.Clear;
            return result;
        }
        /// <summary>
        /// Looks the pattern up by list position, from 0 (Clear) to 40 (Solid); for example, index
        /// 4 gives Pct10. An index outside that range makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static ShadingPattern GetShadingPattern(int index) {
            return infos[index].ShadingPattern;
        }
        /// <summary>
        /// Returns -1 for a pattern that is not in the table, such as Nil, so callers can tell it
        /// apart from Clear, whose density is 0.
        /// </summary>
        public static int CalculateShadingPatternValue(ShadingPattern shadingPattern) {
            int result;
            if (!PatternMultipliers.TryGetValue(shadingPattern, out result))
                return -1;
            return result;
        }
        /// <summary>
        /// Picks the effective background for a fill colour, a pattern colour and a pattern, in
        /// priority order. Clear and Nil return the fill as it is. Next, a fill that is empty,
        /// transparent or white, together with no pattern colour, gives a gray shade from the
        /// density. Then a non-Solid pattern keeps any real fill, and in every other case the
        /// pattern colour wins.
        /// </summary>
        internal static Color GetActualBackColor(Color fill, Color patternColor, ShadingPattern pattern) {
            if (pattern == ShadingPattern.Clear || pattern == ShadingPattern.Nil)
                return fill;
            // The fill is compared by ARGB value, so any Color equal to white counts here, whether
            // or not it is the named colour.
            if ((DXColor.IsTransparentOrEmpty(fill) || (fill.ToArgb() == DXColor.White.ToArgb())) && DXColor.IsTransparentOrEmpty(patternColor)) {
                int colorValue;
                if (patternMultipliers.TryGetValue(pattern, out colorValue)) {
                    // Integer arithmetic truncates the result. For example, Pct25 has density 250,
                    // so 255 * 750 / 1000 = 191 and the result is RGB(191,191,191). Pct5 gives
                    // 242, and Solid gives 0, which is black.
                    int gray = 255 * (1000 - colorValue) / 1000;
                    return DXColor.FromArgb(gray, gray, gray);
                }
            }
            // Reached when the gray rule did not apply, or when the pattern has no density entry.
            // Example: a red fill with Pct50 stays red, while an empty fill with Pct50 and a blue
            // pattern colour goes on to return blue.
            if (pattern != ShadingPattern.Solid && !DXColor.IsTransparentOrEmpty(fill))
                return fill;
            // Also reached for Solid over a real fill, so Solid with a red fill and a blue pattern
            // colour returns blue.
            return patternColor;
        }
        /// <summary>
        /// Does the same as the pattern overload, but takes the density directly and skips the
        /// Clear and Nil shortcut. A multiplier of 0 with an empty or white fill and no pattern
        /// colour therefore gives white: 255 * 1000 / 1000 = 255.
        /// </summary>
        internal static Color GetActualBackColor(Color fill, Color patternColor, int multiplier) {
            if ((DXColor.IsTransparentOrEmpty(fill) || (fill.ToArgb() == DXColor.White.ToArgb())) && DXColor.IsTransparentOrEmpty(patternColor)) {
                // Same formula as the pattern overload. For example, a multiplier of 500 gives 255
                // * 500 / 1000 = 127.
                int gray = 255 * (1000 - multiplier) / 1000;
                return DXColor.FromArgb(gray, gray, gray);
            }
            // As in the pattern overload, only full density (1000) lets the pattern colour cover a
            // non-empty fill; the pattern colour is used below it only when there is no fill.
            if (multiplier != 1000 && !DXColor.IsTransparentOrEmpty(fill))
                return fill;
            else
                return patternColor;
        }

        /// <summary>
        /// A read-only pair of density and pattern, used only while the static constructor builds
        /// the two lookups.
        /// </summary>
        private class ShadingPatternInfo {
            #region Fields
            readonly int shadingPatternValue;
            readonly ShadingPattern shadingPattern;
            #endregion
            public ShadingPatternInfo(int shadingPatternValue, ShadingPattern shadingPattern) {
                this.shadingPatternValue = shadingPatternValue;
                this.shadingPattern = shadingPattern;
            }
            #region Properties
            public int ShadingPatternValue { get { return shadingPatternValue; } }
            public ShadingPattern ShadingPattern { get { return shadingPattern; } }
            #endregion
        }
    }
    #endregion
    #region ShadingInfo
    /// <summary>
    /// Describes a shading by its pattern plus the back and fore colours, which are stored as
    /// indices into a document's ColorModelInfoCache rather than as colours. An index only means
    /// something together with the cache it came from.
    /// </summary>
    public class ShadingInfo : ICloneable<ShadingInfo>, ISupportsCopyFrom<ShadingInfo>, ISupportsSizeOf {
        #region Fields
        ShadingPattern shadingPattern;
        int foreColorIndex;
        int backColorIndex;
        #endregion

        /// <summary>
        /// Leaves all three fields at their default values.
        /// </summary>
        public static ShadingInfo Create() {
            ShadingInfo result = new ShadingInfo();
            return result;
        }
        public static ShadingInfo Create(ShadingPattern shadingPattern, int backColorIndex, int foreColorIndex) {
            ShadingInfo result = new ShadingInfo();
            result.ShadingPattern = shadingPattern;
            result.BackColorIndex = backColorIndex;
            result.ForeColorIndex = foreColorIndex;
            return result;
        }
        /// <summary>
        /// Makes a plain fill with no pattern: the pattern is Clear and the fore index is 0.
        /// </summary>
        public static ShadingInfo Create(int backColorIndex) {
            ShadingInfo result = new ShadingInfo();
            result.ShadingPattern = ShadingPattern.Clear;
            result.BackColorIndex = backColorIndex;
            result.ForeColorIndex = 0;
            return result;
        }
        /// <summary>
        /// Turns the colour into an index through ColorModelInfo.GetColorIndex on the given cache,
        /// so the result is only valid together with that cache.
        /// </summary>
        public static ShadingInfo Create(ColorModelInfoCache cache, Color backColor) {
            ShadingInfo result = new ShadingInfo();
            result.ShadingPattern = ShadingPattern.Clear;
            result.ForeColorIndex = 0;
            result.BackColorIndex = ColorModelInfo.GetColorIndex(cache, backColor);
            return result;
        }
        /// <summary>
        /// Resolves both colours against the same cache. Note that the back colour comes before the
        /// fore colour in the parameter list.
        /// </summary>
        public static ShadingInfo Create(ColorModelInfoCache cache, ShadingPattern shadingPattern, Color backColor, Color foreColor) {
            ShadingInfo result = new ShadingInfo();
            result.ShadingPattern = shadingPattern;
            result.BackColorIndex = ColorModelInfo.GetColorIndex(cache, backColor);
            result.ForeColorIndex = ColorModelInfo.GetColorIndex(cache, foreColor);
            return result;
        }
        /// <summary>
        /// Looks up the stored colour model in the provider's cache, then turns it into RGB using
        /// the provider's palette and theme colours. A theme-based entry can therefore give
        /// different RGB values under different themes.
        /// </summary>
        protected internal static Color GetRgbColor(IColorProvider colorProvider, int colorIndex) {
            return GetColorModelInfo(colorProvider, colorIndex).ToRgb(colorProvider.Palette, colorProvider.OfficeTheme.Colors);
        }
        /// <summary>
        /// Works like the provider overload, but reads the colour model, palette and theme from an
        /// export repository.
        /// </summary>
        internal static Color GetRgbColor(CYMENEX.RichEdit.Export.IShadingRepository repository, int colorIndex) {
            ColorModelInfo modelInfo = repository.GetColorInfo(colorIndex);
            return modelInfo.ToRgb(repository.Palette, repository.OfficeTheme.Colors);
        }
        /// <summary>
        /// Looks up the index in the provider's colour cache without any range check.
        /// </summary>
        public static ColorModelInfo GetColorModelInfo(IColorProvider colorProvider, int colorIndex) {
            ColorModelInfoCache colorCache = colorProvider.Cache.ColorModelInfoCache;
            return colorCache[colorIndex];
        }

        /// <summary>
        /// Returns the cache's index for a shading with these contents; ShadingInfoCache's comparer
        /// makes equal contents share one index.
        /// </summary>
        public static int GetShadingInfoIndex(ShadingInfoCache cache, ShadingInfo info) {
            return cache.GetItemIndex(info);
        }
        /// <summary>
        /// Moves a shading between documents. It reads the source record, turns its two colour
        /// indices into colour models through the source colour cache, gets matching indices in the
        /// target colour cache, and returns the target shading cache's index for the rebuilt
        /// record. Copying the raw indices would point at unrelated colours in the target.
        /// </summary>
        public static int Copy(DocumentModel sourceModel, int sourceShadingInfoIndex, DocumentModel targetModel) {
            ShadingInfoCache sourceShadingCache = sourceModel.Cache.ShadingInfoCache;
            ColorModelInfoCache sourceColorCache = sourceModel.Cache.ColorModelInfoCache;
            ShadingInfoCache targetShadingCache = targetModel.Cache.ShadingInfoCache;
            ColorModelInfoCache targetColorCache = targetModel.Cache.ColorModelInfoCache;

            ShadingInfo sourceInfo = sourceShadingCache[sourceShadingInfoIndex];
            ColorModelInfo foreColor = sourceColorCache[sourceInfo.ForeColorIndex];
            ColorModelInfo backColor = sourceColorCache[sourceInfo.BackColorIndex];
            ShadingInfo newShadingInfo = Create(sourceInfo.ShadingPattern, ColorModelInfo.GetColorIndex(targetColorCache, backColor), ColorModelInfo.GetColorIndex(targetColorCache, foreColor));
            return GetShadingInfoIndex(targetShadingCache, newShadingInfo);
        }
        #region Properties
        public ShadingPattern ShadingPattern { get { return shadingPattern; } set { shadingPattern = value; } }
        public int BackColorIndex { get { return backColorIndex; } set { backColorIndex = value; } }
        public int ForeColorIndex { get { return foreColorIndex; } set { foreColorIndex = value; } }
        #endregion
        #region ICloneable Members
        /// <summary>
        /// Makes a new instance and copies the three fields, so changing the clone does not affect
        /// a record already stored in a cache.
        /// </summary>
        public ShadingInfo Clone() {
            ShadingInfo result = new ShadingInfo();
            result.CopyFrom(this);
            return result;
        }
        #endregion
        #region ISupportsCopyFrom<ShadingInfo> Members
        /// <summary>
        /// Copies the pattern and both indices. The indices still refer to the source's colour
        /// cache.
        /// </summary>
        public void CopyFrom(ShadingInfo value) {
            this.ShadingPattern = value.ShadingPattern;
            BackColorIndex = value.BackColorIndex;
            ForeColorIndex = value.ForeColorIndex;
        }
        #endregion
        #region ISupportsSizeOf Members
        /// <summary>
        /// Passes the size estimate to ObjectSizeHelper.
        /// </summary>
        public int SizeOf() {
            return ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
        }
        #endregion

        /// <summary>
        /// Compares two shadings that may belong to different models by their resolved ARGB
        /// colours, not by their indices. Two records with different indices therefore count as
        /// equal when both colours match and the patterns are the same. This differs from
        /// ShadingInfoEqualityComparer, which compares raw indices.
        /// </summary>
        internal static bool Equals(ShadingInfo info1, IColorProvider colorProvider1, ShadingInfo info2, IColorProvider colorProvider2) {
            return colorProvider1.GetColor(info1.BackColorIndex).ToArgb() == colorProvider2.GetColor(info2.BackColorIndex).ToArgb()
                && colorProvider1.GetColor(info1.ForeColorIndex).ToArgb() == colorProvider2.GetColor(info2.ForeColorIndex).ToArgb()
                && info1.ShadingPattern == info2.ShadingPattern;
        }
        /// <summary>
        /// Resolves both indices to RGB through the provider and applies ShadingHelper's priority
        /// rules. The back index is the fill, and the fore index is the pattern colour.
        /// </summary>
        public Color CalculateActualColor(IColorProvider colorProvider) {
            Color back = GetRgbColor(colorProvider, BackColorIndex);
            Color fore = GetRgbColor(colorProvider, ForeColorIndex);
            return ShadingHelper.GetActualBackColor(back, fore, ShadingPattern);
        }
        /// <summary>
        /// Same steps as CalculateActualColor, but the colours come from an export repository.
        /// </summary>
        internal Color CalculateActualColorForExport(CYMENEX.RichEdit.Export.IShadingRepository repository) {
            Color back = GetRgbColor(repository, BackColorIndex);
            Color fore = GetRgbColor(repository, ForeColorIndex);
            return ShadingHelper.GetActualBackColor(back, fore, ShadingPattern);
        }
    }
    #endregion
    #region ShadingInfoCache
    /// <summary>
    /// Stores each distinct shading once and gives it a stable index. The value comparer defined
    /// below decides which shadings count as the same.
    /// </summary>
    public class ShadingInfoCache : UniqueItemsCache<ShadingInfo> {
        /// <summary>
        /// Index of the default item the base cache creates with CreateDefaultItem.
        /// </summary>
        public const int DefaultItemIndex = 0;

        public ShadingInfoCache(DocumentModelUnitConverter unitConverter) : base(unitConverter) {
            UniquenessProviderType = DXCollectionUniquenessProviderType.MaximizePerformance;
        }
        /// <summary>
        /// The default entry is a shading with all fields at their default values.
        /// </summary>
        protected override ShadingInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
            return new ShadingInfo();
        }
        /// <summary>
        /// Without this comparer the dictionary would compare by reference, so two equal shadings
        /// would get separate indices.
        /// </summary>
        protected override Dictionary<ShadingInfo, int> CreateDictionary() {
            return new Dictionary<ShadingInfo, int>(new ShadingInfoEqualityComparer());
        }
        private class ShadingInfoEqualityComparer : IEqualityComparer<ShadingInfo> {
            #region IEqualityComparer<ShadingInfo> Members
            /// <summary>
            /// Compares raw indices, so two records are equal only if they refer to the same
            /// colour-cache entries. It does not compare resolved colours.
            /// </summary>
            public bool Equals(ShadingInfo x, ShadingInfo y) {
                return x.BackColorIndex == y.BackColorIndex &&
                       x.ForeColorIndex == y.ForeColorIndex &&
                       x.ShadingPattern == y.ShadingPattern;
            }
            /// <summary>
            /// Hashes the same three fields that Equals compares, so equal records always land in
            /// the same bucket.
            /// </summary>
            public int GetHashCode(ShadingInfo obj) {
                return HashCodeHelper.Calculate((int)obj.ShadingPattern, obj.ForeColorIndex, obj.BackColorIndex);
            }
            #endregion
        }
    }
    #endregion
    #region RichEditColorModelInfoCache
    /// <summary>
    /// A colour cache whose dictionary uses ColorModelInfoComparer, and which registers blue and
    /// black as soon as it is created.
    /// </summary>
    public class RichEditColorModelInfoCache : ColorModelInfoCache {
        /// <summary>
        /// These two constants match the order of the two GetColorIndex calls in the constructor.
        /// Reordering those calls, or adding one before them, would break that match.
        /// </summary>
        public const int BlueColorIndex = 1;
        public const int BlackColorIndex = 2;

        /// <summary>
        /// The returned indices are discarded; the calls are only there to register the two colours
        /// at creation time.
        /// </summary>
        public RichEditColorModelInfoCache(DocumentModelUnitConverter unitConverter) : base(unitConverter) {
            ColorModelInfo.GetColorIndex(this, Color.Blue);
            ColorModelInfo.GetColorIndex(this, Color.Black);
        }
        protected override Dictionary<ColorModelInfo, int> CreateDictionary() {
            ColorModelInfoComparer comparer = new ColorModelInfoComparer();
            return new Dictionary<ColorModelInfo, int>(comparer);
        }
    }
    #endregion
    #region ColorModelInfoComparer
    /// <summary>
    /// Treats two colour models as equal only when all seven fields match. Theme, tint and auto
    /// colours therefore stay separate entries even when they resolve to the same RGB value.
    /// </summary>
    class ColorModelInfoComparer : IEqualityComparer<ColorModelInfo> {
        #region IEqualityComparer<ColorModelInfo> Members
        /// <summary>
        /// Rgb is compared by ARGB because Color equality in System.Drawing also looks at the
        /// colour name. A named colour and an unnamed colour with the same ARGB are therefore equal
        /// here. Tint is a double and must match exactly.
        /// </summary>
        public bool Equals(ColorModelInfo x, ColorModelInfo y) {
            return x.ColorType == y.ColorType && x.Rgb.ToArgb() == y.Rgb.ToArgb() &&
                   x.Theme == y.Theme && x.ColorIndex == y.ColorIndex && x.Auto == y.Auto && x.Tint == y.Tint &&
                   x.ThemeValue == y.ThemeValue;
        }

        /// <summary>
        /// Hashes the same seven values that Equals compares, so the hash stays consistent with
        /// Equals.
        /// </summary>
        public int GetHashCode(ColorModelInfo obj) {
            return HashCodeHelper.CalculateGeneric<int, int, ThemeColorIndex, int, bool, double, int>((int)obj.ColorType, obj.Rgb.ToArgb(), obj.Theme, obj.ColorIndex, obj.Auto, obj.Tint, (int)obj.ThemeValue);
        }
        #endregion
    }
    #endregion
    #region RichEditThemeColorTranslationTables
    /// <summary>
    /// Two lookup tables built once by static field initializers; both use ThemeColorValues as the
    /// key.
    /// </summary>
    public static class RichEditThemeColorTranslationTables {
        /// <summary>
        /// Has 16 entries and no Nil key.
        /// </summary>
        internal static readonly Dictionary<ThemeColorValues, SchemeColorValues> richEditThemeColorValuesToSchemeColorValuesTranslationTable = CreateRichEditThemeColorValuesToSchemeColorValuesTranslationTable();
        internal static readonly Dictionary<ThemeColorValues, ThemeColorIndex> richEditThemeColorValuesToThemeColorIndexTranslationTable = CreateRichEditThemeColorValuesToThemeColorIndexTranslationTable();

        #region RichEditThemeColorValuesToSchemeColorValuesTranslationTable
        /// <summary>
        /// The capacity of 16 equals the number of entries added.
        /// </summary>
        static Dictionary<ThemeColorValues, SchemeColorValues> CreateRichEditThemeColorValuesToSchemeColorValuesTranslationTable() {
            Dictionary<ThemeColorValues, SchemeColorValues> result = new Dictionary<ThemeColorValues, SchemeColorValues>(16);
            result.Add(ThemeColorValues.ColorAccent1, SchemeColorValues.Accent1);
            result.Add(ThemeColorValues.ColorAccent2, SchemeColorValues.Accent2);
            result.Add(ThemeColorValues.ColorAccent3, SchemeColorValues.Accent3);
            result.Add(ThemeColorValues.ColorAccent4, SchemeColorValues.Accent4);
            result.Add(ThemeColorValues.ColorAccent5, SchemeColorValues.Accent5);
            result.Add(ThemeColorValues.ColorAccent6, SchemeColorValues.Accent6);
            result.Add(ThemeColorValues.ColorBackground1, SchemeColorValues.Background1);
            result.Add(ThemeColorValues.ColorBackground2, SchemeColorValues.Background2);
            // Foreground maps to Text, and the Light and Dark entries further down reuse the
            // Background and Text targets. That means pairs of keys share one scheme value; for
            // example, ColorDark1 and ColorForeground1 both give Text1.
            result.Add(ThemeColorValues.ColorForeground1, SchemeColorValues.Text1);
            result.Add(ThemeColorValues.ColorForeground2, SchemeColorValues.Text2);
            result.Add(ThemeColorValues.ColorFollowedHyperlink, SchemeColorValues.FollowedHyperlink);
            result.Add(ThemeColorValues.ColorHyperlink, SchemeColorValues.Hyperlink);
            result.Add(ThemeColorValues.ColorLight1, SchemeColorValues.Background1);
            result.Add(ThemeColorValues.ColorLight2, SchemeColorValues.Background2);
            result.Add(ThemeColorValues.ColorDark1, SchemeColorValues.Text1);
            result.Add(ThemeColorValues.ColorDark2, SchemeColorValues.Text2);
            return result;
        }
        #endregion
        #region RichEditThemeColorValuesToThemeColorIndexTranslationTable
        /// <summary>
        /// The capacity of 17 equals the number of entries added: the same 16 keys as the scheme
        /// table, plus Nil.
        /// </summary>
        static Dictionary<ThemeColorValues, ThemeColorIndex> CreateRichEditThemeColorValuesToThemeColorIndexTranslationTable() {
            Dictionary<ThemeColorValues, ThemeColorIndex> result = new Dictionary<ThemeColorValues, ThemeColorIndex>(17);
            result.Add(ThemeColorValues.ColorAccent1, ThemeColorIndex.Accent1);
            result.Add(ThemeColorValues.ColorAccent2, ThemeColorIndex.Accent2);
            result.Add(ThemeColorValues.ColorAccent3, ThemeColorIndex.Accent3);
            result.Add(ThemeColorValues.ColorAccent4, ThemeColorIndex.Accent4);
            result.Add(ThemeColorValues.ColorAccent5, ThemeColorIndex.Accent5);
            result.Add(ThemeColorValues.ColorAccent6, ThemeColorIndex.Accent6);
            result.Add(ThemeColorValues.ColorBackground1, ThemeColorIndex.Light1);
            result.Add(ThemeColorValues.ColorBackground2, ThemeColorIndex.Light2);
            result.Add(ThemeColorValues.ColorForeground1, ThemeColorIndex.Dark1);
            result.Add(ThemeColorValues.ColorForeground2, ThemeColorIndex.Dark2);
            result.Add(ThemeColorValues.ColorFollowedHyperlink, ThemeColorIndex.FollowedHyperlink);
            result.Add(ThemeColorValues.ColorHyperlink, ThemeColorIndex.Hyperlink);
            result.Add(ThemeColorValues.ColorLight1, ThemeColorIndex.Light1);
            result.Add(ThemeColorValues.ColorLight2, ThemeColorIndex.Light2);
            result.Add(ThemeColorValues.ColorDark1, ThemeColorIndex.Dark1);
            result.Add(ThemeColorValues.ColorDark2, ThemeColorIndex.Dark2);
            // Only this table has an entry for Nil, which maps to ThemeColorIndex.None.
            result.Add(ThemeColorValues.Nil, ThemeColorIndex.None);
            return result;
        }
        #endregion
    }
    #endregion
}
#pragma warning restore 1591
