/*
 * Reads a colour count, capped at 56, then that many 4-byte LongRGB colours, and skips any bytes
 * left in the record. The colours are copied into the document palette starting at index 8, and
 * writing emits the capped count followed by the colours. GetInstance clears the list because the
 * same object is reused for the next palette record.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandPalette : XlsCommandBase {
		const int maxPaletteSize = 56;
		readonly List<Color> colors = new List<Color>();
		public IList<Color> Colors { get { return colors; } }
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			int count = reader.ReadInt16(); 
			// Colours beyond 56 are not read here; their bytes are skipped below.
			if (count > maxPaletteSize)
				count = maxPaletteSize;
			for (int i = 0; i < count; i++) {
				Colors.Add(XlsLongRGB.FromStream(reader));
			}
			// For example, a stored count of 60 with Size 242 reads 56 colours and skips 242 - 56
			// * 4 - 2 = 16 bytes.
			int unreadBytes = Size - count * 4 - 2;
			if (unreadBytes > 0)
				reader.ReadBytes(unreadBytes);
		}
		protected override void ApplyWorkbookGlobalsContent(XlsContentBuilder contentBuilder) {
			int count = Math.Min(Colors.Count, maxPaletteSize);
			Palette palette = contentBuilder.DocumentModel.StyleSheet.Palette;
			for (int i = 0; i < count; i++)
				palette[i + 8] = Colors[i];
		}
		protected override void WriteCore(BinaryWriter writer) {
			int count = Math.Min(Colors.Count, maxPaletteSize);
			writer.Write((short)count);
			for (int i = 0; i < count; i++) {
				XlsLongRGB.Write(writer, Colors[i]);
			}
		}
		protected override short GetSize() {
			int count = Math.Min(Colors.Count, maxPaletteSize);
			return (short)(count * 4 + 2);
		}
		public override IXlsCommand GetInstance() {
			colors.Clear();
			return this;
		}
	}
}
