/*
 * Converts a TrueType glyph table between its plain form and a compact form split over three
 * streams, in either direction. Pack walks the glyphs using the loca offsets given to
 * SetDataForEncode. It writes contour counts, point flags, coordinate triplets and composite
 * records to the main stream, the values of each glyph's leading push instructions to a data
 * stream, and the rest of the instruction bytes to a code stream. Unpack reverses this using the
 * streams and glyph count given to SetDataForDecode, and rebuilds a matching loca table. Both
 * directions read all three streams forward in glyph order, so the matching SetData call must come
 * before Pack or Unpack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using CYMENEX.Drawing.Internal.Fonts.Sfnt;

/*##################################################################################################################*/
namespace CYMENEX.IxriVik.EotTtfConverter.CftTables {
	/*##################################################################################################################*/

	class GlyfCtfTable : CtfTable {
		#region Enums

		/// <summary>
		/// Width of the run of values waiting to be emitted as one push instruction while
		/// instructions are rebuilt: BYTE for 0..255, SHORT for anything else.
		/// </summary>
		enum DpiTypeRead {
			BYTE,
			SHORT
		};

		#endregion

		#region Fields

		/// <summary>
		/// Reads the bytes given to the constructor: the raw glyph table when packing, the packed
		/// main stream when unpacking. Pack and Unpack replace data, but this reader keeps reading
		/// the original array.
		/// </summary>
		readonly SfntStreamReader restReader;
		/// <summary>
		/// The pushed-value and code streams are shared by every glyph and read strictly forward,
		/// so they only line up if the glyphs are decoded in order.
		/// </summary>
		SfntStreamReader dataReader;
		SfntStreamReader codeReader;
		/// <summary>
		/// Original loca offsets; Pack reads numGlyphs + 1 entries from it to find where each glyph
		/// ends.
		/// </summary>
		SfntStreamReader locaReader;

		/// <summary>
		/// Created only inside Pack's body, so the code and data getters have nothing to return
		/// until an unpacked table has been packed.
		/// </summary>
		SfntStreamWriter restWriter;
		SfntStreamWriter dataWriter;
		SfntStreamWriter codeWriter;

		/// <summary>
		/// Rebuilt loca bytes; stays empty until Unpack runs on a packed table.
		/// </summary>
		byte[] locaData;

		int numGlyphs;
		SfntIndexToLocFormat locFormat;

		#endregion

		/*##################################################################################################################*/

		public GlyfCtfTable(SfntTag tag, byte[] data, bool isPacked)
			: base(tag, data) {
			// Picks the live direction: Pack does nothing when this is true, and Unpack does
			// nothing when it is false.
			this.isPacked = isPacked;
			restReader = new SfntStreamReader(data);
			locaData = EmptyArray<byte>.Instance;
		}
		/*##################################################################################################################*/

		public void SetDataForDecode(byte[] data, byte[] code, int numGlyphs, SfntIndexToLocFormat locFormat) {
			// Must be called before Unpack, which reads glyph count and loca format from here.
			dataReader = new SfntStreamReader(data);
			codeReader = new SfntStreamReader(code);
			this.numGlyphs = numGlyphs;
			this.locFormat = locFormat;
		}
		/*##################################################################################################################*/

		public void SetDataForEncode(byte[] loca, int numGlyphs, SfntIndexToLocFormat locFormat) {
			// Must be called before Pack; numGlyphs and locFormat have to match the raw table that
			// the constructor received.
			locaReader = new SfntStreamReader(loca);
			this.numGlyphs = numGlyphs;
			this.locFormat = locFormat;
		}
		/*##################################################################################################################*/

		public byte[] GetLoca() {
			return locaData;
		}
		/*##################################################################################################################*/

		public byte[] GetCodeData() {
			// Valid only after Pack has run on an unpacked table; otherwise codeWriter is still
			// null.
			return codeWriter.GetData();
		}
		/*##################################################################################################################*/

		public byte[] GetDataData() {
			return dataWriter.GetData();
		}
		/*##################################################################################################################*/

		public override void Pack() {
			if(isPacked)
				return;

			restWriter = new SfntStreamWriter(new System.IO.MemoryStream());
			codeWriter = new SfntStreamWriter(new System.IO.MemoryStream());
			dataWriter = new SfntStreamWriter(new System.IO.MemoryStream());

			// The first loca entry is the start of glyph 0, which is also the reader's starting
			// position, so it is read and dropped; each later entry marks the end of one glyph.
			if(locFormat == SfntIndexToLocFormat.Short)
				locaReader.ReadShort();
			else
				locaReader.ReadInt();

			for(int i = 0; i < numGlyphs; i++) {

				int glyphLength;
				// Short loca entries store half the offset. An entry of 40 ends the glyph at byte
				// 80, and with the reader at 64 the length is 16. Lengths are measured from the
				// reader's position, so glyphs are taken as stored back to back in loca order.
				if(locFormat == SfntIndexToLocFormat.Short) {
					glyphLength = Math.Abs((int)locaReader.ReadUShort() * 2 - (int)restReader.Position);
				}
				else {
					glyphLength = (int)locaReader.ReadUInt() - (int)restReader.Position;
				}
				// A zero length gives an empty array, which WriteGlyph records as a glyph with no
				// contours.
				byte[] glyph = restReader.ReadArray(glyphLength);
				WriteGlyph(glyph);
			}
			// The main stream replaces the table data; the code and data streams stay in their
			// writers for the getters.
			data = restWriter.GetData();
		}
		/*##################################################################################################################*/

