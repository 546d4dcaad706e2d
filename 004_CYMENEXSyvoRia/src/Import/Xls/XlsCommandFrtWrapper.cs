/*
 * Wraps another record inside a future record. Reading takes an old-style header, then parses the
 * remaining bytes as an inner command through the builder's command factory, and Execute just
 * forwards to that inner command. Writing emits the header and the inner record, then pads with
 * zero bytes so the wrapper body is never shorter than 12 bytes. InnerCommand must be set before
 * writing or sizing.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandFrtWrapper : XlsCommandBase {
		public IXlsCommand InnerCommand { get; set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			FutureRecordHeaderOld.FromStream(reader);
			// The 4 bytes subtracted here match the 4 that GetSize adds for the header.
			byte[] innerData = reader.ReadBytes(Size - 4);
			ReadInnerCommand(contentBuilder, innerData);
		}
		public override void Execute(XlsContentBuilder contentBuilder) {
			if (InnerCommand != null)
				InnerCommand.Execute(contentBuilder);
		}
		protected override void WriteCore(BinaryWriter writer) {
			FutureRecordHeaderOld header = new FutureRecordHeaderOld();
			header.RecordTypeId = XlsCommandFactory.GetTypeCodeByType(GetType());
			header.Write(writer);
			InnerCommand.Write(writer);
			// For example, an inner record of size 6 gets 2 zero bytes, giving 4 + 6 + 2 = 12,
			// which matches the minimum in GetSize.
			int paddingSize = 8 - InnerCommand.GetRecordSize();
			if (paddingSize > 0)
				writer.Write(new byte[paddingSize]);
		}
		protected override short GetSize() {
			int size = 4 + InnerCommand.GetRecordSize();
			if (size < 12)
				size = 12;
			return (short)size;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
		void ReadInnerCommand(XlsContentBuilder contentBuilder, byte[] data) {
			// The inner record is parsed from its own stream over the wrapper's bytes, so the
			// inner command reads only those bytes.
			using (MemoryStream stream = new MemoryStream(data, false)) {
				using (BinaryReader binaryReader = new BinaryReader(stream)) {
					using (XlReader reader = new XlReader(binaryReader)) {
						InnerCommand = contentBuilder.CommandFactory.CreateCommand(reader);
						InnerCommand.Read(reader, contentBuilder);
					}
				}
			}
		}
	}
}
