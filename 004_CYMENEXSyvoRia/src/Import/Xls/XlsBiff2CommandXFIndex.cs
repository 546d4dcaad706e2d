/*
 * Reads a 16-bit cell-format index and stores it on the style sheet; each such record replaces the
 * previous value.
 */
using System;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the class representing the XF Index (Biff2) command.</para>
	/// </summary>
	public class XlsBiff2CommandXFIndex : XlsBiff2CommandBase {
		public int XFIndex { get; set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			XFIndex = reader.ReadUInt16();
		}
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			contentBuilder.StyleSheet.Biff2XFIndex = XFIndex;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
