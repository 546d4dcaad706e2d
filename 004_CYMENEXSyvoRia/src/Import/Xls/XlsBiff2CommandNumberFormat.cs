/*
 * Reads a BIFF2 number-format string and registers it under the next format record number.
 */
using System;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the class representing the NumberFormat (BIFF2) command.</para>
	/// </summary>
	public class XlsBiff2CommandNumberFormat : XlsBiff2CommandBase {
		public int FormatId { get; private set; }
		public string FormatCode { get; private set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			FormatCode = ReadString(reader, contentBuilder);
		}
		/// <summary>
		/// GENERAL in any letter case becomes an empty code. Numbers follow record order: with
		/// FormatRecordIndex at 3, this record gets 3 and the next one gets 4.
		/// </summary>
		protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
			if(string.Equals(FormatCode, "GENERAL", StringComparison.OrdinalIgnoreCase))
				FormatCode = string.Empty;
			int number = contentBuilder.StyleSheet.FormatRecordIndex++;
			contentBuilder.StyleSheet.RegisterNumberFormat(number, FormatCode);
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
