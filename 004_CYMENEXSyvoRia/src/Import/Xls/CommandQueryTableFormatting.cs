/*
 * Reads and writes the binary record that describes a query table's layout and sort setup, and
 * applies it to the query table being built. The record holds a range header, option bits, field
 * counts, unbound column counts, a table id and deleted field names. ReadCore uses the bytes left
 * before the command end to decide whether a table id precedes the names, and falls back to
 * reading names alone if that does not fit exactly. ApplySheetContent works on the query table the
 * properties command created. It gives that table new refresh properties and, when sorting is
 * flagged, a sort state. It stores TableId where the field commands that follow read it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using CYMENEX.XtraExport.Xls;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Native;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Comparison;

namespace CYMENEX.SyvoRia.Import.Xls {
    public class XlsCommandQueryTableFormatting : XlsCommandBase {
        /// <summary>
        /// Header backing the first three properties. Their setters create it on first use, but
        /// their getters and WriteCore expect it to exist, so ReadCore or one of those setters must
        /// run first.
        /// </summary>
        FutureRecordHeaderRef range;

        public CellRangeInfo RangeInfo { get { return range.Range; } set { if (range == null) range = new FutureRecordHeaderRef(); range.Range = value; } }
        public bool RangeOfCells { get { return range.RangeOfCells; } set { if (range == null) range = new FutureRecordHeaderRef(); range.RangeOfCells = value; } }
        public bool Alert { get { return range.Alert; } set { if (range == null) range = new FutureRecordHeaderRef(); range.Alert = value; } }
        public bool PreserveSortFilterLayout { get; set; }
        public bool IsSortApplied { get; set; }
        public bool IsSortCaseSensetive { get; set; }
        public bool IsHeaderSorted { get; set; }
        public bool IsNextFieldIdExceeded { get; set; }
        public bool DoesHaveTitlesOnLastRefresh { get; set; }
        public byte ExpectedVersion { get; set; }
        public int SortOrderCustomListIndex { get; set; }
        public int FieldsCount { get; set; }
        public int DeletedFieldsCount { get; set; }
        public int NextId { get; set; }
        public short UnboundColumnsLeftCount { get; set; }
        public short UnboundColumnsRightCount { get; set; }
        public int TableId { get; set; }
        public List<string> DeletedNames { get; set; }


        /// <summary>
        /// Reads the fixed fields, then takes the command end as the starting position plus Size to
        /// judge what trails the unbound column counts.
        /// </summary>
        protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
            long commandStart = reader.Position;
            range = FutureRecordHeaderRef.FromStream(reader);
            reader.Seek(4, SeekOrigin.Current); //reserved1+reserved2
            PreserveSortFilterLayout = (reader.ReadUInt16() & 0x1) != 0;

            short options = reader.ReadInt16();
            IsSortApplied = (options & 0x10) != 0;
            IsSortCaseSensetive = (options & 0x20) != 0;
            IsHeaderSorted = (options & 0x40) != 0;
            IsNextFieldIdExceeded = (options & 0x80) != 0;
            DoesHaveTitlesOnLastRefresh = (options & 0x200) != 0;
            // Bits 10 to 14 form a five-bit version, 0 to 31; for example options 0x0C00 gives
            // (0x0C00 & 0x7C00) >> 10 = 3.
            ExpectedVersion = (byte)((options & 0x7C00) >> 10);

            SortOrderCustomListIndex = reader.ReadInt32();
            FieldsCount = reader.ReadInt32();
            DeletedFieldsCount = reader.ReadInt32();
            NextId = reader.ReadInt32();
            UnboundColumnsLeftCount = reader.ReadInt16();
            UnboundColumnsRightCount = reader.ReadInt16();
            long currentPosition = reader.Position;
            long commandEnd = commandStart + this.Size;
            // With no deleted names, a TableId is read only if bytes remain, so a record ending
            // right after the unbound column counts gets TableId 0.
            if (DeletedFieldsCount == 0)
                TableId = currentPosition != commandEnd ? reader.ReadInt32() : 0;
            else {
                bool isFallback = false;
                long remainingBytes = commandEnd - currentPosition;
                // Each encoded name takes at least three bytes, so a corrupt count cannot force a
                // huge preallocation: count 1000 with 30 bytes left gives capacity 10, and a
                // negative value is clamped to 0.
                int initialCapacity = (int)Math.Max(0, Math.Min(DeletedFieldsCount, remainingBytes / 3));
                DeletedNames = new List<string>(initialCapacity);
                // First attempt assumes a four-byte TableId precedes the names.
                try {
                    TableId = reader.ReadInt32();
                    for (int i = 0; i < DeletedFieldsCount; i++) {
                        DeletedNames.Add(XLUnicodeString.FromStream(reader).Value);
                        if (reader.Position > commandEnd) { // maybe incorrectly parsed deletedName is longer than expected
                            break;
                        }
                    }
                }
                catch (EndOfStreamException) {
                    isFallback = true;
                }
                catch (ArgumentOutOfRangeException) {
                    isFallback = true;
                }
                // A read that throws nothing is still rejected unless it ends exactly at the
                // command end, because a misread string length shifts every later byte.
                isFallback |= reader.Position != commandEnd;
                // Fallback rereads the trailing bytes as names only, with TableId 0, and stops at
                // the command end even if fewer than DeletedFieldsCount names were found.
                if (isFallback) {
                    TableId = 0;
                    reader.Seek(currentPosition, SeekOrigin.Begin);
                    DeletedNames.Clear();
                    for (int i = 0; i < DeletedFieldsCount; i++) {
                        if (reader.Position >= commandEnd)
                            break;
                        DeletedNames.Add(XLUnicodeString.FromStream(reader).Value);
                    }
                }
            }
        }
        protected override void WriteCore(BinaryWriter writer) {
            // Record type 0x806 and RangeOfCells are forced before the header is written, whatever
            // ReadCore left there.
            range.RecordTypeId = 0x806;
            RangeOfCells = true;
            range.Write(writer);

            // Recomputed from the list so the count written matches the names that follow; a null
            // list writes zero and no names.
            DeletedFieldsCount = DeletedNames == null ? 0 : DeletedNames.Count;
            writer.Write((short)28);
            writer.Write((ushort)0xC);
            int options = 0;
            if (PreserveSortFilterLayout)
                options |= 0x7;
            if (IsSortApplied)
                options |= 0x100000;
            if (IsSortCaseSensetive)
                options |= 0x200000;
            if (IsHeaderSorted)
                options |= 0x400000;
            if (IsNextFieldIdExceeded)
                options |= 0x800000;
            if (DoesHaveTitlesOnLastRefresh)
                options |= 0x2000000;
            options |= ExpectedVersion << 26;
            writer.Write(options);
            writer.Write(SortOrderCustomListIndex);
            writer.Write(FieldsCount);
            writer.Write(DeletedFieldsCount);
            writer.Write(NextId);
            writer.Write((ushort)UnboundColumnsLeftCount);
            writer.Write((ushort)UnboundColumnsRightCount);
            writer.Write(TableId);
            if (DeletedFieldsCount > 0) {
                XLUnicodeString temp = new XLUnicodeString();
                for (int i = 0; i < DeletedFieldsCount; i++) {
                    temp.Value = DeletedNames[i];
                    temp.Write(writer);
                }
            }
        }
        /// <summary>
        /// Needs CurrentQueryTable set by the properties command, and discards any refresh
        /// properties already on it.
        /// </summary>
        protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
            QueryTable queryTable = contentBuilder.CurrentQueryTable;
            queryTable.RefreshProperties = new QueryTableRefreshProperties();
            QueryTableRefreshProperties properties = queryTable.RefreshProperties;
            properties.PreserveSortFilterLayout = PreserveSortFilterLayout;
            // A sort state is made only for a flagged sort with a nonzero TableId, since it is
            // filed under that id for the field commands.
            if (IsSortApplied && TableId != 0) {
                SortState sortState = new SortState(contentBuilder.CurrentWorksheet);
                sortState.BeginUpdate();
                sortState.CaseSensitive = IsSortCaseSensetive;
                if (IsHeaderSorted)
                    sortState.SortRange = new CellRange(contentBuilder.CurrentWorksheet, range.Range.First, range.Range.Last);
                else {
                    // Without sorted headers the first row is left out: a range A1:C10 gives the
                    // sort range A2:C10.
                    CellPosition firstCell = new CellPosition(range.Range.First.Column, range.Range.First.Row + 1);
                    sortState.SortRange = new CellRange(contentBuilder.CurrentWorksheet, firstCell, range.Range.Last);
                }
                sortState.SortByColumns = false;
                sortState.SortMethod = SortMethod.None;
                contentBuilder.QueryTableSortStates.Add(TableId, sortState);
            }
            properties.MinimumVersion = ExpectedVersion;
            // Preallocates room for the field records expected next; each of them appends one
            // column.
            properties.Columns.Capacity = FieldsCount;
            properties.NextId = NextId;
            properties.UnboundColumnsLeftCount = UnboundColumnsLeftCount;
            properties.UnboundColumnsRightCount = UnboundColumnsRightCount;
            properties.DeletedNames = DeletedNames;
            properties.HeadersInLastRefresh = DoesHaveTitlesOnLastRefresh;
            // Field commands read this id to find the sort state and to decide whether to record
            // sort conditions.
            contentBuilder.CurrentQueryTableTableId = TableId;
            if (TableId != 0)
                contentBuilder.QueryTableByTableId.Add(TableId, contentBuilder.CurrentQueryTable);
        }

        public override IXlsCommand GetInstance() {
            return this;
        }
        /// <summary>
        /// 44 fixed bytes plus each deleted name's encoded length, taken from the same list
        /// WriteCore writes; the total is cast to short.
        /// </summary>
        protected override short GetSize() {
            int result = 44;
            XLUnicodeString temp = new XLUnicodeString();
            if (DeletedNames != null && DeletedNames.Count > 0) {
                foreach (string item in DeletedNames) {
                    temp.Value = item;
                    result += temp.Length;
                }
            }
            return (short)result;
        }
    }

    /// <summary>
    /// Pairs a table column id with its sort direction; field commands store one per sort key.
    /// </summary>
    public class XlsQueryTableSortInfo {
        public int TableColumnId { get; set; }
        public bool Descending { get; set; }
    }
}
