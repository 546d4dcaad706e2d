/*
 * Handles a table slicer cache record that opens no block. ReadCore keeps the parsed header, and
 * Execute passes its RelationId to the same slicer cache relation import that
 * XlsbBeginSlicerCacheIdCommand uses. WriteCore and GetSize both use the header, so the written
 * bytes match the reported size.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbTableSlicerCacheIdCommand : XlsbCommandBase
    {
        FRTHeader header { get; set; } = new FRTHeader();

        /// <summary>
        /// Proxies the header, so it holds the parsed value only after ReadCore replaces the
        /// default header.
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
