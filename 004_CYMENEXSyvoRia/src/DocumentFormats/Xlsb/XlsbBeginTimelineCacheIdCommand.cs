/*
 * Handles the record that names one timeline cache by relationship id. ReadCore replaces the
 * default header with the parsed one, and Execute passes that header's RelationId to the
 * importer's timeline cache relation import. WriteCore and GetSize both use the same header, so
 * the written bytes agree with the reported size. Record 2086 ends the block.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbBeginTimelineCacheIdCommand : XlsbBeginCommand
    {
        FRTHeader header { get; set; } = new FRTHeader();

        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(2086, typeof(XlsbEndCommand)));
            return commandFactory;
        }

        /// <summary>
        /// Proxies the header, so it holds the parsed value only after ReadCore, and anything set
        /// earlier is replaced.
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
            contentBuilder.Importer.ImportTimelineCacheRelations(RelationId);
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
