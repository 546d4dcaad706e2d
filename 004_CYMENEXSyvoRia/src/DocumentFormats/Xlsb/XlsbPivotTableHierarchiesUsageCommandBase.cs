/*
 * Holds the reading, writing and sizing shared by the row and column hierarchies usage records: a
 * 32-bit count followed by that many 32-bit integers, kept in Array. Subclasses supply the end
 * record and choose where the list goes.
 */
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbPivotTableHierarchiesUsageCommandBase
	public abstract class XlsbPivotTableHierarchiesUsageCommandBase : XlsbBeginCommand {
		public List<int> Array { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			int count = reader.ReadInt32();
			Array = new List<int>();
			for (int i = 0; i < count; i++)
				Array.Add(reader.ReadInt32());
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(Array.Count);
			for (int i = 0; i < Array.Count; i++)
				writer.Write(Array[i]);
		}
		protected override int GetSize() {
			// The size is the 4-byte count plus four bytes per entry; three entries give 4 + 12 =
			// 16 bytes.
			return 4 + Array.Count * 4;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
