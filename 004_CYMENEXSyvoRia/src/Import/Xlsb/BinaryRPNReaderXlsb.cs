/*
 * Decodes binary formula token streams in the xlsb layout into ParsedExpression objects,
 * overriding the inherited binary reader wherever field widths and flag layouts differ. A formula
 * comes either from a live XlReader (ReadFormula) or from a byte array (FromBinary). Both set
 * Reader and the end positions, then hand over to the inherited ProcessCore, which relies on the
 * overrides below for the xlsb parts. Tokens whose data continues after the token stream are added
 * to PtgsWithExtra. The ExtraReadingXlsbVisitor installed by the constructor holds the xlsb
 * layouts for that trailing data and reads from the same Reader.
 */
namespace CYMENEX.SyvoRia.Import.Xlsb {
    using System;
    using System.IO;

    using CYMENEX.Office.Utils;
    using CYMENEX.Utils;
    using CYMENEX.SyvoRia.Import.Xls;
    using CYMENEX.SyvoRia.Model;

    public class BinaryRPNReaderXlsb : BinaryRPNReaderXls {

        /// <summary>
        /// Maps the 5-bit table row code of a structured reference to a TableRowEnum. Codes 0x00
        /// and 0x04 both give Data, and any code not listed, such as 0x0D, gives NotDefined.
        /// Example: flag 0x0421 in Visit(ParsedThingTableTemp) gives (0x0421 &gt;&gt; 2) &amp; 0x1F
        /// = 8, so Totals.
        /// </summary>
        public static TableRowEnum ConvertToModelRowType(int code) {
            switch (code) {
                case 0x00:
                    return TableRowEnum.Data;
                case 0x01:
                    return TableRowEnum.All;
                case 0x02:
                    return TableRowEnum.Headers;
                case 0x03:
                    return TableRowEnum.NotDefined;
                case 0x04:
                    return TableRowEnum.Data;
                case 0x05:
                    return TableRowEnum.NotDefined;
                case 0x06:
                    return TableRowEnum.LastTotalRow;
                case 0x07:
                    return TableRowEnum.NotDefined;
                case 0x08:
                    return TableRowEnum.Totals;
                case 0x09:
                    return TableRowEnum.NotDefined;
                case 0x0A:
                    return TableRowEnum.NotDefined;
                case 0x0B:
                    return TableRowEnum.NotDefined;
                case 0x0C:
                    return TableRowEnum.MarkerRow;
                case 0x10:
                    return TableRowEnum.ThisRow;
                default:
                    return TableRowEnum.NotDefined;
            }
        }

        #region FormulaProcessor
        /// <summary>
        /// Sets ExtraReadingVisitor to the xlsb visitor and passes this reader to it, so the
        /// visitor reads trailing data from the same Reader.
        /// </summary>
        public BinaryRPNReaderXlsb(IRPNContext rpnContext)
            : base(rpnContext) {
            this.ExtraReadingVisitor = new ExtraReadingXlsbVisitor(this);
        }

        public override ParsedExpression ReadFormula(XlReader reader) {
            Guard.ArgumentNotNull(reader, "reader");

            // Reader must be set before anything else, because every Visit and Read method here
            // reads from it.
            this.Reader = reader;

            // The token data is preceded by its 32-bit byte length. If the length field starts at
            // 0 and holds 11, Position is 4 after the read, so ExpressionEndPosition is 15.
            int length = reader.ReadInt32();
            this.Expression = new ParsedExpression();
            this.ExpressionEndPosition = reader.Position + length;

            ProcessCore();

            return this.Expression;
        }

        public override ParsedExpression FromBinary(byte[] formulaData) {
            Guard.ArgumentNotNull(formulaData, "data");
            // At least the four bytes of the length field must be present.
            if (formulaData.Length < 4)
                throw new ArgumentException("Data length less than 4");

            int length = BitConverter.ToInt32(formulaData, 0);

            // A zero length returns an empty expression without running Process, so nothing after
            // the length field is read.
            if (length == 0)
                return new ParsedExpression();

            this.Expression = new ParsedExpression();
            // The tokens start right after the length field, at offset 4.
            Process(formulaData, 4, length);

            return this.Expression;
        }
        #endregion

