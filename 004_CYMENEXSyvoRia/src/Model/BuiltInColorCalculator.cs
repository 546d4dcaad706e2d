/*
 * Resolves small integer color keys, -1 through 47, into ColorModelInfo values from a fixed table
 * built once at type initialization. A key maps to one of four kinds of value: the empty color, a
 * theme color index with or without an extra double argument, an explicit opaque RGB color, or an
 * int passed to ColorModelInfo.Create. CreateColorIndex is the entry point that also registers the
 * resolved value in a document's ColorModelInfoCache. GetColorModelInfo is the plain lookup and
 * raises an internal exception for keys outside the table.
 */
namespace CYMENEX.SyvoRia.Model {
    using System.Collections.Generic;
    public static class BuiltInColorCalculator {
        /// <summary>
        /// Filled by the static initializer, so a duplicate key passed to Add would fail type
        /// initialization of the whole class.
        /// </summary>
        static readonly Dictionary<int, CYMENEX.Office.Model.ColorModelInfo> builtInColorCollection = CreateBuiltInColorTable();
        static Dictionary<int, CYMENEX.Office.Model.ColorModelInfo> CreateBuiltInColorTable() {
            Dictionary<int, CYMENEX.Office.Model.ColorModelInfo> res = new Dictionary<int, CYMENEX.Office.Model.ColorModelInfo>();
            // Key -1 is the only entry built from DXColor.Empty.
            res.Add(-1, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.Empty));
            res.Add(0, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(0)));
            res.Add(1, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(1)));
            // From here on the key no longer equals the theme index: key 2 maps to theme index 3
            // and key 3 to index 4. Theme index 2 is never produced by this table.
            res.Add(2, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(3)));
            res.Add(3, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(4)));
            // Keys 3 to 7 all use theme index 4. This is the only group with four variants that
            // take a second double argument, and it is the only group that includes
            // 0.499984740745262.
            res.Add(4, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(4), 0.39997558519241921));
            res.Add(5, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(4), 0.499984740745262));
            res.Add(6, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(4), 0.59999389629810485));
            res.Add(7, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(4), 0.79998168889431442));
            // Keys 8 to 27 repeat one pattern for theme indexes 5 to 9: the plain theme color,
            // then the same index with each of the three doubles used below.
            res.Add(8, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(5)));
            res.Add(9, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(5), 0.39997558519241921));
            res.Add(10, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(5), 0.59999389629810485));
            res.Add(11, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(5), 0.79998168889431442));
            res.Add(12, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(6)));
            res.Add(13, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(6), 0.39997558519241921));
            res.Add(14, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(6), 0.59999389629810485));
            res.Add(15, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(6), 0.79998168889431442));
            res.Add(16, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(7)));
            res.Add(17, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(7), 0.39997558519241921));
            res.Add(18, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(7), 0.59999389629810485));
            res.Add(19, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(7), 0.79998168889431442));
            res.Add(20, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(8)));
            res.Add(21, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(8), 0.39997558519241921));
            res.Add(22, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(8), 0.59999389629810485));
            res.Add(23, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(8), 0.79998168889431442));
            res.Add(24, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(9)));
            res.Add(25, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(9), 0.39997558519241921));
            res.Add(26, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(9), 0.59999389629810485));
            res.Add(27, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(9), 0.79998168889431442));
            // Keys 28 and 29 use theme indexes 10 and 11 with no extra argument.
            res.Add(28, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(10)));
            res.Add(29, CYMENEX.Office.Model.ColorModelInfo.Create(new CYMENEX.Office.Model.ThemeColorIndex(11)));
            // Keys 30 to 46 are explicit colors, all with alpha 255, so every one is fully opaque.
            res.Add(30, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 0, 97, 0)));
            res.Add(31, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 63, 63, 63)));
            res.Add(32, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 63, 63, 118)));
            res.Add(33, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 127, 127, 127)));
            res.Add(34, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 156, 0, 6)));
            res.Add(35, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 156, 101, 0)));
            res.Add(36, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 165, 165, 165)));
            res.Add(37, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 178, 178, 178)));
            res.Add(38, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 198, 239, 206)));
            res.Add(39, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 242, 242, 242)));
            res.Add(40, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 250, 125, 0)));
            res.Add(41, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 255, 0, 0)));
            res.Add(42, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 255, 128, 1)));
            res.Add(43, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 255, 199, 206)));
            res.Add(44, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 255, 204, 153)));
            res.Add(45, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 255, 235, 156)));
            res.Add(46, CYMENEX.Office.Model.ColorModelInfo.Create(CYMENEX.Utils.DXColor.FromArgb(255, 255, 255, 204)));
            // The only entry built through the int overload of ColorModelInfo.Create.
            res.Add(47, CYMENEX.Office.Model.ColorModelInfo.Create(65));
            return res;
        }

        /// <summary>
        /// Resolves the key with GetColorModelInfo and then adds the value to the given cache,
        /// returning the int that AddItem yields. An unknown key fails before the cache is touched.
        /// The cache argument is dereferenced without a check.
        /// </summary>
        public static int CreateColorIndex(CYMENEX.SyvoRia.Model.DocumentCache cache, int colorKey) {
            return cache.ColorModelInfoCache.AddItem(GetColorModelInfo(colorKey));
        }
        /// <summary>
        /// Reads the static table only. For a key such as -2 or 48, TryGetValue fails and
        /// Exceptions.ThrowInternalException is called instead of a value being returned.
        /// </summary>
        public static CYMENEX.Office.Model.ColorModelInfo GetColorModelInfo(int colorKey) {
            CYMENEX.Office.Model.ColorModelInfo colorModelInfo;
            if (!builtInColorCollection.TryGetValue(colorKey, out colorModelInfo))
                CYMENEX.Office.Utils.Exceptions.ThrowInternalException();
            return colorModelInfo;
        }
    }
}
