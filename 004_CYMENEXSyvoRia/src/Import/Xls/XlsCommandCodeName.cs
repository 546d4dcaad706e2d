/*
 * Reads a code name stored as an XLUnicodeString and assigns it to the workbook, the current
 * worksheet or the current chart sheet, depending on which Apply method the base class calls. Each
 * Apply method checks the name with CodeNameHelper and passes it through CleanUp only when it is
 * not a valid code name. Writing emits the stored string unchanged, and the size comes from the
 * string's own Length.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandCodeName : XlsCommandBase {
		XLUnicodeString name = new XLUnicodeString();
		public string Name { get { return name.Value; } set { name.Value = value; } }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			// The field is replaced, not filled, so a reused instance keeps only the last name
			// read.
			this.name = XLUnicodeString.FromStream(reader);
		}
		protected override void ApplyWorkbookGlobalsContent(XlsContentBuilder contentBuilder) {
			string name = Name;
			if (!CodeNameHelper.IsValidCodeName(name))
				name = CodeNameHelper.CleanUp(name);
			contentBuilder.DocumentModel.Properties.CodeName = name;
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			string name = Name;
			if (!CodeNameHelper.IsValidCodeName(name))
				name = CodeNameHelper.CleanUp(name);
			contentBuilder.CurrentWorksheet.Properties.CodeName = name;
		}
		protected override void ApplyChartSheetContent(XlsContentBuilder contentBuilder) {
			// With no current chart sheet, the code name is dropped.
			if (contentBuilder.CurrentChartsheet == null)
				return;
			string name = Name;
			if (!CodeNameHelper.IsValidCodeName(name))
				name = CodeNameHelper.CleanUp(name);
			contentBuilder.CurrentChartsheet.Properties.CodeName = name;
		}
		protected override void WriteCore(BinaryWriter writer) {
			name.Write(writer);
		}
		protected override short GetSize() {
			return (short)name.Length;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