        #region Override called
        protected override void Process(byte[] formulaData, int expressionStartPosition, int expressionLength) {
            // The reader wraps the whole array, so bytes past ExpressionEndPosition stay readable
            // for the trailing extra data.
            Reader = new ArrayReader(formulaData, expressionStartPosition);
            ExpressionEndPosition = expressionStartPosition + expressionLength;

            ProcessCore();

            // After the tokens and their extra data, the reader must stand exactly at the end of
            // the array. Leftover bytes mean some extra data was not consumed, and
            // InvalidDataException is thrown.
            if (!(Reader.Position == Reader.StreamLength))
                throw new InvalidDataException("Xlsb importer: not all formula's extra data is read.");
        }

        protected override void ProcessExtras() {
            // The trailing data starts with its own 32-bit length, cce, and FormulaEndPosition is
            // set from it before the base class reads the rest.
            int cce = Reader.ReadInt32();
            FormulaEndPosition = Reader.Position + cce;

            base.ProcessExtras();
        }

        protected override void ProcessThing(IParsedThingFactory factory) {
            IParsedThing thing = factory.CreateParsedThing(Reader);

            // The visit reads the token's body from Reader and must come first, because only then
            // does a ParsedThingTableTemp hold the fields that ToModelPtg converts.
            thing.Visit(this);
            if (thing is ParsedThingTableTemp) {
                thing = (thing as ParsedThingTableTemp).ToModelPtg();
                // Only a converted ParsedThingTableExt is queued for extra data. The expression
                // receives whatever ToModelPtg returned, not the temporary token.
                if (thing is ParsedThingTableExt)
                    PtgsWithExtra.Add(thing);
            }

            Expression.Add(thing);
        }

        /// <summary>
        /// Only offset rows are wrapped. A raw value of 65535 or more has 1048576 subtracted
        /// (1048575 gives -1), and a negative value has 1048576 added (-1 gives 1048575). Absolute
        /// rows pass through unchanged.
        /// </summary>
        protected override int RowRawToInt(int value, CellOffsetType locationType) {
            if (locationType == CellOffsetType.Offset) {
                if (value >= 65535)
                    value -= 1048576;
                else if (value < 0)
                    value += 1048576;
            }

            return value;
        }

        /// <summary>
        /// An area body is two Int32 rows (top, then bottom) followed by two UInt16 column words.
        /// In each word the low 14 bits are the column, bit 0x4000 marks the column relative and
        /// bit 0x8000 marks the row relative. Example: 0xC003 gives column 3 with both parts
        /// relative, and 0x0003 gives column 3 with both absolute.
        /// </summary>
        protected override void ReadAreaBase(ParsedThingArea thing) {
            BinaryDataReaderBase reader = Reader;

            int topRow = reader.ReadInt32();
            int bottomRow = reader.ReadInt32();
            UInt16 rawColumn1 = reader.ReadUInt16();
            int column1 = rawColumn1 & 0x3fff;
            PositionType columnType = Convert.ToBoolean(rawColumn1 & 0x4000) ? PositionType.Relative : PositionType.Absolute;
            PositionType rowType = Convert.ToBoolean(rawColumn1 & 0x8000) ? PositionType.Relative : PositionType.Absolute;
            thing.TopLeft = new CellPosition(column1, topRow, columnType, rowType);

            UInt16 rawColumn2 = reader.ReadUInt16();
            int column2 = rawColumn2 & 0x3fff;
            columnType = Convert.ToBoolean(rawColumn2 & 0x4000) ? PositionType.Relative : PositionType.Absolute;
            rowType = Convert.ToBoolean(rawColumn2 & 0x8000) ? PositionType.Relative : PositionType.Absolute;
            thing.BottomRight = new CellPosition(column2, bottomRow, columnType, rowType);
        }