		void WriteGlyph(byte[] glyph) {
			// An empty glyph becomes a zero contour count. Unpack writes no bytes for it, so its
			// loca entry equals the previous one.
			if(glyph.Length == 0) {
				WriteUShort(0);
				return;
			}
			SfntStreamReader glyphReader = new SfntStreamReader(glyph);
			int numContours = glyphReader.ReadShort();
			// A negative contour count marks a composite glyph in TrueType.
			if(numContours < 0) {
				EncodeCompositeGlyph(glyphReader);
			}
			else {
				EncodeSimpleGlyph(glyphReader, numContours);
			}
		}
		/*##################################################################################################################*/

		void EncodeCompositeGlyph(SfntStreamReader glyphReader) {
			// The composite keeps its stored bounding box, and Unpack copies these four values
			// back unchanged.
			short xMin = glyphReader.ReadShort();
			short yMin = glyphReader.ReadShort();
			short xMax = glyphReader.ReadShort();
			short yMax = glyphReader.ReadShort();

			// Any negative contour count is stored as 0xFFFF (−1), which is also what Unpack
			// writes back.
			WriteUShort(0xFFFF);
			WriteUShort(xMin);
			WriteUShort(yMin);
			WriteUShort(xMax);
			WriteUShort(yMax);

			short flags;
			bool useInstructions;
			// Copies component records until one lacks the 0x20 flag, which marks the last
			// component.
			do {
				flags = glyphReader.ReadShort();
				WriteUShort(flags);
				// This is overwritten on every component, so only the last component's 0x100 flag
				// decides whether instructions follow, the same check Unpack makes after its loop.
				useInstructions = (flags & 0x100) != 0;
				int glyphIndex = glyphReader.ReadShort();
				WriteUShort(glyphIndex);
				// Flag 0x1 selects two 16-bit arguments, otherwise two bytes; either way the bytes
				// are copied as read, which is the size Unpack derives from the same flag.
				if((flags & 0x1) == 0) {
					restWriter.WriteByte(glyphReader.ReadByte());
					restWriter.WriteByte(glyphReader.ReadByte());
				}
				else {
					WriteUShort(glyphReader.ReadShort());
					WriteUShort(glyphReader.ReadShort());
				}
				// At most one transform is copied: a single scale (0x8, 2 bytes), separate x and y
				// scales (0x40, 4 bytes) or a 2x2 matrix (0x80, 8 bytes).
				if((flags & 0x8) != 0)
					restWriter.WriteShort(glyphReader.ReadShort());
				else if((flags & 0x40) != 0)
					restWriter.WriteInt(glyphReader.ReadInt());
				else if((flags & 0x80) != 0) {
					restWriter.WriteInt(glyphReader.ReadInt());
					restWriter.WriteInt(glyphReader.ReadInt());
				}
			} while((flags & 0x20) != 0);

			// The instructions go through WriteInstructions, which splits them into pushed values
			// and remaining code, as for a simple glyph.
			if(useInstructions) {
				int numInstructions = glyphReader.ReadShort();
				List<byte> instructions = new List<byte>();
				for(int i = 0; i < numInstructions; i++)
					instructions.Add(glyphReader.ReadByte());
				WriteInstructions(instructions);
			}
		}
		/*##################################################################################################################*/

		void EncodeSimpleGlyph(SfntStreamReader glyphReader, int numContours) {
			// The stored bounding box is read only to skip it; simple glyphs are packed without
			// one, and Unpack recomputes it from the points.
			short minX = glyphReader.ReadShort();
			short minY = glyphReader.ReadShort();
			short maxX = glyphReader.ReadShort();
			short maxY = glyphReader.ReadShort();
			// These are point counts per contour, not end indices; see ReadPoints.
			List<int> pointsInContur = ReadPoints(glyphReader, numContours);
			int totalPoints = pointsInContur.Sum();
			int instructionsLength = glyphReader.ReadShort();
			List<byte> instructions = new List<byte>();
			for(int i = 0; i < instructionsLength; i++) {
				instructions.Add(glyphReader.ReadByte());
			}
			List<byte> flags = new List<byte>();
			// Flag bit 0x8 is followed by a repeat count, so the run is expanded here and i jumps
			// past the copies, leaving one flag per point.
			for(int i = 0; i < totalPoints; i++) {
				flags.Add(glyphReader.ReadByte());
				if((flags[i] & 0x8) != 0) {
					byte repNum = glyphReader.ReadByte();
					for(int j = 0; j < repNum; j++) {
						flags.Add(flags[i]);
					}
					i += repNum;
				}
			}
			// ReadCoords turns delta-coded values into absolute coordinates. Bit 0x2/0x4 marks a
			// one-byte value and 0x10/0x20 gives its sign, or, without the short bit, marks a
			// repeat of the previous coordinate.
			List<short> xList = ReadCoords(glyphReader, flags, 0x2, 0x10, totalPoints);
			List<short> yList = ReadCoords(glyphReader, flags, 0x4, 0x20, totalPoints);

			WriteUShort(numContours);
			for(int i = 0; i < numContours; i++) {
				// The first count is stored less one, and Unpack's WritePointsInContour starts its
				// sum at 1 to undo this. Contours of 4 and 3 points are written as 3 and 3 and
				// rebuilt as end points 3 and 6.
				Write255UShort(restWriter, pointsInContur[i] - (i == 0 ? 1 : 0));
			}

			// Triplet flag bytes go straight to the main stream while their coordinate bytes
			// collect here, so all of a glyph's flags come before all its coordinate bytes, the
			// order Unpack reads them in.
			SfntStreamWriter pointFlags = new SfntStreamWriter(new System.IO.MemoryStream());
			int index = 0;
			// The previous point is not reset per contour, so deltas run across contour
			// boundaries; the first point is a delta from the origin.
			int lastX = 0;
			int lastY = 0;

			for(int i = 0; i < numContours; i++) {
				int nPoints = pointsInContur[i];
				for(int j = 0; j < nPoints; j++) {
					int x = xList[index + j];
					int y = yList[index + j];
					int dx = x - lastX;
					int dy = y - lastY;

					// Bit 0 of the original TrueType flag is the on-curve bit.
					WriteTriplet(pointFlags, (flags[index + j] & 1) != 0, dx, dy);
					lastX = x;
					lastY = y;
				}
				index += nPoints;
			}
			restWriter.WriteArray(pointFlags.GetData());
			// A glyph with zero contours writes nothing after its count, because Unpack returns as
			// soon as it reads such a count.
			if(numContours > 0) {
				WriteInstructions(instructions);
			}
		}
		/*##################################################################################################################*/

