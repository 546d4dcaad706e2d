/*
 * Handles the record that names one slicer cache by relationship id. ReadCore replaces the default
 * header with the one parsed from the stream, and Execute hands that header's RelationId to the
 * importer's slicer cache import. WriteCore and GetSize both go through the same header, so the
 * written bytes agree with the reported size. Record 1073 ends the block.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbBeginSlicerCacheIdCommand : XlsbBeginCommand
    {
        FRTHeader header { get; set; } = new FRTHeader();

        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(1073, typeof(XlsbEndCommand)));
            return commandFactory;
        }

        /// <summary>
        /// Reads and writes straight through to the header, so a value set before ReadCore is lost
        /// when ReadCore replaces the header.
        /// </summary>
        public string RelationId
        {
            get { return header.RelationId; }
            set { header.RelationId = value; }
        }

        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            header = FRTHeader.FromStream(reader);
        }

        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder)
        {
            contentBuilder.Importer.ImportSlicerCacheRelations(RelationId);
            return XlsbCommandReturnCode.None;
        }

        protected override void WriteCore(BinaryWriter writer)
        {
            this.header.Write(writer);
        }

        protected override int GetSize()
        {
            return this.header.GetSize();
        }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }
}
