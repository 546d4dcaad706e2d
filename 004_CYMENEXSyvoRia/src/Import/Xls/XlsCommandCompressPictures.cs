/*
 * Reads a future record whose header is followed by a 32-bit flag, and stores that flag as the
 * workbook's AutoCompressPictures. Execute is overridden directly, so the value is applied
 * whatever part of the file is being read, and only when Properties is not null.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandCompressPictures : XlsCommandBase {
		public bool CompressPictures { get; set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			FutureRecordHeader header = FutureRecordHeader.FromStream(reader);
			// Any nonzero value counts as true; WriteCore always emits 1 or 0.
			this.CompressPictures = reader.ReadInt32() != 0;
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
			if (contentBuilder.DocumentModel.Properties != null)
				contentBuilder.DocumentModel.Properties.AutoCompressPictures = CompressPictures;
		}
		protected override void WriteCore(BinaryWriter writer) {
			FutureRecordHeader header = new FutureRecordHeader();
			header.RecordTypeId = XlsCommandFactory.GetTypeCodeByType(typeof(XlsCommandCompressPictures));
			header.Write(writer);
			writer.Write(CompressPictures ? (int)1 : (int)0);
		}
		protected override short GetSize() {
			// The fixed 16 bytes cover the header and the 4-byte flag that WriteCore writes.
			return 0x10;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
