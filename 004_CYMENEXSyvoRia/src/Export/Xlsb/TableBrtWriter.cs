/*
 * Serializes one table from the exporter's active table into a sequence of XLSB records.
 * WriteContentCore sets the order: it opens the table block with the table's base properties,
 * writes the autofilter and column list, adds the table style record, and only then closes the
 * table block. Each column gets its own nested block holding its properties, any totals-row and
 * calculated-column formulas, and optional XML mapping properties. Style references are translated
 * through the exporter's style sheet (differential formats) and the workbook's cell format cache
 * (style names).
 */
using System;
using System.IO;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Export.Xlsb {
	public class TableBrtWriter : BrtWriterBase {
		#region Properties

		/// <summary>
		/// Captured once in the constructor, so the writer serializes whichever table was active in
		/// the exporter when it was created.
		/// </summary>
		Table Table { get; }
		#endregion
		public TableBrtWriter(BinaryWriter streamWriter, XlsbExporter exporter)
			: base(streamWriter, exporter) {
			Table = Exporter.ActiveTable;
		}

		protected override XlsbBeginCommand GetInitialCommand() {
			return new XlsbTableInitialCommand();
		}

		/// <summary>
		/// WriteTableBaseInfo opens the table block without closing it, so the final EndCommand
		/// here closes that block after all nested records have been written.
		/// </summary>
		protected override void WriteContentCore() {
			WriteTableBaseInfo();
			WriteAutofilters(Table.AutoFilter);
			WriteColumns();
			WriteTableStyleClient(Table.TableInfo);
			EndCommand();
		}

		void WriteColumns() {
			// The declared column count matches the number of column blocks the loop below writes,
			// one per entry in Table.Columns.
			BeginCommand(new XlsbBeginListColumnsCommand() { ColumnsCount = Table.Columns.Count });
			for (int i = 0; i < Table.Columns.Count; i++)
				WriteColumn(i);
			EndCommand();
		}

		void WriteTableBaseInfo() {
			XlsbBeginListCommand command = new XlsbBeginListCommand();
			command.Range = new UncheckedRfx(Table.Range);
			command.DisplayName = Table.Name;
			command.ProgrammaticName = Table.OriginalName;
			command.TableType = Table.TableType;
			command.HasHeadersRow = Table.HasHeadersRow;
			command.HasTotalsRow = Table.HasTotalsRow;
			command.InsertRowInsCells = Table.InsertRowShift;
			command.Published = Table.Published;
			command.ShownTotalRow = Table.TotalsRowCreated;
			command.SingleCell = XlTableContext.IsSingleCellTable(Table);
			command.IdList = Table.TableId;
			command.Comment = Table.Comment;
			// Zero or negative connection ids are both written as 0.
			command.ConnectionId = Table.ConnectionId > 0 ? Table.ConnectionId : 0;
			// The format index arrays are laid out as header, total, insert, which is why the
			// total index (1) comes before the insert index (2).
			const int headerIndex = 0;
			const int totalIndex = 1;
			const int insertIndex = 2;
			int[] differentialFormatIndexes = Table.DifferentialFormatIndexes;
			command.HeaderRowFormatIndex = GetDifferentialFormatId(differentialFormatIndexes[headerIndex]);
			command.InsertRowFormatIndex = GetDifferentialFormatId(differentialFormatIndexes[insertIndex]);
			command.TotalRowFormatIndex = GetDifferentialFormatId(differentialFormatIndexes[totalIndex]);
			int[] borderFormatIndexes = Table.BorderFormatIndexes;
			command.HeaderRowBorderIndex = GetDifferentialFormatId(borderFormatIndexes[headerIndex]);
			// The table border slot reads the entry at the insert index of the border array.
			command.TableBorderIndex = GetDifferentialFormatId(borderFormatIndexes[insertIndex]);
			command.TotalsRowBorderIndex = GetDifferentialFormatId(borderFormatIndexes[totalIndex]);
			int[] cellFormatIndexes = Table.CellFormatIndexes;
			// A style name is written only when the table applies a cell style for that row kind;
			// otherwise the field keeps its default.
			if(Table.GetApplyCellStyle(headerIndex)) command.StyleHeader = GetCellStyleName(cellFormatIndexes[headerIndex]);
			if(Table.GetApplyCellStyle(insertIndex)) command.StyleData = GetCellStyleName(cellFormatIndexes[insertIndex]);
			if(Table.GetApplyCellStyle(totalIndex)) command.StyleTotalRow = GetCellStyleName(cellFormatIndexes[totalIndex]);
			// The table block is opened here and stays open; WriteContentCore closes it after the
			// columns and style records.
			BeginCommand(command);
		}
		void WriteColumn(int index) {
			TableColumn column = Table.Columns[index];
			XlsbTableColumnInfo info = new XlsbTableColumnInfo();
			// For worksheet tables this overwrites the model column's Id with its 1-based
			// position, so the first column gets Id 1.
			if(Table.TableType == TableType.Worksheet)
				column.Id = index + 1;
			info.IdField = column.Id;
			info.TotalsRowFunctionType = column.TotalsRowFunction;
			// The query table field id is written only for query tables.
			if(Table.TableType == TableType.QueryTable)
				info.QsifId = column.QueryTableFieldId;
			info.CaptionName = column.Name;
			info.Name = new XLNullableWideString(column.UniqueName);
			// An empty totals label is turned into null, so empty and missing labels are written
			// the same way.
			info.TotalString = string.IsNullOrEmpty(column.TotalsRowLabel) ? null : column.TotalsRowLabel;

			// Same header, total, insert slot layout as the table-level arrays.
			const int headerIndex = 0;
			const int totalIndex = 1;
			const int insertIndex = 2;
			info.HeaderRowFormatIndex = GetDifferentialFormatId(column.DifferentialFormatIndexes[headerIndex]);
			info.InsertRowFormatIndex = GetDifferentialFormatId(column.DifferentialFormatIndexes[insertIndex]);
			info.TotalRowFormatIndex = GetDifferentialFormatId(column.DifferentialFormatIndexes[totalIndex]);
			if(column.GetApplyCellStyle(headerIndex)) info.StyleHeader = new XLNullableWideString(GetCellStyleName(column.CellFormatIndexes[headerIndex]));
			if(column.GetApplyCellStyle(insertIndex)) info.StyleData = new XLNullableWideString(GetCellStyleName(column.CellFormatIndexes[insertIndex]));
			if(column.GetApplyCellStyle(totalIndex)) info.StyleAgg = new XLNullableWideString(GetCellStyleName(column.CellFormatIndexes[totalIndex]));
			BeginCommand(new XlsbListColumnCommand(info));
			// The formulas and XML properties are written inside the column block, before
			// EndCommand closes it.
			WriteFormulas(column);
			WriteColumnXmlData(column);
			EndCommand();
		}

		void WriteFormulas(TableColumn column) {
			// The totals-row formula is written before the calculated-column formula; either one
			// is skipped when the column has none.
			if(column.HasTotalsRowFormula)
				WriteFormula(new XlsbTableTotalRowFormulaCommand(), column.TotalsRowFormula, column.TotalsRowFormulaIsArray);
			if(column.HasColumnFormula)
				WriteFormula(new XlsbTableCalculatedColumnFormulaCommand(), column.ColumnFormula, column.ColumnFormulaIsArray);
		}

		void WriteFormula(XlsbTableFormulaCommand command, Formula formula, bool isArray) {
			command.IsArray = isArray;
			// The formula is converted with the exporter's XLSB expression context before the
			// record is written.
			command.SetFormula(formula, this.Exporter.RPNContextXlsb);
			WriteCommand(command);
		}

		void WriteColumnXmlData(TableColumn column) {
			XmlColumnProperties properties = column.XmlProperties;
			if(!ShouldExportXMLColumnProperties(properties))
				return;
			XlsbBeginListXMLCPrCommand command = new XlsbBeginListXMLCPrCommand();
			command.XmlColumnProperties = properties;
			BeginCommand(command);
			// The XML properties block holds no nested records, so it is closed right after being
			// opened.
			EndCommand();
		}

		/// <summary>
		/// Converts a model differential format index into the id used by the exported style sheet.
		/// </summary>
		int GetDifferentialFormatId(int differentialFormatIndex) {
			return Exporter.ExportStyleSheet.GetDifferentialFormatId(differentialFormatIndex);
		}

		string GetCellStyleName(int cellFormatIndex) {
			// Looks up the cell format in the workbook cache by index and returns the name of its
			// style.
			CellFormat format = Exporter.Workbook.Cache.CellFormatCache[cellFormatIndex];
			return format.Style.Name;
		}

		bool ShouldExportXMLColumnProperties(XmlColumnProperties xmlProperties) {
			if(xmlProperties == null)
				return false;
			// Null properties are never exported; otherwise they are exported when at least one of
			// these holds: Denormalized is set, MapId differs from DefaultMapId, XmlDataType is
			// non-empty, or Xpath is non-empty.
			return !(!xmlProperties.Denormalized && xmlProperties.MapId == XmlColumnProperties.DefaultMapId && string.IsNullOrEmpty(xmlProperties.XmlDataType)) ||
				   !string.IsNullOrEmpty(xmlProperties.Xpath);
		}
	}
}
