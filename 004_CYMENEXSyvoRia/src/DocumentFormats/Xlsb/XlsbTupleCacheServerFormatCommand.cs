/*
 * Reads one server format entry of a tuple cache: a flag byte, then a wide string. Execute adds a
 * PivotTupleCacheServerFormat to the current tuple cache's ServerFormats. The string goes into
 * Culture when the flag marks currency and into Format otherwise.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;

	public class XlsbTupleCacheServerFormatCommand : XlsbCommandBase {
		readonly XLWideString format = new XLWideString();
		public bool Currency { get; set; }
		public string Format {
			get { return this.format.Value; }
			set { this.format.Value = value; }
		}
		
		public override IXlsbCommand GetInstance() {
			return this;
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			// Only the byte 1 marks currency; 2 or any other non-zero value reads as false, and
			// WriteCore writes back 1 or 0.
			this.Currency = reader.ReadByte() == 1;
			this.format.Read(reader);
		}

		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PivotTupleCacheServerFormat format =  new PivotTupleCacheServerFormat();
			if(Currency)
				format.Culture = Format;
			else
				format.Format = Format;
			contentBuilder.CurrentPivotCacheInfo.TupleCache.ServerFormats.Add(format);
			return XlsbCommandReturnCode.None;
		}

		protected override void WriteCore(BinaryWriter writer) {
			writer.Write((byte)(this.Currency ? 1 : 0));
			this.format.Write(writer);
		}

		protected override int GetSize() {
			return 1 + this.format.Size;
		}
	}
}
