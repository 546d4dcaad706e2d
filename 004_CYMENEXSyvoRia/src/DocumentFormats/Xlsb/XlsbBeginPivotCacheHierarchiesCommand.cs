/*
 * Reads and writes the record that opens a pivot cache's hierarchy list. Its payload is a single
 * 32-bit count. Initialize gives the current pivot cache a new, empty hierarchy collection before
 * any nested records arrive. Inside the block, record 197 is handled by
 * XlsbBeginPivotCacheHierarchyCommand and record 196 closes the block.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    public class XlsbBeginPivotCacheHierarchiesCommand : XlsbBeginCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(197, typeof(XlsbBeginPivotCacheHierarchyCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(196, typeof(XlsbEndCommand)));
            return commandFactory;
        }

        /// <summary>
        /// Kept only so WriteCore can write it back; Initialize does not use it to size the
        /// collection.
        /// </summary>
        public int Count { get; set; }

        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            Count = reader.ReadInt32();
        }

        public override void Initialize(XlsbContentBuilder contentBuilder)
        {
            contentBuilder.CurrentPivotCacheInfo.CacheHierarchies = new PivotCacheHierarchyCollection();
        }

        protected override void WriteCore(BinaryWriter writer)
        {
            writer.Write(Count);
        }

        protected override int GetSize()
        {
            // Four bytes, the size of the Int32 Count that WriteCore writes.
            return 4;
        }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }
}
