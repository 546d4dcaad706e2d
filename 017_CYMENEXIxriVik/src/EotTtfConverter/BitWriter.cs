/*
 * Packs single bits into a growing byte list, tracking the total bit count in bitCount. BitWriter
 * fills each byte from its low end and shifts it left, so earlier bits end up higher. GetData
 * briefly left-aligns a partial last byte to copy it, then restores it so writing can continue.
 * BitWriterReverse places each bit at position bitCount % 8, lowest first, so its bytes need no
 * alignment.
 */
#region Using Directives

using System.Collections.Generic;
using System.Diagnostics;

#endregion

namespace CYMENEX.IxriVik.EotTtfConverter
{
    class BitWriter
    {
        protected List<byte> data;
        protected int bitCount = 0;

        public BitWriter()
        {
            this.data = new List<byte>();
        }

        /// <summary>
        /// Example: after writing 1,0,1 the last byte holds 0b101; the copy returned holds
        /// 0b10100000 while the list keeps 0b101.
        /// </summary>
        public virtual byte[] GetData()
        {
            ShiftLastByteToHighRank();
            byte[] result = data.ToArray();
            ShiftLastByteBack();
            return result;
        }

        /// <summary>
        /// Writes the low numberOfBits bits of value, most significant first; value 5 with 3 bits
        /// writes 1, 0, 1.
        /// </summary>
        public void WriteValue(int value, int numberOfBits)
        {
            Debug.Assert(numberOfBits <= 32);
            for (int i = numberOfBits - 1; i >= 0; i--)
                WriteBit((value & (1 << i)) != 0);
        }

        void ShiftLastByteToHighRank()
        {
            int lastByteBitCount = bitCount % 8;
            if (lastByteBitCount > 0)
                data[data.Count - 1] <<= 8 - lastByteBitCount;
        }

        void ShiftLastByteBack()
        {
            int lastByteBitCount = bitCount % 8;
            if (lastByteBitCount > 0)
                data[data.Count - 1] >>= 8 - lastByteBitCount;
        }

        public virtual void WriteBit(bool bit)
        {
            // A new zero byte starts whenever the previous one holds 8 bits, including the very
            // first write.
            if (bitCount % 8 == 0)
                data.Add(0);

            data[data.Count - 1] <<= 1;
            if (bit)
                data[data.Count - 1] |= 1;

            bitCount++;
        }
    }

    class BitWriterReverse : BitWriter
    {
        public BitWriterReverse()
        {
        }

        public override void WriteBit(bool bit)
        {
            int value = bit ? 1 : 0;

            if (bitCount % 8 == 0)
                data.Add(0);

            // bitCount % 8 is both the count of bits already in this byte and the position of the
            // new bit.
            data[data.Count - 1] |= (byte)(value << (bitCount % 8));
            bitCount++;
        }

        public override byte[] GetData()
        {
            return this.data.ToArray();
        }
    }
}
