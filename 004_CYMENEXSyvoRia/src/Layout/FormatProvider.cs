/*
 * Holds the formatting facts gathered for one cell or range. These are a list of conditional
 * formatting indexes, a cell format index where -1 means none, one table index used for both
 * tables and pivot tables, and four flags packed into one byte. The cache builders create
 * providers and fill them through the Update methods. The Try/Get methods then turn the stored
 * indexes into objects by looking them up in a worksheet or format cache. Clone gives a provider
 * with its own copy of the index list, so the joined enumerators can change a copy.
 */
using System.Collections.Generic;

using ITableBase = CYMENEX.SyvoRia.Model.ITableBase;
using CellFormatBase = CYMENEX.SyvoRia.Model.CellFormatBase;
using CellFormatCache = CYMENEX.SyvoRia.Model.CellFormatCache;
using CellPosition = CYMENEX.SyvoRia.Model.CellPosition;
using FormulaBase = CYMENEX.SyvoRia.Model.FormulaBase;
using ICell = CYMENEX.SyvoRia.Model.ICell;
using VariantValue = CYMENEX.SyvoRia.Model.VariantValue;
using Worksheet = CYMENEX.SyvoRia.Model.Worksheet;

namespace CYMENEX.SyvoRia.Layout {
    public class FormatProvider {
        #region ConditionalFormatting

        /// <summary>
        /// Gets entries by appending. Entries are never removed, and nothing filters duplicates.
        /// </summary>
        readonly List<int> conditionalFormattingsIndexes = new List<int>();

        public List<int> ConditionalFormattingsIndexes {
            get { return conditionalFormattingsIndexes; }
        }

        /// <summary>
        /// Exposes the raw flag byte: HasTable 0x01, HasPivot 0x02, HasCell 0x04, IsMerged 0x08.
        /// </summary>
        public int PackedValues {
            get { return packedValues; }
        }

        /// <summary>
        /// True only when a cell was recorded through UpdateCellFormatIndex. The cell accessors
        /// read the worksheet only when this flag is set.
        /// </summary>
        public bool HasCell {
            get { return GetBoolValue(HasCellMask); }
            private set { SetBoolValue(HasCellMask, value); }
        }

        public bool HasTable {
            get { return GetBoolValue(HasTableMask); }
            private set { SetBoolValue(HasTableMask, value); }
        }

        public bool HasPivot {
            get { return GetBoolValue(HasPivotMask); }
            private set { SetBoolValue(HasPivotMask, value); }
        }

        public bool IsMerged {
            get { return GetBoolValue(IsMergedMask); }
            set { SetBoolValue(IsMergedMask, value); }
        }

        public int CellFormatIndex {
            get { return cellFormatIndex; }
        }

        /// <summary>
        /// Tables and pivot tables share this one field, so the last UpdateTableIndex or
        /// UpdatePivotTableIndex call wins.
        /// </summary>
        public int TableIndex {
            get { return tableIndex; }
        }
        int tableIndex;

        #endregion

        internal const ushort MaxCellFormatCount = 64000;
        internal const int DefaultCellFormatIndex = -1;
        const byte HasTableMask = 0x01;
        const byte HasPivotMask = 0x02;
        const byte HasCellMask = 0x04;
        const byte IsMergedMask = 0x08;
        int cellFormatIndex = DefaultCellFormatIndex;
        byte packedValues;

        public bool HasConditionalFormatting { get { return conditionalFormattingsIndexes.Count > 0; } }

        /// <summary>
        /// Tests a single flag bit. For example, packedValues 0x05 with HasCellMask 0x04 gives
        /// true.
        /// </summary>
        bool GetBoolValue(byte mask) {
            return (packedValues & mask) != 0;
        }
        /// <summary>
        /// Sets or clears one bit and leaves the others as they are. For example, clearing 0x04
        /// from 0x05 uses the mask ~0x04 = 0xFB, and 0x05 &amp; 0xFB = 0x01.
        /// </summary>
        void SetBoolValue(byte mask, bool value) {
            if (value)
                packedValues |= mask;
            else
                packedValues &= (byte)~mask;
        }

