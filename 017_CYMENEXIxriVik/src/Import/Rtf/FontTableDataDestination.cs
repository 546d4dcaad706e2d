/*
 * Collects the raw bytes of one RTF font-table data group into a private memory stream and, when
 * the group's state is popped, appends them to the owning font table's FontData list.
 */
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.Import.Rtf {
	public class FontTableDataDestination : HexContentDestination {
		readonly FontTableDestination fontTable;
		readonly Stream dataStream;
		public FontTableDataDestination(RtfImporter rtfImporter, FontTableDestination fontTable)
			: base(rtfImporter) {
			this.fontTable = fontTable;
			this.dataStream = new MemoryStream();
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return null; } }
		protected override DestinationBase CreateClone() {
			return new FontTableDataDestination(Importer, fontTable);
		}
		protected override void ProcessBinCharCore(char ch) {
			this.dataStream.WriteByte((byte)ch);
		}
		/// <summary>
		/// Reads the whole stream back from its start; a clone gets a fresh stream of its own and
		/// appends its bytes separately.
		/// </summary>
		public override void BeforePopRtfState() {
			byte[] data = new byte[dataStream.Length];
			dataStream.Seek(0, SeekOrigin.Begin);
			dataStream.Read(data, 0, data.Length);
			fontTable.FontData.AddRange(data);
		}
	}
}
