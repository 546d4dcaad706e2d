/*
 * Reads the embedded-font table of a Word binary document and writes the same layout back. The
 * table is a header plus one 12-byte record per font in the table stream, and each record points
 * at the font bytes in the main stream. SetupEmbeddedFonts registers the fonts read with the
 * model's measurer under their font-table names. Write emits the header and records with computed
 * offsets, and WriteEmbeddedFonts must then emit the bytes in the same order, starting at the
 * position given to Write.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using System.IO;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.EotTtfConverter;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocEmbeddedFonts {
		#region Const
		const short MaxNumberOfEmbeddedFonts = 64;
		const short OffsetGeneralInfo = 10; 
	    /// <summary>
	    /// One record is a 4-byte data offset, a 2-byte font-table index, a flag byte, a padding
	    /// byte and a 4-byte subset offset.
	    /// </summary>
	    const int EmbeddedFontInfoSize = 12;
		const int FcSubset = -1;
		#endregion

		#region Static Members
		public static DocEmbeddedFonts FromStream(BinaryReader mainStreamReader, BinaryReader tableStreamReader, int offset) {
			DocEmbeddedFonts embeddedFonts = new DocEmbeddedFonts();
			embeddedFonts.Read(mainStreamReader, tableStreamReader, offset);
			return embeddedFonts;
		}
		#endregion
		#region Fields
		readonly List<EmbeddedFontInfo> embeddedFontsData = new List<EmbeddedFontInfo>(); 
		#endregion

		#region Methods
		private void Read(BinaryReader mainStreamReader, BinaryReader tableStreamReader, int offset) {
			Guard.ArgumentNotNull(tableStreamReader, "reader");
			Guard.ArgumentNotNull(mainStreamReader, "reader");
			// The header holds 2 skipped bytes, the font count, a length, 2 more skipped bytes and
			// a header size, and the records follow it directly.
			tableStreamReader.BaseStream.Seek(offset, SeekOrigin.Begin);
			tableStreamReader.BaseStream.Seek(2, SeekOrigin.Current);
			int countOfEmbeddedFonts = tableStreamReader.ReadInt16();
			int length = tableStreamReader.ReadInt16();
			tableStreamReader.BaseStream.Seek(2, SeekOrigin.Current);
			int headerSize = tableStreamReader.ReadInt16();
			// With no fonts the header has still been consumed, and the list stays empty.
			if (countOfEmbeddedFonts == 0)
				return;
			for (int c = 0; c < countOfEmbeddedFonts; c++) {
				int fcSTTF = tableStreamReader.ReadInt32();
				int indexInFontTable = tableStreamReader.ReadInt16();
				byte flag = tableStreamReader.ReadByte(); 
				tableStreamReader.BaseStream.Seek(1, SeekOrigin.Current); 
				EmbeddedFontInfo embeddedFontInfo = new EmbeddedFontInfo();
				embeddedFontInfo.IndexInFontTable = indexInFontTable;
				// ReadFontData moves only the main stream, so the table reader stays inside the
				// current record and the subset offset is read next.
				embeddedFontInfo.Data = ReadFontData(mainStreamReader, fcSTTF);
				embeddedFontsData.Add(embeddedFontInfo);
				int fcSubset = tableStreamReader.ReadInt32(); 
			}
		}
		public void Write(BinaryWriter writer, List<EmbeddedFontInfo> embeddedFontInfos,  int mainStreamPosition) {
			Guard.ArgumentNotNull(writer, "writer");
			// The header mirrors what Read expects: zero, count, 64, zero, 10.
			writer.Write((Int16)0); 
			writer.Write((Int16)embeddedFontInfos.Count);
			writer.Write(MaxNumberOfEmbeddedFonts);
			writer.Write((Int16)0); 
			writer.Write(OffsetGeneralInfo);
			WriteEmbeddedFontInfo(writer, embeddedFontInfos, mainStreamPosition);
		}
		void WriteEmbeddedFontInfo(BinaryWriter writer, List<EmbeddedFontInfo> embeddedFontInfos, int mainStreamPosition) { 
			int pos = mainStreamPosition;
			for (int i = 0; i < embeddedFontInfos.Count; i++) {
				EmbeddedFontInfo embeddedFontInfo = embeddedFontInfos[i];
				// Each offset is the running sum of the earlier data lengths; starting at 1000
				// with fonts of 300 and 500 bytes gives 1000, then 1300.
				writer.Write(pos);
				writer.Write((Int16)embeddedFontInfo.IndexInFontTable);
				// Bold sets bit 0 and italic sets bit 1, so a bold italic font gets 3.
				byte flag = (byte)(embeddedFontInfo.Bold ? 1 : 0);
				if (embeddedFontInfo.Italic)
					flag += 2;
				writer.Write(flag);
				writer.Write((byte)0);
				writer.Write(-1); 
				pos += embeddedFontInfo.Data.Length;
			}
		}
		public void WriteEmbeddedFonts(BinaryWriter writer, List<EmbeddedFontInfo> embeddedFontInfos) {
			for (int i = 0; i < embeddedFontInfos.Count; i++)
				writer.Write(embeddedFontInfos[i].Data);
		}
		byte[] ReadFontData(BinaryReader mainStreamReader, int offset) {
			Guard.ArgumentNotNull(mainStreamReader, "reader");
			mainStreamReader.BaseStream.Seek(offset, SeekOrigin.Begin);
			int lenght = mainStreamReader.ReadInt32();
			// A negative length, or one that runs past the stream end, is rejected; offset 4000
			// with length 1200 in a 5000-byte stream throws.
			if (lenght < 0 || lenght > mainStreamReader.BaseStream.Length - offset)
				Import.Doc.DocImporter.ThrowInvalidDocFile();
			// Seeking back makes the returned bytes begin with the 4-byte length field itself.
			mainStreamReader.BaseStream.Seek(offset, SeekOrigin.Begin);
			byte[] data = mainStreamReader.ReadBytes(lenght);
			return data;
		}
		public void SetupEmbeddedFonts(Model.DocumentModel model, DocFontManager fontManager) {
			// Embedding is switched on even when no fonts were read.
			model.DocumentSettings.EmbedFonts = true;
			for (int c = 0; c < embeddedFontsData.Count; c++) {
				EmbeddedFontInfo embeddedFontInfo = embeddedFontsData[c];
				string fontName = fontManager.GetFontName((short)embeddedFontInfo.IndexInFontTable);
				model.FontCache.Measurer.AddEmbeddedFont(new EmbeddedFont(embeddedFontInfo.Data, fontName, true));
			}
		}
		#endregion
	}
}