		void WriteInstructions(List<byte> instructions) {
			// Splits the instructions into the values of the leading push instructions and the
			// remaining code. NPUSHB (0x40), NPUSHW (0x41) and PUSHB/PUSHW (0xB0–0xBF) are
			// recognised; the first other opcode ends the loop.
			SfntStreamReader insReader = new SfntStreamReader(instructions.ToArray());
			//prepare push sequence preprocessing
			int insCount = instructions.Count;
			int ptr = 0;
			List<int> pushData = new List<int>();
			while(ptr + 1 < insCount) {
				int opc = ptr;
				int pushOpc = ReadByteByPosition(insReader, opc++);
				int nVals = 0;
				int nBytes = 0;
				if(pushOpc == 0x40 || pushOpc == 0x41) {
					nVals = ReadByteByPosition(insReader, opc++);
					nBytes = (pushOpc & 1) + 1;
				}
				else if(0xB0 <= pushOpc && pushOpc < 0xC0) {
					// The low three bits hold the count less one, and bit 0x8 selects words.
					// Example: 0xBA pushes 1 + 2 = 3 values of 2 bytes each.
					nVals = 1 + (pushOpc & 7);
					nBytes = ((pushOpc & 8) >> 3) + 1;
				}
				else {
					break;
				}
				// Stops at a push whose operands would run past the end, leaving it in the code
				// part.
				if(ptr + nBytes * nVals > insCount) {
					break;
				}
				for(int i = 0; i < nVals; i++) {
					if(nBytes == 1) {
						pushData.Add(ReadByteByPosition(insReader, opc));
					}
					else {
						pushData.Add(ReadShortByPosition(insReader, opc));
					}
					opc += nBytes;
				}
				// ptr now points past the operands, at the next opcode.
				ptr = opc;
			}

			//write push sequence optimized data

			int bytePushCount = pushData.Count;
			// Everything from the first unrecognised opcode onward is stored unchanged in the code
			// stream.
			int codeSize = insCount - ptr;

			// Unpack reads the value count and then the code length, in this order, to know how
			// many values to rebuild and how many code bytes to copy.
			Write255UShort(restWriter, bytePushCount);
			Write255UShort(restWriter, codeSize);
			EncodePushSequence(pushData);
			if(codeSize > 0) {
				codeWriter.WriteArray(instructions.GetRange(ptr, instructions.Count - ptr).ToArray());
			}
		}
		/*##################################################################################################################*/

		int ReadByteByPosition(SfntStreamReader reader, int position) {
			// Reads at a given offset and restores the old position, so the reader's position is
			// not changed.
			int currentPos = (int)reader.Position;
			reader.Position = position;
			int res = reader.ReadByte();
			reader.Position = currentPos;
			return res;
		}
		/*##################################################################################################################*/

		int ReadShortByPosition(SfntStreamReader reader, int position) {
			int currentPos = (int)reader.Position;
			reader.Position = position;
			int res = reader.ReadShort();
			reader.Position = currentPos;
			return res;
		}
		/*##################################################################################################################*/

		void EncodePushSequence(List<int> data) {
			// Writes the pushed values to the data stream in the 255Short form, with two
			// shortcuts. 0xFB stands for A, B, A, where A equals the value two places earlier, so
			// only B is written; 0xFC stands for A, B1, A, B2, A. Neither code can start a
			// 255Short value.
			int triCount = data.Count;
			// Bit k set means the value k places ahead is implied by a pending shortcut and must
			// be skipped; the right shift on each step moves this window forward.
			int mask = 0;
			for(int i = 0; i < triCount; i++) {
				if((mask & 1) == 0) {
					int cur = data[i];
					// For 0xFB, mask becomes 4 and then 2 after the shift. Value i+1 is written
					// because bit 0 is clear, and at i+2 bit 0 is set, so the repeated A is
					// skipped. The mask == 0 test keeps a new shortcut from starting while another
					// is being written out.
					if(mask == 0 && i >= 2 && i + 2 < triCount && cur == data[i - 2] && cur == data[i + 2]) {
						if(i + 4 < triCount && cur == data[i + 4]) {
							dataWriter.WriteByte(0xfc);
							mask = (1 << 2) + (1 << 4);
						}
						else {
							dataWriter.WriteByte(0xfb);
							mask = (1 << 2);
						}
					}
					else {
						Write255Short(dataWriter, data[i]);
					}
				}
				mask >>= 1;
			}
		}
		/*##################################################################################################################*/

