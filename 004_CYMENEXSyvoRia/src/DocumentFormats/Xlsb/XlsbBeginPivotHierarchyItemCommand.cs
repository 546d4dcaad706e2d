/*
 * Reads and writes one hierarchy member name as a single wide string. Initialize appends that name
 * to the current pivot hierarchy's Members, and the block ends at the member end record.
 * GetInstance returns the instance unchanged, and each read replaces the name. GetSize counts only
 * the string and returns zero when no name was read or set.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Native;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginPivotHierarchyItemCommand
	public class XlsbBeginPivotHierarchyItemCommand : XlsbBeginCommand {
		XLWideString name;
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbCommandTypeCode.BrtEndPivotTableMember, typeof(XlsbEndCommand)));
			return factory;
		}
		public string? Name {
			get { return name?.Value; }
			set { if (string.IsNullOrEmpty(value)) return; if (name == null) name = new XLWideString(value); else name.Value = value; }
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			name = XLWideString.FromStream(reader);
		}
		public override void Initialize(XlsbContentBuilder contentBuilder) {
			contentBuilder.CurrentPivotHierarchy.Members.AddCore(Name);
		}
		protected override void WriteCore(BinaryWriter writer) {
			name.Write(writer);
		}
		protected override int GetSize() {
			return name != null ? name.Size : 0;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
