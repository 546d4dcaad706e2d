/*
 * Reads and writes the record that opens a query table: refresh and grow or shrink flags, an auto
 * format id, format-application bits and the table's name. ReadCore normalises contradictory flags
 * and out-of-range format ids. WriteCore writes the same layout back with zeros in the skipped
 * gaps. ApplySheetContent finds or creates a connection keyed by sheet and table name and builds a
 * QueryTable from the stored values. It adds the table to the worksheet and makes it
 * CurrentQueryTable, which the formatting and field commands then fill in.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;

using CYMENEX.XtraExport.Xls;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Native;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
    public class XlsCommandQueryTableProperties : XlsCommandBase {
        XLUnicodeString name;

        public bool TitlesExist { get; set; }
        public bool RowNumberDisplay { get; set; }
        public bool DisableRefresh { get; set; }
        public bool BackgroundRefresh { get; set; }
        public bool FirstBackgroundRefresh { get; set; }
        public bool RefreshOnLoad { get; set; }
        public bool DeleteInsteadOfClearingShrinkingCells { get; set; }
        public bool FillFormulas { get; set; }
        public bool SaveData { get; set; }
        public bool DisableEdit { get; set; }
        public bool OverwriteInsteadOfInsertingNewCells { get; set; }
        public int AutoFormat { get; set; }
        public bool ApplyNumberFormats { get; set; }
        public bool ApplyFontFormats { get; set; }
        public bool ApplyAlignmentFormats { get; set; }
        public bool ApplyBorderFormats { get; set; }
        public bool ApplyPatternFormats { get; set; }
        public bool CellIsProtected { get; set; }
        public string Name { get { return name.Value; } set { if (name == null) name = new XLUnicodeString(); name.Value = value; } }

        protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
            short options = reader.ReadInt16();
            TitlesExist = (options & 0x1) != 0;
            RowNumberDisplay = (options & 0x2) != 0;
            DisableRefresh = (options & 0x4) != 0;
            BackgroundRefresh = (options & 0x8) != 0;
            FirstBackgroundRefresh = (options & 0x10) != 0;
            // A first background refresh only counts when background refresh itself is on.
            if (!BackgroundRefresh)
                FirstBackgroundRefresh = false;
            RefreshOnLoad = (options & 0x20) != 0;
            DeleteInsteadOfClearingShrinkingCells = (options & 0x40) != 0;
            FillFormulas = (options & 0x80) != 0;
            SaveData = (options & 0x200) != 0;
            DisableEdit = (options & 0x400) != 0;
            OverwriteInsteadOfInsertingNewCells = (options & 0x2000) != 0;
            // The two grow or shrink options exclude each other; if both bits are set, delete wins
            // because Overwrite is cleared before it is tested.
            if (DeleteInsteadOfClearingShrinkingCells)
                OverwriteInsteadOfInsertingNewCells = false;
            if (OverwriteInsteadOfInsertingNewCells)
                DeleteInsteadOfClearingShrinkingCells = false;
            AutoFormat = reader.ReadUInt16();
            // Values above 0x14, that is 20, fall back to 0.
            if (AutoFormat > 0x14)
                AutoFormat = 0;
            byte lotusCompatibility = reader.ReadByte();
            ApplyNumberFormats = (lotusCompatibility & 0x1) != 0;
            ApplyFontFormats = (lotusCompatibility & 0x2) != 0;
            ApplyAlignmentFormats = (lotusCompatibility & 0x4) != 0;
            ApplyBorderFormats = (lotusCompatibility & 0x8) != 0;
            ApplyPatternFormats = (lotusCompatibility & 0x10) != 0;
            CellIsProtected = (lotusCompatibility & 0x20) != 0;
            // Skips five bytes after the compatibility byte and two after the name; WriteCore
            // emits zeros for both gaps.
            reader.Seek(5, SeekOrigin.Current);
            name = XLUnicodeString.FromStream(reader);
            reader.Seek(2, SeekOrigin.Current);
        }
        protected override void WriteCore(BinaryWriter writer) {
            short options = 0;
            if (TitlesExist)
                options |= 0x1;
            if (RowNumberDisplay)
                options |= 0x2;
            if (DisableRefresh)
                options |= 0x4;
            if (BackgroundRefresh)
                options |= 0x8;
            if (FirstBackgroundRefresh)
                options |= 0x10;
            if (RefreshOnLoad)
                options |= 0x20;
            if (DeleteInsteadOfClearingShrinkingCells)
                options |= 0x40;
            if (FillFormulas)
                options |= 0x80;
            if (SaveData)
                options |= 0x200;
            if (DisableEdit)
                options |= 0x400;
            if (OverwriteInsteadOfInsertingNewCells)
                options |= 0x2000;
            writer.Write(options);
            writer.Write((ushort)AutoFormat);
            byte lotusCompatability = 0;
            if (ApplyNumberFormats)
                lotusCompatability |= 0x1;
            if (ApplyFontFormats)
                lotusCompatability |= 0x2;
            if (ApplyAlignmentFormats)
                lotusCompatability |= 0x4;
            if (ApplyBorderFormats)
                lotusCompatability |= 0x8;
            if (ApplyPatternFormats)
                lotusCompatability |= 0x10;
            if (CellIsProtected)
                lotusCompatability |= 0x20;
            writer.Write(lotusCompatability);
            // An int zero and a byte zero fill the five bytes ReadCore skips.
            writer.Write(0);
            writer.Write((byte)0);
            name.Write(writer);
            writer.Write((short)0);
        }
        protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
            XlsConnectionBuilder connectionBuilder;
            // Key joins sheet and table name: sheet Sheet1 and table Query1 give Sheet1!Query1.
            XlsConnectionId connectionId = new XlsConnectionId(contentBuilder.CurrentWorksheet.Name + "!" + this.Name);
            // Reuses a connection already registered under this key, otherwise registers a new
            // builder holding an empty Connection.
            if (!contentBuilder.ConnectionsTable.TryGetValue(connectionId, out connectionBuilder)) {
                connectionBuilder = new XlsConnectionBuilder();
                connectionBuilder.SetConnection(new Connection());
                contentBuilder.ConnectionsTable.Add(connectionId, connectionBuilder);
            }
            QueryTable queryTable = new QueryTable(contentBuilder.CurrentWorksheet, this.Name, connectionBuilder.Connection);
            queryTable.TitlesExist = this.TitlesExist;
            queryTable.RowNumbersDisplay = this.RowNumberDisplay;
            queryTable.DisableRefresh = this.DisableRefresh;
            queryTable.BackgroundRefresh = this.BackgroundRefresh;
            queryTable.FirstBackgroundRefresh = this.FirstBackgroundRefresh;
            queryTable.RefreshOnLoad = this.RefreshOnLoad;
            // Delete maps to 1, overwrite to 2, neither to 0; after ReadCore the flags never give
            // 3.
            queryTable.GrowShrinkType = (QueryTableGrowShrinkType)((this.DeleteInsteadOfClearingShrinkingCells ? 1 : 0) | (this.OverwriteInsteadOfInsertingNewCells ? 2 : 0));
            queryTable.FillFormulas = this.FillFormulas;
            queryTable.SaveData = this.SaveData;
            queryTable.DisableEdit = this.DisableEdit;
            queryTable.AutoFormatId = this.AutoFormat;
            queryTable.ApplyNumberFormats = this.ApplyNumberFormats;
            queryTable.ApplyFontFormats = this.ApplyFontFormats;
            queryTable.ApplyAlignmentFormats = this.ApplyAlignmentFormats;
            queryTable.ApplyBorderFormats = this.ApplyBorderFormats;
            queryTable.ApplyPatternFormats = this.ApplyPatternFormats;
            queryTable.CellIsProtected = this.CellIsProtected;
            // The formatting and field commands that follow work on this table through
            // CurrentQueryTable.
            contentBuilder.CurrentQueryTable = queryTable;
            contentBuilder.ParamQueryNext = false;
            contentBuilder.CurrentWorksheet.QueryTables.AddCore(queryTable);
        }

        public override IXlsCommand GetInstance() {
            return this;
        }
        /// <summary>
        /// 12 = 2 option bytes + 2 AutoFormat + 1 compatibility byte + 5 gap bytes + 2 trailing
        /// bytes, plus the name's encoded length.
        /// </summary>
        protected override short GetSize() {
            return (short)(12 + name.Length);
        }
    }
}
