/*
 * Converts a font record between the stream and a RunFontInfo in the style sheet. ReadCore decodes
 * size, style flags, weight, script, underline, family, charset, a color, the font scheme and the
 * name. Execute clones the model's default run font, overwrites it with these values, registers
 * the color and then the font with the style sheet. WriteCore reverses the encoding, writing an
 * automatic-color marker instead of ColorInfo when IsAutomaticFontColor is set.
 */
using CYMENEX.Export.Xl;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbStylesheetFontCommand : XlsbCommandBase
    {
        public double FontSize { get; set; }
        public bool Italic { get; set; }
        public bool StrikeThrough { get; set; }
        public bool Outline { get; set; }
        public bool Shadow { get; set; }
        public bool Condense { get; set; }
        public bool Extend { get; set; }
        public short Boldness { get; set; }
        public XlScriptType Script { get; set; }
        public XlUnderlineType Underline { get; set; }
        public byte FontFamily { get; set; }
        public byte Charset { get; set; }
        public ColorModelInfo ColorInfo { get; set; }
        /// <summary>
        /// Used only by WriteCore. ReadCore never sets it.
        /// </summary>
        public bool IsAutomaticFontColor { get; set; }
        public XlFontSchemeStyles FontScheme { get; set; }
        public XLWideString Name { get; set; }

        /// <summary>
        /// Sizes are stored multiplied by 20. A stored 220 reads as 11.0, and WriteCore turns 11.0
        /// back into 220.
        /// </summary>
        const short fontCoef = 20;

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            FontSize = reader.ReadInt16() / (double)fontCoef;
            // Bit 0x0001 and the bits above 0x0080 are not decoded, and bold comes from the
            // separate weight field.
            short options = reader.ReadInt16();
            Italic = (options & 0x0002) != 0;
            StrikeThrough = (options & 0x0008) != 0;
            Outline = (options & 0x0010) != 0;
            Shadow = (options & 0x0020) != 0;
            Condense = (options & 0x0040) != 0;
            Extend = (options & 0x0080) != 0;
            // Weight value. Execute treats exactly 700 as bold, so any other weight, 800 for
            // example, imports as not bold.
            Boldness = reader.ReadInt16();
            Script = (XlScriptType)reader.ReadInt16();
            Underline = (XlUnderlineType)reader.ReadByte();
            FontFamily = reader.ReadByte();
            Charset = reader.ReadByte();
            // reserved
            reader.ReadByte();
            ColorInfo = BrtColor.FromStream(reader);
            //this is to reverse enum values as in Xl there is reverse order of indexes
            FontScheme = (XlFontSchemeStyles)((3-reader.ReadByte()) % 3);
            Name = XLWideString.FromStream(reader);
        }
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder)
        {
            // Working on a clone leaves the cached default unchanged. Properties this record
            // doesn't carry keep the default's values.
            RunFontInfo fi = contentBuilder.DocumentModel.GetDefaultRunFontInfoZeroItemInCache().Clone();
            fi.Size = FontSize;
            fi.Italic = Italic;
            fi.StrikeThrough = StrikeThrough;
            fi.Outline = Outline;
            fi.Shadow = Shadow;
            fi.Condense = Condense;
            fi.Extend = Extend;
            fi.Bold = Boldness == 700;
            fi.Script = Script;
            fi.Underline = Underline;
            fi.FontFamily = FontFamily;
            fi.Charset = Charset;
            // The color is registered first, and the font keeps the index it returns.
            fi.ColorIndex = contentBuilder.StyleSheet.RegisterColor(ColorInfo);
            fi.SchemeStyle = FontScheme;
            fi.Name = Name.Value;

            contentBuilder.StyleSheet.RegisterFont(fi);

            return XlsbCommandReturnCode.None;
        }
        protected override void WriteCore(System.IO.BinaryWriter writer)
        {
            // The cast truncates toward zero, so a size that is not an exact multiple of 1/20
            // loses its remainder.
            writer.Write((short)(FontSize * fontCoef));
            short options = CombineFlags();
            writer.Write(options);
            writer.Write(Boldness);
            writer.Write((short)Script);
            writer.Write((byte)Underline);
            writer.Write(FontFamily);
            writer.Write(Charset);
            // Zero for the reserved byte that ReadCore skips.
            writer.Write((byte)0);
            if (IsAutomaticFontColor)
                BrtColor.WriteAutomaticFontColor(writer);
            else
                BrtColor.WriteColor(writer, ColorInfo);
            // Same mapping as in ReadCore. It is its own inverse on 0..2, so 1 and 2 swap back.
            writer.Write((byte)((3-(byte)FontScheme)%3));
            Name.Write(writer);
        }
        protected override int GetSize()
        { 
            // 21 counts the 13 bytes of fixed fields written here plus 8 for the color, followed
            // by the name's encoded size.
            return 21 + Name.Size;
        }
        private short CombineFlags()
        {
            short options = 0;
            if (Italic)
                options |= 0x0002;
            if (StrikeThrough)
                options |= 0x0008;
            if (Outline)
                options |= 0x0010;
            if (Shadow)
                options |= 0x0020;
            if (Condense)
                options |= 0x0040;
            if (Extend)
                options |= 0x0080;
            return options;
        }
    }
}
