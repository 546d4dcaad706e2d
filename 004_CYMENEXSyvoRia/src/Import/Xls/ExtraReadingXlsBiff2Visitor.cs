/*
 * Reads the range list that follows a BIFF2 mem-area token. It inherits the BIFF5 visitor's
 * handling of the other tokens and uses the reader of the BinaryRPNReaderXls it is given.
 */
using System.Text;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	///    <para>Specifies the class representing a visitor <see cref="CYMENEX.SyvoRia.Import.Xls.ExtraReadingXlsBIFF5Visitor"/>.</para>
	/// </summary>
	public class ExtraReadingXlsBiff2Visitor : ExtraReadingXlsBIFF5Visitor {
		public ExtraReadingXlsBiff2Visitor(BinaryRPNReaderXls binaryRPNReader, System.Text.Encoding encoding) : base(binaryRPNReader, encoding) {
		}
		/// <summary>
		/// A count byte, then six bytes per range: 16-bit first and last rows, then first and last
		/// column bytes. Every range's bytes are read, but only ranges that pass IsValid are added.
		/// </summary>
		public override void Visit(ParsedThingMemArea thing) {
			BinaryDataReaderBase xlReader = Reader;
			int ranges = xlReader.ReadByte();
			for(int i = 0; i < ranges; i++) {
				int firstRow = xlReader.ReadUInt16();
				int lastRow = xlReader.ReadUInt16();
				int firstColumn = xlReader.ReadByte();
				int lastColumn = xlReader.ReadByte();
				CellRangeInfo rangeInfo = new CellRangeInfo(new CellPosition(firstColumn, firstRow), new CellPosition(lastColumn, lastRow));
				if(rangeInfo.IsValid())
					thing.Ranges.Add(rangeInfo);
			}
		}
	}
}
