/*
 * Reads and writes the header/footer picture record. ReadCore parses a future record header and a
 * flags word whose low bit chooses which container follows. It then streams the rest of the
 * payload through XlsCommandStream, which is given this record's type code, into one of the
 * content builder's two header/footer drawing fields. WriteCore emits the header and the flags in
 * the same order before the base data, and GetSize adds the same prefix length that ReadCore
 * subtracts.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.Office.Utils.Diagnostics;

using CYMENEX.XtraExport;
using CYMENEX.XtraExport.Xls;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandHFPicture : XlsCommandRecordBase {
		/// <summary>
		/// These are the bytes before the drawing payload. ReadCore subtracts them from Size, and
		/// GetSize adds them back.
		/// </summary>
		const int frtPartSize = 14;
		static readonly short[] typeCodes = new short[] { (short)XlsRecordType.HFPicture };

		public bool IsDrawingObjects { get; set; }
		public bool IsContinueRecord { get; set; }

		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			FutureRecordHeader header = FutureRecordHeader.FromStream(reader);
			// Only bit 0x01 is examined on read, and the remaining flag bits are ignored.
			IsDrawingObjects = (reader.ReadUInt16() & 0x01) != 0;
			using (XlsCommandStream stream = new XlsCommandStream(contentBuilder, reader, typeCodes, Size - frtPartSize)) {
				using (BinaryReader innerReader = new BinaryReader(stream)) {
					if (IsDrawingObjects)
						contentBuilder.DrawingObjectsHF = OfficeArtDrawingObjectsContainer.FromStream(innerReader, new OfficeArtRecordFactoryHeaderFooter(), contentBuilder);
					else
						contentBuilder.DrawingGroupHF = OfficeArtDrawingGroupContainer.FromStream(innerReader);
				}
			}
		}
		protected override void WriteCore(BinaryWriter writer) {
			FutureRecordHeader frtHeader = new FutureRecordHeader();
			frtHeader.RecordTypeId = typeCodes[0];
			frtHeader.Write(writer);
			ushort flags = 0;
			// On write, 0x02 marks a drawing group, and 0x04 is added when IsContinueRecord is
			// set. For example, drawing objects in a continue record give 0x05.
			if (IsDrawingObjects)
				flags |= 0x01;
			else
				flags |= 0x02;
			if (IsContinueRecord)
				flags |= 0x04;
			writer.Write(flags);
			base.WriteCore(writer);
		}
		/// <summary>
		/// The empty override means no position check is made after ReadCore finishes.
		/// </summary>
		protected override void CheckPosition(XlReader reader, XlsContentBuilder contentBuilder, long initialPosition, long expectedPosition) {
		}
		/// <summary>
		/// This returns the same object rather than a fresh copy, so its IsDrawingObjects and
		/// IsContinueRecord values carry over between uses.
		/// </summary>
		public override IXlsCommand GetInstance() {
			return this;
		}
		protected override short GetSize() {
			return (short)(base.GetSize() + frtPartSize);
		}
		public override int GetMaxDataSize() {
			return 8210;
		}
	}
}