        /// <summary>
        /// Uses the same 12-byte layout as ReadAreaBase, but relative parts become offsets. Columns
        /// go through RawToInt. An offset row keeps only its low 16 bits as a signed value, so raw
        /// 0xFFFFFFFE gives -2, while an absolute row is taken as read.
        /// </summary>
        protected override void ReadAreaRel(ParsedThingAreaN thing) {
            BinaryDataReaderBase reader = Reader;

            UInt32 rawRow1 = reader.ReadUInt32();
            UInt32 rawRow2 = reader.ReadUInt32();

            UInt16 rawColumn1 = reader.ReadUInt16();
            CellOffsetType column1Type = (Convert.ToBoolean(rawColumn1 & 0x4000)) ? CellOffsetType.Offset : CellOffsetType.Absolute;
            CellOffsetType row1Type = (Convert.ToBoolean(rawColumn1 & 0x8000)) ? CellOffsetType.Offset : CellOffsetType.Absolute;
            int column1 = RawToInt(rawColumn1, column1Type);
            int row1 = row1Type == CellOffsetType.Absolute ? (int)rawRow1 : (short)rawRow1;
            thing.First = new CellOffset(column1, row1, column1Type, row1Type);

            UInt16 rawColumn2 = reader.ReadUInt16();
            CellOffsetType column2Type = (Convert.ToBoolean(rawColumn2 & 0x4000)) ? CellOffsetType.Offset : CellOffsetType.Absolute;
            CellOffsetType row2Type = (Convert.ToBoolean(rawColumn2 & 0x8000)) ? CellOffsetType.Offset : CellOffsetType.Absolute;
            int column2 = RawToInt(rawColumn2, column2Type);
            int row2 = row2Type == CellOffsetType.Absolute ? (int)rawRow2 : (short)rawRow2;
            thing.Last = new CellOffset(column2, row2, column2Type, row2Type);
        }

        /// <summary>
        /// A 3D reference carries a 16-bit sheet index ahead of the area body, and Context maps it
        /// to a sheet definition index. The two reads must stay in this order to match the byte
        /// layout.
        /// </summary>
        public override void Visit(ParsedThingArea3d thing) {
            int sheetIndex = Reader.ReadUInt16();
            int definitionIndex = Context.GetSheetDefinitionIndex(sheetIndex);
            thing.SheetDefinitionIndex = definitionIndex;

            ReadAreaBase(thing);
        }

        /// <summary>
        /// Works like the absolute 3D area, but the body is read as offsets.
        /// </summary>
        public override void Visit(ParsedThingArea3dRel thing) {
            int sheetIndex = Reader.ReadUInt16();
            int definitionIndex = Context.GetSheetDefinitionIndex(sheetIndex);
            thing.SheetDefinitionIndex = definitionIndex;

            ReadAreaRel(thing);
        }

        /// <summary>
        /// An error area keeps no position. The 12 bytes of an area body (two Int32 rows and two
        /// UInt16 columns) are skipped so the next token starts in the right place.
        /// </summary>
        public override void Visit(ParsedThingAreaErr thing) {
            BinaryDataReaderBase reader = this.Reader;
            reader.ReadBytes(4);
            reader.ReadBytes(4);
            reader.ReadBytes(4);
        }

        /// <summary>
        /// The sheet index is still mapped and stored; only the area body is skipped.
        /// </summary>
        public override void Visit(ParsedThingAreaErr3d thing) {
            BinaryDataReaderBase reader = this.Reader;
            int sheetIndex = reader.ReadUInt16();
            thing.SheetDefinitionIndex = Context.GetSheetDefinitionIndex(sheetIndex);
            reader.ReadBytes(4);
            reader.ReadBytes(4);
            reader.ReadBytes(4);
        }

