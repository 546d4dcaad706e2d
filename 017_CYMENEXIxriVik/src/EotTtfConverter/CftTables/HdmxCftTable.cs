/*
 * Wraps raw sfnt table bytes so some tables can be switched between a packed and an unpacked form,
 * and CtfTable.Create picks the wrapper class from the table tag. For hdmx, Pack replaces each
 * per-glyph pixel width with its difference from a width predicted from the hmtx advance widths,
 * stored as a variable-length bit code. Unpack adds the predictions back. SetHmtxData must run
 * before either call, because both read advance widths through the shared hmtx reader. Each
 * conversion writes the header back unchanged and replaces data with the new bytes.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.EotTtfConverter.CftTables {
	#region HdmxCftTable
	class HdmxCftTable : CtfTable {
		CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader hmtxReader = null;
		int numGlyphs;
		int unitsPerEm;

		/// <summary>
		/// Header fields filled by ReadInfo and written back unchanged by WriteInfo.
		/// </summary>
		short version;
		short numRecords;
		int recordSize;

		public HdmxCftTable(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTag tag, byte[] data, bool isPacked)
			: base(tag, data) {
			this.isPacked = isPacked;
		}

		public void SetHmtxData(byte[] hmtxData, int numGlyphs, int unitsPerEm) {
			this.hmtxReader = new CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader(hmtxData);
			this.numGlyphs = numGlyphs;
			this.unitsPerEm = unitsPerEm;
		}

		/// <summary>
		/// The packed layout is the header, then one (pixelSize, maxWidth) byte pair per record,
		/// then one bit code per record and glyph, record by record. The pairs are collected while
		/// reading so they can be written as one block ahead of the bit stream.
		/// </summary>
		public override void Pack() {
			if (isPacked)
				return;
			CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader reader = new CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader(data);
			CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamWriter writer = new CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamWriter(new System.IO.MemoryStream());

			ReadInfo(reader);
			WriteInfo(writer);

			BitWriterReverse bitWriter = new BitWriterReverse();

			List<Tuple<byte, byte>> ppemList = new List<Tuple<byte, byte>>();
			int[] glyfs = this.ReadGlyphValues();
			for (int i = 0; i < numRecords; i++) {
				byte pixelSize = reader.ReadByte();
				byte maxWidth = reader.ReadByte();
				ppemList.Add(new Tuple<byte, byte>(pixelSize, maxWidth));
				for (int glyphIndex = 0; glyphIndex < numGlyphs; glyphIndex++) {
					// Predicted width in whole pixels, rounded. For pixelSize 12, advance 1000 and
					// unitsPerEm 2048: (768000 + 1024) / 2048 = 375, plus 32 gives 407, and 407 /
					// 64 = 6.
					int gnw = (64 * pixelSize * glyfs[glyphIndex] + this.unitsPerEm / 2) / this.unitsPerEm + 32;
					gnw = ((gnw) / 64);
					// A stored width of 7 against that prediction is coded as 1, and the code is
					// two bits longer than the magnitude.
					int magnitudeValue = reader.ReadByte() - gnw;
					WriteMagnitudeValue(bitWriter, magnitudeValue);
				}
				// A record spans recordSize bytes: two pair bytes plus numGlyphs widths. Any
				// padding bytes are dropped here and written back as zeros on Unpack.
				for (int pad = numGlyphs + 2; pad < recordSize; pad++)
					reader.ReadByte();
			}
			for (int i = 0; i < numRecords; i++) {
				writer.WriteByte(ppemList[i].Item1);
				writer.WriteByte(ppemList[i].Item2);
			}
			byte[] magnitudeArray = bitWriter.GetData();
			writer.WriteArray(magnitudeArray);
			data = writer.GetData();
		}

		public override void Unpack() {
			if (!isPacked)
				return;
			CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader reader = new CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader(data);
			CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamWriter writer = new CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamWriter(new System.IO.MemoryStream());

			ReadInfo(reader);
			WriteInfo(writer);

			List<Tuple<byte, byte>> ppemList = ReadPixelPerEmList(reader);
			int[] glyfs = this.ReadGlyphValues();
			// The bit stream holds one code per glyph for each record and is read from all bytes
			// left after the pairs.
			int[] magnitudeValues = this.CalculateMagnitudeValues(reader, ppemList.Count * numGlyphs);

			WriteGlyphData(writer, ppemList, glyfs, magnitudeValues);

			data = writer.GetData();
		}

		void ReadInfo(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader hdmxReader) {
			this.version = hdmxReader.ReadShort();
			this.numRecords = hdmxReader.ReadShort();
			this.recordSize = hdmxReader.ReadInt();
		}
		void WriteInfo(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamWriter writer) {
			writer.WriteShort(version);
			writer.WriteShort(numRecords);
			writer.WriteInt(recordSize);
		}

		List<Tuple<byte, byte>> ReadPixelPerEmList(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader hdmxReader) {
			List<Tuple<byte, byte>> ppemList = new List<Tuple<byte, byte>>();
			for (int i = 0; i < numRecords; i++) {
				byte pixelSize = hdmxReader.ReadByte();
				byte maxWidth = hdmxReader.ReadByte();
				ppemList.Add(new Tuple<byte, byte>(pixelSize, maxWidth));
			}
			return ppemList;
		}
		/// <summary>
		/// Takes the first short of each two-short hmtx entry as the glyph's advance width, reading
		/// on from the shared reader's current position. If the hmtx data ends early, the remaining
		/// glyphs keep width 0.
		/// </summary>
		int[] ReadGlyphValues() {
			int[] glyfs = new int[numGlyphs];
			for (int i = 0; i < numGlyphs; i++) {
				if (hmtxReader.Length == hmtxReader.Position) {
					break;
				}
				glyfs[i] = hmtxReader.ReadShort();
				if (hmtxReader.Length == hmtxReader.Position) {
					break;
				}
				hmtxReader.ReadShort();
			}
			return glyfs;
		}
		void WriteGlyphData(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamWriter writer, List<Tuple<byte, byte>> ppemList, int[] glyfs, int[] magnitudeValues) {
			for (int i = 0; i < ppemList.Count; i++) {
				writer.WriteByte(ppemList[i].Item1);
				writer.WriteByte(ppemList[i].Item2);
				for (int glyphIndex = 0; glyphIndex < numGlyphs; glyphIndex++) {
					// This must match the prediction in Pack exactly, or every restored width is
					// shifted.
					int gnw = (64 * ppemList[i].Item1 * glyfs[glyphIndex] + this.unitsPerEm / 2) / this.unitsPerEm + 32;
					gnw = ((gnw) / 64);
					int magnitudeValue = magnitudeValues[i * numGlyphs + glyphIndex];
					int value = gnw + magnitudeValue;
					writer.WriteByte((byte)value);
				}
				for (int pad = numGlyphs + 2; pad < recordSize; pad++)
					writer.WriteByte(0);
			}
		}
		/// <summary>
		/// Decodes the codes written by WriteMagnitudeValue. A 0 bit means zero. Otherwise the run
		/// of 1 bits gives the magnitude, a 0 ends the run, and a set bit after it makes the value
		/// negative.
		/// </summary>
		int[] CalculateMagnitudeValues(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader reader, int count) {
			BitReaderReverse bitReader = new BitReaderReverse(reader.ReadArray((int)(reader.Length - reader.Position)));
			int[] magnitudeValues = new int[count];
			for (int glyphIndex = 0; glyphIndex < magnitudeValues.Length; glyphIndex++) {
				if (!bitReader.ReadBit())
					continue;
				magnitudeValues[glyphIndex] = 1;
				while (bitReader.ReadBit())
					magnitudeValues[glyphIndex]++;
				if (bitReader.ReadBit())
					magnitudeValues[glyphIndex] *= -1;
			}
			return magnitudeValues;
		}
		/// <summary>
		/// Writes 0 as a single 0 bit. Any other value becomes as many 1 bits as its magnitude,
		/// then a 0, then a sign bit set for negatives; for example, -2 becomes 1, 1, 0, 1.
		/// </summary>
		void WriteMagnitudeValue(BitWriter writer, int value) {
			if (value == 0) {
				writer.WriteBit(false);
				return;
			}
			int magnitude = Math.Abs(value);
			for (int i = 0; i < magnitude; i++) {
				writer.WriteBit(true);
			}
			writer.WriteBit(false);
			writer.WriteBit(value < 0);
		}
	}
	#endregion
	#region HeadCtfTable
	/// <summary>
	/// Parses the head table from data when constructed; the bytes themselves are never converted.
	/// </summary>
	class HeadCtfTable : CtfTable {
		public CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntHeadTable SfntHeadTable { get; }

		public HeadCtfTable(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTag tag, byte[] data)
			: base(tag, data) {
			this.SfntHeadTable = new CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntHeadTable(data);
		}
	}
	#endregion
	#region MaxpCtfTable
	/// <summary>
	/// Parses the maxp table from data when constructed, with no conversion of the bytes.
	/// </summary>
	class MaxpCtfTable : CtfTable {
		public CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntMaxpTable SfntMaxpTable { get; }

		public MaxpCtfTable(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTag tag, byte[] data)
			: base(tag, data) {
			this.SfntMaxpTable = new CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntMaxpTable(data);
		}
	}
	#endregion

	#region VdmxCtfTable
	class VdmxCtfTable : CtfTable {
		public VdmxCtfTable(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTag tag, byte[] data, bool isPacked)
			: base(tag, data) {
			this.isPacked = isPacked;
		}
		public override void Unpack() {
			if (!isPacked)
				return;
		}
	}
	#endregion

	#region CtfTable
	class CtfTable {
		protected byte[] data;
		protected bool isPacked;

		/// <summary>
		/// Picks the wrapper by tag. Maxp and Head ignore isPacked, and any other tag gets a plain
		/// CtfTable whose Pack and Unpack leave data unchanged.
		/// </summary>
		public static CtfTable Create(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTag tag, byte[] data, bool isPacked) {
			if (tag == CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTags.Cvt) {
				return new CvtCftTable(tag, data, isPacked);
			} else if (tag == CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTags.VDMX) {
				return new VdmxCtfTable(tag, data, isPacked);
			} else if (tag == CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTags.Maxp) {
				return new MaxpCtfTable(tag, data);
			} else if (tag == CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTags.Head) {
				return new HeadCtfTable(tag, data);
			} else if (tag == CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTags.Hdmx) {
				return new HdmxCftTable(tag, data, isPacked);
			} else if (tag == CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTags.Glyf) {
				return new GlyfCtfTable(tag, data, isPacked);
			} else {
				return new CtfTable(tag, data);
			}
		}

		public CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTag Tag { get; }

		public byte[] Data {
			get { return data; }
		}

		protected CtfTable(CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntTag tag, byte[] data) {
			Tag = tag;
			this.data = data;
		}
		public virtual void Unpack() {
		}
		public virtual void Pack() {
		}
	}
	#endregion
}
