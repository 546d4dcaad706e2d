/*
 * Builds the catalogue of installed fonts that the substitution engine matches PDF fonts against.
 * The engine lists every family from Skia's default font manager. Each family records its
 * alternative names and one entry per non-oblique style, and each entry reads fixed pitch, a
 * PANOSE-based serif flag and the PostScript name from the typeface's OpenType tables. The matcher
 * base class picks a family or font, and the two overrides turn that choice into an SKTypeface.
 */
using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Pdf.ContentGeneration.Extensions;
using CYMENEX.Pdf.ContentGeneration.Fonts;
using CYMENEX.Pdf.Native;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Pdf.Drawing.Skia {

    internal class SkiaFontSubstitutionEngine : FontMatcher<SkiaSystemFontFamily, SkiaSystemFont, SKTypeface> {

        private readonly SKFontManager fontManager;

        /// <summary>
        /// Walks the families by index in the manager's order and hands each family's style set to
        /// the family object.
        /// </summary>
        private static IList<SkiaSystemFontFamily> CreateSystemFonts(SKFontManager fontManager) {
            int fontFamliesCount = fontManager.FontFamilyCount;
            IList<SkiaSystemFontFamily> systemFonts = new List<SkiaSystemFontFamily>(fontFamliesCount);
            for (int i = 0; i < fontFamliesCount; i++) {
                var fontFamliyName = fontManager.GetFamilyName(i);
                var fontStyle = fontManager.GetFontStyles(i);
                systemFonts.Add(new SkiaSystemFontFamily(fontFamliyName, fontStyle));
            }
            return systemFonts;
        }

        public SkiaFontSubstitutionEngine()
            : base(CreateSystemFonts(SKFontManager.Default)) {
            this.fontManager = SKFontManager.Default;
        }

        protected override SKTypeface GetNativeFont(SkiaSystemFont font) {
            return SKTypeface.FromFamilyName(font.Family.FamilyName, font.Style);
        }

        protected override SKTypeface GetFirstMatchingNativeFont(SkiaSystemFontFamily family, DXFontDescriptor parameters) {
            // The descriptor's weight is cast straight to a Skia weight, width is always normal,
            // and slant is only italic or upright; the style object is disposed once MatchFamily
            // returns.
            using var fontStyle = new SKFontStyle((SKFontStyleWeight)parameters.Weight, SKFontStyleWidth.Normal, parameters.IsItalic() ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright);
            return this.fontManager.MatchFamily(family.FamilyName, fontStyle);
        }

    }

    internal static class SkiaFontHelper {

        /// <summary>
        /// Packs the tag's characters into a big-endian uint, one byte each with the first
        /// character highest, so "name" becomes 'n'&lt;&lt;24 | 'a'&lt;&lt;16 | 'm'&lt;&lt;8 | 'e'.
        /// </summary>
        private static uint MakeTableTag(string tag) {
            uint value = 0;
            foreach (var chr in tag) {
                value <<= 8;
                value |= (byte)chr;
            }
            return value;
        }

        /// <summary>
        /// Gives the parsed name table to action and returns its result, or null when the typeface
        /// has no name table.
        /// </summary>
        private static T ParseNameTable<T>(SKTypeface typeface, Func<PdfFontNameTableDirectoryEntry, T> action) where T : class {
            if (typeface.TryGetTableData(MakeTableTag("name"), out var data)) {
                using var nameTable = new PdfFontNameTableDirectoryEntry(data);
                return action(nameTable);
            }
            return default;
        }

        public static bool IsSerif(SKTypeface typeface) {
            if (typeface.TryGetTableData(MakeTableTag("OS/2"), out var data)) {
                using PdfFontOS2TableDirectoryEntry os2TableEntry = new(data);
                var panose = os2TableEntry.Panose;
                // Serif means the PANOSE family kind is text-and-display and the serif style ranks
                // below Normal_Sans; any other PANOSE data, or a missing OS/2 table, counts as not
                // serif.
                return panose.FamilyKind == PdfPanoseFamilyKind.TextAndDisplay && panose.SerifStyle < PdfPanoseSerifStyle.Normal_Sans;
            }
            return false;
        }

        public static string GetPostscriptName(SKTypeface typeface) {
            // Prefers the table's PostScriptName and falls back to the first name record with that
            // ID; the result is null when neither exists or there is no name table.
            return ParseNameTable(typeface, name => name.PostScriptName ?? name.Names.FirstOrDefault(n => n.NameID == PdfFontNameID.PostScriptName)?.Name);
        }

        public static IEnumerable<string> GetFamilyNames(SKTypeface typeface) {
            return ParseNameTable(typeface, name => name.Names.Where(n => n.NameID == PdfFontNameID.FontFamilyName).Select(n => n.Name));
        }

    }

    public class SkiaSystemFont : IFont {

        public SkiaSystemFontFamily Family { get; }
        public bool IsSerif { get; }
        public bool IsMonospaced { get; }
        public bool IsSymbol { get; }
        public string PostScriptName { get; }
        internal SKFontStyle Style { get; }

        /// <summary>
        /// A typeface is opened only to read these traits and is released at once; IsSymbol is
        /// always false here.
        /// </summary>
        internal SkiaSystemFont(SkiaSystemFontFamily parent, SKFontStyle fontStyle) {
            this.Family = parent;
            this.Style = fontStyle;
            using (var typeface = SKTypeface.FromFamilyName(parent.FamilyName, fontStyle)) {
                this.IsMonospaced = typeface.IsFixedPitch;
                this.IsSymbol = false;
                this.IsSerif = SkiaFontHelper.IsSerif(typeface);
                this.PostScriptName = SkiaFontHelper.GetPostscriptName(typeface);
            }
        }

    }

    public class SkiaSystemFontFamily : IFontFamily<SkiaSystemFont> {

        public string FamilyName { get; }
        public HashSet<string> FamilyNames { get; }
        public IList<SkiaSystemFont> Fonts { get; }

        internal SkiaSystemFontFamily(string familyName, SKFontStyleSet styles) {
            this.FamilyName = familyName;
            // The manager's own name is always in the set, so lookups by it succeed even when the
            // name table adds nothing, and the set drops duplicate names.
            this.FamilyNames = new HashSet<string>() { familyName };

            // Extra family names come from the name table of the family's first style.
            using (var typeface = SKTypeface.FromFamilyName(familyName, styles[0])) {
                var family = SkiaFontHelper.GetFamilyNames(typeface);
                if (family is not null) {
                    foreach (var fontFamilyName in family)
                        this.FamilyNames.Add(fontFamilyName);
                }
            }

            this.Fonts = new List<SkiaSystemFont>();
            // Oblique styles are left out, so only upright and italic faces become fonts.
            var fontStyles = from x in styles
                           where x.Slant != SKFontStyleSlant.Oblique
                           select x;
            foreach (var skFontStyle in fontStyles) {
                this.Fonts.Add(new SkiaSystemFont(this, skFontStyle));
            }
        }

    }

}