		void Write255Short(SfntStreamWriter writer, int value) {
			// Signed form read back by Read255Short: 0..249 as one byte, 0xFA before a negated
			// small value, 0xFF adding 250, 0xFE adding 500, and 0xFD followed by a 16-bit value.
			int abs = Math.Abs(value);

			if(value < 0) {
				// Negative values of 250 or more use the three byte 0xFD form instead of the 0xFA
				// prefix. Read255Short reads that as a signed short.
				if(abs >= 250) {
					writer.WriteByte(0xFD);
					writer.WriteByte((byte)(value >> 8));
					writer.WriteByte((byte)(value & 0xff));
					return;
				}
				else
					writer.WriteByte(0xFA);
			}
			if(abs < 250) {
				writer.WriteByte((byte)abs);
			}
			else if(abs < 500) {
				writer.WriteByte(0xFF);
				writer.WriteByte((byte)(abs - 250));
			}
			else if(abs < 750 + 6) {
				writer.WriteByte(0xFE);
				writer.WriteByte((byte)(abs - 500));
			}
			else {
				// Values of 756 and above take 0xFD and a big-endian 16-bit value.
				writer.WriteByte(0xFD);
				writer.WriteByte((byte)(abs >> 8));
				writer.WriteByte((byte)(abs & 0xff));
			}
		}
		/*##################################################################################################################*/

		void WriteTriplet(SfntStreamWriter os, bool onCurve, int x, int y) {
			// Encodes one point delta as a flag byte in the main stream plus one to four
			// coordinate bytes in os. The low seven flag bits pick the layout: 0–9 when x is zero,
			// 10–19 when y is zero, 20–83 when both are below 65, 84–119 when both are below 769,
			// 120–123 for 12-bit pairs, and 124–127 for 16-bit pairs. Bit 0x80 marks an off-curve
			// point.
			int absX = Math.Abs(x);
			int absY = Math.Abs(y);
			int onCurveBit = onCurve ? 0 : 0x80;
			// A sign bit is set when the value is not negative.
			int xSignBit = (x < 0) ? 0 : 1;
			int ySignBit = (y < 0) ? 0 : 1;
			int xySignBits = xSignBit + 2 * ySignBit;

			// The high nibble of absY times two, plus the sign bit, forms the flag. For an
			// on-curve point, dy = −300 (0x12C) gives flag 2 and byte 0x2C; dx = dy = 0 gives flag
			// 1 and byte 0.
			if(x == 0 && absY < 1280) {
				restWriter.WriteByte((byte)(onCurveBit + ((absY & 0xF00) >> 7) + ySignBit));
				os.WriteByte((byte)(absY & 0xff));
			}
			else if(y == 0 && absX < 1280) {
				restWriter.WriteByte((byte)(onCurveBit + 10 + ((absX & 0xF00) >> 7) + xSignBit));
				os.WriteByte((byte)(absX & 0xff));
			}
			else if(absX < 65 && absY < 65) {
				// Magnitudes are stored less one because zero is handled above. Bits 4–5 of each
				// go into the flag, and the low four bits of each share one byte.
				restWriter.WriteByte((byte)(onCurveBit + 20 + ((absX - 1) & 0x30) + (((absY - 1) & 0x30) >> 2) + xySignBits));
				os.WriteByte((byte)(((absX - 1) & 0x0f) << 4 | (absY - 1) & 0x0f));
			}
			else if(absX < 769 && absY < 769) {
				// Bits 8–9 of absX−1 choose a block of 12 codes and bits 8–9 of absY−1 a group of
				// 4 within it; the low 8 bits of each follow as two bytes.
				restWriter.WriteByte((byte)(onCurveBit + 84 + 12 * (((absX - 1) & 0x300) >> 8) + (((absY - 1) & 0x300) >> 6) + xySignBits));
				os.WriteByte((byte)((absX - 1) & 0xff));
				os.WriteByte((byte)((absY - 1) & 0xff));
			}
			else if(absX < 4096 && absY < 4096) {
				// Three bytes hold two 12-bit magnitudes: x fills the first byte and a half, and y
				// fills the rest.
				restWriter.WriteByte((byte)(onCurveBit + 120 + xySignBits));
				os.WriteByte((byte)(absX >> 4));
				os.WriteByte((byte)(((absX & 0xF) << 4) | absY >> 8));
				os.WriteByte((byte)(absY & 0xff));
			}
			else {
				restWriter.WriteByte((byte)(onCurveBit + 124 + xySignBits));
				os.WriteByte((byte)(absX >> 8));
				os.WriteByte((byte)(absX & 0xff));
				os.WriteByte((byte)(absY >> 8));
				os.WriteByte((byte)(absY & 0xff));
			}
		}
		/*##################################################################################################################*/

		List<int> ReadPoints(SfntStreamReader glyphReader, int numContours) {
			List<int> res = new List<int>();
			// Starting at −1 makes the first count equal its end index plus one, so end points 3
			// and 6 give counts 4 and 3.
			int lastPoint = -1;
			for(int i = 0; i < numContours; i++) {
				int endPoint = glyphReader.ReadShort();
				res.Add(endPoint - lastPoint);
				lastPoint = endPoint;
			}
			return res;
		}
		/*##################################################################################################################*/

		void Write255UShort(SfntStreamWriter writer, int value) {
			// Only non-negative values are expected; a negative one trips a debug assertion.
			if(value < 0) {
				Debug.Assert(false);
			}
			// Unsigned form read back by Read255UShort. Bytes 253–255 are prefixes, so one byte
			// holds 0..252, 0xFF adds 253, 0xFE adds 506 and 0xFD carries a 16-bit value. For
			// example, 300 becomes 0xFF, 47 and 600 becomes 0xFE, 94.
			if(value < 253) {
				writer.WriteByte((byte)value);
			}
			else if(value < 253 * 2) {
				writer.WriteByte(255);
				writer.WriteByte((byte)(value - 253));
			}
			else if(value < 762) {
				writer.WriteByte(254);
				writer.WriteByte((byte)(value - 253 * 2));
			}
			else {
				writer.WriteByte(253);
				writer.WriteByte((byte)(value >> 8));
				writer.WriteByte((byte)(value & 0xff));
			}
		}
		/*##################################################################################################################*/

