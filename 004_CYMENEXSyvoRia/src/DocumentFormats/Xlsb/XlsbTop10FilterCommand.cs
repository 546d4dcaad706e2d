/*
 * Reads a top/bottom filter for the current autofilter column: a flag byte, then two doubles, 17
 * bytes in all. Write builds the same layout from the command's own properties.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbTop10FilterCommand : XlsbCommandBase {
		public bool FilterByTopOrder {
			get;
			set;
		}
		public bool FilterByPercent {
			get;
			set;
		}
		public bool Applied {
			get;
			set;
		}
		public double NumValue {
			get;
			set;
		}
		public double FilterValue {
			get;
			set;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			AutoFilterColumn filterColumn = contentBuilder.FilterColumn;
			byte data = reader.ReadByte();
			// Bit 0 means top order, bit 1 means Percent instead of Top, and bit 2 is kept in
			// Applied on the command. For example, 0x3 gives top order with Percent.
			filterColumn.FilterByTopOrder = (data & 0x1) != 0;
			filterColumn.Top10FilterType = (data & 0x2) == 0 ? Top10FilterType.Top : Top10FilterType.Percent;
			Applied = (data & 0x4) != 0;
			// The first double goes to TopOrBottomDoubleValue and the second to FilterDoubleValue,
			// the same order as NumValue and FilterValue on write.
			filterColumn.TopOrBottomDoubleValue = reader.ReadDouble();
			filterColumn.FilterDoubleValue = reader.ReadDouble();
		}
		protected override void WriteCore(BinaryWriter writer) {
			byte data = 0;
			if(FilterByTopOrder)
				data |= 0x1;
			if(FilterByPercent)
				data |= 0x2;
			if(Applied)
				data |= 0x4;
			writer.Write(data);
			writer.Write(NumValue);
			writer.Write(FilterValue);
		}
		protected override int GetSize() {
			return 1 + 8 + 8;
		}
	}
}
