/*
 * Converts a table of 16-bit values between plain form and a compact byte form, and acts only when
 * isPacked says the data is in the other form. Pack writes the count, then each value's difference
 * from the previous one in one to three bytes; Unpack sums the decoded differences back.
 */
using System;
using System.IO;
using CYMENEX.Drawing.Internal.Fonts.Sfnt;

namespace CYMENEX.IxriVik.EotTtfConverter.CftTables {
	class CvtCftTable : CtfTable {
		const byte cvtPos = 248;
		const byte cvtNeg = 239;
		const byte cvtWordCode = 238;
		const byte cvtLowestCode = 238;
		public CvtCftTable(SfntTag tag, byte[] data, bool isPacked)
			: base(tag, data) {
			this.isPacked = isPacked;
		}
		public override void Pack() {
			if (isPacked)
				return;
			SfntStreamReader cvtReader = new SfntStreamReader(data);
			SfntStreamWriter cvtWriter = new SfntStreamWriter(new MemoryStream());
			int count = data.Length / 2;
			cvtWriter.WriteShort((short)count);
			int previousValue = 0;
			for (int i = 0; i < count; i++) {
				int value = cvtReader.ReadShort();
				int delta = (short)(value - previousValue);
				int tmp = Math.Abs(delta);
				int rem = tmp / (cvtLowestCode);
				// Example: delta 300 gives rem 1 and is written as 248 then 62; delta -5 is
				// written as 239 then 5. From rem 9, a magnitude of 2142, the word code and two
				// bytes are used.
				if (rem <= 8) {
					if (delta < 0) {
						cvtWriter.WriteByte((byte)(cvtNeg + rem));
						cvtWriter.WriteByte((byte)(tmp - rem * (cvtLowestCode)));
					}
					else {
						if (rem > 0) {
							cvtWriter.WriteByte((byte)(cvtPos + rem - 1));
						}
						cvtWriter.WriteByte((byte)(tmp - rem * (cvtLowestCode)));
					}
				}
				else {
					cvtWriter.WriteByte(cvtWordCode);
					cvtWriter.WriteByte((byte)(delta >> 8));
					cvtWriter.WriteByte((byte)(delta & 0xff));
				}
				previousValue = value;
			}
			data = cvtWriter.GetData();
		}
		public override void Unpack() {
			if (!isPacked)
				return;
			SfntStreamReader cvtReader = new SfntStreamReader(data);
			short count = cvtReader.ReadShort();
			SfntStreamWriter cvtWriter = new SfntStreamWriter(new MemoryStream());
			short previousValue = 0;
			for (int i = 0; i < count; i++) {
				previousValue += ReadAndDecodeValue(cvtReader);
				cvtWriter.WriteShort(previousValue);
			}
			data = cvtWriter.GetData();
		}
		/// <summary>
		/// Bytes below 238 are the difference itself; 248 and up add 238 per step above 247 to the
		/// next byte, and 239 to 247 give the negated form.
		/// </summary>
		short ReadAndDecodeValue(SfntStreamReader cvtReader) {
			byte value = cvtReader.ReadByte();
			if (value >= cvtPos)
				return (short)((value - 247) * 238 + cvtReader.ReadByte());
			else if (value >= cvtNeg)
				return (short)(-((value - cvtNeg) * 238 + cvtReader.ReadByte()));
			else if (value == cvtWordCode)
				return cvtReader.ReadShort();
			return value;
		}
	}
}
