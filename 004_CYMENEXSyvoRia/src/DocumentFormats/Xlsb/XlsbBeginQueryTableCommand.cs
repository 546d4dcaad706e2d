/*
 * Reads a query table record (flag word, Int16 auto format id, connection id, name) and builds the
 * model QueryTable from it. Initialize looks up the connection by id and binds the query table to
 * the active table if there is one, otherwise to the worksheet. It then applies the flag bits and
 * publishes the query table as the builder's current query table, and Execute later adds that same
 * object to the worksheet's QueryTables. Nested records 35 and 449 are read in between, and 448
 * closes the block. ApplyFlags and SetFlags are the two directions of one bit layout.
 */
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginQueryTableCommand: XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(35, typeof(XlsbFRTBeginCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(449, typeof(XlsbQueryTableRefreshCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(448, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			// Flags is cleared because SetFlags only ORs bits in. Without this, a reused instance
			// would keep bits from the previous table.
			Flags = 0;
			return this;
		}
		public int Flags { get; set; }
		public int AutoFormatID { get; set; }
		public int ConnectionID { get; set; }
		private readonly XLWideString name = new XLWideString();
		public string Name { get { return name.Value; } set { name.Value = value; } }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Flags = reader.ReadInt32();
			// Stored as two bytes in the file, widened to int here and narrowed back to short on
			// write.
			AutoFormatID = reader.ReadInt16();
			ConnectionID = reader.ReadInt32();
			name.Read(reader);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			var connection = contentBuilder.Importer.Connections[ConnectionID];
			var table = contentBuilder.ActiveTable;
			QueryTable queryTable = table != null ? new QueryTable(table, Name, connection) : new QueryTable(contentBuilder.CurrentWorksheet, Name, connection);
			queryTable.AutoFormatId = AutoFormatID;
			ApplyFlags(queryTable);
			contentBuilder.CurrentQueryTable = queryTable;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentWorksheet.QueryTables.AddCore(contentBuilder.CurrentQueryTable);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write(Flags);
			writer.Write((short)AutoFormatID);
			writer.Write(ConnectionID);
			name.Write(writer);
		}
		/// <summary>
		/// Bits 0x40 and 0x80 choose the grow/shrink mode, and 0x40 takes precedence. 0xC0 gives
		/// InsertDelete, 0x80 alone gives OverwriteClear, and neither bit gives InsertClear.
		/// </summary>
		public void ApplyFlags(QueryTable queryTable) {
			queryTable.TitlesExist = (Flags & 0x0001) > 0;
			queryTable.RowNumbersDisplay = (Flags & 0x0002) > 0;
			queryTable.DisableRefresh = (Flags & 0x0004) > 0;
			queryTable.BackgroundRefresh = (Flags & 0x0008) > 0;
			queryTable.FirstBackgroundRefresh = (Flags & 0x0010) > 0;
			queryTable.RefreshOnLoad = (Flags & 0x0020) > 0;
			bool insertDelete = (Flags & 0x0040) > 0;
			bool overwriteClear = (Flags & 0x0080) > 0;
			if(insertDelete)
				queryTable.GrowShrinkType = QueryTableGrowShrinkType.InsertDelete;
			else
				if(overwriteClear)
				queryTable.GrowShrinkType = QueryTableGrowShrinkType.OverwriteClear;
			else
				queryTable.GrowShrinkType = QueryTableGrowShrinkType.InsertClear;
			queryTable.FillFormulas = (Flags & 0x0100) > 0;
			queryTable.SaveData = (Flags & 0x0200) > 0;
			queryTable.DisableEdit = (Flags & 0x0400) > 0;
			queryTable.PreserveFormatting = (Flags & 0x0800) > 0;
			queryTable.AdjustColumnWidthOnRefresh = (Flags & 0x1000) > 0;
			queryTable.IntermediateState = (Flags & 0x2000) > 0;
			// Bits 14 and up hold the apply-format and protection flags. For example, Flags
			// 0x14000 shifts to 0x5, which sets number and alignment formats.
			byte applyFormat = (byte)(Flags >> 14);
			queryTable.ApplyNumberFormats = (applyFormat & 0x1) > 0;
			queryTable.ApplyFontFormats = (applyFormat & 0x2) > 0;
			queryTable.ApplyAlignmentFormats = (applyFormat & 0x4) > 0;
			queryTable.ApplyBorderFormats = (applyFormat & 0x8) > 0;
			queryTable.ApplyPatternFormats = (applyFormat & 0x10) > 0;
			queryTable.CellIsProtected = (applyFormat & 0x20) > 0;
		}
		/// <summary>
		/// Bits are only added and never cleared, so Flags must start at zero, as GetInstance
		/// leaves it. InsertClear sets neither grow/shrink bit, which matches the fallback in
		/// ApplyFlags.
		/// </summary>
		public void SetFlags(QueryTable queryTable) {
			if(queryTable.TitlesExist)
				Flags |= 0x0001;
			if(queryTable.RowNumbersDisplay)
				Flags |= 0x0002;
			if(queryTable.DisableRefresh)
				Flags |= 0x0004;
			if(queryTable.BackgroundRefresh)
				Flags |= 0x0008;
			if(queryTable.FirstBackgroundRefresh)
				Flags |= 0x0010;
			if(queryTable.RefreshOnLoad)
				Flags |= 0x0020;
			if(queryTable.GrowShrinkType == QueryTableGrowShrinkType.InsertDelete)
				Flags |= 0x0040;
			if(queryTable.GrowShrinkType == QueryTableGrowShrinkType.OverwriteClear)
				Flags |= 0x0080;
			if(queryTable.FillFormulas)
				Flags |= 0x0100;
			if(queryTable.SaveData)
				Flags |= 0x0200;
			if(queryTable.DisableEdit)
				Flags |= 0x0400;
			if(queryTable.PreserveFormatting)
				Flags |= 0x0800;
			if(queryTable.AdjustColumnWidthOnRefresh)
				Flags |= 0x1000;
			if(queryTable.IntermediateState)
				Flags |= 0x2000;
			byte applyFormats = 0;
			if(queryTable.ApplyNumberFormats)
				applyFormats |= 0x1;
			if(queryTable.ApplyFontFormats)
				applyFormats |= 0x2;
			if(queryTable.ApplyAlignmentFormats)
				applyFormats |= 0x4;
			if(queryTable.ApplyBorderFormats)
				applyFormats |= 0x8;
			if(queryTable.ApplyPatternFormats)
				applyFormats |= 0x10;
			if(queryTable.CellIsProtected)
				applyFormats |= 0x20;
			Flags |= applyFormats << 14;
		}
		/// <summary>
		/// 4-byte flags, 2-byte auto format id and 4-byte connection id, plus the size of the name.
		/// </summary>
		protected override int GetSize() => 10 + name.Size;
	}
}
