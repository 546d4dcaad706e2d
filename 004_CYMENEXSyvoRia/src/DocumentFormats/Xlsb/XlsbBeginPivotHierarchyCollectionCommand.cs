/*
 * Reads and writes the record that opens the pivot hierarchy collection, which holds a single
 * 32-bit Count, four bytes in all. Its factory hands each nested hierarchy record to
 * XlsbBeginPivotHierarchyCommand until the matching end record closes the block. Count is only
 * stored and written back.
 */
using System.IO;
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotHierarchyCollectionCommand
	public class XlsbBeginPivotHierarchyCollectionCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.BrtBeginPivotTableHierarchy, typeof(XlsbBeginPivotHierarchyCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.brtEndPivotTableHierarchyItems, typeof(XlsbEndCommand)));
			return factory;
		}
		public int Count { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			Count = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Count);
		}
		protected override int GetSize() {
			return 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
