/*
 * Holds the first and last row and the first and last column of a worksheet's used area as four
 * 32-bit integers. They are read and written in the order row first, row last, column first,
 * column last.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbWorksheetDimensionCommand : XlsbCommandBase {
		#region Properties
		public int RowFirst { get; set; }
		public int RowLast { get; set; }
		public int ColumnFirst { get; set; }
		public int ColumnLast { get; set; }
		#endregion
		#region IXlsbCommand members
		public override IXlsbCommand GetInstance() {
			return this;
		}
		/// <summary>
		/// 16 bytes, matching the four ints in ReadCore and WriteCore.
		/// </summary>
		protected override int GetSize() {
			return sizeof(int) * 4;
		}
		#endregion
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			RowFirst = reader.ReadInt32();
			RowLast = reader.ReadInt32();
			ColumnFirst = reader.ReadInt32();
			ColumnLast = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(RowFirst);
			writer.Write(RowLast);
			writer.Write(ColumnFirst);
			writer.Write(ColumnLast);
		}
	}
}
