/*
 * Handles a fixed 28-byte future record made of a header followed by a 16-byte GUID. Reading
 * rejects any other size through ThrowInvalidFile. Execute turns the bytes into a Guid and stores
 * it as the VBA project's type library GUID, and writing emits the header and the bytes again.
 */
using System;
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandGuidTypeLib : XlsCommandBase {
		const short RecordSize = 28;
		byte[] data = EmptyArray<byte>.Instance;
		public byte[] Data {
			get { return data; }
			// A null value becomes the shared empty array, so Data is never null.
			set { data = value ?? EmptyArray<byte>.Instance; }
		}
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			if (Size != RecordSize)
				contentBuilder.ThrowInvalidFile("Wrong size of guid's content");
			FutureRecordHeader header = FutureRecordHeader.FromStream(reader);
			this.Data = reader.ReadBytes(16);
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
			// new Guid(byte[]) needs exactly 16 bytes, so Data must hold a full GUID by this
			// point.
			contentBuilder.DocumentModel.VbaProjectContent.GuidTypeLib = new Guid(Data);
		}
		protected override void WriteCore(BinaryWriter writer) {
			FutureRecordHeader header = new FutureRecordHeader();
			header.RecordTypeId = XlsCommandFactory.GetTypeCodeByType(typeof(XlsCommandGuidTypeLib));
			header.Write(writer);
			writer.Write(Data);
		}
		protected override short GetSize() {
			return RecordSize;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
