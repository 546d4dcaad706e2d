/*
 * Expands 8-bit run-length encoded bitmap data into rows of one byte per pixel, padded as
 * GetRowPadding gives. It uses the same two-byte commands: counted runs, plus zero-count escapes
 * for end of line, end of bitmap, delta moves and literal runs.
 */
namespace CYMENEX.Emf.GraphicsPlayer {
    public class EmfRLE8BitmapDataReader {
        private readonly int height;
        private readonly int destinationStride;
        private readonly byte[] sourceData;

        int sourceOffset = 0;
        int destinationOffset = 0;

        public static EmfBitmapData Read(int width, int height, byte[] sourceData) {
            EmfRLE8BitmapDataReader bitmapDataConverter = new EmfRLE8BitmapDataReader(width, height, sourceData);
            return bitmapDataConverter.ReadRLEData();
        }

        EmfRLE8BitmapDataReader(int width, int height, byte[] sourceData) {
            this.height = height;
            this.sourceData = sourceData;
            this.destinationStride = width + EmfBitmapDataReader.GetRowPadding(width);
        }

        EmfBitmapData ReadRLEData() {
            byte[] result = new byte[destinationStride * height];

            while(sourceOffset < sourceData.Length) {
                byte next = ReadByte();
                byte value = ReadByte();

                if(next > 0) {
                    for(int i = 0; i < next ; i++)
                        WriteNextPixel(result, value);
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
                    for(int i = 0; i < value; i++)
                        WriteNextPixel(result, ReadByte());

                    // Literal runs end on an even source offset, so an odd offset skips one pad
                    // byte.
                    sourceOffset += sourceOffset % 2;
                }
            }

            return new EmfBitmapData(result, destinationStride, height);
        }

        void WriteNextPixel(byte[] result, byte value) {
            // Writes outside the buffer are dropped, but the cursor still advances so that later
            // line moves stay consistent.
            if((uint)destinationOffset < (uint)result.Length)
                result[destinationOffset] = value;
            destinationOffset++;
        }

        byte ReadByte() {
            // Reads past the end return 0, so a truncated command becomes an end-of-line escape.
            if(sourceOffset >= sourceData.Length)
                return 0;
            return sourceData[sourceOffset++];
        }

        void MoveToNextLine() {
            // Always moves to the start of the following row: with stride 8, offset 13 goes to 16,
            // and offset 16, a row just filled, goes to 24.
            destinationOffset = (destinationOffset / destinationStride + 1) * destinationStride;
        }
        void MoveToNextLine(int xOffset, int yOffset) {
            // A delta moves yOffset rows down and xOffset pixels right.
            destinationOffset += destinationStride * yOffset + xOffset;
        }
    }
}
