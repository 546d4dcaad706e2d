/*
 * Reads and writes the four-byte header record that opens a block of number-format records. The
 * count is read as a signed 32-bit integer and written back unchanged, and CreateFactory builds a
 * factory that maps record id 44 to XlsbNumberFormatCommand and id 616 to the closing
 * XlsbEndCommand.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbBeginNumberFormatCommand : XlsbBeginCommand
    {
        public int NumberFormatsCount { get; set; }

        protected override XlsbCommandFactory CreateFactory()
        {
            var factory = new XlsbCommandFactory();
            factory.AddCommandInfo(new XlsCommandInfo(44, typeof(XlsbNumberFormatCommand)));
            factory.AddCommandInfo(new XlsCommandInfo(616, typeof(XlsbEndCommand)));

            return factory;
        }
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            NumberFormatsCount = reader.ReadInt32();
        }
        protected override void WriteCore(BinaryWriter writer)
        {
            writer.Write(NumberFormatsCount);
        }
        protected override int GetSize()
        {
            // The count is a single Int32, the only field ReadCore and WriteCore handle.
            return 4;
        }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }
}
