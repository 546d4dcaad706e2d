/*
 * Reads, writes and applies a printer-settings record made of a 16-bit environment type followed
 * by raw data, whose bytes are collected into the content builder's printer settings.
 */
using System;
using System.IO;
using CYMENEX.XtraExport.Xls;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandPrinterSettings : XlsCommandDataCollectorBase {
		public int EnvType { get; set; }
		/// <summary>
		/// The first two bytes of the record are EnvType, so the data holds Size - 2 bytes; GetSize
		/// and GetMaxDataSize account for the same two bytes.
		/// </summary>
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			this.EnvType = reader.ReadUInt16();
			this.Data = reader.ReadBytes(this.Size - 2);
		}
		/// <summary>
		/// Records reach the base handling only for EnvType 0 on a sheet or chart sheet; all others
		/// are dropped.
		/// </summary>
		public override void Execute(XlsContentBuilder contentBuilder) {
			if (EnvType == 0 && (contentBuilder.ContentType == XlsContentType.Sheet || contentBuilder.ContentType == XlsContentType.ChartSheet))
				base.Execute(contentBuilder);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((UInt16)EnvType);
			base.WriteCore(writer);
		}
		/// <summary>
		/// Appends to any settings already collected: 100 stored bytes plus 20 new ones give a
		/// fresh 120-byte array with the new bytes last.
		/// </summary>
		public override void PutData(byte[] data, XlsContentBuilder contentBuilder) {
			if (contentBuilder.PrinterSettings != null) {
				int length = data.Length;
				int prevLength = contentBuilder.PrinterSettings.Length;
				byte[] printerSettings = new byte[length + prevLength];
				Array.Copy(contentBuilder.PrinterSettings, 0, printerSettings, 0, prevLength);
				Array.Copy(data, 0, printerSettings, prevLength, length);
				contentBuilder.PrinterSettings = printerSettings;
			} else
				contentBuilder.PrinterSettings = data;
		}
		protected override Int16 GetSize() {
			return (Int16)(this.Data.Length + 2);
		}
		public override int GetMaxDataSize() {
			return base.GetMaxDataSize() - 2;
		}
		public override IXlsCommand GetInstance() {
			return new XlsCommandPrinterSettings();
		}
	}
}
