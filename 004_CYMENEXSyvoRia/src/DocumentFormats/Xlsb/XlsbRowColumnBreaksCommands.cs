/*
 * Handles the binary records for manual row and column page breaks. A begin record for each kind
 * registers a factory whose children are either break entries or the matching end record. The same
 * child id 0x18c becomes a row break or a column break depending on which container creates it.
 * Each break entry reads five 32-bit values. When executed, a manual entry adds its index to the
 * current worksheet's row or column break list.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb
{
    /// <summary>
    /// Shared header for both break containers. Its body is the two 32-bit counts, 8 bytes in all.
    /// </summary>
    public abstract class XlsbBeginBreakCommand : XlsbBeginCommand
    {
        public int BreaksCount { get; set; }
        public int ManualBreaksCount { get; set; }

        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            // Reading skips the 8 bytes of counts, so BreaksCount and ManualBreaksCount keep the
            // values they already had. Only WriteCore emits them.
            reader.Seek(8, SeekOrigin.Current);
        }

        protected override void WriteCore(BinaryWriter writer)
        {
            writer.Write(BreaksCount);
            writer.Write(ManualBreaksCount);
        }

        protected override int GetSize()
        {
            return 8;
        }

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
    }

    public class XlsbBeginRowBreakCommand : XlsbBeginBreakCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(0x18c, typeof(XlsbRowBreakCommand)));
            // 0x189 closes the row-break block. The column container closes on 0x18b instead,
            // while both use 0x18c for their entries.
            commandFactory.AddCommandInfo(new XlsCommandInfo(0x189, typeof(XlsbEndCommand)));
            return commandFactory;
        }
    }

    public class XlsbBeginColumnBreakCommand : XlsbBeginBreakCommand
    {
        protected override XlsbCommandFactory CreateFactory()
        {
            XlsbCommandFactory commandFactory = new XlsbCommandFactory();
            commandFactory.AddCommandInfo(new XlsCommandInfo(0x18c, typeof(XlsbColumnBreakCommand)));
            commandFactory.AddCommandInfo(new XlsCommandInfo(0x18b, typeof(XlsbEndCommand)));
            return commandFactory;
        }
    }

    /// <summary>
    /// One break entry: the break position, a start and end index, and two flags. It uses a fixed
    /// 20-byte body.
    /// </summary>
    public abstract class XlsbBreakCommandBase : XlsbCommandBase
    {
        public int BreakIndex { get; set; }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public bool IsManual { get; set; }
        public bool ByPivotTable { get; set; }


        public override IXlsbCommand GetInstance()
        {
            return this;
        }

        /// <summary>
        /// Five Int32 values in the order WriteCore writes them. A flag counts as true only when
        /// the value is greater than zero, so a negative value reads as false.
        /// </summary>
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder)
        {
            BreakIndex = reader.ReadInt32();
            StartIndex = reader.ReadInt32();
            EndIndex = reader.ReadInt32();
            IsManual = reader.ReadInt32() > 0;
            ByPivotTable = reader.ReadInt32() > 0;
        }

        protected override void WriteCore(BinaryWriter writer)
        {
            writer.Write(BreakIndex);
            writer.Write(StartIndex);
            writer.Write(EndIndex);
            writer.Write(IsManual ? 1 : 0);
            writer.Write(ByPivotTable ? 1 : 0);
        }

        protected override int GetSize()
        {
            return 20;
        }
    }

    public class XlsbRowBreakCommand : XlsbBreakCommandBase
    {
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder)
        {
            // Only manual breaks with an index of at least 1 reach the worksheet. Automatic
            // entries and index 0 are dropped, and StartIndex, EndIndex and ByPivotTable play no
            // part here.
            if (IsManual)
				if(BreakIndex >= 1)
					contentBuilder.CurrentWorksheet.RowBreaks.TryInsertWithoutHistory(BreakIndex);

            return XlsbCommandReturnCode.None;
        }
    }

    public class XlsbColumnBreakCommand : XlsbBreakCommandBase
    {
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder)
        {
            // Same rule as for row breaks, applied to the column break list.
            if (IsManual)
				if(BreakIndex >= 1)
					contentBuilder.CurrentWorksheet.ColumnBreaks.TryInsertWithoutHistory(BreakIndex);

            return XlsbCommandReturnCode.None;
        }
    }
}
