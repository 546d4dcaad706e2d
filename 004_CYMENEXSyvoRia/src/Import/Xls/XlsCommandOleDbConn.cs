/*
 * Decodes a fixed 12-byte OLE DB connection record holding two flag bits and a string count, and
 * passes only that count to the current connection builder. WriteCore emits the same 12 bytes.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsCommandOleDbConn
	public class XlsCommandOleDbConn : XlsCommandBase {
		#region Properties
		public bool Password { get; set; }
		public bool IsLocal { get; set; }
		public short ExtStringNumber { get; set; }
		#endregion
		/// <summary>
		/// Returns this object, so its properties hold the values of the last record read.
		/// </summary>
		public override IXlsCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			// Layout: 4 skipped bytes, a 16-bit flag word, the 16-bit count, then 4 more skipped
			// bytes, which gives the 12 reported by GetSize.
			reader.Seek(4, SeekOrigin.Current);
			short flags = reader.ReadInt16();
			Password = (flags & 1) != 0;
			IsLocal = (flags & 2) != 0;
			ExtStringNumber = reader.ReadInt16();
			reader.Seek(4, SeekOrigin.Current);
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
			contentBuilder.CurrentConnectionBuilder.SetOleDbStringCount(ExtStringNumber);
		}
		protected override void WriteCore(BinaryWriter writer) {
			FutureRecordHeaderOld header = new FutureRecordHeaderOld();
			header.RecordTypeId = XlsCommandFactory.GetTypeCodeByType(this.GetType());
			header.Write(writer);
			short flags = 0;
			if (Password) flags |= 1;
			if (IsLocal) flags |= 2;
			writer.Write(flags);
			writer.Write(ExtStringNumber);
			// Writes an int zero, i.e. the 4 trailing bytes that ReadCore skips.
			writer.Write(0);
		}
		protected override short GetSize() {
			return 12;
		}
	}
	#endregion
}