        /// <summary>
        /// Copies the other provider's indexes onto the end of this list. The other provider's list
        /// is not shared.
        /// </summary>
        public void UpdateConditionalFormattingIndexes(FormatProvider other) {
            this.UpdateConditionalFormattingIndexes(other.conditionalFormattingsIndexes);
        }
        /// <summary>
        /// Skips AddRange when the list is empty. Otherwise it appends in order and keeps all
        /// existing entries.
        /// </summary>
        public void UpdateConditionalFormattingIndexes(List<int> indexes) {
            if (indexes.Count > 0)
                conditionalFormattingsIndexes.AddRange(indexes);
        }
        public void UpdateConditionalFormattingIndexes(int collectionIndex) {
            conditionalFormattingsIndexes.Add(collectionIndex);
        }
        /// <summary>
        /// Replaces both values. Passing false clears HasCell even if it was set before.
        /// </summary>
        public void UpdateCellFormatIndex(int cellFormatIndex, bool hasCell) {
            this.cellFormatIndex = cellFormatIndex;
            HasCell = hasCell;
        }
        public void UpdateTableIndex(int tableIndex) {
            this.tableIndex = tableIndex;
            HasTable = true;
        }
        /// <summary>
        /// Sets HasPivot but leaves HasTable as it is. TryGetTable checks HasTable first.
        /// </summary>
        public void UpdatePivotTableIndex(int pivotTableIndex) {
            this.tableIndex = pivotTableIndex;
            HasPivot = true;
        }

        /// <summary>
        /// Chooses the collection from the flags, tables before pivot tables, and returns null when
        /// neither flag is set.
        /// </summary>
        public ITableBase TryGetTable(Worksheet sheet) {
            if (HasTable)
                return sheet.Tables[tableIndex];
            if (HasPivot)
                return sheet.PivotTables[tableIndex];
            return null;
        }
        /// <summary>
        /// Reads only the IsMerged flag. The sheet argument is not used.
        /// </summary>
        public bool TryGetMergedRange(Worksheet sheet) {
            return IsMerged;
        }
        public CellFormatBase TryGetCellFormat(CellFormatCache cache) {
            // The default of -1 is treated as "no format" and returns null. Index 0 is a real
            // format, so it goes to the cache.
            return cellFormatIndex != DefaultCellFormatIndex ? cache[cellFormatIndex] : null;
        }
        /// <summary>
        /// Returns VariantValue.Empty without touching the sheet when no cell was recorded.
        /// </summary>
        public VariantValue GetCellValue(Worksheet sheet, CellPosition position) {
            if (HasCell)
                return GetCell(sheet, position).Value;
            else
                return VariantValue.Empty;
        }
        public FormulaBase TryGetCellFormula(Worksheet sheet, CellPosition position) {
            return HasCell ? GetCell(sheet, position).Formula : null;
        }
        public ICell TryGetCell(Worksheet sheet, CellPosition position) {
            return HasCell ? GetCell(sheet, position) : null;
        }
        ICell GetCell(Worksheet sheet, CellPosition position) {
            return sheet[position];
        }
        #region IClonable Members

        /// <summary>
        /// The new provider starts with an empty list, so CopyFrom's append gives it an independent
        /// copy of the indexes.
        /// </summary>
        public FormatProvider Clone() {
            FormatProvider result = new FormatProvider();
            result.CopyFrom(this);
            return result;
        }
        /// <summary>
        /// Appends the indexes rather than replacing them. This matches an exact copy only when the
        /// target is fresh, as it is in Clone.
        /// </summary>
        void CopyFrom(FormatProvider other) {
            UpdateConditionalFormattingIndexes(other);
            this.packedValues = other.packedValues;
            this.cellFormatIndex = other.cellFormatIndex;
            this.tableIndex = other.tableIndex;
        }
        #endregion
    }
}