		void WriteUShort(int value) {
			// High byte first; only the low 16 bits are kept, so −1 comes out as 0xFFFF.
			restWriter.WriteByte((byte)(value >> 8));
			restWriter.WriteByte((byte)(value & 0xff));
		}
		/*##################################################################################################################*/

		public override void Unpack() {
			if(!isPacked)
				return;
			// Glyf and loca are rebuilt together: each glyph is decoded in turn, padded to an even
			// length, and its end offset recorded.
			SfntStreamWriter glyfWriter = new SfntStreamWriter(new System.IO.MemoryStream());
			SfntStreamWriter locWriter = new SfntStreamWriter(new System.IO.MemoryStream());

			if(locFormat == SfntIndexToLocFormat.Short)
				locWriter.WriteShort(0);
			else
				locWriter.WriteInt(0);

			for(int i = 0; i < numGlyphs; i++) {
				DecodeGlyph(glyfWriter);
				// Even padding keeps short loca entries, which store offset / 2, exact.
				if(glyfWriter.Position % 2 != 0) {
					glyfWriter.WriteByte(0);
				}
				if(locFormat == SfntIndexToLocFormat.Short)
					locWriter.WriteShort((short)(glyfWriter.Position / 2));
				else
					locWriter.WriteInt((int)glyfWriter.Position);
			}
			// data is replaced only after the loop, because DecodeSimpleGlyph checks point counts
			// against the packed data's length.
			data = glyfWriter.GetData();
			locaData = locWriter.GetData();
		}
		/*##################################################################################################################*/

		void DecodeGlyph(SfntStreamWriter glyfWriter) {
			short xMin = 0;
			short yMin = 0;
			short xMax = 0;
			short yMax = 0;

			bool calculateBoundingBox = false;
			// A negative count marks a composite. 0x7FFF means the real count and an explicit
			// bounding box follow. Any other value is the contour count of a simple glyph whose
			// box must be computed; Pack writes simple glyphs in this last form.
			short numContours = restReader.ReadShort();
			if(numContours < 0) {
				DecodeCompositeGlyph(glyfWriter);
			}
			else {
				if(numContours == (short)0x7FFF) {
					numContours = restReader.ReadShort();
					xMin = restReader.ReadShort();
					yMin = restReader.ReadShort();
					xMax = restReader.ReadShort();
					yMax = restReader.ReadShort();
				}
				else {
					calculateBoundingBox = true;
				}
				DecodeSimpleGlyph(numContours, glyfWriter, calculateBoundingBox, xMin, yMin, xMax, yMax);
			}
		}
		/*##################################################################################################################*/

		void DecodeCompositeGlyph(SfntStreamWriter glyfWriter) {
			short xMin = restReader.ReadShort();
			short yMin = restReader.ReadShort();
			short xMax = restReader.ReadShort();
			short yMax = restReader.ReadShort();
			// Composites are always written back with a contour count of −1.
			glyfWriter.WriteShort(-1);
			glyfWriter.WriteShort(xMin);
			glyfWriter.WriteShort(yMin);
			glyfWriter.WriteShort(xMax);
			glyfWriter.WriteShort(yMax);

			ushort flags;
			do {
				flags = restReader.ReadUShort();
				glyfWriter.WriteUShort(flags);
				glyfWriter.WriteArray(restReader.ReadArray(2)); // glyphIndex
				// Argument and transform sizes come from the same flags Pack used when copying
				// them.
				int xyValuesLength = ((flags & 0x1) != 0) ? 4 : 2;
				glyfWriter.WriteArray(restReader.ReadArray(xyValuesLength));
				int variableDataSize = 0;
				if((flags & 0x80) != 0)
					variableDataSize = 8;
				else if((flags & 0x40) != 0)
					variableDataSize = 4;
				else if((flags & 0x8) != 0)
					variableDataSize = 2;

				glyfWriter.WriteArray(restReader.ReadArray(variableDataSize)); // scale, xscale, yscale or xy scale


			} while((flags & 0x20) != 0);


			// Only the last component's flags are checked, as in Pack. The 16-bit instruction
			// length is unknown until the pushes are rebuilt, so two bytes are skipped and filled
			// in afterwards.
			if((flags & 0x100) != 0) {
				int instructionLocation = (int)glyfWriter.Position;
				glyfWriter.Position += 2;

				int bytePushCount = Read255UShort(restReader);
				DecodePushInstructions(glyfWriter, bytePushCount);

				int codeOnlySize = Read255UShort(restReader);
				glyfWriter.WriteArray(codeReader.ReadArray(codeOnlySize));

				int currentPos = (int)glyfWriter.Position;
				glyfWriter.Position = instructionLocation;
				glyfWriter.WriteShort((short)(currentPos - instructionLocation - 2));
				glyfWriter.Position = currentPos;
			}
		}
		/*##################################################################################################################*/

