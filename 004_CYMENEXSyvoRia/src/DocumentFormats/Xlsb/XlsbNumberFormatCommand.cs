/*
 * Holds one number format, made of a 16-bit id and a format string. ReadCore decodes both and
 * registers them right away with the content builder's style sheet, so registration happens during
 * reading. WriteCore writes the id and then the string as an XLWideString.
 */
using System;
using System.IO;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbNumberFormatCommand : XlsbCommandBase
    {
        public short FormatId { get; set; }
        public string FormatCode { get; set; }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
        protected override void ReadCore(Office.Utils.XlReader reader, XlsbContentBuilder contentBuilder)
        {
            FormatId = reader.ReadInt16();
            FormatCode = XLWideString.FromStream(reader).Value;
            contentBuilder.StyleSheet.RegisterNumberFormat(FormatId, FormatCode);
        }
        protected override void WriteCore(BinaryWriter writer)
        {
            writer.Write(FormatId);
            
            XLWideString wideString = new XLWideString(FormatCode);
            wideString.Write(writer);
        }
        protected override Int32 GetSize()
        {
            // Two bytes for the id plus the encoded size of the format string.
            return 2 + new XLWideString(FormatCode).Size;
        }
    }
}
