/*
 * Collects bytes into a 255-byte buffer and writes each full buffer as a length-prefixed data
 * sub-block, since a sub-block holds at most 255 bytes.
 */
namespace CYMENEX.Drawing.Internal.Images.Gif
{
    internal class GifBufferedBlockWriter
    {
        private readonly GifBinaryWriter writer;
        private readonly byte[] buffer = new byte[255];
        private byte bufferPosition = 0;

        public GifBufferedBlockWriter(GifBinaryWriter writer)
        {
            this.writer = writer;
        }

        public void WriteByte(byte val)
        {
            buffer[bufferPosition++] = val;
            if (bufferPosition >= buffer.Length)
            {
                writer.WriteDataBlock(buffer, (byte)buffer.Length);
                bufferPosition = 0;
            }
        }

        public void Flush()
        {
            if (bufferPosition > 0)
            {
                // Writes the partial last sub-block but no block terminator, so the caller must
                // write that.
                writer.WriteDataBlock(buffer, bufferPosition);
                bufferPosition = 0;
            }
        }
    }
}
