/*
 * Reads no body, and when executed marks the builder as having a VBA project. Writing emits
 * nothing and reports size zero, so only the record's presence matters.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandVBAProject : XlsCommandBase {
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
			contentBuilder.HasVBAProject = true;
		}
		protected override void WriteCore(BinaryWriter writer) {
		}
		protected override short GetSize() {
			return 0;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
