/*
 * Reads single bits from a byte buffer. BitReader reads each byte from its most significant bit,
 * BitReaderReverse from its least significant bit, and ReadValue builds values from the bits most
 * significant first.
 */
using System.Collections.Generic;
using CYMENEX.Drawing.Internal.Fonts.Sfnt;
using System.Diagnostics;


namespace CYMENEX.IxriVik.EotTtfConverter {
	class BitReader {
		const int maxByteValue = 256;
		protected List<byte> data;
		protected int index;
		protected int bitCount = 0;
		protected int bitBuffer = 0;

		public BitReader(byte[] data) {
			this.data = new List<byte>(data);
		}


		public int ReadValue(int numberOfBits) {
			Debug.Assert(numberOfBits <= 32);
			int ret = 0;
			for (int j = numberOfBits - 1; j >= 0; j--) {
				ret <<= 1;
				if (this.ReadBit())
					ret |= 1;
			}
			return ret;
		}
		public virtual bool ReadBit() {
			// bitCount holds the bits left in the buffer. Shifting left and then testing bit 8
			// returns the byte's bits from the top down.
			if (bitCount-- == 0) {
				bitBuffer = this.data[index++];
				bitCount = 7;
			}
			bitBuffer <<= 1;
			return (bitBuffer & maxByteValue) != 0;
		}
	}

	class BitReaderReverse : BitReader {
		public BitReaderReverse(byte[] data)
			: base(data) {
			bitCount = 8;
		}
		public override bool ReadBit() {
			if (bitCount == 8) {
				bitBuffer = data[index++];
				bitCount = 0;
			}
			int m = 1 << bitCount;
			++bitCount;
			return (bitBuffer & m) != 0;
		}


	}
}
