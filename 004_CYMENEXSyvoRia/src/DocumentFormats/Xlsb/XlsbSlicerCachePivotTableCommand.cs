/*
 * Links a slicer cache to pivot tables. Each record holds a count, then that many entries, each a
 * sheet id and a pivot table name. On execute, each entry is resolved to a worksheet by id and
 * then to a pivot table by name on that sheet. Every match is added to the current slicer cache
 * info.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using CYMENEX.Data;
	using CYMENEX.Office;
	using CYMENEX.Office.Off2007;
	using CYMENEX.Office.Off2007.Office2010;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Model;

	public class XlsbSlicerCachePivotTableCommand : XlsbCommandBase {
		public int TablesCount { get; set; }
		public List<PivotTableNameAndSheetId> TableInfos { get; set; } = new List<PivotTableNameAndSheetId>();

		public override IXlsbCommand GetInstance() {
			// Returns a new object rather than this, so each record starts with an empty
			// TableInfos list. ReadCore only ever appends to that list.
			return new XlsbSlicerCachePivotTableCommand();
		}

		protected override void ReadCore(XlReader reader, Import.Xlsb.XlsbContentBuilder contentBuilder) {
			TablesCount = reader.ReadInt32();
			for(int i = 0; i < TablesCount; i++)
				TableInfos.Add(PivotTableNameAndSheetId.FromStream(reader));
		}

		public override Import.Xlsb.XlsbCommandReturnCode Execute(Import.Xlsb.XlsbContentBuilder contentBuilder) {
			foreach(PivotTableNameAndSheetId tableInfo in TableInfos) {
				Worksheet worksheet = contentBuilder.DocumentModel.Sheets.GetById(tableInfo.SheetId);
				PivotTable table;
				// Entries whose name is not found on the sheet are skipped without error.
				if(worksheet.PivotTables.TryGetItemByName(tableInfo.TableName, out table))
					contentBuilder.CurrentSlicerCacheInfo.PivotTables.Add(table);
			}
			return Import.Xlsb.XlsbCommandReturnCode.None;
		}

		protected override void WriteCore(BinaryWriter writer) {
			// The count written comes from the list itself, not from TablesCount.
			writer.Write(TableInfos.Count);
			TableInfos.ForEach((tableInfo) => {
				tableInfo.Write(writer);
			});
		}

		protected override int GetSize() {
			int result = 4;
			TableInfos.ForEach((tableInfo) => {
				result += tableInfo.Size;
			});
			return result;
		}
	}

	public class PivotTableNameAndSheetId {
		readonly XLWideString tableName = new XLWideString();

		public static PivotTableNameAndSheetId FromStream(XlReader reader) {
			PivotTableNameAndSheetId info = new PivotTableNameAndSheetId();
			info.Read(reader);
			return info;
		}
		public static PivotTableNameAndSheetId FromPivotTable(PivotTable table) {
			PivotTableNameAndSheetId info = new PivotTableNameAndSheetId();
			info.TableName = table.Name;
			info.SheetId = table.Worksheet.SheetId;
			return info;
		}

		public int SheetId { get; set; }
		public string TableName { get { return tableName.Value; } set { tableName.Value = value; } }
		/// <summary>
		/// Four bytes of sheet id plus the encoded name, in the same order that Read and Write use.
		/// </summary>
		public int Size { get { return 4 + tableName.Size; } }

		public void Read(XlReader reader) {
			SheetId = reader.ReadInt32();
			tableName.Read(reader);
		}

		public void Write(BinaryWriter writer) {
			writer.Write(SheetId);
			tableName.Write(writer);
		}
	}
}
