/*
 * LZ-style encoder whose output is a bit stream of symbols from three LZBase encoders. Each
 * position becomes a literal byte, a DUP2/DUP4/DUP6 symbol repeating the byte 2, 4 or 6 back, or a
 * copy made of a length symbol and base-8 distance digits. ProcessData may first run-length encode
 * the input. It then copies the data behind preLoadSize bytes, writes a run-length flag and a
 * 24-bit length, and enters the preload area into the hash chains before encoding. Choices between
 * literals and copies compare costs that WriteSymbol returns when write is false, so those calls
 * only estimate and emit nothing.
 */
namespace CYMENEX.IxriVik.EotTtfConverter
{
    internal class LZCompression : LZBase
    {
        /// <summary>
        /// ConvertToEot's helper passes the original font length as this window.
        /// </summary>
        public LZCompression(int maxCopyDistance) : base(maxCopyDistance)
        {
        }

        BitWriter bitWriter;
        /// <summary>
        /// Indexed by (first byte &lt;&lt; 8) | second byte; each slot is a linked list of earlier
        /// positions where that byte pair starts, newest first because UpdateModel adds at the
        /// head.
        /// </summary>
        HashNode[] hashTable;
        /// <summary>
        /// End of real data in internalData: input length plus preLoadSize.
        /// </summary>
        int maxIndex;

        const int sizeofHashTable = 65536;
        /// <summary>
        /// Literal costs are summed exactly for at most this many bytes; longer matches are
        /// extrapolated from the average.
        /// </summary>
        const int maxCostacheLength = 32;

        /// <summary>
        /// The order is required: PrepairDataBeforeEncode creates bitWriter and internalData, and
        /// InitializeModel needs internalData.
        /// </summary>
        public override byte[] ProcessData(byte[] data)
        {
            PrepairDataBeforeEncode(data);
            InitializeModel();
            Encode();

            return bitWriter.GetData();
        }

        /// <summary>
        /// MakeCopyDecision already enters the current position in the model, so after a copy only
        /// the remaining length - 1 positions are added, leaving index one past the last byte
        /// covered.
        /// </summary>
        void Encode()
        {
            int index = preLoadSize;

            while (index < maxIndex)
            {
                int currentIndex = index;

                int bestDistance;

                int length = MakeCopyDecision(index++, out bestDistance);

                if (length > 0)
                {

                    int numDistRanges = GetNumberOfDistRanges(bestDistance);

                    EncodeLength(length, bestDistance, numDistRanges, true);
                    EncodeDistance(bestDistance, numDistRanges, true);

                    for (int i = 1; i < length; i++)
                        UpdateModel(index++);
                }
                else
                    SimpleWriteByte(currentIndex);
            }
        }

        /// <summary>
        /// Returns a copy length, or 0 to emit the byte at index on its own. The out variables
        /// receive Findmatch's outputs by position, so bestLength holds the distance and
        /// prevCopyCost the gain; bestDistance is set from bestLength.
        /// </summary>
        int MakeCopyDecision(int index, out int bestDistance)
        {
            bestDistance = 0;
            int startingIndex = index;

            int bestLength;
            int prevCopyCost;
            int prevCostPerLength;

            int length = Findmatch(index, out bestLength, out prevCopyCost, out prevCostPerLength);

            UpdateModel(index++);

            // Only when a gaining match exists, three checks may override it: a better copy
            // starting at the next index, shortening by one so the following match is longer, and
            // replacing a 2-byte copy with DUP2.
            if (prevCopyCost > 0)
            {
                if (IsBetterCopyFromNextIndex(index, startingIndex, prevCopyCost, prevCostPerLength))
                    return 0;

                int symbolCost;
                // Literal cost of the current byte, used by the DUP2 comparison below.
                symbolCost = symEncoder.WriteSymbol(bitWriter, internalData[startingIndex], false);

                if (length > 3 && ShouldDecreaseLengthByOneUnit(length, bestLength, startingIndex, prevCostPerLength))
                {
                    length--;
                    // Distance is measured from the end of the copy, so one byte shorter means one
                    // more in distance and the same source: a gap of 10 with length 4 gives 7, and
                    // with length 3 gives 8.
                    bestLength++;
                }

                length = ResetLengthIfDupIsBetterThanCopy(length, startingIndex, symbolCost, prevCostPerLength);
            }

            bestDistance = bestLength;
            return length;
        }