        /// <summary>
        /// A single-cell body is an Int32 row followed by an Int16 column word carrying the same
        /// flag bits as an area. The row goes through RowRawToInt, so it wraps only when it is an
        /// offset.
        /// </summary>
        protected override void ReadRefRel(ParsedThingRefRel thing) {
            BinaryDataReaderBase reader = Reader;

            int rawRow = reader.ReadInt32();

            Int16 rawColumn = reader.ReadInt16();
            CellOffsetType colType = (Convert.ToBoolean(rawColumn & 0x4000)) ? CellOffsetType.Offset : CellOffsetType.Absolute;
            CellOffsetType rowType = (Convert.ToBoolean(rawColumn & 0x8000)) ? CellOffsetType.Offset : CellOffsetType.Absolute;
            int column = RawToInt(rawColumn, colType);
            int row = RowRawToInt(rawRow, rowType);

            thing.Location = new CellOffset(column, row, colType, rowType);
        }

        /// <summary>
        /// In the absolute form the UInt32 row is cast to int as read, and the column keeps its low
        /// 14 bits.
        /// </summary>
        protected override void ReadRefBase(ParsedThingRef thing) {
            BinaryDataReaderBase reader = Reader;

            UInt32 rawRow = reader.ReadUInt32();

            UInt16 rawColumn = reader.ReadUInt16();
            int column = rawColumn & 0x3fff;
            PositionType colType = Convert.ToBoolean(rawColumn & 0x4000) ? PositionType.Relative : PositionType.Absolute;
            PositionType rowType = Convert.ToBoolean(rawColumn & 0x8000) ? PositionType.Relative : PositionType.Absolute;

            thing.Position = new CellPosition(column, (int)rawRow, colType, rowType);
        }

        public override void Visit(ParsedThingRef3d thing) {
            int sheetIndex = Reader.ReadUInt16();
            int definitionIndex = Context.GetSheetDefinitionIndex(sheetIndex);
            thing.SheetDefinitionIndex = definitionIndex;

            ReadRefBase(thing);
        }

        public override void Visit(ParsedThingRef3dRel thing) {
            int sheetIndex = Reader.ReadUInt16();
            int definitionIndex = Context.GetSheetDefinitionIndex(sheetIndex);
            thing.SheetDefinitionIndex = definitionIndex;

            ReadRefRel(thing);
        }

        /// <summary>
        /// Skips the 6-byte cell body (row and column word) of an error reference.
        /// </summary>
        public override void Visit(ParsedThingRefErr thing) {
            Reader.ReadUInt32();
            Reader.ReadUInt16();
        }

        /// <summary>
        /// Keeps the mapped sheet index, then skips the 6-byte cell body.
        /// </summary>
        public override void Visit(ParsedThingErr3d thing) {
            int sheetIndex = Reader.ReadUInt16();
            int definitionIndex = Context.GetSheetDefinitionIndex(sheetIndex);
            thing.SheetDefinitionIndex = definitionIndex;
            Reader.ReadInt32();
            Reader.ReadInt16();
        }

        /// <summary>
        /// The body holds only the row. The column starts at 0, and the token is queued so that
        /// ExtraReadingXlsbVisitor can read the column from the trailing data and rebuild Position
        /// with this row.
        /// </summary>
        public override void Visit(ParsedThingExp thing) {
            int row = Reader.ReadInt32();
            int column = 0;

            thing.Position = new CellPosition(column, row);
            PtgsWithExtra.Add(thing);
        }

        /// <summary>
        /// The 14 bytes of the body are skipped. The array's size and values come later from the
        /// trailing data, read by ExtraReadingXlsbVisitor.Visit(ParsedThingArray).
        /// </summary>
        public override void Visit(ParsedThingArray thing) {
            Reader.ReadUInt32();
            Reader.ReadUInt16();
            Reader.ReadUInt32();
            Reader.ReadUInt32();
            PtgsWithExtra.Add(thing);
        }

