/*
 * Reads the trailing data that BinaryRPNReaderXlsb queues for array constants, structured table
 * references, ParsedThingExp and memory areas, using the xlsb layouts instead of those of
 * ExtraReadingXlsVisitor. Every method reads from the shared Reader, so bytes must be consumed in
 * exact order, even where a value is dropped.
 */
namespace CYMENEX.SyvoRia.Import.Xlsb {
    using System;
    using System.IO;

    using CYMENEX.Office.Utils;
    using CYMENEX.Utils;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.SyvoRia.Import.Xls;

    public class ExtraReadingXlsbVisitor : ExtraReadingXlsVisitor {
        public ExtraReadingXlsbVisitor(BinaryRPNReaderXls binaryRPNReader) : base(binaryRPNReader) { }

        /// <summary>
        /// Height and width are Int32 values checked to the ranges 1 to 1048576 and 1 to 16384
        /// (0x4000). The factory reads each value's type from the reader and picks how to read it.
        /// Values fill Values in the order read, so a 2 by 3 array reads 6.
        /// </summary>
        public override void Visit(ParsedThingArray thing) {
            BinaryDataReaderBase reader = this.Reader;

            int arrayHeight = reader.ReadInt32();
            int arrayWidth = reader.ReadInt32();

            Guard.ArgumentIsInRange(1, 1048576, arrayHeight, "ArrayHeight");
            Guard.ArgumentIsInRange(1, 0x4000, arrayWidth, "ArrayWidth");

            var totalCells = arrayWidth * arrayHeight;
            var arr = VariantArray.Create(arrayWidth, arrayHeight);
            for (var i = 0; i < totalCells; i++) {
                var value = XlsbPtgExtraArrayFactory.CreateArrayValue(reader);
                value.Read(reader);
                arr.Values[i] = value.Value;
            }

            thing.ArrayValue = arr;
        }

        /// <summary>
        /// The layout is a byte that is 1 when column names follow, a 16-bit word whose low 5 bits
        /// are the row code, then the table name as a 16-bit count and UTF-16 text. Column info
        /// skips 2 bytes, reads a kind byte (2 marks a column range), skips 3, reads the start
        /// name, skips 3 and reads a second name. The second name is always read to keep the reader
        /// aligned, but it becomes ColumnEnd only for a range.
        /// </summary>
        public override void Visit(ParsedThingTableExt thing) {
            BinaryDataReaderBase reader = this.Reader;

            bool hasColumnsInfo = reader.ReadByte() == 0x01;
            thing.IncludedRows = BinaryRPNReaderXlsb.ConvertToModelRowType(reader.ReadUInt16() & 0x1F);

            int length = reader.ReadUInt16();
            thing.TableName = System.Text.Encoding.Unicode.GetString(reader.ReadBytes(length * 2));

            if (hasColumnsInfo) {
                reader.ReadInt16();
                bool isRangeReference = reader.ReadByte() == 0x02;
                reader.ReadBytes(3);
                length = reader.ReadUInt16();
                thing.ColumnStart = System.Text.Encoding.Unicode.GetString(reader.ReadBytes(length * 2));
                reader.ReadBytes(3);
                length = reader.ReadUInt16();
                string str2 = System.Text.Encoding.Unicode.GetString(reader.ReadBytes(length * 2));
                if (isRangeReference)
                    thing.ColumnEnd = str2;
            }
        }

        /// <summary>
        /// Completes the position left by BinaryRPNReaderXlsb.Visit(ParsedThingExp): the row read
        /// there is kept and the column is read here.
        /// </summary>
        public override void Visit(ParsedThingExp thing) {
            int row = thing.Position.Row;
            var column = Reader.ReadInt32();
            thing.Position = new CellPosition(column, row);
        }

        public override void Visit(ParsedThingMemArea thing) {
            BinaryDataReaderBase reader = this.Reader;
            // A UInt32 count is followed by that many ranges, each made of four UInt32 values in
            // the order first column, last column, first row, last row. Ranges that fail IsValid
            // are read but not added.
            UInt32 count = reader.ReadUInt32();

            for (int i = 0; i < count; i++) {
                int column1 = (int)reader.ReadUInt32();
                int column2 = (int)reader.ReadUInt32();
                int row1 = (int)reader.ReadUInt32();
                int row2 = (int)reader.ReadUInt32();

                var range = new CellRangeInfo(new CellPosition(column1, row1), new CellPosition(column2, row2));
                if (range.IsValid())
                    thing.Ranges.Add(range);
            }
        }
    }
}