		void DecodeSimpleGlyph(short numContours, SfntStreamWriter glyfWriter, bool calculateBoundingBox, short minX, short minY, short maxX, short maxY) {
			// A zero count produces no bytes, so the glyph ends up empty in the rebuilt table.
			if(numContours == 0)
				return;

			glyfWriter.WriteShort(numContours);

			// The bounding box comes before the end points but is known only after the coordinates
			// are read, so eight bytes are reserved and written last.
			int boundingBoxLocation = (int)glyfWriter.Position;
			glyfWriter.Position += 8;

			if(calculateBoundingBox) {
				// Seeded with the opposite extremes so the first point sets every bound.
				minX = Int16.MaxValue;
				minY = Int16.MaxValue;
				maxX = Int16.MinValue;
				maxY = Int16.MinValue;
			}
			int totalPoints = WritePointsInContour(glyfWriter, numContours);
			// Each point needs at least one flag byte in the remaining packed stream, so a larger
			// count cannot be valid and is rejected before the arrays are allocated.
			if(totalPoints < 0 || totalPoints > data.Length - (int)restReader.Position)
				throw new System.IO.InvalidDataException();

			int[] flags = ReadFlags(totalPoints);

			int[] xCoords;
			int[] yCoords;
			ReadCoordinates(totalPoints, flags, calculateBoundingBox, out xCoords, out yCoords, ref minX, ref minY, ref maxX, ref maxY);

			// In TrueType the instruction length and bytes sit between the end points and the
			// flags, so the instructions are rebuilt here, before the flags and coordinates.
			int instructionsCountLocation = (int)glyfWriter.Position;
			glyfWriter.Position += 2;
			int nPushSequence = Read255UShort(restReader);
			DecodePushInstructions(glyfWriter, nPushSequence);
			int glyphCodeLen = Read255UShort(restReader);
			glyfWriter.WriteArray(codeReader.ReadArray(glyphCodeLen));
			// Measured from just past the reserved length field, so it counts only the rebuilt
			// pushes and the code.
			int instructionLength = (int)glyfWriter.Position - (instructionsCountLocation + 2);
			WriteFlags(glyfWriter, flags, xCoords, yCoords);
			WriteCoords(glyfWriter, xCoords);
			WriteCoords(glyfWriter, yCoords);

			int curPos = (int)glyfWriter.Position;
			glyfWriter.Position = instructionsCountLocation;
			glyfWriter.WriteShort((short)instructionLength);
			glyfWriter.Position = curPos;

			WriteBoundingBoxLocation(glyfWriter, boundingBoxLocation, minX, minY, maxX, maxY);
		}
		/*##################################################################################################################*/

		void ReadCoordinates(int totalPoints, int[] flags, bool calculateBoundingBox, out int[] xCoords, out int[] yCoords, ref short minX, ref short minY, ref short maxX, ref short maxY) {
			xCoords = new int[totalPoints];
			yCoords = new int[totalPoints];
			int xCoord = 0;
			int yCoord = 0;

			for(int i = 0; i < totalPoints; i++) {
				// The low seven bits select a TripletEncoding. Its byteCount less one is the
				// number of coordinate bytes for this point, and its other fields turn the bits
				// read into a signed delta.
				TripletEncoding encoding = TripletEncoding.TripletEncodings[flags[i] & 0x7f];
				int sizeOfCoordinates = encoding.byteCount - 1;
				BitReader bitReader = new BitReader(restReader.ReadArray(sizeOfCoordinates));
				int dx = bitReader.ReadValue(encoding.xBits);
				int dy = bitReader.ReadValue(encoding.yBits);

				// The arrays keep deltas, because flags and coordinates are written back in delta
				// form; only the running sums are absolute, and they feed the bounding box.
				xCoords[i] = encoding.xSign * (dx + encoding.deltaX);
				xCoord += xCoords[i];
				yCoords[i] = encoding.ySign * (dy + encoding.deltaY);
				yCoord += yCoords[i];

				if(calculateBoundingBox) {
					minX = (short)Math.Min(minX, xCoord);
					maxX = (short)Math.Max(maxX, xCoord);
					minY = (short)Math.Min(minY, yCoord);
					maxY = (short)Math.Max(maxY, yCoord);
				}
			}
		}
		/*##################################################################################################################*/

		int[] ReadFlags(int totalPoints) {
			int[] flags = new int[totalPoints];
			for(int i = 0; i < totalPoints; i++) {
				flags[i] = restReader.ReadByte();
			}
			return flags;
		}
		/*##################################################################################################################*/

		int WritePointsInContour(SfntStreamWriter glyfWriter, int numContours) {
			// The sum starts at 1 on the first contour, undoing Pack's first count stored less
			// one; the return value is the total point count. For example, counts 3 and 3 write
			// end points 3 and 6 and return 7.
			int previousEndPoint = 0;
			for(int i = 0; i < numContours; i++) {
				if(i == 0) {
					previousEndPoint = 1;
				}
				int currentNumPointsInContour = Read255UShort(restReader);
				previousEndPoint += currentNumPointsInContour;
				glyfWriter.WriteShort((short)(previousEndPoint - 1));
			}
			return previousEndPoint;
		}
		/*##################################################################################################################*/

		void WriteBoundingBoxLocation(SfntStreamWriter glyfWriter, int boundingBoxLocation, short minX, short minY, short maxX, short maxY) {
			int currentPos = (int)glyfWriter.Position;
			glyfWriter.Position = boundingBoxLocation;
			glyfWriter.WriteShort(minX);
			glyfWriter.WriteShort(minY);
			glyfWriter.WriteShort(maxX);
			glyfWriter.WriteShort(maxY);
			glyfWriter.Position = currentPos;
		}
		/*##################################################################################################################*/

