/*
 * Decodes the LZCompression bit stream and provides the byte run-length scheme both sides use.
 * LZDecompression.ProcessData reads the run-length flag and 24-bit length, sizes its history, and
 * then decodes symbols until that many bytes exist. Symbols below 256 are literals, DUP2/DUP4/DUP6
 * repeat a byte 2, 4 or 6 back, and others begin a copy whose length groups and distance digits
 * follow. History is addressed directly when output plus preload fits within maxCopyDistance;
 * otherwise writes wrap modulo maxCopyDistance. RunLengthCompressor turns runs longer than three
 * into escape, count, byte triples, using a rarely seen byte as the escape.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.EotTtfConverter
{
    internal class LZDecompression : LZBase
    {
        BitReader bitReader;
        int outLength;
        /// <summary>
        /// True when outLength plus preLoadSize exceeds maxCopyDistance; history indexes then wrap
        /// modulo maxCopyDistance.
        /// </summary>
        bool dataIsSizeLimited;
        List<byte> dataOut;

        public LZDecompression(int maxCopyDistance) : base(maxCopyDistance)
        {
        }

        /// <summary>
        /// ReadLengthData must come first because outLength sizes both the history and the
        /// encoders.
        /// </summary>
        public override byte[] ProcessData(byte[] data)
        {
            bitReader = new BitReader(data);

            ReadLengthData();

            InitializeData();

            InitializeEncoders(outLength);

            InitializeModel();

            return Decode();
        }

        byte[] Decode()
        {
            dataOut = new List<byte>(outLength);
            // Write cursor used only in wrapping mode; it starts past the preload.
            int distance = preLoadSize;
            byte[] result;
            int byteCounter = 0;
            while (byteCounter < outLength)
            {

                int decodedSymbol = symEncoder.ReadSymbol(bitReader);

                byte byteValue;

                if (TryReadByte(byteCounter, decodedSymbol, distance, out byteValue))
                {
                    distance = WriteData(byteValue, distance, byteCounter);
                    byteCounter++;
                    continue;
                }

                int numDistRanges;
                int length = DecodeLength(decodedSymbol, out numDistRanges);

                int decodedDistance = DecodeDistance(numDistRanges);

                // Undoes the extra decrement EncodeLength applies at long distances.
                if (decodedDistance >= max2ByteDist) length++;

                // A copy past the declared length raises InvalidDataException, which ConvertToTtf
                // turns into null.
                if (length > outLength - byteCounter)
                    throw new System.IO.InvalidDataException();

                if (dataIsSizeLimited)
                {
                    byteCounter = CopyItemDataLimited(decodedDistance, ref distance, byteCounter, length);
                    continue;
                }

                byteCounter = CopyItem(byteCounter, decodedDistance, length);
            }

            result = dataOut.ToArray();

            if (usingRunLength)
                result = runLengthCompression.DecompressData(result);

            return result;
        }

        int WriteData(byte value, int distance, int position)
        {
            if (dataIsSizeLimited)
            {
                internalData[distance] = value;
                distance = (distance + 1) % maxCopyDistance;
            }
            else
                internalData[preLoadSize + position] = value;

            dataOut.Add(value);
            return distance;
        }

        /// <summary>
        /// src = position - distance - length + 1: position 100, distance 7 and length 4 copy from
        /// 90 through 93 into 100 through 103. Indexes are offset by preLoadSize, so a negative src
        /// reaches the preload.
        /// </summary>
        int CopyItem(int position, int distance, int length)
        {
            int src = position - distance - length + 1;

            for (int i = 0; i < length; i++)
            {
                int copyPosition = src + i;
                byte decodedValue = internalData[preLoadSize + copyPosition];

                internalData[preLoadSize + position] = decodedValue;
                position++;

                dataOut.Add(decodedValue);
            }
            return position;
        }

        /// <summary>
        /// Same arithmetic as CopyItem on the wrapping cursor; a negative source wraps once by
        /// adding maxCopyDistance.
        /// </summary>
        int CopyItemDataLimited(int decodedDistance, ref int distance, int position, int length)
        {
            int src = distance - decodedDistance - length + 1;

            for (int i = 0; i < length; i++)
            {
                int copyPosition = src + i;

                if (copyPosition < 0) copyPosition += maxCopyDistance;

                byte decodedValue = internalData[copyPosition];

                internalData[distance] = decodedValue;
                distance = (distance + 1) % maxCopyDistance;
                position++;


                dataOut.Add(decodedValue);
            }

            return position;
        }

        /// <summary>
        /// Returns false for copy symbols, which the caller then decodes as length and distance.
        /// </summary>
        bool TryReadByte(int position, int symbol, int distance, out byte value)
        {
            value = 0;
            if (symbol < 256)
            {
                value = (byte)symbol;
                return true;
            }
            else if (symbol == DUP2)
            {
                value = CalculateValueBySimpleOffset(position, distance, 2);
                return true;
            }
            else if (symbol == DUP4)
            {
                value = CalculateValueBySimpleOffset(position, distance, 4);
                return true;
            }
            else if (symbol == DUP6)
            {
                value = CalculateValueBySimpleOffset(position, distance, 6);
                return true;
            }
            return false;
        }

        private byte CalculateValueBySimpleOffset(int position, int distance, int backOffset)
        {
            if (dataIsSizeLimited == false)
                return internalData[preLoadSize + position - backOffset];
            else
            {
                int src = distance - backOffset;
                if (src < 0) src += maxCopyDistance;
                return internalData[src];
            }
        }

        /// <summary>
        /// Reverses EncodeLength. The symbol gives numDistRanges = (symbol - 256) / 8 + 1 and the
        /// first 3-bit group, and a set mask bit means another group follows from lenEncoder.
        /// Example: 261 gives v 5, 1 range and a continuation; a next group of 1 gives (1 &lt;&lt;
        /// 2) | 1 = 5, then 7.
        /// </summary>
        int DecodeLength(int symbol, out int numDistRanges)
        {

            bool first = symbol >= 0;
            int length = 0;
            numDistRanges = 0;

            int mask = 4;
            bool lastLength;
            do
            {
                int v;
                if (first)
                {
                    v = symbol - 256;
                    first = false;
                    System.Diagnostics.Debug.Assert((v >= 0));

                    numDistRanges = (v / 8) + 1;

                    v %= 8;
                }
                else
                {
                    v = lenEncoder.ReadSymbol(bitReader);
                }

                lastLength = ((v & mask) == 0);
                v &= ~mask;
                length <<= 2;
                length |= v;

            } while (!lastLength);

            length += 2;
            return length;

        }

        /// <summary>
        /// Reads distRanges base-8 digits, most significant first: digits 2 and 3 give 19, returned
        /// as 20.
        /// </summary>
        int DecodeDistance(int distRanges)
        {

            int distance = 0;

            for (int i = distRanges; i > 0; i--)
            {
                int value = distEncoder.ReadSymbol(bitReader);

                distance <<= 3;
                distance |= value;
            }

            distance++;
            return distance;
        }

        void ReadLengthData()
        {
            usingRunLength = bitReader.ReadBit();
            outLength = bitReader.ReadValue(24);
        }
        void InitializeData()
        {
            int dataSize = outLength + preLoadSize;
            // For example, a window of 5000 with outLength 6000 selects wrapping mode.
            dataIsSizeLimited = maxCopyDistance < dataSize;

            internalData = new byte[dataSize];
        }
    }

    /// <summary>
    /// Format: the first byte is the escape. In the data, escape then 0 stands for one escape byte,
    /// and escape, n, b stands for n copies of b.
    /// </summary>
    internal class RunLengthCompressor
    {
        enum RunLengthState
        {
            Normal,
            EscapeValue,
            ByteValue
        }
        const int maxByteValue = 256;

        /// <summary>
        /// dataIn[0] is the escape, held in prev, so empty input throws. A byte equal to it enters
        /// the escape state; a following 0 emits the escape itself, and any other value is a count
        /// that the next byte is repeated by, read back through dataIn[i - 1].
        /// </summary>
        public byte[] DecompressData(byte[] dataIn)
        {
            List<byte> dataOut = new List<byte>();
            RunLengthState state = RunLengthState.Normal;

            byte prev = dataIn[0];

            for (int i = 1; i < dataIn.Length; i++)
            {
                byte b = dataIn[i];
                switch (state)
                {
                    case RunLengthState.Normal:
                        if (b == prev)
                            state = RunLengthState.EscapeValue;
                        else
                            dataOut.Add(b);
                        break;
                    case RunLengthState.EscapeValue:
                        if (b == 0)
                        {
                            dataOut.Add(prev);
                            state = RunLengthState.Normal;
                        }
                        else
                            state = RunLengthState.ByteValue;
                        break;
                    case RunLengthState.ByteValue:
                        byte length = dataIn[i - 1];
                        for (int j = 0; j < length; j++)
                            dataOut.Add(b);

                        state = RunLengthState.Normal;
                        break;
                }
            }
            return dataOut.ToArray();
        }

        /// <summary>
        /// Runs are capped at 255. Runs of four or more become escape, count, byte. Shorter runs
        /// emit one byte, with runLength reset to 1 so the next byte is examined again, and an
        /// escape byte is followed by 0. Example with escape E: AAAAAB gives E, E, 5, A, B.
        /// </summary>
        public byte[] CompressData(byte[] data)
        {
            byte escape = CalculateEscape(data);
            List<byte> compressedArray = new List<byte>() { escape };
            int length = data.Length;

            int runLength;
            int i = 0;

            for (; i < length; i += runLength)
            {
                byte b = data[i];

                runLength = 1;
                for (int j = i + 1; j < length; j++)
                {
                    if (b != data[j])
                    {
                        break;
                    }
                    runLength++;
                    if (runLength >= 0xFF)
                    {
                        break;
                    }
                }

                if (runLength > 3)
                {
                    compressedArray.Add(escape);
                    compressedArray.Add((byte)runLength);
                    compressedArray.Add(b);
                }
                else
                {
                    runLength = 1;
                    compressedArray.Add(b);

                    if (b == escape)
                        compressedArray.Add((byte)0);
                }
            }
            return compressedArray.ToArray();
        }

        /// <summary>
        /// Picks the least frequent byte value; the strict comparison keeps the lowest value on
        /// ties, so empty input gives 0.
        /// </summary>
        private byte CalculateEscape(byte[] data)
        {
            int[] array = new int[maxByteValue];

            int length = data.Length;

            for (int i = 0; i < length; i++)
            {
                array[data[i]]++;
            }


            byte byteValue = 0;

            int maxValue = array[0];
            for (int i = 1; i < maxByteValue; i++)
            {
                if (array[i] < maxValue)
                {
                    byteValue = (byte)i;
                    maxValue = array[i];
                }
            }

            return byteValue;
        }

    }
}
