/*
 * Reads a two-byte flag word of print options from an XLSB record and applies the centring,
 * row/column heading and grid-line settings to the current worksheet's print setup. WriteCore
 * writes the same four settings back in the same bit layout, so the record is always two bytes.
 */
using System.IO;

using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbPrintOptionsCommand : XlsbCommandBase {
		#region Properties
		public bool HCenter { get; set; }
		public bool VCenter { get; set; }
		public bool PrintHeaders { get; set; }
		public bool PrintGrid { get; set; }
		#endregion
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			short flags = reader.ReadInt16();
			HCenter = (flags & 0x0001) > 0;
			VCenter = (flags & 0x0002) > 0;
			PrintHeaders = (flags & 0x0004) > 0;
			PrintGrid = (flags & 0x0008) > 0;
		}
		public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
			PrintSetup setup = contentBuilder.CurrentWorksheet.PrintSetup;
			// The four assignments sit between BeginUpdate and EndUpdate so the print setup
			// receives them as one batch.
			setup.BeginUpdate();
			setup.CenterHorizontally = HCenter;
			setup.CenterVertically = VCenter;
			setup.PrintHeadings = PrintHeaders;
			setup.PrintGridLines = PrintGrid;
			setup.EndUpdate();
			return XlsbCommandReturnCode.None;
		}
		protected override void WriteCore(BinaryWriter writer) {
			short flags = 0;
			if(HCenter)
				flags |= 0x0001;
			if(VCenter)
				flags |= 0x0002;
			if(PrintHeaders)
				flags |= 0x0004;
			if(PrintGrid)
				flags |= 0x0008;
			// Bit 0x0010 is set on every write whatever the properties hold; ReadCore never reads
			// that bit.
			flags |= 0x0010;
			writer.Write(flags);
		}
		#region IXlsbCommand members
		public override IXlsbCommand GetInstance() {
			return this;
		}
		/// <summary>
		/// Matches WriteCore, which writes exactly one short.
		/// </summary>
		protected override int GetSize() {
			return sizeof(short);
		}
		#endregion
	}
}
