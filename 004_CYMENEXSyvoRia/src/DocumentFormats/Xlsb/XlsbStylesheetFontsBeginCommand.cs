/*
 * Handles the header record of the font block. It reads and writes a signed 32-bit font count, and
 * CreateFactory maps record id 43 to XlsbStylesheetFontCommand and id 612 to the end record.
 */
using System;
using System.Diagnostics;
using System.IO;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbStylesheetFontsBeginCommand : XlsbBeginCommand
    {
        public int FontsCount { get; set; }

        protected override XlsbCommandFactory CreateFactory()
        {
            var factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(43, typeof(XlsbStylesheetFontCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(612, typeof(XlsbEndCommand)));

            return factory;
        }
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            FontsCount = reader.ReadInt32();
            // Debug.Assert runs only in debug builds, where the count must be below 65491.
            Debug.Assert(FontsCount < 65491);
        }
        protected override void WriteCore(BinaryWriter writer)
        {
            writer.Write(FontsCount);
        }
        protected override Int32 GetSize()
        {
            // Four bytes, for the one Int32 count.
            return 4;
        }
        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }
}
