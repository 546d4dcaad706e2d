/*
 * Reads a family name for each font parsed from a font file, taking names from each font's name
 * table and turning any parse failure into an empty array.
 */
using System.Linq;

namespace CYMENEX.Drawing.Internal.Fonts.Sfnt
{
    static class SfntFontHelpers
    {
        public static string[] GetFontNames(byte[] fontFile)
        {
            try
            {
                SfntFont[] parsed = SfntFont.ParseAll(fontFile);
                // The family name is preferred, and the typographic family is tried only when it
                // is missing; an entry stays null if both are absent.
                return parsed?.Select(f =>
                    GetName(f, SfntNameID.FontFamily) ??
                    GetName(f, SfntNameID.TypographicFamily))
                    .ToArray() ?? EmptyArray<string>.Instance;
            }
            catch
            {
                // Any exception from parsing or decoding gives the same empty result as a null
                // parse.
                return EmptyArray<string>.Instance;
            }
        }


        public static string GetName(SfntFont font, SfntNameID id)
        {
            return GetName(font.Name, id);
        }


        public static string GetName(SfntNameTable nameTable, SfntNameID id)
        {
            if (nameTable == null)
                return null;
            foreach (SfntName sfntName in nameTable.Names)
            {
                // Only Microsoft-platform records with encoding 0 or 1 and language 0x0409 (US
                // English) match, and the first match is returned.
                if (sfntName.NameID == id && sfntName.PlatformID == SfntPlatformID.Microsoft &&
                    (sfntName.EncodingID == 1 || sfntName.EncodingID == 0) && sfntName.LanguageID == 0x0409)
                {
                    return sfntName.DecodedName;
                }
            }
            // No matching record, including an empty table, yields null.
            return null;
        }
    }
}
