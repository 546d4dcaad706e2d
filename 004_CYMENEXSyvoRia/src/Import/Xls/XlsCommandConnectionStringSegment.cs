/*
 * Carries one string segment of an external connection. ReadCore reads the string from a record,
 * Execute passes it to the content builder's current connection builder, and WriteCore and GetSize
 * produce the same layout, padded with zero bytes to at least 12 bytes.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsCommandConnectionStringSegment
	public class XlsCommandConnectionStringSegment : XlsCommandBase {
		readonly XLUnicodeString innerValue = new XLUnicodeString();
		#region Properties
		public string Value { get { return innerValue.Value; } set { innerValue.Value = value; } }
		#endregion
		/// <summary>
		/// Returns this object instead of a new one, so Value holds whatever the most recent
		/// ReadCore stored.
		/// </summary>
		public override IXlsCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			innerValue.ReadData(reader);
			// The 4 bytes skipped above count toward a 12-byte minimum. Example: a 6-byte string
			// gives 4 + 6 = 10, so 2 more bytes are skipped here, WriteCore pads 2 zero bytes and
			// GetSize reports 12. A 20-byte string gives 24 and needs no padding.
			if (4 + innerValue.Length < 12)
				reader.Seek(12 - (4 + innerValue.Length), SeekOrigin.Current);
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
			contentBuilder.CurrentConnectionBuilder.SetStringSegment(Value);
		}
		protected override void WriteCore(BinaryWriter writer) {
			FutureRecordHeaderOld header = new FutureRecordHeaderOld();
			header.RecordTypeId = XlsCommandFactory.GetTypeCodeByType(this.GetType());
			header.Write(writer);
			innerValue.Write(writer);
			int totalSize = 4 + innerValue.Length;
			if (totalSize < 12) {
				while (totalSize != 12) {
					writer.Write((byte)0);
					totalSize++;
				}
			}
		}
		protected override short GetSize() {
			int result = 4 + innerValue.Length;
			if (result < 12)
				result = 12;
			return (short)result;
		}
	}
	#endregion
}
