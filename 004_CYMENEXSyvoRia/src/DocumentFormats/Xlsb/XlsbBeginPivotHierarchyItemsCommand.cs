/*
 * Reads and writes an eight-byte header holding a name count and a level. Nested text records then
 * add member names through XlsbBeginPivotHierarchyItemCommand until the end record. NamesCount is
 * read and written back as is.
 */
using System.IO;
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotHierarchyItemsCommand
	public class XlsbBeginPivotHierarchyItemsCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.BrtPCDIText, typeof(XlsbBeginPivotHierarchyItemCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.brtEndPivotTableHierarchyMembers, typeof(XlsbEndCommand)));
			return factory;
		}
		public int NamesCount { get; set; }
		public int Level { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			NamesCount = reader.ReadInt32();
			Level = reader.ReadInt32();
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			// Only a level of zero or more is copied to the current pivot hierarchy. A negative
			// level leaves the hierarchy's existing value in place.
			if(Level >= 0)
				contentBuilder.CurrentPivotHierarchy.SetLevelMembersCore(Level);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(NamesCount);
			writer.Write(Level);
		}
		protected override int GetSize() {
			return 8;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
