/*
 * Builds the font and fill tables that predefined differential formats point into, then turns a
 * chosen font, fill and border slot triple into a table-style element format. PrepareFonts fills
 * Fonts slots 0 through 32 from theme colors, and PrepareFills fills Fills slots through
 * AssignFillInfo, plus a bare entry at slot 49. RegisterDifferentialFormat reads those two tables
 * together with Borders, SecondFlagsInfoesBorders and SecondFlagsInfoesFills, so every slot it is
 * handed must already be populated. Each piece goes through the matching cache on Cache via
 * GetItemIndex, and only the returned indexes are stored on the formats.
 */
using CYMENEX.Office.Model;
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.Model {
    public partial class PredefinedDifferentialFormatsCreator {
        /// <summary>
        /// Builds one differential format from three table slots and passes a table-style element
        /// format that refers to it through TableStyleElementFormatCache. Font, fill and border are
        /// stored as cache indexes, not as objects, so Fonts, Fills and Borders must hold entries
        /// at the given slots when this runs. For example, (0, 7, 0) stores the cache indexes of
        /// the default font in Fonts[0], the solid theme-1 fill in Fills[7] and Borders[0], and
        /// leaves both font apply bits unset.
        /// </summary>
        void RegisterDifferentialFormat(int fontInfoIndex, int fillInfoIndex, int borderInfoIndex) {
            DifferentialFormat differentialFormat = new DifferentialFormat(DocumentModel);
            differentialFormat.AssignFontIndex(Cache.FontInfoCache.GetItemIndex(Fonts[fontInfoIndex]));
            differentialFormat.AssignFillIndex(Cache.FillInfoCache.GetItemIndex(Fills[fillInfoIndex]));
            differentialFormat.AssignBorderIndex(Cache.BorderInfoCache.GetItemIndex(Borders[borderInfoIndex]));
            // A new flags object is created on every call, so font bits set for one registration
            // never carry over to the next.
            DifferentialFormatFirstFlags FirstFlags = new DifferentialFormatFirstFlags();
            // Slot 0 holds RunFontInfo.CreateDefault(), so index 0 means no font override and the
            // bits stay unset. Any other slot turns on both bold and color, whatever that font
            // entry itself contains.
            if (fontInfoIndex != 0) {
                FirstFlags.ApplyFontBold = true;
                FirstFlags.ApplyFontColor = true;
            }
            differentialFormat.FirstFlags = FirstFlags;
            // The base second flags come from the border slot. The four fill-related bits are then
            // taken from the fill slot instead, so the border entry's values for those bits are
            // not what ends up on the format.
            DifferentialFormatSecondFlags SecondFlags = SecondFlagsInfoesBorders[borderInfoIndex];
            SecondFlags.ApplyFillPatternType = SecondFlagsInfoesFills[fillInfoIndex].ApplyFillPatternType;
            SecondFlags.ApplyFillForeColor = SecondFlagsInfoesFills[fillInfoIndex].ApplyFillForeColor;
            SecondFlags.ApplyFillBackColor = SecondFlagsInfoesFills[fillInfoIndex].ApplyFillBackColor;
            SecondFlags.HasVisibleFill = SecondFlagsInfoesFills[fillInfoIndex].HasVisibleFill;
            differentialFormat.SecondFlags = SecondFlags;
            // The element format stores this cache index rather than the format object, so the
            // differential format must go through DifferentialFormatCache before it is wrapped.
            int index = Cache.DifferentialFormatCache.GetItemIndex(differentialFormat);
            TableStyleElementFormat tableStyleElementFormat = new TableStyleElementFormat(DocumentModel);
            tableStyleElementFormat.AssignDifferentialFormatIndex(index);
            // The returned index is discarded, and nothing else uses the element format after this
            // call.
            Cache.TableStyleElementFormatCache.GetItemIndex(tableStyleElementFormat);
        }

        /// <summary>
        /// Fills Fonts slots 0 through 32. Each color is built from a theme index and, for most
        /// slots, a second numeric argument. Each color feeds one or two CreateRunFontInfo calls
        /// that differ only in the boolean. Slots are written out of order, and
        /// RegisterDifferentialFormat selects them by slot number, so changing a number changes
        /// which font every caller gets.
        /// </summary>
        void PrepareFonts() {
            // Slots 15 and 16 share plain theme 0. In this pair the lower slot gets true.
            ColorModelInfo colorInfo = ColorModelInfo.Create(new ThemeColorIndex(0));
            Fonts[15] = CreateRunFontInfo(colorInfo, true);
            Fonts[16] = CreateRunFontInfo(colorInfo, false);

            // Slots 1 and 2 share plain theme 1. Here the lower slot gets false, the opposite of
            // the theme-0 pair.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(1));
            Fonts[1] = CreateRunFontInfo(colorInfo, false);
            Fonts[2] = CreateRunFontInfo(colorInfo, true);
            // Slot 0 is the only font not built by CreateRunFontInfo, which matches
            // RegisterDifferentialFormat treating index 0 as the no-override case.
            Fonts[0] = RunFontInfo.CreateDefault();

            // Slots 3 to 14 pair theme indexes 4 to 9 with one shared negative argument. The odd
            // slot of each pair gets false and the even slot gets true, so theme 4 fills 3 and 4.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(4), -0.249977111117893);
            Fonts[3] = CreateRunFontInfo(colorInfo, false);
            Fonts[4] = CreateRunFontInfo(colorInfo, true);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(5), -0.249977111117893);
            Fonts[5] = CreateRunFontInfo(colorInfo, false);
            Fonts[6] = CreateRunFontInfo(colorInfo, true);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(6), -0.249977111117893);
            Fonts[7] = CreateRunFontInfo(colorInfo, false);
            Fonts[8] = CreateRunFontInfo(colorInfo, true);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(7), -0.249977111117893);
            Fonts[9] = CreateRunFontInfo(colorInfo, false);
            Fonts[10] = CreateRunFontInfo(colorInfo, true);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(8), -0.249977111117893);
            Fonts[11] = CreateRunFontInfo(colorInfo, false);
            Fonts[12] = CreateRunFontInfo(colorInfo, true);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(9), -0.249977111117893);
            Fonts[13] = CreateRunFontInfo(colorInfo, false);
            Fonts[14] = CreateRunFontInfo(colorInfo, true);

            // Slots 23 and 24 use theme 1 with a positive argument. Here the lower slot gets true.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(1), 0.499984740745262);
            Fonts[23] = CreateRunFontInfo(colorInfo, true);
            Fonts[24] = CreateRunFontInfo(colorInfo, false);

            // Slots 17 to 22 cover plain theme indexes 4 to 9, one slot each. Only slot 17 passes
            // false.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(4));
            Fonts[17] = CreateRunFontInfo(colorInfo, false);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(5));
            Fonts[18] = CreateRunFontInfo(colorInfo, true);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(6));
            Fonts[19] = CreateRunFontInfo(colorInfo, true);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(7));
            Fonts[20] = CreateRunFontInfo(colorInfo, true);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(8));
            Fonts[21] = CreateRunFontInfo(colorInfo, true);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(9));
            Fonts[22] = CreateRunFontInfo(colorInfo, true);

            // Slots 25 and 32 are built from equal theme-0 colors and differ only in the boolean,
            // even though they sit far apart.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(0), -0.149998474074526);
            Fonts[25] = CreateRunFontInfo(colorInfo, false);

            // Slots 26 to 31 cover theme indexes 4 to 9 with one shared positive argument, and all
            // pass false.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(4), 0.799981688894314);
            Fonts[26] = CreateRunFontInfo(colorInfo, false);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(5), 0.799981688894314);
            Fonts[27] = CreateRunFontInfo(colorInfo, false);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(6), 0.799981688894314);
            Fonts[28] = CreateRunFontInfo(colorInfo, false);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(7), 0.799981688894314);
            Fonts[29] = CreateRunFontInfo(colorInfo, false);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(8), 0.799981688894314);
            Fonts[30] = CreateRunFontInfo(colorInfo, false);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(9), 0.799981688894314);
            Fonts[31] = CreateRunFontInfo(colorInfo, false);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(0), -0.149998474074526);
            Fonts[32] = CreateRunFontInfo(colorInfo, true);
        }

        /// <summary>
        /// Populates Fills with solid fills. Each call passes the same ColorModelInfo instance as
        /// both color arguments, so every entry's two colors match. Slot numbers do not follow the
        /// order of the calls or the theme indexes, and RegisterDifferentialFormat picks fills by
        /// slot number.
        /// </summary>
        void PrepareFills() {
            ColorModelInfo colorInfo = ColorModelInfo.Create(new ThemeColorIndex(0), -0.149998474074526);
            // Slot 0 gets a solid theme-0 fill with a negative argument, not a bare FillInfo. The
            // bare entry is at slot 49.
            AssignFillInfo(0, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(0));
            AssignFillInfo(36, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(1));
            // Slots 7 to 13 hold plain theme 1 and then plain theme indexes 4 to 9. Plain theme 0
            // goes to slot 36 instead.
            AssignFillInfo(7, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(4), 0.799981688894314);
            // Slots 1 to 6 cover theme indexes 4 to 9 with one shared positive argument. Slot 1 is
            // set here, and slots 2 to 6 follow after the plain fills.
            AssignFillInfo(1, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(4));
            AssignFillInfo(8, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(5));
            AssignFillInfo(9, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(6));
            AssignFillInfo(10, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(7));
            AssignFillInfo(11, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(8));
            AssignFillInfo(12, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(9));
            AssignFillInfo(13, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(5), 0.799981688894314);
            AssignFillInfo(2, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(6), 0.799981688894314);
            AssignFillInfo(3, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(7), 0.799981688894314);
            AssignFillInfo(4, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(8), 0.799981688894314);
            AssignFillInfo(5, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(9), 0.799981688894314);
            AssignFillInfo(6, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(0), -0.349986266670736);
            AssignFillInfo(14, XlPatternType.Solid, colorInfo, colorInfo);

            // Slots 15 to 20 repeat theme indexes 4 to 9 with a smaller positive argument. Slots
            // 21 to 23 then step theme 1 through three decreasing positive arguments.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(4), 0.599993896298105);
            AssignFillInfo(15, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(5), 0.599993896298105);
            AssignFillInfo(16, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(6), 0.599993896298105);
            AssignFillInfo(17, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(7), 0.599993896298105);
            AssignFillInfo(18, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(8), 0.599993896298105);
            AssignFillInfo(19, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(9), 0.599993896298105);
            AssignFillInfo(20, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(1), 0.449995422223579);
            AssignFillInfo(21, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(1), 0.249977111117893);
            AssignFillInfo(22, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(1), 0.149998474074526);
            AssignFillInfo(23, XlPatternType.Solid, colorInfo, colorInfo);

            // For theme indexes 4 to 7 and 9, the -0.249977... argument goes to an odd slot
            // directly above the -0.499984... one. For example, theme 4 uses 25 and then 24, and
            // theme 9 uses 35 and then 34.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(4), -0.249977111117893);
            AssignFillInfo(25, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(4), -0.499984740745262);
            AssignFillInfo(24, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(5), -0.249977111117893);
            AssignFillInfo(27, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(5), -0.499984740745262);
            AssignFillInfo(26, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(6), -0.249977111117893);
            AssignFillInfo(29, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(6), -0.499984740745262);
            AssignFillInfo(28, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(7), -0.249977111117893);
            AssignFillInfo(31, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(7), -0.499984740745262);
            AssignFillInfo(30, XlPatternType.Solid, colorInfo, colorInfo);

            // Theme 8's first fill takes its slot from fontsCount rather than a literal, so where
            // it lands depends on that field's value at call time.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(8), -0.249977111117893);
            AssignFillInfo(fontsCount, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(8), -0.499984740745262);
            AssignFillInfo(32, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(9), -0.249977111117893);
            AssignFillInfo(35, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(9), -0.499984740745262);
            AssignFillInfo(34, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(1), 0.499984740745262);
            AssignFillInfo(37, XlPatternType.Solid, colorInfo, colorInfo);

            // Slots 38 to 43 cover theme indexes 4 to 9 with a third shared positive argument.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(4), 0.399975585192419);
            AssignFillInfo(38, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(5), 0.399975585192419);
            AssignFillInfo(39, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(6), 0.399975585192419);
            AssignFillInfo(40, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(7), 0.399975585192419);
            AssignFillInfo(41, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(8), 0.399975585192419);
            AssignFillInfo(42, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(9), 0.399975585192419);
            AssignFillInfo(43, XlPatternType.Solid, colorInfo, colorInfo);

            // Slots 44 to 48 finish with further theme-0 variants and one theme-1 variant, each
            // using a different negative argument.
            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(0), -0.249977111117893);
            AssignFillInfo(44, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(0), -0.0499893185216834);
            AssignFillInfo(45, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(1), -0.249977111117893);
            AssignFillInfo(46, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(0), -0.449995422223579);
            AssignFillInfo(47, XlPatternType.Solid, colorInfo, colorInfo);

            colorInfo = ColorModelInfo.Create(new ThemeColorIndex(0), -0.499984740745262);
            AssignFillInfo(48, XlPatternType.Solid, colorInfo, colorInfo);

            // Slot 49 is written directly with a default-constructed FillInfo. It bypasses
            // AssignFillInfo, so no pattern or colors are given for it here.
            Fills[49] = new FillInfo();
        }
    }
}