        /// <summary>
        /// Compares average cost per byte of two plans: copy len1 bytes and then the match found
        /// after them, or copy len1 - 1 bytes and then the match found one byte earlier. Findmatch
        /// returns the match length, and its out values fill dist, len and costPerByte by position.
        /// </summary>
        private bool ShouldDecreaseLengthByOneUnit(int len1, int dist1, int currentIndex, int costPerByte1)
        {
            int dist, len, costPerByte;

            int res = Findmatch(currentIndex + len1, out dist, out len, out costPerByte);
            if (res >= 2)
            {
                int len2, dist2, costPerByte2;

                int res2 = Findmatch(currentIndex + len1 - 1, out dist2, out len2, out costPerByte2);
                if (res2 > res && costPerByte2 < costPerByte)
                {
                    int numDistRanges = GetNumberOfDistRanges(dist1 + 1);
                    int costLen = EncodeLength(len1 - 1, dist1 + 1, numDistRanges, false);
                    int costDist = EncodeDistance(dist1 + 1, numDistRanges, false);
                    int costTotal2 = costLen + costDist;
                    costTotal2 += costPerByte2 * res2;

                    int costTotal1 = costPerByte1 * len1;
                    costTotal1 += costPerByte * res;

                    // Integer averages: plan one costs 100 over 10 bytes (10) and plan two 90 over
                    // 10 bytes (9), so 10 > 9 returns true.
                    if (costTotal1 / (len1 + res) > costTotal2 / (len1 - 1 + res2))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The out values fill length1, distance1 and symbolCost1 with distance, gain and cost per
        /// byte, and res is the match length. It returns true when the next copy gains at least as
        /// much and a literal plus that copy averages less per byte: per-byte cost 12 against (10 *
        /// 5 + 20) / 6 = 11 gives true.
        /// </summary>
        bool IsBetterCopyFromNextIndex(int index, int currentIndex, int previousGain, int previousCostPerByte)
        {
            int length1, distance1, symbolCost1;

            int res = Findmatch(index, out length1, out distance1, out symbolCost1);

            int symbolCost = symEncoder.WriteSymbol(bitWriter, internalData[currentIndex], false);

            if (distance1 >= previousGain && previousCostPerByte > (symbolCost1 * res + symbolCost) / (res + 1))
                return true;

            return false;
        }

        /// <summary>
        /// Applies only to 2-byte copies. The first branch compares DUP2 for the current byte plus
        /// a literal for the next. The second compares a literal now plus DUP2 for the next byte,
        /// whose value equals the byte two before it. Returning 0 makes Encode emit a single byte.
        /// </summary>
        int ResetLengthIfDupIsBetterThanCopy(int length, int currentIndex, int symbolCost, int costPerByte)
        {
            if (length == 2)
            {
                if (currentIndex >= 2 && internalData[currentIndex] == internalData[currentIndex - 2])
                {
                    int cost2 = symEncoder.WriteSymbol(bitWriter, DUP2, false);

                    if (costPerByte * 2 > cost2 + symEncoder.WriteSymbol(bitWriter, internalData[currentIndex + 1], false))
                    {
                        length = 0;
                    }
                }
                else if (currentIndex >= 1 && currentIndex + 1 < maxIndex
                    && internalData[currentIndex + 1] == internalData[currentIndex - 1])
                {
                    int cost2 = symEncoder.WriteSymbol(bitWriter, DUP2, false);

                    if (costPerByte * 2 > symbolCost + cost2)
                    {
                        length = 0;
                    }
                }
            }
            return length;
        }

        /// <summary>
        /// Stores length - 2, and one less again when distance reaches max2ByteDist; the decoder
        /// adds both back. The value is cut into 2-bit groups. The first group goes into a symbol
        /// at or above 256, and the others go through lenEncoder. Returns the summed cost, emitting
        /// bits only when write is true.
        /// </summary>
        int EncodeLength(int length, int distance, int numDistRanges, bool write)
        {
            length -= 2;

            if (distance >= max2ByteDist) length--;

            int bitsUsed = AHuffman.GetBitsUsed(length);
            int tmp = bitsUsed % 2;
            // Rounds the bit count up to even: 3 becomes 4 and 4 stays 4, so the first mask for 3
            // bits is 8.
            int bitsToWrite = tmp == 0 ? bitsUsed : bitsUsed + (2 - tmp);

            int mask = 1 << (bitsToWrite - 1);

            // Adding 256 keeps copy symbols apart from literals, and (numDistRanges - 1) * 8
            // stores the digit count above the 3-bit group: 2 ranges with group 5 give 269.
            int val = CalculateSymbol(length, bitsUsed, ref mask) | 256 | (numDistRanges - 1) * 8;
            int result = symEncoder.WriteSymbol(bitWriter, val, write);

            for (int i = bitsUsed - 2; i >= 1; i -= 2)
            {
                val = CalculateSymbol(length, i, ref mask);
                result += lenEncoder.WriteSymbol(bitWriter, val, write);
            }
            return result;
        }

        /// <summary>
        /// Returns 3 bits: bit 2 is set when more groups follow (bitsUsed &gt; 2), and bits 1 and 0
        /// are the length bits at mask and mask &gt;&gt; 1; mask then moves down two. Example:
        /// length 5 with mask 8 and bitsUsed 3 gives 5 (flag plus 01), then with bitsUsed 1 gives
        /// 1.
        /// </summary>
        int CalculateSymbol(int length, int bitsUsed, ref int mask)
        {
            int val = (bitsUsed > 2) ? 2 : 0;

            if ((length & mask) != 0) val |= 1;
            mask >>= 1;
            val <<= 1;

            if ((length & mask) != 0) val |= 1;
            mask >>= 1;
            return val;
        }

        /// <summary>
        /// Writes distance - 1 as distRanges base-8 digits, most significant first: distance 20
        /// gives 19, written with 2 ranges as digits 2 and 3.
        /// </summary>
        int EncodeDistance(int value, int distRanges, bool write)
        {
            value--;
            int result = 0;
            for (int i = (distRanges - 1) * 3; i >= 0; i -= 3)
                result += distEncoder.WriteSymbol(bitWriter, (value >> i) & 7, write);

            return result;
        }

        /// <summary>
        /// Returns the best match length, or 0, with distance, gain (literal cost minus copy cost)
        /// and copy cost per byte. It needs at least two bytes left, looks at no more than 10 chain
        /// nodes, and stops at maxCopyDistance.
        /// </summary>
        int Findmatch(int currentIndex, out int bestDistance, out int bestGain, out int costPerByte)
        {
            bestDistance = 0;
            bestGain = 0;
            int bestCopyCost = 0;
            int bestLength = 0;

            int[] literalCostCache = new int[maxCostacheLength + 1];
            int maxComputedLength = 0;

            int maxLength = maxIndex - currentIndex;

            if (1 < maxLength)
            {
                int index = internalData[currentIndex];

                index <<= 8;

                // Same two-byte key that UpdateModel builds, so the chain holds positions starting
                // with these two bytes.
                index |= internalData[currentIndex + 1];

                int hNodeIndex = 0;
                HashNode hNode;
                for (hNode = hashTable[index]; hNode != null; hNode = hNode.next)
                {
                    int nodeIndex = hNode.index;
                    int distance = currentIndex - nodeIndex;


                    // Chains are newest first, so once one node is too far, all later nodes are
                    // farther still.
                    if ((++hNodeIndex) > 10 || distance > maxCopyDistance)
                    {
                        break;
                    }

                    // Capping the length at the gap keeps the copy source before the bytes being
                    // copied.
                    int currentMaxLength = (maxLength < distance) ? maxLength : distance;

                    // The hash key already matched the first two bytes, so comparison starts two
                    // bytes in.
                    int length = CalculateLength(nodeIndex + 2, currentMaxLength, currentIndex);

                    // Rebased to the end of the copy: a gap of 10 with length 4 gives 7, and
                    // CopyItem recovers the source as position - 7 - 4 + 1 = position - 10.
                    distance = distance - length + 1;

                    if (!ShouldUseThisMatch(length, distance, currentMaxLength, bestDistance, bestLength))
                        continue;

                    int currentLengthCost = CalculateCurrentLengthCost(length, currentIndex, ref maxComputedLength, ref literalCostCache);

                    bestGain = CalculateBestGain(currentLengthCost, length, distance, bestGain, ref bestLength, ref bestDistance, ref bestCopyCost);
                }
            }

            // Integer division: a copy cost of 50 over length 4 gives 12.
            costPerByte = (bestLength != 0) ? bestCopyCost / bestLength : 0;
            return bestLength;
        }

        /// <summary>
        /// Updates the best match only when this one gains strictly more. It first tests the length
        /// cost with numDistRanges &lt;&lt; 16 in place of the distance cost, so the exact distance
        /// cost is computed only when that test passes.
        /// </summary>
        private int CalculateBestGain(
            int literalCost, int length, int distance, int bestGain,
            ref int bestLength, ref int bestDistance, ref int bestCopyCost)
        {
            if (literalCost > bestGain)
            {
                int numDistRanges = GetNumberOfDistRanges(distance);

                int copyCost = EncodeLength(length, distance, numDistRanges, false);

                if (literalCost - copyCost - (numDistRanges << 16) > bestGain)
                {
                    copyCost += EncodeDistance(distance, numDistRanges, false);

                    int costComparison = literalCost - copyCost;

                    if (costComparison > bestGain)
                    {
                        bestGain = costComparison;
                        bestLength = length;
                        bestDistance = distance;
                        bestCopyCost = copyCost;
                    }

                }
            }
            return bestGain;
        }

        /// <summary>
        /// literalCostCache[k] holds the literal cost of the first k bytes from currentIndex,
        /// extended only as far as a match needs, up to 32. Longer lengths add the average of those
        /// 32: a cost of 320 at length 40 gives 320 + 10 * 8 = 400.
        /// </summary>
        int CalculateCurrentLengthCost(int length, int currentIndex, ref int maxComputedLength, ref int[] literalCostCache)
        {
            int literalCost;

            if (length > maxComputedLength)
            {
                int maxSymbolCacheLength = (length > maxCostacheLength) ? maxCostacheLength : length;

                for (int i = maxComputedLength; i < maxSymbolCacheLength; i++)
                    literalCostCache[i + 1] = literalCostCache[i] + symEncoder.WriteSymbol(bitWriter, internalData[currentIndex + i], false);

                maxComputedLength = maxSymbolCacheLength;
                if (length > maxCostacheLength)
                {
                    literalCost = literalCostCache[maxCostacheLength];
                    literalCost += literalCost / maxCostacheLength * (length - maxCostacheLength);
                }
                else
                    literalCost = literalCostCache[length];
            }
            else
                literalCost = literalCostCache[length];
            return literalCost;
        }

        /// <summary>
        /// Rejects matches that cannot be coded: fewer than two bytes possible, distance over
        /// distMax, or a 2-byte copy at max2ByteDist or beyond, whose stored length would go below
        /// zero. A candidate no longer than the best but farther is dropped if two or more bytes
        /// shorter, if shorter and over 8 times farther, or if over 16 times farther.
        /// </summary>
        bool ShouldUseThisMatch(int length, int distance, int maxLength, int bestDistance, int bestLength)
        {
            if (maxLength < 2)
                return false;
            else if (distance > distMax)
                return false;
            else if (length == 2 && distance >= max2ByteDist)
                return false;
            else
            {
                if (length <= bestLength && distance > bestDistance)
                {
                    if (length <= bestLength - 2)
                        return false;
                    if (distance > (bestDistance << 3))
                    {
                        if (length < bestLength)
                            return false;
                        if (distance > (bestDistance << 4))
                            return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Counts matching bytes from offset 2 up to maxLength; the result is never below 2.
        /// </summary>
        int CalculateLength(int hNodeIndex, int maxLength, int currentIndex)
        {
            int currentLength = 2;
            for (; currentLength < maxLength && internalData[hNodeIndex] == internalData[currentIndex + currentLength]; hNodeIndex++)
            {
                currentLength++;
            }
            return currentLength;
        }
        /// <summary>
        /// Number of 3-bit distance digits: AHuffman.GetBitsUsed of distance - 1, divided by 3 and
        /// rounded up.
        /// </summary>
        internal static int GetNumberOfDistRanges(int distance) { return (AHuffman.GetBitsUsed(distance - 1) + (3 - 1)) / 3; }

        /// <summary>
        /// Tries DUP2, then DUP4, then DUP6, then a literal; the guards keep indexes inside
        /// internalData, which includes the preload.
        /// </summary>
        void SimpleWriteByte(int currentIndex)
        {
            byte b = internalData[currentIndex];
            if (currentIndex >= 2 && b == internalData[currentIndex - 2])
                symEncoder.WriteSymbol(bitWriter, DUP2, true);
            else if (currentIndex >= 4 && b == internalData[currentIndex - 4])
                symEncoder.WriteSymbol(bitWriter, DUP4, true);
            else if (currentIndex >= 6 && b == internalData[currentIndex - 6])
                symEncoder.WriteSymbol(bitWriter, DUP6, true);
            else
                symEncoder.WriteSymbol(bitWriter, internalData[currentIndex], true);
        }

        /// <summary>
        /// Entering the preload positions lets the first real bytes match against the preload area.
        /// </summary>
        protected override void InitializeModel()
        {
            base.InitializeModel();

            hashTable = new HashNode[sizeofHashTable];

            for (int i = 0; i < preLoadSize; i++)
                UpdateModel(i);
        }
        /// <summary>
        /// Adds position index - 1, keyed by the bytes at index - 1 and index, at the head of its
        /// chain; index 0 has no byte before it and is skipped.
        /// </summary>
        void UpdateModel(int index)
        {
            if (index > 0)
            {
                HashNode node = new HashNode();

                byte value1 = internalData[index];
                byte value0 = internalData[index - 1];
                int hashIndex = (value0 << 8) | value1;
                node.index = index - 1;
                node.next = hashTable[hashIndex];
                hashTable[hashIndex] = node;
            }
        }
        /// <summary>
        /// Order matters: the run-length choice sets usingRunLength before WriteLengthData writes
        /// it, and the length written is the length after run-length coding.
        /// </summary>
        void PrepairDataBeforeEncode(byte[] dataIn)
        {
            dataIn = TryToCompressDuplicateDataIntoRuns(dataIn);

            FillInputData(dataIn);

            maxIndex = dataIn.Length + preLoadSize;

            WriteLengthData(dataIn.Length);

            InitializeEncoders(dataIn.Length);
        }
        byte[] TryToCompressDuplicateDataIntoRuns(byte[] dataIn)
        {
            runLengthCompression = new RunLengthCompressor();
            byte[] runLengthData = runLengthCompression.CompressData(dataIn);

            // Run-length output is kept only below three quarters of the input: 1000 bytes must
            // shrink below 750.
            if (runLengthData.Length < dataIn.Length * 3 / 4)
            {
                usingRunLength = true;
                return runLengthData;
            }
            else
                return dataIn;
        }
        void WriteLengthData(int length)
        {
            bitWriter = new BitWriter();
            bitWriter.WriteBit(usingRunLength);
            // One flag bit then a 24-bit length, which LZDecompression.ReadLengthData reads back
            // in the same order.
            bitWriter.WriteValue(length, 24);
        }
        void FillInputData(byte[] dataIn)
        {
            // Real data starts at preLoadSize, and every encoder index includes this offset.
            internalData = new byte[dataIn.Length + preLoadSize];

            for (int i = preLoadSize; i < internalData.Length; i++)
                internalData[i] = dataIn[i - preLoadSize];

        }
    }
}