		void WriteFlags(SfntStreamWriter glyfWriter, int[] flags, int[] xCoords, int[] yCoords) {
			byte[] newFlags = new byte[flags.Length];
			for(int i = 0; i < flags.Length; i++) {
				int flag = 0;
				// Bit 0x80 of the packed flag marks an off-curve point, the reverse of bit 0x1 in
				// TrueType.
				bool isOnCurve = (flags[i] & 0x80) == 0;
				if(isOnCurve) {
					flag |= 0x1; // On Curve
				}
				// A zero delta sets only the same bit and needs no coordinate. 1..255 sets the
				// short and positive bits, −255..−1 sets only the short bit, and anything else is
				// left for a 16-bit value; WriteCoords uses the same ranges.
				if(xCoords[i] == 0) {
					flag |= 0x10;
				}
				else {
					if(-256 < xCoords[i] && xCoords[i] < 0) {
						flag |= 0x02;
					}
					else if(0 <= xCoords[i] && xCoords[i] < 256) {
						flag |= 0x02; // FLAG_X_SHORT 
						flag |= 0x10; // FLAG_X_IS_SAME
					}
				}
				if(yCoords[i] == 0) {
					flag |= 0x20;
				}
				else {
					if(-256 < yCoords[i] && yCoords[i] < 0) {
						flag |= 0x4; // FLAG_Y_SHORT
					}
					else if(0 <= yCoords[i] && yCoords[i] < 256) {
						flag |= 0x4; // FLAG_Y_SHORT
						flag |= 0x20; // FLAG_Y_IS_SAME
					}
				}
				newFlags[i] = (byte)flag;
			}


			// A run of equal flags becomes the flag with bit 0x8 plus a count of extra copies: A,
			// A, A, B gives A|0x8, 2, B. A run of exactly two is written flag by flag, and i skips
			// the copies.
			for(int i = 0; i < newFlags.Length; i++) {
				int equalFlagsCount = 1;
				if(i < newFlags.Length - 2 && newFlags[i] == newFlags[i + 1]) {
					for(int j = i + 1; j < newFlags.Length - 1; j++) {
						if(j < newFlags.Length - 1 && newFlags[j] == newFlags[j + 1])
							equalFlagsCount++;
						else
							break;
					}
				}
				if(equalFlagsCount > 1) {
					newFlags[i] |= 0x08;
					glyfWriter.WriteByte(newFlags[i]);
					glyfWriter.WriteByte((byte)equalFlagsCount);
					i += equalFlagsCount;
				}
				else {
					glyfWriter.WriteByte(newFlags[i]);
				}
			}
		}
		/*##################################################################################################################*/

		List<short> ReadCoords(SfntStreamReader glyfReader, List<byte> flags, byte firstFlag, byte secondFlag, int numCoords) {
			// Rebuilds absolute coordinates for Pack from TrueType delta-coded values, so res[i]
			// is point i.
			List<short> res = new List<short>();
			for(int i = 0; i < numCoords; i++) {
				if((flags[i] & firstFlag) != 0) {
					if((flags[i] & secondFlag) == 0) {
						if(i > 0) res.Add((short)(res[i - 1] - glyfReader.ReadByte())); else res.Add((short)-glyfReader.ReadByte());
					}
					else {
						if(i > 0) res.Add((short)(res[i - 1] + glyfReader.ReadByte())); else res.Add(glyfReader.ReadByte());
					}
				}
				else {
					// Without the short bit, the second bit means the coordinate repeats the
					// previous one and no byte is read; with neither bit, a signed 16-bit delta
					// follows.
					if((flags[i] & firstFlag) == 0 && (flags[i] & secondFlag) != 0) {
						if(res.Count == 0)
							res.Add(0);
						else
							res.Add(res[i - 1]);
					}
					else {
						if(i > 0) res.Add((short)(res[i - 1] + glyfReader.ReadShort())); else res.Add(glyfReader.ReadShort());
					}
				}
			}
			return res;
		}
		/*##################################################################################################################*/

		void WriteCoords(SfntStreamWriter glyfWriter, int[] coords) {
			for(int i = 0; i < coords.Length; i++) {
				// Zero deltas get no bytes, and short negatives are written as their magnitude
				// because the flag carries the sign.
				if(coords[i] != 0) {
					int c = coords[i];

					if(-256 < c && c < 0) {
						c *= -1;
					}
					if(0 <= c && c < 256)
						glyfWriter.WriteByte((byte)c);
					else
						glyfWriter.WriteShort((short)c);
				}
			}
		}
		/*##################################################################################################################*/

