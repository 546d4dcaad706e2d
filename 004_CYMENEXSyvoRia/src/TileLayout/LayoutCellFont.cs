/*
 * Builds the display font of a layout cell on one mutable object. Initialize and the
 * CellFormatUpdate overloads set base properties, while RichTextFontUpdate and the two
 * DifferentialFormatUpdate methods overwrite only the properties their flags select, so the order
 * in which callers apply them decides which source wins. Finish fills in the theme typeface, an
 * empty name and a non-positive size. CreateFontInfo then turns the result into a cached FontInfo,
 * and reuses the default cell format's font when nothing differs from the default. Underline,
 * scheme style, script and four boolean flags share one packed int, while name, size and color are
 * separate fields.
 */
using System;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.TileLayout {
    public class LayoutCellFont : IFontInfoKey {
        /// <summary>
        /// Bit layout of packedValues: bits 0–5 hold underline (mask 63), bits 6–7 scheme style
        /// (192 = 3 &lt;&lt; 6), bit 8 bold, bit 9 italic, bit 10 strike-through, bits 11–12 script
        /// (6144 = 3 &lt;&lt; 11), and bit 13 the conditional-format color flag.
        /// </summary>
        const int OffsetSchemeStyle = 6;
        const int OffsetScript = 11;
        const int MaskUnderline = 63;
        const int MaskSchemeStyle = 192;
        const int MaskBold = 256;
        const int MaskItalic = 512;
        const int MaskStrikeThrough = 1024;
        const int MaskScript = 6144;
        const int MaskApplyCFFontColor = 8192;
        Color color;
        /// <summary>
        /// Zero when every packed property holds its zero value, which IsDefault treats as the
        /// default font.
        /// </summary>
        int packedValues;
        string name;
        double size;
        public XlUnderlineType Underline {
            get { return (XlUnderlineType)(packedValues & MaskUnderline); }
            // The old underline bits are cleared first so old and new values don't merge. The new
            // value is masked so it cannot spill into the scheme-style bits: 65 is stored as 65 &
            // 63 = 1.
            set {
                packedValues &= ~MaskUnderline;
                packedValues |= (int)value & MaskUnderline;
            }
        }
        public XlFontSchemeStyles SchemeStyle {
            // The getter shifts back down, for example packed 128 gives (128 & 192) >> 6 = 2.
            get { return (XlFontSchemeStyles)((packedValues & MaskSchemeStyle) >> OffsetSchemeStyle); }
            set {
                packedValues &= ~MaskSchemeStyle;
                // Only two bits are kept, so an enum value of 4 shifts to 256, is masked to 0 and
                // reads back as 0.
                packedValues |= ((int)value << OffsetSchemeStyle) & MaskSchemeStyle;
            }
        }
        public XlScriptType Script {
            // For example, packed 4096 gives (4096 & 6144) >> 11 = 2.
            get { return (XlScriptType)((packedValues & MaskScript) >> OffsetScript); }
            set {
                packedValues &= ~MaskScript;
                packedValues |= ((int)value << OffsetScript) & MaskScript;
            }
        }
        public bool Bold {
            get { return GetBooleanValue(MaskBold); }
            set { SetBooleanValue(MaskBold, value); }
        }
        public bool Italic {
            get { return GetBooleanValue(MaskItalic); }
            set { SetBooleanValue(MaskItalic, value); }
        }
        public bool StrikeThrough {
            get { return GetBooleanValue(MaskStrikeThrough); }
            set { SetBooleanValue(MaskStrikeThrough, value); }
        }
        public string Name { get { return name; } set { name = value; } }
        public double Size { get { return size; } set { size = value; } }
        public Color Color { get { return color; } set { color = value; } }
        public bool ApplyCFFontColor { get { return GetBooleanValue(MaskApplyCFFontColor); } set { SetBooleanValue(MaskApplyCFFontColor, value); } }
        public int PackedValues { get { return packedValues; } }
        bool GetBooleanValue(int mask) {
            return (packedValues & mask) != 0;
        }
        /// <summary>
        /// Sets or clears a single bit and leaves the other packed properties unchanged.
        /// </summary>
        void SetBooleanValue(int mask, bool value) {
            if (value)
                packedValues |= mask;
            else
                packedValues &= ~mask;
        }
        /// <summary>
        /// Overwrites every property from fontInfo except ApplyCFFontColor, which keeps its current
        /// bit. The color index is resolved to a display color through the document model, with
        /// Color.Empty passed as the default argument.
        /// </summary>
        public void Initialize(RunFontInfo fontInfo, DocumentModel documentModel) {
            Bold = fontInfo.Bold;
            Italic = fontInfo.Italic;
            StrikeThrough = fontInfo.StrikeThrough;
            Underline = fontInfo.Underline;
            Size = fontInfo.Size;
            Script = fontInfo.Script;
            SchemeStyle = fontInfo.SchemeStyle;
            Name = fontInfo.Name;
            Color = DisplayColorBuilder.CalculateColor(documentModel, fontInfo.ColorIndex, Color.Empty);
        }
        /// <summary>
        /// Applies a differential format: each property is copied only when its Apply flag is set,
        /// and the others keep their values. When the color is applied, ApplyCFFontColor is set to
        /// isCF, so passing false clears a flag set earlier.
        /// </summary>
        public void DifferentialFormatUpdate(RunFontInfo sourceFont, DifferentialFormatFirstFlags sourceFlags, DocumentModel documentModel, bool isCF) {
            if (sourceFlags.ApplyFontBold)
                Bold = sourceFont.Bold;
            if (sourceFlags.ApplyFontItalic)
                Italic = sourceFont.Italic;
            if (sourceFlags.ApplyFontStrikeThrough)
                StrikeThrough = sourceFont.StrikeThrough;
            if (sourceFlags.ApplyFontUnderline)
                Underline = sourceFont.Underline;
            if (sourceFlags.ApplyFontSize)
                Size = sourceFont.Size;
            if (sourceFlags.ApplyFontScript)
                Script = sourceFont.Script;
            if (sourceFlags.ApplyFontColor) {
                Color = DisplayColorBuilder.CalculateColor(documentModel, sourceFont.ColorIndex, Color.Empty);
                ApplyCFFontColor = isCF;
            }
            if (sourceFlags.ApplyFontSchemeStyle)
                SchemeStyle = sourceFont.SchemeStyle;
            if (sourceFlags.ApplyFontName)
                Name = sourceFont.Name;
        }
        /// <summary>
        /// Works like DifferentialFormatUpdate but skips any property the rich-text run has already
        /// set, so within this method the run's formatting takes precedence. An applied color
        /// always sets ApplyCFFontColor, because there is no isCF parameter.
        /// </summary>
        public void DifferentialFormatUpdateAfterRichtext(RunFontInfo sourceFont, DifferentialFormatFirstFlags sourceFlags, RichTextFontFlags richTextFlags, DocumentModel documentModel) {
            if (sourceFlags.ApplyFontBold && !richTextFlags.BoldApplied)
                Bold = sourceFont.Bold;
            if (sourceFlags.ApplyFontItalic && !richTextFlags.ItalicApplied)
                Italic = sourceFont.Italic;
            if (sourceFlags.ApplyFontStrikeThrough && !richTextFlags.StrikeApplied)
                StrikeThrough = sourceFont.StrikeThrough;
            if (sourceFlags.ApplyFontUnderline && !richTextFlags.UnderlineApplied)
                Underline = sourceFont.Underline;
            if (sourceFlags.ApplyFontSize && !richTextFlags.SizeApplied)
                Size = sourceFont.Size;
            if (sourceFlags.ApplyFontScript && !richTextFlags.ScriptApplied)
                Script = sourceFont.Script;
            if (sourceFlags.ApplyFontColor && !richTextFlags.ColorApplied) {
                Color = DisplayColorBuilder.CalculateColor(documentModel, sourceFont.ColorIndex, Color.Empty);
                ApplyCFFontColor = true;
            }
            if (sourceFlags.ApplyFontSchemeStyle && !richTextFlags.SchemeStyleApplied)
                SchemeStyle = sourceFont.SchemeStyle;
            if (sourceFlags.ApplyFontName && !richTextFlags.NameApplied)
                Name = sourceFont.Name;
        }
        /// <summary>
        /// Copies a property only where the cell's font differs from defaultFont, so properties
        /// equal to the default keep whatever this object already holds. Example: if the source and
        /// the default are both bold, Bold is left unchanged even if it is currently false.
        /// </summary>
        public void CellFormatUpdate(RunFontInfo sourceFont, RunFontInfo defaultFont, DocumentModel documentModel) {
            if (sourceFont.Bold != defaultFont.Bold)
                Bold = sourceFont.Bold;
            if (sourceFont.Italic != defaultFont.Italic)
                Italic = sourceFont.Italic;
            if (sourceFont.StrikeThrough != defaultFont.StrikeThrough)
                StrikeThrough = sourceFont.StrikeThrough;
            if (sourceFont.Underline != defaultFont.Underline)
                Underline = sourceFont.Underline;
            if (sourceFont.Size != defaultFont.Size)
                Size = sourceFont.Size;
            if (sourceFont.Script != defaultFont.Script)
                Script = sourceFont.Script;
            if (sourceFont.ColorIndex != defaultFont.ColorIndex)
                Color = DisplayColorBuilder.CalculateColor(documentModel, sourceFont.ColorIndex, Color.Empty);
            if (sourceFont.SchemeStyle != defaultFont.SchemeStyle)
                SchemeStyle = sourceFont.SchemeStyle;
            if (sourceFont.Name != defaultFont.Name)
                Name = sourceFont.Name;
        }
        /// <summary>
        /// Copies a property when the source differs from either the default font or the style
        /// font, so the current value is kept only when all three agree. Example: source size 11,
        /// default 11 and style 14 differ, so 11 is written. ApplyCFFontColor is not touched here.
        /// </summary>
        public void CellFormatUpdate(RunFontInfo sourceFont, RunFontInfo defaultFont, RunFontInfo styleFont, DocumentModel documentModel) {
            bool bold = sourceFont.Bold;
            if (bold != defaultFont.Bold || bold != styleFont.Bold)
                Bold = bold;
            bool italic = sourceFont.Italic;
            if (italic != defaultFont.Italic || italic != styleFont.Italic)
                Italic = italic;
            bool strikeThrough = sourceFont.StrikeThrough;
            if (strikeThrough != defaultFont.StrikeThrough || strikeThrough != styleFont.StrikeThrough)
                StrikeThrough = strikeThrough;
            XlUnderlineType underline = sourceFont.Underline;
            if (underline != defaultFont.Underline || underline != styleFont.Underline)
                Underline = underline;
            double size = sourceFont.Size;
            if (size != defaultFont.Size || size != styleFont.Size)
                Size = size;
            XlScriptType xlScriptType = sourceFont.Script;
            if (xlScriptType != defaultFont.Script || xlScriptType != styleFont.Script)
                Script = xlScriptType;
            int colorIndex = sourceFont.ColorIndex;
            if (colorIndex != defaultFont.ColorIndex || colorIndex != styleFont.ColorIndex)
                Color = DisplayColorBuilder.CalculateColor(documentModel, colorIndex, Color.Empty);
            XlFontSchemeStyles fontSchemeStyles = sourceFont.SchemeStyle;
            if (fontSchemeStyles != defaultFont.SchemeStyle || fontSchemeStyles != styleFont.SchemeStyle)
                SchemeStyle = fontSchemeStyles;
            string name = sourceFont.Name;
            if (name != defaultFont.Name || name != styleFont.Name)
                Name = name;
        }
        /// <summary>
        /// Overlays each run property whose flag is set. Unlike the differential-format methods, an
        /// applied color leaves ApplyCFFontColor as it is.
        /// </summary>
        public void RichTextFontUpdate(RunFontInfo richTextFont, RichTextFontFlags flags, RunFontInfo cellRunFont, DocumentModel documentModel) {
            if (flags.BoldApplied)
                Bold = richTextFont.Bold;
            if (flags.ItalicApplied)
                Italic = richTextFont.Italic;
            if (flags.StrikeApplied)
                StrikeThrough = richTextFont.StrikeThrough;
            if (flags.UnderlineApplied)
                Underline = richTextFont.Underline;
            if (flags.SizeApplied)
                Size = richTextFont.Size;
            if (flags.ScriptApplied)
                Script = richTextFont.Script;
            if (flags.ColorApplied)
                Color = DisplayColorBuilder.CalculateColor(documentModel, richTextFont.ColorIndex, Color.Empty);
            if (flags.SchemeStyleApplied)
                SchemeStyle = richTextFont.SchemeStyle;
            if (flags.NameApplied)
                Name = richTextFont.Name;
        }
        /// <summary>
        /// Fills gaps before the font is used. A scheme style other than None replaces the name
        /// with the theme typeface for the document culture. The empty-name check runs after that
        /// lookup, so an empty typeface also falls back to the name from
        /// RunFontInfo.CreateDefault(). A size of zero or less takes the default size.
        /// </summary>
        public void Finish(DocumentModel documentModel) {
            RunFontInfo defaultFontInfo = RunFontInfo.CreateDefault();
            XlFontSchemeStyles schemeStyle = SchemeStyle;
            if (schemeStyle != XlFontSchemeStyles.None)
                name = documentModel.OfficeTheme.FontScheme.GetTypeface(schemeStyle, documentModel.Culture);
            if (string.IsNullOrEmpty(name))
                name = defaultFontInfo.Name;
            if (size <= 0)
                size = defaultFontInfo.Size;
        }
        /// <summary>
        /// When nothing differs from the default item and the text is not rotated, the default cell
        /// format's font is returned. Otherwise RunFontInfo.GetFontInfoIndex builds an index from
        /// name, size, bold, italic, script, strike-through, underline and rotation, and FontCache
        /// is read at that index. Color, scheme style and ApplyCFFontColor are not part of that
        /// lookup.
        /// </summary>
        public FontInfo CreateFontInfo(DocumentModel documentModel, int textRotation) {
            if (IsDefault(documentModel.Cache.FontInfoCache.DefaultItem, textRotation))
                return documentModel.StyleSheet.DefaultCellFormat.FontInfo.GetFontInfo(documentModel);
            int fontInfoIndex = RunFontInfo.GetFontInfoIndex(documentModel, Name, Size, Bold, Italic, Script, StrikeThrough, Underline, textRotation);
            return documentModel.FontCache[fontInfoIndex];
        }
        /// <summary>
        /// Default means all packed bits are zero, color is transparent or empty, name and size are
        /// unset or equal to the default item's, and rotation is 0. Any single packed bit, such as
        /// ApplyCFFontColor alone or a non-None scheme style, makes the font non-default.
        /// </summary>
        bool IsDefault(RunFontInfo defaultInfo, int textRotation) {
            return packedValues == 0 && DXColor.IsTransparentOrEmpty(color) && (string.IsNullOrEmpty(name) || String.Compare(name, defaultInfo.Name) == 0) && (size == 0 || size == defaultInfo.Size) && textRotation == 0;
        }
        /// <summary>
        /// Copies all four fields, so the clone also carries ApplyCFFontColor and the other packed
        /// flags.
        /// </summary>
        public LayoutCellFont Clone() {
            LayoutCellFont clone = new LayoutCellFont();
            clone.color = color;
            clone.packedValues = packedValues;
            clone.name = name;
            clone.size = size;
            return clone;
        }
        /// <summary>
        /// Compares the same four fields that Clone copies. It is an overload with a LayoutCellFont
        /// parameter, not an override of object.Equals(object).
        /// </summary>
        public bool Equals(LayoutCellFont other) {
            return other != null && packedValues == other.packedValues && color == other.color && size == other.size && name == other.name;
        }
    }
    /// <summary>
    /// Records which properties of a rich-text run differ from the cell's own font.
    /// RichTextFontUpdate and DifferentialFormatUpdateAfterRichtext read these flags.
    /// </summary>
    public struct RichTextFontFlags {
        public bool UnderlineApplied { get; set; }
        public bool SchemeStyleApplied { get; set; }
        public bool ScriptApplied { get; set; }
        public bool BoldApplied { get; set; }
        public bool ItalicApplied { get; set; }
        public bool StrikeApplied { get; set; }
        public bool NameApplied { get; set; }
        public bool SizeApplied { get; set; }
        public bool ColorApplied { get; set; }
        /// <summary>
        /// Each flag is true exactly when the two fonts differ on that property. Name uses string
        /// equality, and color compares ColorIndex values rather than resolved display colors.
        /// </summary>
        public void Initialize(RunFontInfo richTextFont, RunFontInfo cellFont) {
            BoldApplied = richTextFont.Bold != cellFont.Bold;
            ItalicApplied = richTextFont.Italic != cellFont.Italic;
            StrikeApplied = richTextFont.StrikeThrough != cellFont.StrikeThrough;
            UnderlineApplied = richTextFont.Underline != cellFont.Underline;
            SizeApplied = richTextFont.Size != cellFont.Size;
            ScriptApplied = richTextFont.Script != cellFont.Script;
            SchemeStyleApplied = richTextFont.SchemeStyle != cellFont.SchemeStyle;
            NameApplied = richTextFont.Name != cellFont.Name;
            ColorApplied = richTextFont.ColorIndex != cellFont.ColorIndex;
        }
    }
}
