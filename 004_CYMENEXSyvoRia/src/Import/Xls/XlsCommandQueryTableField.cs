/*
 * Reads and writes the record for one column of a query table, and appends that column to the
 * current table's refresh properties. ReadCore uses the command end to check whether a
 * TableFieldId precedes the name, and rereads the name without it if the first attempt fails or
 * does not end exactly there. ApplySheetContent relies on the formatting command having run first.
 * That command creates the columns list and sets the table id used to record this field's sort
 * condition.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using CYMENEX.Office.Native.Utils;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;
using CYMENEX.Office.Native;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Comparison;

namespace CYMENEX.SyvoRia.Import.Xls {
    public class XlsCommandQueryTableField : XlsCommandBase {
        XLUnicodeString name;

        public bool DataBound { get; set; }
        public bool FillFormulas { get; set; }
        public bool IsSortedInDescendingOrder { get; set; }
        public byte SortKey { get; set; }
        public bool ContainsRowNumbers { get; set; }
        public bool IsSorted { get; set; }
        public bool Clipped { get; set; }
        public int FieldId { get; set; }
        public int TableFieldId { get; set; }
        public string Name { get { return name.Value; } set { if (name == null) name = new XLUnicodeString(); name.Value = value; } }



        protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
            long commandStart = reader.Position;
            reader.Seek(4, SeekOrigin.Current); //skip Reserved1+Reserved2+Reserved3+Reserved4
            int options = reader.ReadInt32();
            // The bit is inverted: a clear 0x1 means data bound, and WriteCore sets 0x1 when
            // DataBound is false.
            DataBound = (options & 0x1) == 0;
            FillFormulas = (options & 0x2) != 0;
            IsSortedInDescendingOrder = (options & 0x4) != 0;
            // Bits 3 to 10 hold an eight-bit sort key; options 0x18 gives (0x18 & 0x7F8) >> 3 = 3.
            SortKey = (byte)((options & 0x7F8) >> 3);
            ContainsRowNumbers = (options & 0x800) != 0;
            IsSorted = (options & 0x2000) != 0;
            // Clipped is kept only for data-bound fields.
            if (!DataBound)
                Clipped = false;
            else
                Clipped = (options & 0x10000) != 0;
            FieldId = reader.ReadInt32();
            long currentPosition = reader.Position;
            long commandEnd = commandStart + this.Size;
            bool isFallback = false;
            // First attempt assumes a four-byte TableFieldId precedes the name; failure or a
            // position other than the command end triggers the reread below.
            try {
                TableFieldId = reader.ReadInt32();
                name = XLUnicodeString.FromStream(reader);
            }
            catch (EndOfStreamException) {
                isFallback = true;
            }
            catch (ArgumentOutOfRangeException) {
                isFallback = true;
            }
            isFallback |= reader.Position != commandEnd;
            if (isFallback) {
                TableFieldId = 0;
                reader.Seek(currentPosition, SeekOrigin.Begin);
                name = XLUnicodeString.FromStream(reader);
            }
        }
        protected override void WriteCore(BinaryWriter writer) {
            FutureRecordHeaderOld record = new FutureRecordHeaderOld();
            record.Alert = false;
            record.RangeOfCells = false;
            record.RecordTypeId = 0x807;
            record.Write(writer);
            int options = 0;
            if (!DataBound)
                options |= 0x1;
            if (FillFormulas)
                options |= 0x2;
            if (IsSortedInDescendingOrder)
                options |= 0x4;
            options |= SortKey << 3;
            if (ContainsRowNumbers)
                options |= 0x800;
            if (IsSorted)
                options |= 0x2000;
            if (Clipped)
                options |= 0x10000;
            writer.Write(options);
            writer.Write(FieldId);
            writer.Write(TableFieldId);
            name.Write(writer);
        }
        /// <summary>
        /// Appends to the columns of the refresh properties that the formatting command created for
        /// the current query table.
        /// </summary>
        protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
            QueryTable queryTable = contentBuilder.CurrentQueryTable;
            List<QueryTableField> columns = queryTable.RefreshProperties.Columns;
            QueryTableField queryTableField = new QueryTableField(Name, FieldId);
            columns.Add(queryTableField);
            queryTableField.DataBound = DataBound;
            queryTableField.FillFormulas = FillFormulas;
            queryTableField.Clipped = Clipped;
            queryTableField.ContainsRowNumbers = ContainsRowNumbers;
            queryTableField.TableColumnId = TableFieldId;
            SortState sortState = null;
            contentBuilder.QueryTableSortStates.TryGetValue(contentBuilder.CurrentQueryTableTableId, out sortState);
            // Conditions are stored under SortKey - 1, so sort key 1 fills slot 0. Key 0, an
            // unsorted field or a zero table id records nothing.
            if (IsSorted && SortKey > 0 && contentBuilder.CurrentQueryTableTableId != 0)
                contentBuilder.QueryTableSortConditions[SortKey - 1] = new XlsQueryTableSortInfo { TableColumnId = TableFieldId, Descending = IsSortedInDescendingOrder };
        }

        public override IXlsCommand GetInstance() {
            return this;
        }
        /// <summary>
        /// 16 matches the bytes ReadCore consumes before the name: four skipped, then options,
        /// FieldId and TableFieldId at four each. A name must already be set.
        /// </summary>
        protected override short GetSize() {
            return (short)(16 + name.Length);
        }
    }
}
