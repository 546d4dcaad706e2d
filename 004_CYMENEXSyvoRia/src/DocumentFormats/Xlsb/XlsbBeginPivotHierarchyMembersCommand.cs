/*
 * Reads and writes the four-byte members-count header that opens a hierarchy's member block. Its
 * factory sends nested member-property records to XlsbBeginPivotHierarchyMemberCommand and
 * member-order records to XlsbBeginPivotHierarchyMemberOrderCommand. Each of those adds a
 * MemberProperty to the current pivot hierarchy, until the item end record closes the block.
 * MembersCount is only stored and written back.
 */
using System.IO;
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotHierarchyMembersCommand
	public class XlsbBeginPivotHierarchyMembersCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.BrtBeginPivotTableHierarchyMemberProperties, typeof(XlsbBeginPivotHierarchyMemberCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.BrtBeginPivotTableHierarchyMemberOrder, typeof(XlsbBeginPivotHierarchyMemberOrderCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.brtEndPivotTableHierarchyItem, typeof(XlsbEndCommand)));
			return factory;
		}
		public int MembersCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			MembersCount = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(MembersCount);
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
