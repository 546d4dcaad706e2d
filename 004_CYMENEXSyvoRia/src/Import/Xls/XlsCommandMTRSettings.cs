/*
 * Handles a 24-byte future record: a header, then three 32-bit fields for the multithreading flag,
 * the user-set flag and the thread count, read and written in that order. When workbook globals
 * are applied, multithreading is always set from the record. The thread count is set only when the
 * user-set flag is true.
 */
using System.IO;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.XtraExport.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandMTRSettings : XlsCommandBase {
		/// <summary>
		/// Covers the header and the three 4-byte fields that WriteCore writes.
		/// </summary>
		const short RecordSize = 24;
		public bool EnableMultithread { get; set; }
		public bool UserSetThreadCount { get; set; }
		public int UserThreadCount { get; set; }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			FutureRecordHeader header = FutureRecordHeader.FromStream(reader);
			// Any nonzero value counts as true; writing emits 1 or 0.
			EnableMultithread = reader.ReadUInt32() != 0;
			UserSetThreadCount = reader.ReadUInt32() != 0;
			UserThreadCount = reader.ReadInt32();
		}
		protected override void ApplyWorkbookGlobalsContent(XlsContentBuilder contentBuilder) {
			contentBuilder.DocumentModel.Properties.CalculationOptions.EnableMultiThreading = EnableMultithread;
			// When the flag is clear, ThreadCount keeps its current value even though a count was
			// read.
			if (UserSetThreadCount)
				contentBuilder.DocumentModel.Properties.CalculationOptions.ThreadCount = UserThreadCount;
		}
		protected override void WriteCore(BinaryWriter writer) {
			FutureRecordHeader header = new FutureRecordHeader();
			header.RecordTypeId = XlsCommandFactory.GetTypeCodeByType(typeof(XlsCommandMTRSettings));
			header.Write(writer);
			writer.Write(EnableMultithread ? (uint)1 : (uint)0);
			writer.Write(UserSetThreadCount ? (uint)1 : (uint)0);
			writer.Write(UserThreadCount);
		}
		protected override short GetSize() {
			return RecordSize;
		}
		public override IXlsCommand GetInstance() {
			return this;
		}
	}
}