		void DecodePushInstructions(SfntStreamWriter glyfWriter, int pushCount) {
			// Turns the pushed values from the data stream back into push instructions in the
			// glyph. Each command byte is peeked first: 251 and 252 are the shortcuts Pack writes,
			// and any other byte starts one 255Short value.
			DpiTypeRead lastReadType = DpiTypeRead.BYTE;
			int typeLastReadCount = 0;
			int dataIndex = 0;
			int[] data = new int[pushCount];

			while(pushCount != 0) {
				int command;
				// The byte is peeked and the position restored so that the default branch can read
				// it as part of the value.
				int lastPos = (int)dataReader.Position;
				command = dataReader.ReadByte();
				dataReader.Position = lastPos;
				switch(command) {
					case 251:
						//push 3 values
						//PUSH 3
						if(pushCount < 3) {
							throw new System.IO.InvalidDataException();
						}

						pushCount -= 3;

						// The shortcut repeats the value two places back, so at least two values
						// must already have been rebuilt.
						if(dataIndex < 2) {
							throw new System.IO.InvalidDataException();
						}
						int pushedDataFirstValue = data[dataIndex - 2];
						command = dataReader.ReadByte();

						DpiPut(pushedDataFirstValue, glyfWriter, ref lastReadType, ref typeLastReadCount, ref data, ref dataIndex);

						int pushedDataSecondValue = Read255Short(dataReader);
						DpiPut(pushedDataSecondValue, glyfWriter, ref lastReadType, ref typeLastReadCount, ref data, ref dataIndex);
						DpiPut(pushedDataFirstValue, glyfWriter, ref lastReadType, ref typeLastReadCount, ref data, ref dataIndex);


						break;
					case 252:
						// push 5 values
						// PUSH 5
						if(pushCount < 5)
							throw new System.IO.InvalidDataException();
						pushCount -= 5;
						if(dataIndex < 2) {
							throw new System.IO.InvalidDataException();
						}
						pushedDataFirstValue = data[dataIndex - 2];
						command = dataReader.ReadByte();

						DpiPut(pushedDataFirstValue, glyfWriter, ref lastReadType, ref typeLastReadCount, ref data, ref dataIndex);

						pushedDataSecondValue = Read255Short(dataReader);
						DpiPut(pushedDataSecondValue, glyfWriter, ref lastReadType, ref typeLastReadCount, ref data, ref dataIndex);
						DpiPut(pushedDataFirstValue, glyfWriter, ref lastReadType, ref typeLastReadCount, ref data, ref dataIndex);

						pushedDataSecondValue = Read255Short(dataReader);
						DpiPut(pushedDataSecondValue, glyfWriter, ref lastReadType, ref typeLastReadCount, ref data, ref dataIndex);
						DpiPut(pushedDataFirstValue, glyfWriter, ref lastReadType, ref typeLastReadCount, ref data, ref dataIndex);
						break;

					default:
						int value = Read255Short(dataReader);
						DpiPut(value, glyfWriter, ref lastReadType, ref typeLastReadCount, ref data, ref dataIndex);

						pushCount--;
						break;

				}
			}
			DpiDump(glyfWriter, ref lastReadType, ref typeLastReadCount, ref data, ref dataIndex);
		}
		/*##################################################################################################################*/

		void DpiPut(int value, SfntStreamWriter glyfWriter, ref DpiTypeRead lastRead, ref int typeLastReadCount, ref int[] data, ref int dataIndex) {
			// Values are grouped into runs of one width, and a run is flushed when the width
			// changes or it reaches 255 values. A single pending byte value is not flushed when a
			// word value follows; it joins the word run instead. For example, 5, 300, 7 becomes
			// PUSHW[2] 5, 300 followed by PUSHB[1] 7.
			DpiTypeRead type = (value < 0 || value >= 256) ? DpiTypeRead.SHORT : DpiTypeRead.BYTE;
			if(type != lastRead || typeLastReadCount == 0xff) {
				if(typeLastReadCount > 1 || type == DpiTypeRead.BYTE) {
					DpiDump(glyfWriter, ref lastRead, ref typeLastReadCount, ref data, ref dataIndex);
					typeLastReadCount = 0;
				}
				lastRead = type;
			}
			// The array keeps every value of the glyph; flushing resets only the run length, and
			// DpiDump finds the run as the last typeLastReadCount entries.
			data[dataIndex++] = value;
			typeLastReadCount++;
		}
		/*##################################################################################################################*/

		void DpiDump(SfntStreamWriter glyfWriter, ref DpiTypeRead lastRead, ref int typeLastReadCount, ref int[] data, ref int dataIndex) {
			// Up to eight values use the one-byte PUSHB/PUSHW form with the count less one in the
			// low bits; longer runs use NPUSHB/NPUSHW with a count byte. The caller resets the run
			// length.
			if(typeLastReadCount > 0) {
				if(typeLastReadCount <= 8) {
					int cmd = ((lastRead == DpiTypeRead.BYTE) ? 0xB0 : 0xB8) | (typeLastReadCount - 1);
					glyfWriter.WriteByte((byte)cmd);
				}
				else {
					int subCmd = ((lastRead == DpiTypeRead.BYTE) ? 0x40 : 0x41);
					glyfWriter.WriteByte((byte)subCmd);
					glyfWriter.WriteByte((byte)typeLastReadCount);
				}
				for(int i = 0; i < typeLastReadCount; i++) {
					if(lastRead == DpiTypeRead.BYTE)
						glyfWriter.WriteByte((byte)data[dataIndex - typeLastReadCount + i]);
					else
						glyfWriter.WriteShort((short)data[dataIndex - typeLastReadCount + i]);
				}
			}
		}
		/*##################################################################################################################*/

		int Read255UShort(SfntStreamReader reader) {
			// Reverses Write255UShort: 0xFD reads 16 bits, 0xFF adds 253 to the next byte, 0xFE
			// adds 506, and any other byte is the value itself.
			int lastRead = reader.ReadByte();
			if(lastRead == 0xFD) {
				return reader.ReadUShort();
			}
			if(lastRead == 0xFF) {
				return 253 + reader.ReadByte();
			}
			if(lastRead == 0xFE) {
				return 506 + reader.ReadByte();
			}
			else
				return lastRead;
		}
		/*##################################################################################################################*/

		int Read255Short(SfntStreamReader reader) {
			// Reverses Write255Short: 0xFD returns a signed 16-bit value directly, and 0xFA
			// negates whichever form follows.
			int lastRead = reader.ReadByte();
			int sign = 1;
			if(lastRead == 0xFD) {
				return reader.ReadShort();
			} 
			if(lastRead == 0xFA) {
				sign = -1;
				lastRead = reader.ReadByte();
			}
			if(lastRead == 0xFF) {
				return sign * (250 + reader.ReadByte());
			}
			if(lastRead == 0xFE) {
				return sign * (500 + reader.ReadByte());
			}
			return sign * lastRead;
		}
		/*##################################################################################################################*/
	}
	/*##################################################################################################################*/
}
