/*
 * Records where a range permission starts and ends in the imported text and, when the position is
 * inside a table, which table and rows it covers. The start destination stamps the current log
 * position, the column bounds and the first row. The end destination stamps the end position and
 * the last row. It keeps the table the start recorded unless the end lies in a different table.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region RangePermissionStartElementDestination
	public class RangePermissionStartElementDestination : RangePermissionElementDestination {
		public RangePermissionStartElementDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override void AssignRangePermissionProperties(IxriVik.Internal.ImportRangePermissionInfo range, XmlReader reader) {
			range.Start = Importer.Position.LogPosition;
			// The third argument is the value kept when the attribute yields none, so a missing
			// colFirst or colLast leaves -1.
			range.ColumnFirst = Importer.GetWpSTIntegerValue(reader, "colFirst", -1);
			range.ColumnLast = Importer.GetWpSTIntegerValue(reader, "colLast", -1);
			if(Importer.InsideTable) {
				IxriVik.Model.Table table = Importer.PieceTable.Tables.Last;
				if(Importer.PieceTable.IsTextBox && table == null)
					return;
				range.Table = table;
				range.FirstRowIndex = GetLastRowIndexFromTable(table);
			}
		}
	}
	#endregion	
	#region RangePermissionEndElementDestination
	public class RangePermissionEndElementDestination : RangePermissionElementDestination {
		public RangePermissionEndElementDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override void AssignRangePermissionProperties(IxriVik.Internal.ImportRangePermissionInfo range, XmlReader reader) {
			range.End = Importer.Position.LogPosition;
			// A range that began outside any table and also ends outside one gets no row data.
			if(!Importer.InsideTable && range.Table == null) 
				return;
			IxriVik.Model.Table table = Importer.PieceTable.Tables.Last;
			if(Importer.InsideTable) {
				if(Importer.PieceTable.IsTextBox && table == null)
					return;
				// When the end falls in a different table from the start, the range is moved to
				// this table and counted from row 0.
				if(range.Table != table) {
					range.Table = table;
					range.FirstRowIndex = 0;
				}
			}
			range.LastRowIndex = GetLastRowIndexFromTable(range.Table);
		}
	}
	#endregion	
}
