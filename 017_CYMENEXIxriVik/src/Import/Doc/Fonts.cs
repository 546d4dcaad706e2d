/*
 * Declares a short-backed flag set of table formatting options and a struct for an embedded font.
 * The struct holds the font's data, its index in the font table, and bold and italic flags.
 */
using System;

namespace CYMENEX.IxriVik.Import.Doc {
    [Flags]
    public enum Fatl : short {
        UseBorders				= 0x0001,
        UseShading				= 0x0002,
        UseFont					= 0x0004,
        UseColor				= 0x0008,
        UseBestFit				= 0x0010,
        ApplyToHeaderRows		= 0x0020,
        ApplyToLastRow			= 0x0040,
        ApplyToHeaderColumns	= 0x0080,
        ApplyToLastColumn		= 0x0100
    }

    public struct EmbeddedFontInfo {
        public int IndexInFontTable;
        /// <summary>
        /// Data is an array reference, so copies of this struct share the same bytes.
        /// </summary>
        public byte[] Data;
        public bool Bold;
        public bool Italic;
    }
}
