/*
 * Reads and writes the record that begins a worksheet table and, on import, builds the Table model
 * from it. ReadCore decodes the cell range, the counts, a flag byte, seven indexes and six
 * nullable strings. Initialize creates the table on the current worksheet and makes it the
 * builder's active table. Execute then finishes that active table, using the column list filled by
 * the nested column records. It adds the columns, applies the flags, registers the table with the
 * worksheet, assigns its format indexes and clears the active table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using System.Diagnostics;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginListCommand
	public class XlsbBeginListCommand : XlsbBeginCommand {
		#region Fields
		/// <summary>
		/// Each string field starts as an empty nullable wide string, and ReadCore replaces all six
		/// from the stream.
		/// </summary>
		XLNullableWideString name = new XLNullableWideString();
		XLNullableWideString displayName = new XLNullableWideString();
		XLNullableWideString comment = new XLNullableWideString();
		XLNullableWideString styleHeader = new XLNullableWideString();
		XLNullableWideString styleData = new XLNullableWideString();
		XLNullableWideString styleAgg = new XLNullableWideString();
		#endregion
		#region Properties
		public UncheckedRfx Range { get; set; }
		public TableType TableType { get; set; }
		public int IdList { get; set; }
		public bool HasHeadersRow { get; set; }
		public bool HasTotalsRow { get; set; }
		public bool ShownTotalRow { get; set; }
		public bool SingleCell { get; set; }
		public bool ForceInsertToBeVisible { get; set; }
		public bool InsertRowInsCells { get; set; }
		public bool Published { get; set; }
		public int HeaderRowFormatIndex { get; set; }
		public int InsertRowFormatIndex { get; set; }
		public int TotalRowFormatIndex { get; set; }
		public int TableBorderIndex { get; set; }
		public int HeaderRowBorderIndex { get; set; }
		public int TotalsRowBorderIndex { get; set; }
		public int ConnectionId { get; set; }
		/// <summary>
		/// Each string property returns the empty string for a null backing field and creates the
		/// field on first set, so the getters never dereference null.
		/// </summary>
		public string ProgrammaticName {
			get { return name == null ? string.Empty : name.Value; }
			set {
				if (name == null)
					name = new XLNullableWideString(value);
				else
					name.Value = value;
			}
		}
		public string DisplayName {
			get { return displayName == null ? string.Empty : displayName.Value; }
			set {
				if (displayName == null)
					displayName = new XLNullableWideString(value);
				else
					displayName.Value = value;
			}
		}
		public string Comment {
			get { return comment == null ? string.Empty : comment.Value; }
			set {
				if (comment == null)
					comment = new XLNullableWideString(value);
				else
					comment.Value = value;
			}
		}
		public string StyleHeader {
			get { return styleHeader == null ? string.Empty : styleHeader.Value; }
			set {
				if (styleHeader == null)
					styleHeader = new XLNullableWideString(value);
				else
					styleHeader.Value = value;
			}
		}
		public string StyleData {
			get { return styleData == null ? string.Empty : styleData.Value; }
			set {
				if (styleData == null)
					styleData = new XLNullableWideString(value);
				else
					styleData.Value = value;
			}
		}
		/// <summary>
		/// Backed by styleAgg, the last of the six strings in both the read and the write order.
		/// </summary>
		public string StyleTotalRow {
			get { return styleAgg == null ? string.Empty : styleAgg.Value; }
			set {
				if (styleAgg == null)
					styleAgg = new XLNullableWideString(value);
				else
					styleAgg.Value = value;
			}
		}
		#endregion
		#region Initialize
		/// <summary>
		/// Records allowed inside a table: autofilter begin (161), sort state (530), column list
		/// begin (345) and table style client (513). Code 344 ends the table.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(161, typeof(XlsbBeginAutofiltersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(530, typeof(XlsbSortStateCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(345, typeof(XlsbBeginListColumnsCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(513, typeof(XlsbTableStyleClientCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(344, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.Range = UncheckedRfx.FromStream(reader);
			this.TableType = (TableType)(int)reader.ReadUInt32();
			Debug.Assert(TableType != TableType.SharePoint);
			this.IdList = reader.ReadInt32();
			// Header and totals are stored as ints. Any value above zero counts as true, and zero
			// or a negative value reads as false.
			this.HasHeadersRow = reader.ReadInt32() > 0;
			this.HasTotalsRow = reader.ReadInt32() > 0;
			// Example: flags 0x19 sets ShownTotalRow (0x01), InsertRowInsCells (0x08) and
			// Published (0x10), and leaves SingleCell and ForceInsertToBeVisible false.
			byte flags = reader.ReadByte();
			this.ShownTotalRow = (flags & 0x01) > 0;
			this.SingleCell = (flags & 0x02) > 0;
			this.ForceInsertToBeVisible = (flags & 0x04) > 0;
			this.InsertRowInsCells = (flags & 0x08) > 0;
			this.Published = (flags & 0x10) > 0;
			// Skips the three bytes that follow the flag byte, which WriteCore writes as zeros.
			reader.Seek(3, SeekOrigin.Current);
			this.HeaderRowFormatIndex = reader.ReadInt32();
			this.InsertRowFormatIndex = reader.ReadInt32();
			this.TotalRowFormatIndex = reader.ReadInt32();
			this.TableBorderIndex = reader.ReadInt32();
			this.HeaderRowBorderIndex = reader.ReadInt32();
			this.TotalsRowBorderIndex = reader.ReadInt32();
			this.ConnectionId = reader.ReadInt32();
			// The six strings are read in this fixed order, and WriteCore writes them back in the
			// same order.
			this.name = XLNullableWideString.FromStream(reader);
			this.displayName = XLNullableWideString.FromStream(reader);
			this.comment = XLNullableWideString.FromStream(reader);
			this.styleHeader = XLNullableWideString.FromStream(reader);
			this.styleData = XLNullableWideString.FromStream(reader);
			this.styleAgg = XLNullableWideString.FromStream(reader);
		}
		/// <summary>
		/// The range is resolved against the builder's current worksheet, so this record must be
		/// processed while the table's sheet is current.
		/// </summary>
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			CellRange tableRange = Range.ToCellRange(contentBuilder.CurrentWorksheet);
			Table table = new Table(contentBuilder.CurrentWorksheet, DisplayName, tableRange);
			// The active table is the one that nested records and Execute work on.
			contentBuilder.ActiveTable = table;
			table.BeginUpdate();
			table.TableType = TableType;
			// For query tables, a non-empty relation target found by the importer is mapped to
			// this table in the importer's query-table relations. An empty target adds nothing.
			if (TableType == TableType.QueryTable) {
				XlsbImporter importer = contentBuilder.Importer;
				string queryTableTarget = importer.LookupRelationTargetByType(importer.DocumentRelations, importer.RelsQueryTablesNamespace, importer.DocumentRootFolder, string.Empty);
				if (!string.IsNullOrEmpty(queryTableTarget))
					importer.QueryTableTableRelations.Add(queryTableTarget, table);
			}
			table.Comment = this.Comment;
			// Clearing the active autofilter lets Execute tell whether a nested autofilter record
			// set one. The current sort state is pointed at this table's autofilter sort state.
			contentBuilder.ActiveAutoFilter = null;
			contentBuilder.CurrentSortState = table.AutoFilter.SortState;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			Table table = contentBuilder.ActiveTable;
			// Registers the table under its file id in the importer's id table.
			contentBuilder.Importer.TableIdsTable.Add(IdList, table);
			AssignColumns(contentBuilder);
			// Header and totals settings and the caption check are applied only when at least one
			// column was collected.
			if (table.Columns.Count > 0) {
				table.SetHasHeadersRow(HasHeadersRow);
				table.SetHasTotalsRow(HasTotalsRow);
				XlTableContext.CheckColumnCaptions(SingleCell, table);
			}
			table.InsertRowShift = InsertRowInsCells;
			table.Published = Published;
			table.TotalsRowCreated = ShownTotalRow;
			table.InsertRowShift = InsertRowInsCells;
			table.TotalsRowCreated = ShownTotalRow;
			table.TableInfo.ConnectionId = ConnectionId;
			table.Name = DisplayName;
			// A single-cell table returns here, before it gets an id, is added to the worksheet's
			// tables, or has its formats and cell styles assigned.
			if (SingleCell)
				return XlsbCommandReturnCode.None;
			// No nested record set an active autofilter, so the table's autofilter range is
			// cleared.
			if (contentBuilder.ActiveAutoFilter == null)
				table.AutoFilter.SetRangeCore(null);
			table.TableId = IdList;
			// Keeps the model's next table id above every imported id. With NextTableId 3 and
			// IdList 5 it becomes 6, and with IdList 1 it stays 3.
			if (IdList + 1 > contentBuilder.DocumentModel.DataContext.NextTableId)
				contentBuilder.DocumentModel.DataContext.NextTableId = IdList + 1;
			contentBuilder.CurrentWorksheet.Tables.AddWithoutHistoryAndNotificationsAndInitializeId(table);
			table.EndUpdate();
			// These steps read ActiveTable, so clearing it has to come after them.
			AssignDifferentialFormatIndexes(table, contentBuilder.StyleSheet.DifferentialFormatTable);
			AssignCellStyle(contentBuilder);
			contentBuilder.ActiveTable = null;
			return XlsbCommandReturnCode.None;
		}
		/// <summary>
		/// Maps the record's six indexes through the style sheet's translation table. The
		/// whole-table border index is assigned to the InsertRow element's border.
		/// </summary>
		void AssignDifferentialFormatIndexes(Table table, Dictionary<int, int> translationTable) {
			table.AssignDifferentialFormatIndex(TableStyleCellType.HeaderRow, GetFormatIndex(HeaderRowFormatIndex, translationTable));
			table.AssignDifferentialFormatIndex(TableStyleCellType.InsertRow, GetFormatIndex(InsertRowFormatIndex, translationTable));
			table.AssignDifferentialFormatIndex(TableStyleCellType.TotalRow, GetFormatIndex(TotalRowFormatIndex, translationTable));
			table.AssignBorderFormatIndex(TableStyleCellType.HeaderRow, GetFormatIndex(HeaderRowBorderIndex, translationTable));
			table.AssignBorderFormatIndex(TableStyleCellType.InsertRow, GetFormatIndex(TableBorderIndex, translationTable));
			table.AssignBorderFormatIndex(TableStyleCellType.TotalRow, GetFormatIndex(TotalsRowBorderIndex, translationTable));
		}
		/// <summary>
		/// Negative indexes pass through unchanged, and others are looked up. With a table mapping
		/// 0 to 7, an input of 0 returns 7 and -1 returns -1. An index that is absent from the
		/// dictionary makes the indexer throw KeyNotFoundException.
		/// </summary>
		int GetFormatIndex(int initialIndex, Dictionary<int, int> translationTable) {
			return initialIndex < 0 ? initialIndex : translationTable[initialIndex];
		}
		/// <summary>
		/// The header style goes to HeaderRow, the data style to InsertRow and the totals style to
		/// TotalRow.
		/// </summary>
		void AssignCellStyle(XlsbContentBuilder contentBuilder) {
			int formatIndex = GetCellFormatIndex(contentBuilder, TableStyleCellType.HeaderRow, StyleHeader);
			contentBuilder.ActiveTable.AssignCellFormatIndex(TableStyleCellType.HeaderRow, formatIndex);
			formatIndex = GetCellFormatIndex(contentBuilder, TableStyleCellType.InsertRow, StyleData);
			contentBuilder.ActiveTable.AssignCellFormatIndex(TableStyleCellType.InsertRow, formatIndex);
			formatIndex = GetCellFormatIndex(contentBuilder, TableStyleCellType.TotalRow, StyleTotalRow);
			contentBuilder.ActiveTable.AssignCellFormatIndex(TableStyleCellType.TotalRow, formatIndex);
		}
		/// <summary>
		/// An empty name, or a name with no matching cell style, falls back to the default cell
		/// format index. Only a found style sets that element's apply-cell-style flag before the
		/// importer's style sheet supplies the format index.
		/// </summary>
		int GetCellFormatIndex(XlsbContentBuilder contentBuilder, TableStyleCellType elementIndex, string cellStyleName) {
			Table currentTable = contentBuilder.ActiveTable;
			if (string.IsNullOrEmpty(cellStyleName))
				return currentTable.DocumentModel.StyleSheet.DefaultCellFormatIndex;
			CellStyleBase cellStyle = currentTable.DocumentModel.StyleSheet.CellStyles.GetCellStyleByName(cellStyleName);
			if (cellStyle == null)
				return currentTable.DocumentModel.StyleSheet.DefaultCellFormatIndex;
			AssignApplyCellStyle(currentTable, elementIndex);
			return contentBuilder.Importer.StyleSheet.GetCellFormatIndex(elementIndex, cellStyle);
		}
		/// <summary>
		/// Works on a clone of the current flags and sets one element, so flags set earlier for
		/// other elements are kept in the packed value assigned back.
		/// </summary>
		void AssignApplyCellStyle(Table table, TableStyleCellType elementIndex) {
			TableCellStyleApplyFlagsInfo applyFlagsInfo = table.ApplyFlagsInfo.Clone();
			applyFlagsInfo.SetApplyCellStyle(elementIndex, true);
			table.AssignApplyFlagsIndex(applyFlagsInfo.PackedValues);
		}
		/// <summary>
		/// Adds one column per collected info, in list order. The list was reset by the column list
		/// begin record.
		/// </summary>
		void AssignColumns(XlsbContentBuilder contentBuilder) {
			foreach (XlsbTableColumnInfo columnInfo in contentBuilder.TableColumns) {
				TableColumn column = columnInfo.CreateTableColumnInfo(contentBuilder);
				contentBuilder.ActiveTable.Columns.Add(column);
			}
		}
		#endregion
		/// <summary>
		/// Layout mirrors ReadCore: booleans become 1 or 0 ints, the flag byte is followed by three
		/// zero bytes, and the six indexes go through XlTableContext.WriteDifferentialFormatIndex.
		/// </summary>
		protected override void WriteCore(BinaryWriter writer) {
			Range.Write(writer);
			writer.Write((int)TableType);
			writer.Write(IdList);
			writer.Write(HasHeadersRow ? 1 : 0);
			writer.Write(HasTotalsRow ? 1 : 0);
			byte flags = 0;
			if (ShownTotalRow)
				flags |= 0x01;
			if (SingleCell)
				flags |= 0x02;
			if (ForceInsertToBeVisible)
				flags |= 0x04;
			if (InsertRowInsCells)
				flags |= 0x08;
			if (Published)
				flags |= 0x10;
			// Example: ShownTotalRow and Published alone give flags 0x11.
			writer.Write(flags);
			writer.Write(new byte[3]);
			XlTableContext.WriteDifferentialFormatIndex(HeaderRowFormatIndex, writer);
			XlTableContext.WriteDifferentialFormatIndex(InsertRowFormatIndex, writer);
			XlTableContext.WriteDifferentialFormatIndex(TotalRowFormatIndex, writer);
			XlTableContext.WriteDifferentialFormatIndex(TableBorderIndex, writer);
			XlTableContext.WriteDifferentialFormatIndex(HeaderRowBorderIndex, writer);
			XlTableContext.WriteDifferentialFormatIndex(TotalsRowBorderIndex, writer);
			writer.Write(ConnectionId);
			name.Write(writer);
			displayName.Write(writer);
			comment.Write(writer);
			styleHeader.Write(writer);
			styleData.Write(writer);
			styleAgg.Write(writer);
		}
		/// <summary>
		/// The constant covers the range and the fixed fields. The part ReadCore reads after the
		/// range is four ints, a flag byte, three pad bytes and seven ints, 48 bytes in all.
		/// </summary>
		protected override int GetSize() {
			return 64 + name.Size + displayName.Size + styleHeader.Size + comment.Size + styleData.Size + styleAgg.Size;
		}
	}
	#endregion
}
