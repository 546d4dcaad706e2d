/*
 * Wraps a text query data block. ReadCore parses it into a new XlsExternalConnectionTextData,
 * Execute gives it to the current connection builder, and writing and sizing delegate entirely to
 * that object.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsCommandTextQry
	public class XlsCommandTextQry : XlsCommandBase {
		#region Properties
		public XlsExternalConnectionTextData Data { get; set; }
		#endregion
		/// <summary>
		/// Clears Data before returning this same object, so values from the previous record do not
		/// carry over.
		/// </summary>
		public override IXlsCommand GetInstance() {
			Data = null;
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			Data = new XlsExternalConnectionTextData();
			Data.Read(reader);
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
			contentBuilder.CurrentConnectionBuilder.ApplyTextQuery(Data);
		}
		/// <summary>
		/// Unlike the other commands here, no record header is written; the output is only what
		/// Data writes. Data must therefore be non-null.
		/// </summary>
		protected override void WriteCore(BinaryWriter writer) {
			Data.Write(writer);
		}
		protected override short GetSize() {
			return (short)Data.GetSize();
		}
	}
	#endregion
}
