/*
 * Serializes a parsed formula into the binary token layout used by the XLSB exporter. It inherits
 * its traversal from the XLS RPN writer and overrides the operand encodings that differ. GetBinary
 * walks the tokens in order, writing each token's common data and then its operand fields through
 * Visit. Output goes to two writers shared as state: Writer takes fixed-size fields and
 * WriterExtra takes variable-length data such as array values, mem-area ranges and external table
 * names. The Visit and Write helpers depend on those writers, so they only work while GetBinary
 * has them open; the result is the main length, the main tokens, the extra length, then the extra
 * bytes.
 */
using System;
using System.IO;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Export.Xlsb;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export.Xlsb {
    public class BinaryRPNWriterXlsb : BinaryRPNWriterXls {
        public BinaryRPNWriterXlsb(IRPNContext context)
            : base(context) {
        }
        public override byte[] GetBinary(ParsedExpression expression) {
            // Defined names and conditional formats use the name factory and every other formula
            // uses the common one; the chosen factory is handed to WriteBaseData for each token.
            IParsedThingFactory factory = Context.WorkbookContext.DefinedNameProcessing
                || Context.WorkbookContext.ConditionalFormatProcessing ? ParsedThingFactories.NameFactory : ParsedThingFactories.CommonFactory;
            using (MemoryStream mStream = new MemoryStream()) {
                using (Writer = new BinaryWriter(mStream)) {
                    // Reserves four bytes for the main token length, which is only known after the
                    // loop and is patched in at offset zero.
                    Writer.Write(0);
                    using(MemoryStream msExtra = new MemoryStream()) {
                        using (WriterExtra = new BinaryWriter(msExtra)) {
                            // CurrentExpression is shared with the pending offset writers, which
                            // compare their counter against it to decide when they may write.
                            CurrentExpression = 0;
                            while (CurrentExpression < expression.Count) {
                                WriteBaseData(expression[CurrentExpression], factory);
                                expression[CurrentExpression].Visit(this);
                    
                                // Pending writers are taken from the front in order; only those
                                // whose counter equals the token just written are flushed, and the
                                // first mismatch stops the scan so later writers wait for their
                                // own token.
                                while (PendingOffsetWriters.Count > 0) {
                                    IOffsetPositionWriter ows = PendingOffsetWriters[0];
                                    if (ows.OffsetPositionThingsCounter != CurrentExpression) {
                                        break;
                                    }
                                    ows.WriteData(Writer);
                                    PendingOffsetWriters.RemoveAt(0);
                                }
                                CurrentExpression++;
                            }
                            // The patched length excludes its own four bytes; for example a
                            // 20-byte main stream stores 16.
                            mStream.Seek(0, SeekOrigin.Begin);
                            Writer.Write((uint)mStream.Length - 4);
                            // Returning to the end is required before writing more, otherwise the
                            // extra length would overwrite token bytes.
                            mStream.Seek(0, SeekOrigin.End);
                            long lengthOfExtra = msExtra.Length;
                            Writer.Write((uint)lengthOfExtra);
                            // The extra bytes are copied straight into the stream after their
                            // length, without passing through Writer.
                            msExtra.WriteTo(mStream);
                        }
                    }
                }
                return mStream.ToArray();
            }
        }
        /// <summary>
        /// The row goes into the main token and the column into the extra stream, each as four
        /// bytes.
        /// </summary>
        public override void Visit(ParsedThingExp thing) {
            CellPosition position = thing.Position;
            Writer.Write((uint)position.Row);
            WriterExtra.Write((uint)position.Column);
        }
        /// <summary>
        /// Rows are written as four-byte offsets; each column word keeps the low 14 bits of the
        /// column, sets bit 14 when the column is an offset and bit 15 when the row is. Example:
        /// column offset 3 with an absolute row gives 0x4003.
        /// </summary>
        protected override void WriteAreaRel(ParsedThingAreaN thing) {
            CellOffset first = thing.First;
            CellOffset last = thing.Last;
            Writer.Write((uint)first.Row);
            Writer.Write((uint)last.Row);
            ushort num = (ushort)((ushort)first.Column & 0x3FFF);
            if (first.ColumnType == CellOffsetType.Offset)
                num |= 0x4000;
            if (first.RowType == CellOffsetType.Offset)
                num |= 0x8000;
            Writer.Write(num);
            num = (ushort)((ushort)last.Column & 0x3FFF);
            if (last.ColumnType == CellOffsetType.Offset)
                num |= 0x4000;
            if (last.RowType == CellOffsetType.Offset)
                num |= 0x8000;
            Writer.Write(num);
        }
        /// <summary>
        /// Same layout as WriteAreaRel, but the flag bits mark relative positions rather than
        /// offsets; the row width follows the type of CellPosition.Row.
        /// </summary>
        protected override void WriteAreaBase(ParsedThingArea thing) {
            CellPosition topLeft = thing.TopLeft;
            CellPosition bottomRight = thing.BottomRight;
            Writer.Write(topLeft.Row);
            Writer.Write(bottomRight.Row);
            ushort num = (ushort)(topLeft.Column & 0x3FFF);
            if (topLeft.ColumnType == PositionType.Relative)
                num |= 0x4000;
            if (topLeft.RowType == PositionType.Relative)
                num |= 0x8000;
            Writer.Write(num);
            num = (ushort)(bottomRight.Column & 0x3FFF);
            if (bottomRight.ColumnType == PositionType.Relative)
                num |= 0x4000;
            if (bottomRight.RowType == PositionType.Relative)
                num |= 0x8000;
            Writer.Write(num);
        }
        /// <summary>
        /// Twelve zero bytes, the size of two four-byte rows plus two column words.
        /// </summary>
        public override void Visit(ParsedThingAreaErr thing) {
            BinaryWriter writer = Writer;
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
        }
        /// <summary>
        /// The sheet is mapped to its external sheet index, written as two bytes before the area; a
        /// sheet with no index (-1) throws instead of producing a bad reference.
        /// </summary>
        public override void Visit(ParsedThingArea3d thing) {
            SheetDefinition sheetDefinition = this.Context.WorkbookContext.GetSheetDefinition(thing.SheetDefinitionIndex);
            int index = Context.IndexOfExternalSheets(sheetDefinition);
            if (index == -1) throw new InvalidOperationException("Error writing ptgArea3dRel - external sheets index is -1 (xlsb exporter).");            
            Writer.Write((ushort)index);
            this.WriteAreaBase(thing);
        }
        public override void Visit(ParsedThingArea3dRel thing) {
            SheetDefinition sheetDefinition = this.Context.WorkbookContext.GetSheetDefinition(thing.SheetDefinitionIndex);
            int index = Context.IndexOfExternalSheets(sheetDefinition);
            if (index == -1) throw new InvalidOperationException("Error writing ptgArea3dRel - external sheets index is -1 (xlsb exporter).");
            
            Writer.Write((ushort)index);
            this.WriteAreaRel(thing);
        }
        /// <summary>
        /// After the sheet index come twelve zero bytes, matching the size of an error area.
        /// </summary>
        public override void Visit(ParsedThingAreaErr3d thing) {
            SheetDefinition sheetDefinition = this.Context.WorkbookContext.GetSheetDefinition(thing.SheetDefinitionIndex);
            int index = Context.IndexOfExternalSheets(sheetDefinition);
            if (index == -1) throw new InvalidOperationException("Error writing ptgErr3d - external sheets index is -1 (xlsb exporter).");
            Writer.Write((ushort)index);
            Writer.Write(0);
            Writer.Write(0);
            Writer.Write(0);
        }
        /// <summary>
        /// The main stream gets fourteen zero bytes, while height, then width, then the values go
        /// to the extra stream. Values are read at indices 0 to width*height-1, each wrapped by the
        /// factory for its type; an empty array writes only the two dimensions.
        /// </summary>
        public override void Visit(ParsedThingArray thing) {
            this.Writer.Write(0);
            this.Writer.Write((short)0);
            this.Writer.Write(0);
            this.Writer.Write(0);
            this.WriterExtra.Write(thing.Height);
            this.WriterExtra.Write(thing.Width);
            int num = thing.Width * thing.Height;
            IVariantArray arrayValue = thing.ArrayValue;
            for (int i = 0; i < num; i++) {
                IPtgExtraArrayValue PtgExtraArrayValue = XlsbPtgExtraArrayFactory.CreateArrayValue(arrayValue[i]);
                PtgExtraArrayValue.Value = arrayValue[i];
                PtgExtraArrayValue.Write(this.WriterExtra);
            }
        }
        /// <summary>
        /// Writes the row, then a single column word carrying the same bit 14 and bit 15 relative
        /// flags as the area form.
        /// </summary>
        protected override void WriteRefBase(ParsedThingRef thing) {
            CellPosition position = thing.Position;
            Writer.Write(position.Row);
            ushort num = (ushort)(position.Column & 0x3FFF);
            if (position.ColumnType == PositionType.Relative)
                num |= 0x4000;
            if (position.RowType == PositionType.Relative)
                num |= 0x8000;
            Writer.Write(num);
        }
        /// <summary>
        /// Wraps the row offset into 0..1048575 with a single add or subtract of 1048576, so -1
        /// becomes 1048575; the row goes out as four bytes before the column word.
        /// </summary>
        protected override void WriteRefRel(ParsedThingRefRel thing) {
            BinaryWriter writer = Writer;
            CellOffset location = thing.Location;
            int num = location.Row;
            if (num < 0)
                num += 1048576;
            else if (num > 1048575)
                num -= 1048576;
            ushort num2 = (ushort)((ushort)location.Column & 0x3FFF);
            if (location.ColumnType == CellOffsetType.Offset)
                num2 |= 0x4000;
            if (location.RowType == CellOffsetType.Offset)
                num2 |= 0x8000;
            writer.Write(num);
            writer.Write(num2);
        }
        /// <summary>
        /// Six zero bytes, the size of a four-byte row plus a column word.
        /// </summary>
        public override void Visit(ParsedThingRefErr thing) {
            BinaryWriter writer = Writer;
            writer.Write(0);
            writer.Write((short)0);
        }
        public override void Visit(ParsedThingRef3d thing) {
            SheetDefinition sheetDefinition = this.Context.WorkbookContext.GetSheetDefinition(thing.SheetDefinitionIndex);
            int index = Context.IndexOfExternalSheets(sheetDefinition);
            if (index == -1) throw new InvalidOperationException("Error writing ptgRef3d - external sheets index is -1 (xlsb exporter).");
            Writer.Write((ushort)index);
            this.WriteRefBase(thing);
        }
        public override void Visit(ParsedThingRef3dRel thing) {
            SheetDefinition sheetDefinition = this.Context.WorkbookContext.GetSheetDefinition(thing.SheetDefinitionIndex);
            int index = Context.IndexOfExternalSheets(sheetDefinition);
            if (index == -1) throw new InvalidOperationException("Error writing ptgRef3dRel - external sheets index is -1 (xlsb exporter).");
            Writer.Write((ushort)index);
            this.WriteRefRel(thing);
        }
        /// <summary>
        /// After the sheet index come six zero bytes, matching the size of an error reference.
        /// </summary>
        public override void Visit(ParsedThingErr3d thing) {
            SheetDefinition sheetDefinition = this.Context.WorkbookContext.GetSheetDefinition(thing.SheetDefinitionIndex);
            int index = Context.IndexOfExternalSheets(sheetDefinition);
            if (index == -1) throw new InvalidOperationException("Error writing ptgErr3d - external sheets index is -1 (xlsb exporter).");
            Writer.Write((ushort)index);
            Writer.Write(0);
            Writer.Write((short)0);
        }
        /// <summary>
        /// The external index is looked up from both the sheet and the name; the defined-name index
        /// follows it as a four-byte int.
        /// </summary>
        public override void Visit(ParsedThingNameX thing) {
            BinaryWriter writer = Writer;
            SheetDefinition sheetDefinition = this.Context.WorkbookContext.GetSheetDefinition(thing.SheetDefinitionIndex);
            int index = Context.IndexOfExternalSheetsNameX(sheetDefinition, thing.DefinedName);
            if (index == -1) throw new InvalidOperationException("Error writing ptgNameX - external sheets index is -1 (xlsb exporter).");
            writer.Write((ushort)index);
            int num = Context.IndexOfDefinedName(thing.DefinedName, sheetDefinition);
            writer.Write(num);
        }
        /// <summary>
        /// The length field is the encoded byte count halved, so it counts two-byte units; for a
        /// six-byte encoding it is 3, and the raw bytes follow.
        /// </summary>
        public override void Visit(ParsedThingStringValue thing) {
            byte[] bytes = XLStringEncoder.GetEncoding(true).GetBytes(thing.Value);
            this.Writer.Write((ushort)(bytes.Length / 2));
            this.Writer.Write(bytes);
        }
        /// <summary>
        /// A zero int and the base mem data go to the main stream; the extra stream gets the range
        /// count and, for each range, first row, last row, first column and last column.
        /// </summary>
        public override void Visit(ParsedThingMemArea thing) {
            BinaryWriter writer = Writer;
            writer.Write(0);
            WriteMemThing(thing);
            int count = thing.Ranges.Count;
            this.WriterExtra.Write(count);
            for (int i = 0; i < count; i++) {
                CellRangeInfo cellRangeInfo = thing.Ranges[i];
                WriterExtra.Write(cellRangeInfo.First.Row);
                WriterExtra.Write(cellRangeInfo.Last.Row);
                WriterExtra.Write(cellRangeInfo.First.Column);
                WriterExtra.Write(cellRangeInfo.Last.Column);
            }
        }
        /// <summary>
        /// External tables write eight zero bytes here and put their names in the extra stream.
        /// Internal tables write the table id and a column pair, where a missing start gives 0,0
        /// and a missing end repeats the start.
        /// </summary>
        public override void Visit(ParsedThingTableTemp thing) {
            Writer.Write((ushort)thing.SheetDefinitionIndex);
            ushort flags = GetFlags(thing);
            Writer.Write(flags);
            if (thing.IsExternal == true) {
                Writer.Write(0);
                Writer.Write((ushort)0);
                Writer.Write((ushort)0);
                WriteExternalTable(thing);
            }
            else {
                Writer.Write(thing.TableId);
                if(thing.ColumnStartIndex == -1) {
                    Writer.Write((ushort)0);
                    Writer.Write((ushort)0);
                }
                else {
                    Writer.Write((ushort)thing.ColumnStartIndex);
                    if (thing.ColumnEndIndex != -1) {
                        Writer.Write((ushort)thing.ColumnEndIndex);
                    }
                    else {
                        Writer.Write((ushort)thing.ColumnStartIndex);
                    }
                }
            }
        }
        /// <summary>
        /// The data type code fills bits 10-11 and external tables set bit 13. Internal tables set
        /// bit 1 for a column pair or bit 0 for a lone start column, plus the row code shifted left
        /// by 2. Example: Value with a lone column and row enum 1 gives 0x0400 | 0x0001 | 0x0008 =
        /// 0x0409.
        /// </summary>
        ushort GetFlags(ParsedThingTableTemp thing) {
            ushort result = 0;
            result |= (ushort)(GetCodeOfDataType(thing.DataType) << 10);
            if(thing.IsExternal == true) {
                result |= 1 << 13;
            }
            else {
                if(thing.ColumnStartIndex != -1) {
                    if(thing.ColumnEndIndex != -1) {
                        result |= 1 << 1;
                    }
                    else {
                        result |= 1 << 0;
                    }
                }
                result |= (ushort)(GetCodeOfRowType(thing.IncludedRows) << 2);
            }
            return result;
        }
        /// <summary>
        /// Any type other than Value or Array yields 0, the same code as Reference.
        /// </summary>
        int GetCodeOfDataType(OperandDataType type) {
            switch(type) {
                case OperandDataType.Reference:
                    return 0;
                case OperandDataType.Value:
                    return 1;
                case OperandDataType.Array:
                    return 2;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Translates the enum's numeric value through a fixed table, where 0, 4 and every unlisted
        /// value give 0. GetFlags shifts the result into the flags word, while WriteExternalTable
        /// writes it unshifted as a ushort.
        /// </summary>
        int GetCodeOfRowType(TableRowEnum rowEnum) {
            int num = (int)rowEnum;
            switch(num) {
                case 0:
                    return 0;
                case 1:
                    return 2;
                case 2:
                    return 8;
                case 4:
                    return 0;
                case 5:
                    return 6;
                case 6:
                    return 12;
                case 7:
                    return 1;
                case 8:
                    return 16;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Column presence is judged by the ColumnStart string here, not by ColumnStartIndex. Each
        /// name is written as a ushort character count followed by its little-endian UTF-16 bytes
        /// from Encoding.Unicode.
        /// </summary>
        void WriteExternalTable(ParsedThingTableTemp thing) {
            bool ifColumn = string.IsNullOrEmpty(thing.ColumnStart) == false;
            if (ifColumn == true) {
                WriterExtra.Write((byte)(0x01));
            }
            else {
                WriterExtra.Write((byte)(0x00));
            }
            WriterExtra.Write((ushort)GetCodeOfRowType(thing.IncludedRows));
            WriterExtra.Write((ushort)thing.TableName.Length);
            WriterExtra.Write(System.Text.Encoding.Unicode.GetBytes(thing.TableName));
            if(ifColumn == true) {
                WriterExtra.Write((ushort)0);
                bool notlonely = string.IsNullOrEmpty(thing.ColumnEnd) == false;
                // 1 marks a single column and 2 a column pair; with a single column, ColumnStart
                // is written a second time in the end slot.
                if(notlonely == false) {
                    WriterExtra.Write((byte)1);
                }
                else {
                    WriterExtra.Write((byte)2);
                }
                WriterExtra.Write((byte)1);
                WriterExtra.Write((ushort)2);
                WriterExtra.Write((ushort)thing.ColumnStart.Length);
                WriterExtra.Write(System.Text.Encoding.Unicode.GetBytes(thing.ColumnStart));
                WriterExtra.Write((byte)0);
                WriterExtra.Write((ushort)2);
                WriterExtra.Write((ushort)(notlonely ? thing.ColumnEnd : thing.ColumnStart).Length);
                WriterExtra.Write(System.Text.Encoding.Unicode.GetBytes(notlonely ? thing.ColumnEnd : thing.ColumnStart));
            }
        }
    }
}
