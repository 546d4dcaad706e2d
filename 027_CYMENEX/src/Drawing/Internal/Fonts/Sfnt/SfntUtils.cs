/*
 * Sums a byte array as big-endian 32-bit words into a 32-bit checksum.
 */
namespace CYMENEX.Drawing.Internal.Fonts.Sfnt
{
    static class SfntUtils
    {
        public static uint CalcChecksum(byte[] data)
        {
            uint sum = 0;
            int count = data.Length / 4;
            int position = 0;
            for (int i = 0; i < count; i++)
            {
                // Most significant byte first; the uint cast below keeps val's bits even when it
                // is negative.
                int val = data[position++] << 24;
                val |= data[position++] << 16;
                val |= data[position++] << 8;
                val |= data[position++];
                sum += (uint)val;
            }
            int remains = data.Length % 4;
            if (remains != 0)
            {
                // Padding
                int val = 0;
                int shift = 24;
                // Tail bytes are zero-padded on the right: a tail AA BB adds 0xAABB0000.
                for (int i = remains; i > 0; i--)
                {
                    val |= data[data.Length - i] << shift;
                    shift -= 8;
                }
                sum += (uint)val;
            }
            return sum;
        }
    }
}
