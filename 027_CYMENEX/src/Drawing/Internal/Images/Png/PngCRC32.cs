namespace CYMENEX.Drawing.Internal.Images.Png
{
    // implementation taken originally from here: http://www.libpng.org/pub/png/spec/iso/index-object.html#D-CRCAppendix
    internal class PngCrc32
    {
        private readonly ulong[] crcTable = new ulong[256];
        private bool computed = false;

        private void MakeCrcTable()
        {
            ulong c;
            int n;
            for (n = 0; n < 256; n++)
            {
                // Builds a lookup of each byte's reflected CRC-32 remainder using polynomial
                // 0xedb88320.
                c = (ulong)n;
                for (int k = 0; k < 8; k++)
                {
                    if ((c & 1) != 0)
                        c = 0xedb88320 ^ (c >> 1);
                    else
                        c >>= 1;
                }
                crcTable[n] = c;
            }

            computed = true;
        }

        /* Update a running CRC with the bytes buf[0..len-1]--the CRC
           should be initialized to all 1's, and the transmitted value
           is the 1's complement of the final running CRC (see the
           crc() routine below)). */
        private ulong UpdateCrc(ulong crc, byte[] buf, int len)
        {
            ulong c = crc;
            // The table is built lazily on first use; the instance is not guarded against
            // concurrent first calls.
            if (!computed) MakeCrcTable();

            for (int n = 0; n < len; n++)
            {
                // Each step consumes one byte via the table instead of eight bit shifts; only the
                // low 32 bits ever carry data.
                c = crcTable[(c ^ buf[n]) & 0xff] ^ (c >> 8);
            }

            return c;
        }

        /* Return the CRC of the bytes buf[0..len-1]. */
        public uint Crc(byte[] buf, int len)
        {
            // Starts from all ones and inverts the result, as PNG's CRC-32 requires; len bytes
            // from the start of buf are covered.
            return (uint)(UpdateCrc(0xffffffff, buf, len) ^ 0xffffffff);
        }
    }
}
