/*
 * Packs variable-width codes into bytes least significant bit first and passes each full byte to a
 * GifBufferedBlockWriter, which groups the bytes into GIF data sub-blocks; Flush must end the
 * stream or the last partial byte is lost.
 */
namespace CYMENEX.Drawing.Internal.Images.Gif
{
    /// <summary>
    /// A GIF bit code writer that writes the bit codes to an output stream.
    /// </summary>
    internal class GifBitCodeWriter
    {
        private readonly GifBufferedBlockWriter blockWriter;

        private byte curByte;
        private byte bitPosition;

        public GifBitCodeWriter(GifBinaryWriter writer)
        {
            blockWriter = new GifBufferedBlockWriter(writer);
        }

        public void WriteBitCode(int code, int bitCodeLen)
        {
            for (int count = 0; count < bitCodeLen; count++)
            {
                WriteBit(code >> count);
            }
        }

        private void WriteBit(int value)
        {
            // Example: code 5 with length 3 puts bits 1, 0, 1 into the next three positions, and a
            // code may span two bytes.
            curByte |= (byte)((value & 1) << bitPosition++);
            if (bitPosition == 8)
            {
                blockWriter.WriteByte(curByte);
                curByte = 0;
                bitPosition = 0;
            }
        }

        public void Flush()
        {
            if (bitPosition > 0)
            {
                blockWriter.WriteByte(curByte);
            }

            blockWriter.Flush();
        }
    }
}
