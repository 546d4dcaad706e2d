/*
 * Handles the extended pivot view record and two derived conditional format commands. The view
 * record sets three pivot options on the current pivot table, plus the alt text and its summary
 * when they are non-empty; its block holds record 1149. Each derived command puts extra bytes in
 * front of its base class's payload and calls the base to read, write and size the rest, so the
 * base's Initialize and fields still apply.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using System;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbBeginSXView14Command: XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1149, typeof(XlsbBeginPivotCondFormats14Command)));
			factory.AddCommandInfo(new XlsCommandInfo(1063, typeof(XlsbEndCommand)));
			return factory;
		}
		public bool VisualTotalsForSets { get; set; }
		public bool ShowValuesRow { get; set; }
		public bool CalcMembersInFilters { get; set; }
		private readonly XLNullableWideString altText = new XLNullableWideString();
		private readonly XLNullableWideString altTextSummary = new XLNullableWideString();
		public string AltText { get { return altText.Value; } set { altText.Value = value; } }
		public string AltTextSummary { get { return altTextSummary.Value; } set { altTextSummary.Value = value; } }
		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			byte value = reader.ReadByte();
			// Only bits 0x2, 0x10 and 0x20 of the flag byte are kept, so the other bits are lost
			// on a round trip.
			VisualTotalsForSets = (value & 0x2) > 0;
			ShowValuesRow = (value & 0x10) > 0;
			CalcMembersInFilters = (value & 0x20) > 0;
			reader.Seek(4, SeekOrigin.Current);
			altText.Read(reader);//alt text
			altTextSummary.Read(reader);//alt text summary
			// A non-negative count skips that many two-byte units. A negative count, such as the
			// -1 that WriteCore emits, skips nothing.
			int cRw = reader.ReadInt32();
			if(cRw >= 0)
				reader.Seek(cRw * 2, SeekOrigin.Current);
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			var table = contentBuilder.CurrentPivotTable;
			table.SetSubtotalHiddenItems(VisualTotalsForSets);
			table.SetShowValuesRow(ShowValuesRow);
			table.SetCalculatedMembersInFilters(CalcMembersInFilters);
			// A null or empty text leaves the table's existing alt text unchanged.
			if(!String.IsNullOrEmpty(AltText)) table.SetAltTextCore(AltText);
			if(!String.IsNullOrEmpty(AltTextSummary)) table.SetAltTextSummaryCore(AltTextSummary);
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			byte value = 0;
			if(VisualTotalsForSets) value |= 0x2;
			if(ShowValuesRow) value |= 0x10;
			if(CalcMembersInFilters) value |= 0x20;
			writer.Write(value);
			writer.Write(0);
			altText.Write(writer);
			altTextSummary.Write(writer);
			writer.Write(-1);
		}
		/// <summary>
		/// 4 skipped bytes, 1 flag byte, 4 more skipped bytes and the 4-byte trailing count, plus
		/// both strings.
		/// </summary>
		protected override int GetSize() => 13 + altText.Size + altTextSummary.Size;
	}

	/// <summary>
	/// The same count record with 4 leading bytes, which are skipped on read and written as zero,
	/// so its size is 8. Its block uses records 1147 and 1150.
	/// </summary>
	public class XlsbBeginPivotCondFormats14Command: XlsbBeginPivotCondFormatsCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1147, typeof(XlsbBeginPivotCondFormat14Command)));
			factory.AddCommandInfo(new XlsCommandInfo(1150, typeof(XlsbEndCommand)));
			return factory;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			base.ReadCore(reader, contentBuilder);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			base.WriteCore(writer);
		}
		protected override int GetSize() => 4 + base.GetSize();
	}

	/// <summary>
	/// The payload is 4 skipped bytes, a 16-byte Guid, then the base's three Int32 fields, 32 bytes
	/// in all. The Guid is carried only through read and write.
	/// </summary>
	public class XlsbBeginPivotCondFormat14Command: XlsbBeginPivotCondFormatCommand {
		protected override XlsbCommandFactory CreateFactory() {
			var factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(1159, typeof(XlsbBeginPivotRules14Command)));
			factory.AddCommandInfo(new XlsCommandInfo(1148, typeof(XlsbEndCommand)));
			return factory;
		}
		public Guid Guid { get; set; }
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			reader.Seek(4, SeekOrigin.Current);
			Guid = new Guid(reader.ReadBytes(16));
			base.ReadCore(reader, contentBuilder);
		}
		protected override void WriteCore(BinaryWriter writer) {
			writer.Write(0);
			writer.Write(Guid.ToByteArray());
			base.WriteCore(writer);
		}
		protected override int GetSize() => 20 + base.GetSize();
	}
}
