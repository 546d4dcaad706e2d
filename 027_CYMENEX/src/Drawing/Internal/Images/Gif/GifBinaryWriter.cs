using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;

namespace CYMENEX.Drawing.Internal.Images.Gif
{
    /// <summary>
    /// A GIF file writer that writes data to an underlying stream.
    /// </summary>
    internal class GifBinaryWriter
    {
        private readonly BinaryWriter writer;

        public GifBinaryWriter(Stream outStream)
        {
            writer = new BinaryWriter(outStream);
        }

        public void WriteDataBlock(byte[] data, byte dataLength)
        {
            // Data sub-block format: https://www.w3.org/Graphics/GIF/spec-gif89a.txt (chapter 17)
            writer.Write(dataLength);
            writer.Write(data, 0, dataLength);
        }

        public void WriteBlockTerminator()
        {
            // Block Terminator format: https://www.w3.org/Graphics/GIF/spec-gif89a.txt (chapter 16)
            writer.Write((byte)0x00);
        }

        public void WriteHeader()
        {
            // Header and Logical Screen Descriptor format: https://www.w3.org/Graphics/GIF/spec-gif89a.txt (chapter 18)
            // signature "GIF" followed by version "89a"
            writer.Write((byte)0x47);
            writer.Write((byte)0x49);
            writer.Write((byte)0x46);
            writer.Write((byte)0x38);
            writer.Write((byte)0x39);
            writer.Write((byte)0x61);
        }

        public void WriteLogicalScreenDescriptor(int widht, int height)
        {
            // Header and Logical Screen Descriptor format: https://www.w3.org/Graphics/GIF/spec-gif89a.txt (chapter 18)
            writer.Write((ushort)widht);
            writer.Write((ushort)height);

            // packed field, msb -> lsb
            // global color table (1 bit)
            // color resolution (3 bit)
            // sort flag (1 bit)
            // size of global color table (3 bit)
            writer.Write((byte)0xF7);

            // background color (in the global color table for the canvas, that showed when an image's pixel is transparent)
            writer.Write((byte)0x00);

            // pixel aspect ratio in a logarithmic scale
            // set to 0 since no info about aspect ratio was given
            writer.Write((byte)0x00);
        }

        public void WriteColorTable(IReadOnlyCollection<Color> table)
        {
            // The header always declares 256 global entries, so callers must supply exactly that
            // many for the file layout to line up.
            Debug.Assert(table.Count <= 256);
            foreach (var color in table)
            {
                writer.Write(color.R);
                writer.Write(color.G);
                writer.Write(color.B);
            }
        }

        public void WriteImageDescriptor(int left, int top, int width, int height)
        {
            // Image Descriptor format: https://www.w3.org/Graphics/GIF/spec-gif89a.txt (chapter 20)
            writer.Write((byte)0x2C);

            writer.Write((ushort)left);
            writer.Write((ushort)top);

            writer.Write((ushort)width);
            writer.Write((ushort)height);

            // Packed field zero: no local colour table and no interlacing.
            writer.Write((byte)0x00);
        }

        public void WriteStartImageData(byte minCodeSize)
        {
            // not really a block, but contains img data to be decoded by LZW algorithm, which is the reason we write its minimum code len here
            writer.Write(minCodeSize);
        }

        public void WriteGraphicControlExtension(byte transparentColorIndex)
        {
            // Graphic Control Extension format: https://www.w3.org/Graphics/GIF/spec-gif89a.txt (chapter 23)
            writer.Write((byte)0x21);
            writer.Write((byte)0xF9);
            // Block size is 4: packed field, two delay bytes and the transparent index.
            writer.Write((byte)0x04);
            // Packed field 0x01 sets only the transparent-colour flag, so the index below is
            // always used as transparent.
            writer.Write((byte)0x01);

            // 2 bytes of delay time, left empty
            writer.Write((ushort)0x0000);
            writer.Write(transparentColorIndex);

            // required block terminator that follows immediately following data sub-block
            WriteBlockTerminator();
        }

        public void WriteTrailer()
        {
            // Trailer format: https://www.w3.org/Graphics/GIF/spec-gif89a.txt (chapter 19)
            writer.Write((byte)0x3B);
        }
    }
}
