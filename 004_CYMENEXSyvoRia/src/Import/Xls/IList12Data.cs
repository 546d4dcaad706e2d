/*
 * Pieces of List12 table data: a type code tells the kind, and each piece reads from an XlReader,
 * writes to a BinaryWriter, reports a short size and is applied either to the content builder or
 * to a Table with an export style sheet.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Export.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region List12DataType
	/// <summary>
	/// Type codes 0x0000 to 0x0002 naming which kind of List12 piece a record holds.
	/// </summary>
	public enum List12DataType {
		List12BlockLevel = 0x0000,
		List12TableStyleClientInfo = 0x0001,
		List12DisplayName = 0x0002
	}
	#endregion
	#region IList12Data
	public interface IList12Data {
		List12DataType DataType { get; }
		void Read(XlReader reader);
		void Write(System.IO.BinaryWriter writer);
		void ApplyContent(XlsContentBuilder contentBuilder);
		void AssignProperties(Table table, ExportXlsStyleSheet styleSheet);
		short GetSize();
	}
	#endregion
}
