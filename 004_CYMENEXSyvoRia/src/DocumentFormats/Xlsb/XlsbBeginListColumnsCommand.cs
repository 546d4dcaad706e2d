/*
 * Reads and writes the record that opens a table's column list, whose payload is a single 32-bit
 * column count. On import, Initialize gives the content builder an empty column list, and the
 * column records that follow add to it. The factory maps code 347 to column records and 346 to the
 * end record.
 */
using System.Collections.Generic;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginListColumnsCommand
	public class XlsbBeginListColumnsCommand : XlsbBeginCommand {
		public int ColumnsCount { get; set; }
		#region Initialize
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(347, typeof(XlsbListColumnCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(346, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.ColumnsCount = reader.ReadInt32();
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// Replacing the list drops columns gathered for an earlier table, because
			// XlsbBeginListCommand.AssignColumns adds every entry in it.
			contentBuilder.TableColumns = new List<XlsbTableColumnInfo>();
		}
		#endregion
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write(ColumnsCount);
		}
		protected override int GetSize() {
			return 4;
		}
	}
	#endregion
}
