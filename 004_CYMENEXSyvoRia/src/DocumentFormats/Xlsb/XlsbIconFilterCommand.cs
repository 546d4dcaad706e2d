/*
 * Reads an icon filter for the current autofilter column. The 4-byte set code is converted by
 * ParseImportedToLocal, and the 4-byte icon id is stored unchanged. Write sends the command's own
 * Icon, converting the set type back with ParseLocalToExport, for the 8 bytes of GetSize.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbIconFilterCommand : XlsbCommandBase {
		public XlsbIcon Icon { get; set; } = new XlsbIcon();

		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			AutoFilterColumn filterColumn = contentBuilder.FilterColumn;
			filterColumn.IconSetType = XlsbIcon.ParseImportedToLocal(reader.ReadInt32());
			filterColumn.IconId = reader.ReadInt32();
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(XlsbIcon.ParseLocalToExport(Icon.SetType));
			writer.Write(Icon.Id);
		}
		protected override int GetSize() {
			return 4 + 4;
		}
	}
}
