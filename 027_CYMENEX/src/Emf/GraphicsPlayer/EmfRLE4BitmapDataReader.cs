/*
 * Expands 4-bit run-length encoded bitmap data into rows of two pixels per byte, high nibble
 * first, with each row padded as GetRowPadding gives. ReadRLEData walks two-byte commands and
 * moves the source cursor, the destination byte offset and the nibble flag together. A nonzero
 * count repeats a pixel pair, while a zero count escapes to end of line, end of bitmap, a delta
 * move or a literal run.
 */
namespace CYMENEX.Emf.GraphicsPlayer {
    public  class EmfRLE4BitmapDataReader {
        private readonly int height;
        private readonly int destinationStride;
        private readonly byte[] sourceData;

        int sourceOffset = 0;
        int destinationOffset = 0;

        bool isEven = true;
        /// <summary>
        /// Set by each pixel write and cleared by both line moves, so an end of line that comes
        /// right after a move still advances a whole row.
        /// </summary>
        bool pixelWrittenSinceLineMove = false;

        public static EmfBitmapData Read(int width, int height, byte[] sourceData) {
            EmfRLE4BitmapDataReader bitmapDataConverter = new EmfRLE4BitmapDataReader(width, height, sourceData);
            return bitmapDataConverter.ReadRLEData();
        }

        EmfRLE4BitmapDataReader(int width, int height, byte[] sourceData) {
            this.height = height;
            this.sourceData = sourceData;

            // Bytes per row before padding, at two pixels per byte rounded up: width 5 gives 2 + 1
            // = 3.
            int destinationWidth = width / 2 + width % 2;
            this.destinationStride = destinationWidth + EmfBitmapDataReader.GetRowPadding(destinationWidth);
        }

        EmfBitmapData ReadRLEData() {
            byte[] result = new byte[destinationStride * height];

            while(sourceOffset < sourceData.Length) {
                byte next = ReadByte();
                byte value = ReadByte();

                if(next > 0) {
                    // Encoded run of count pixels that alternate the high and low nibble of value,
                    // so count 5 with 0x3A writes 3, A, 3, A, 3.
                    for(int i = 0; i < next / 2; i++) {
                        WriteNextPixel(result, value >> 4);
                        WriteNextPixel(result, value);
                    }
                    if (next % 2 == 1)
                        WriteNextPixel(result, value >> 4);
                }
                else if(value == 0) {
                    MoveToNextLine();
                }
                else if(value == 1) {
                    break;
                }
                else if(value == 2) {
                    MoveToNextLine(ReadByte(), ReadByte());
                }
                else {
                    for(byte i = 0; i < value  / 2; i++) {
                        byte temp = ReadByte();
                        WriteNextPixel(result, temp >> 4);
                        WriteNextPixel(result, temp);
                    }
                    if (value % 2 == 1)
                        WriteNextPixel(result, ReadByte() >> 4);
                    
                    // Literal runs end on an even source offset, so an odd offset skips one byte.
                    sourceOffset += sourceOffset % 2;
                }
            }

            return new EmfBitmapData(result, destinationStride, height);
        }

        void WriteNextPixel(byte[] result, int value) {
            bool inRange = (uint)destinationOffset < (uint)result.Length;
            pixelWrittenSinceLineMove = true;
            // A high-nibble write replaces the whole byte and clears any stale low nibble; a
            // low-nibble write ORs into that byte and then advances the offset.
            if(isEven) {
                if(inRange)
                    result[destinationOffset] = (byte)(value << 4);
            }
            else {
                if(inRange)
                    result[destinationOffset] |= (byte)(value & 0xF);
                destinationOffset++;
            }
            isEven = !isEven;
        }

        byte ReadByte() {
            if(sourceOffset >= sourceData.Length)
                return 0;
            return sourceData[sourceOffset++];
        }

        void MoveToNextLine() {
            // Jumps to the start of the next row; a row just filled to its end already sits there.
            if(!(pixelWrittenSinceLineMove && isEven && destinationOffset % destinationStride == 0))
                destinationOffset = (destinationOffset / destinationStride + 1) * destinationStride;
            isEven = true;
            pixelWrittenSinceLineMove = false;
        }
        void MoveToNextLine(int xOffset, int yOffset) {
            // xOffset counts pixels, so an odd value shifts by one nibble; from a low nibble,
            // xOffset 3 moves one byte and then one more, landing on a high nibble.
            destinationOffset += destinationStride * yOffset + xOffset / 2;
            pixelWrittenSinceLineMove = false;
            if(!isEven) {
                if(xOffset % 2 != 0) {
                    destinationOffset++;
                    isEven = true;
                }
            }
            else 
                isEven = xOffset % 2 == 0;
        }
    }
}