        public override void Visit(ParsedThingAttrIfError thing) {
            BinaryDataReaderBase reader = this.Reader;
            // The 16-bit field counts bytes from the position just after itself, because
            // ReadUInt16 runs before Position is read. Example: at position 10 a value of 8 gives
            // 20. The assert runs only in debug builds.
            var offset = reader.ReadUInt16() + reader.Position;

            System.Diagnostics.Debug.Assert(offset <= reader.StreamLength);

            var offsetReader = new AttrIfErrorOffsetPositionReader(thing, offset);
            AddOffsetReader(offsetReader);
        }

        /// <summary>
        /// Skips a 4-byte field, registers the token with RegisterMemThing and queues it, since its
        /// list of ranges is read from the trailing data.
        /// </summary>
        public override void Visit(ParsedThingMemArea thing) {
            BinaryDataReaderBase reader = this.Reader;
            reader.ReadInt32();
            RegisterMemThing(thing);
            PtgsWithExtra.Add(thing);
        }

        public override void Visit(ParsedThingStringValue thing) {
            // The text is a 16-bit character count followed by UTF-16LE data at two bytes per
            // character, so a length of 3 reads 6 bytes and a length of 0 reads none.
            ushort length = Reader.ReadUInt16();

            string str = System.Text.Encoding.Unicode.GetString(Reader.ReadBytes(length * 2));

            thing.Value = str;
        }

        /// <summary>
        /// The body is a 16-bit sheet index, a 16-bit flag, an Int32 table id, then two 16-bit
        /// column indices. Flag bits 0 to 1 give the columns type, bits 2 to 6 the row code, bits
        /// 10 to 11 the data type, and 0x1000 and 0x2000 the two deleted markers. Example: 0x0421
        /// gives columns type 1, Totals rows and Value data.
        /// </summary>
        public override void Visit(ParsedThingTableTemp thing) {
            int sheetIndex = this.Reader.ReadUInt16();

            UInt16 flag = Reader.ReadUInt16();
            byte columnsType = (byte)(flag & 0x0003);
            thing.IncludedRows = ConvertToModelRowType((flag >> 2) & 0x1F);
            byte dataType = (byte)((flag >> 10) & 0x0003);
            ApplyDataType(dataType, thing);
            bool firstColDeleted = (flag & 0x1000) > 0;
            bool tableDeleted = (flag & 0x2000) > 0;

            thing.TableId = Reader.ReadInt32();

            ReadColumns(columnsType, thing);

            // The sheet definition index is set only when the table is marked deleted and the
            // first column is not.
            if (!firstColDeleted && tableDeleted) {
                thing.SheetDefinitionIndex = Context.GetSheetDefinitionIndex(sheetIndex);
            }
        }

        /// <summary>
        /// Both indices are always read to keep the reader aligned. Type 0 then sets both to -1,
        /// type 1 sets only the end to -1, and types 2 and 3 keep both.
        /// </summary>
        void ReadColumns(byte columnsType, ParsedThingTableTemp thing) {
            thing.ColumnStartIndex = Reader.ReadUInt16();
            thing.ColumnEndIndex = Reader.ReadUInt16();
            if (columnsType == 0x00) {
                thing.ColumnStartIndex = -1;
                thing.ColumnEndIndex = -1;
            }
            else if (columnsType == 0x01)
                thing.ColumnEndIndex = -1;
        }

        /// <summary>
        /// dataType is masked to two bits by the caller, so it ranges from 0 to 3, and 3 maps to
        /// Default.
        /// </summary>
        private void ApplyDataType(byte dataType, ParsedThingTableTemp thing) {
            switch (dataType) {
                case 0x00:
                    thing.DataType = OperandDataType.Reference;
                    break;
                case 0x01:
                    thing.DataType = OperandDataType.Value;
                    break;
                case 0x02:
                    thing.DataType = OperandDataType.Array;
                    break;
                case 0x03:
                default:
                    thing.DataType = OperandDataType.Default;
                    break;
            }
        }
        #endregion
    }
}
