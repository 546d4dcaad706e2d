/*
 * Reads and writes the single Int32 count that opens a list of XF records. Two list variants share
 * that logic and differ only in their factories. Both accept XF records (command id 47), and each
 * stops at its own end command id: 627 for cell style XFs and 618 for cell XFs.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Import.Xlsb;
	public abstract class XlsbBeginXFsCommandBase : XlsbBeginCommand {
		#region Properties
		public int Count { get; set; }
		#endregion
		#region IXlsbCommand Members
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Count = reader.ReadInt32();
			// A count of 0 is rejected on read, while WriteCore below accepts 0. Both cap the
			// count at 0xff96 (65430).
			XlsbCommandBase.CheckParameterBounds(Count, 1, 0xff96, "CellStyleXFs count", string.Empty);
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
		#endregion
		protected override void WriteCore(BinaryWriter writer) {
			XlsbCommandBase.CheckParameterBounds(Count, 0, 0xff96, "CellStyleXFs count", string.Empty);
			writer.Write(Count);
		}
		protected override int GetSize() {
			// The size matches the one Int32 that WriteCore writes.
			return 4;
		}
	}
	public class XlsbBeginCellStyleXFsCommand : XlsbBeginXFsCommandBase {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory(); 
			factory.AddCommandInfo(new XlsCommandInfo(47, typeof(XlsbXFCommand)));
			// This id, 627, is the only difference from the cell XF list, which ends at 618.
			factory.AddCommandInfo(new XlsCommandInfo(627, typeof(XlsbEndCommand)));
			return factory;
		}
	}
	public class XlsbBeginCellXFsCommand : XlsbBeginXFsCommandBase {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory(); 
			factory.AddCommandInfo(new XlsCommandInfo(47, typeof(XlsbXFCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(618, typeof(XlsbEndCommand)));
			return factory;
		}
	}
}
