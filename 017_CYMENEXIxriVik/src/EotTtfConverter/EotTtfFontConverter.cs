/*
 * Converts between an embedded-font (EOT) container and raw TrueType font bytes. ConvertToTtf
 * reads the EOT header field by field with a BinaryReader and moves past the blocks that depend on
 * the version. It then takes the payload, undoes the XOR step when that flag is set, and when the
 * compression flag is set rebuilds the font from three LZ-coded blocks through CTFParser.
 * ConvertToEot goes the other way: it reads OS/2, head and name values through SfntFont,
 * compresses the whole font, writes a version-three header and payload, and then writes the total
 * size back at offset zero. The two compression helpers share one container shape: a version byte,
 * three 24-bit fields, then three compressed blocks.
 */
namespace CYMENEX.IxriVik.EotTtfConverter
{
    #region EotTtfFontConverter

    internal class EotTtfFontConverter
    {
        /// <summary>
        /// Stored in the reserved ushort that follows fsType; ConvertToEot writes it there and
        /// ConvertToTtf checks it only through a debug assertion.
        /// </summary>
        const ushort EOTmagicNumber = 0x504C;
        /// <summary>
        /// Single-byte key applied to each payload byte when TTEMBED_XORENCRYPTDATA is set; XOR
        /// with the same key undoes itself.
        /// </summary>
        const byte XORKEY = 0x50;

        public EotTtfFontConverter()
        {
        }
        #region Version From MSDN
        /// <summary>
        /// The values rise with the version, so ConvertToTtf uses &gt; comparisons: any version
        /// above First carries a root string block, and any version above Second also carries the
        /// checksum, EUDC and signature block.
        /// </summary>
        enum EOTVersion
        {
            First = 0x10000,
            Second = 0x20001,
            Third = 0x20002

        }
        #endregion Version From MSDN

        #region Flags From MSDN
        /// <summary>
        /// Bit values for the fsType field, which both converters copy through as a raw ushort.
        /// </summary>
        enum FontEmbeddingLevels
        {
            InstallAbleEmbedding = 0x0000,
            RestrictedLicenseEmbedding = 0x0002,
            PreviewAndPrintEmbedding = 0x0004,
            EditableEmbedding = 0x0008,
            NoSubsetting = 0x0100,
            BitmapEmbeddingOnly = 0x0200
        }
        #endregion Flags From MSDN
        #region EmbeddingBlock from MSDN

        /// <summary>
        /// ConvertToTtf tests only TTEMBED_TTCOMPRESSED and TTEMBED_XORENCRYPTDATA, and
        /// ConvertToEot sets only TTEMBED_TTCOMPRESSED.
        /// </summary>
        enum ProcessingFlags
        {
            TTEMBED_SUBSET = 0x00000001,
            TTEMBED_TTCOMPRESSED = 0x00000004,
            TTEMBED_FAILIFVARIATIONSIMULATED = 0x00000010,
            TTMBED_EMBEDEUDC = 0x00000020,
            TTEMBED_VALIDATIONTESTS = 0x00000040,
            TTEMBED_WEBOBJECT = 0x00000080,
            TTEMBED_XORENCRYPTDATA = 0x10000000,
        }
        #endregion EmbeddingBlock
        #region EotToTtf
        /// <summary>
        /// Returns null instead of throwing: a truncated header, bad compressed offsets or a
        /// decoder failure all end in the catch. Each read advances the stream, so the reads must
        /// stay in stored order; dropping or reordering one shifts every later field. Most fields
        /// are read only to get past them.
        /// </summary>
        public byte[] ConvertToTtf(byte[] eotFontData)
        {
            try
            {
                System.IO.Stream dstStream = new System.IO.MemoryStream();
                dstStream.Write(eotFontData, 0, eotFontData.Length);
                dstStream.Seek(0, System.IO.SeekOrigin.Begin);
                // BinaryReader reads little-endian values, which is the byte order these header
                // fields are read in.
                System.IO.BinaryReader br = new System.IO.BinaryReader(dstStream);

                int eotSize = br.ReadInt32();
                // Governs how many payload bytes ReadBlock takes after the header.
                int fontDataSize = br.ReadInt32();
                EOTVersion eotVersion = (EOTVersion)br.ReadInt32();
                ProcessingFlags processingFlags = (ProcessingFlags)br.ReadInt32();


                // These flags decide the post-processing at the end, where XOR is undone before
                // decompression.
                bool compressedFont = (processingFlags & ProcessingFlags.TTEMBED_TTCOMPRESSED) != 0;
                bool xorEncrypted = (processingFlags & ProcessingFlags.TTEMBED_XORENCRYPTDATA) != 0;

                byte[] panose = br.ReadBytes(10);
                //Reserved
                byte charSet = br.ReadByte();
                byte italic = br.ReadByte();
                uint weight = br.ReadUInt32();
                //fsType
                ushort fsType = br.ReadUInt16();

                ushort reserved = br.ReadUInt16();
                System.Diagnostics.Debug.Assert(EOTmagicNumber == reserved);
                uint unicodeRange1 = br.ReadUInt32();
                uint unicodeRange2 = br.ReadUInt32();
                uint unicodeRange3 = br.ReadUInt32();
                uint unicodeRange4 = br.ReadUInt32();
                uint codePage1 = br.ReadUInt32();
                uint codePage2 = br.ReadUInt32();
                uint checkSumAdjustment = br.ReadUInt32();
                uint reserved1 = br.ReadUInt32();
                uint reserved2 = br.ReadUInt32();
                uint reserved3 = br.ReadUInt32();
                uint reserved4 = br.ReadUInt32();

                // Each name is a padding ushort, a byte-count ushort, then that many bytes; the
                // count is in bytes, not characters.
                ushort padding1 = br.ReadUInt16();
                ushort familyNameSize = br.ReadUInt16();
                byte[] familyName = br.ReadBytes(familyNameSize);

                ushort padding2 = br.ReadUInt16();
                ushort subFamilyNameSize = br.ReadUInt16();
                byte[] subFamilyName = br.ReadBytes(subFamilyNameSize);

                ushort padding3 = br.ReadUInt16();
                ushort versionNameSize = br.ReadUInt16();
                byte[] varsion = br.ReadBytes(versionNameSize);

                ushort padding4 = br.ReadUInt16();
                ushort fullFontNameSize = br.ReadUInt16();
                byte[] fullFontName = br.ReadBytes(fullFontNameSize);

                // Example: a file with version 0x20001 passes this test but not the next, so only
                // the root string block follows the full name.
                if (eotVersion > EOTVersion.First)
                {
                    ushort padding5 = br.ReadUInt16();
                    ushort rootStringSize = br.ReadUInt16();
                    byte[] rootString = br.ReadBytes(rootStringSize);
                }
                // Only version Third and later reach this block; the EUDC data size read here
                // decides how much ReadBlock skips before the payload.
                if (eotVersion > EOTVersion.Second)
                {
                    int rootStringChecksum = br.ReadInt32();
                    int eudcCodePage = br.ReadInt32();
                    ushort padding6 = br.ReadUInt16();
                    ushort signatureSize = br.ReadUInt16();
                    byte[] signature = br.ReadBytes(signatureSize);
                    int eudcFontSize = br.ReadInt32();
                    int sizeof_EUDCFONTDATA = br.ReadInt32();
                    byte[] eudcFontData = ReadBlock(br, sizeof_EUDCFONTDATA);
                }
                // The payload is the bytes left after the header, capped at fontDataSize.
                byte[] rawData = ReadBlock(br, fontDataSize);
                // XOR runs over fontDataSize bytes; if ReadBlock returned fewer, the index runs
                // past the array and the catch returns null.
                if (xorEncrypted) XORBufferData(rawData, fontDataSize);
                if (compressedFont)
                    rawData = DecompressBufferData(rawData);

                return rawData;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads at most the bytes left in the stream: with 100 bytes remaining and count 250, it
        /// reads 100. The cast runs only when remaining is below count, so the value fits in an
        /// int.
        /// </summary>
        static byte[] ReadBlock(System.IO.BinaryReader br, int count)
        {
            long remaining = br.BaseStream.Length - br.BaseStream.Position;
            return br.ReadBytes(count > remaining ? (int)remaining : count);
        }
        #endregion
        #region TtfToEot
        /// <summary>
        /// Builds the EOT in one MemoryStream: it skips the first four bytes, writes each header
        /// field in the order ConvertToTtf reads them, appends the compressed payload, then writes
        /// the final length at offset zero and copies the stream out. Unlike ConvertToTtf it has no
        /// catch, so parse or compression errors reach the caller.
        /// </summary>
        public byte[] ConvertToEot(byte[] ttfFontData)
        {
            CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntFont sfntFont = CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntFont.Parse(ttfFontData, 0);

            System.IO.Stream destStream = new System.IO.MemoryStream();
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(destStream);

            //Seek 4 bytes(EOTsize) and write it at the end
            bw.BaseStream.Seek(4, System.IO.SeekOrigin.Begin);

            // Compression runs before any header field is written because fontDataSize, which
            // comes next, is its length.
            byte[] compressedData = CompressBufferData(ttfFontData);
            int fontDataSize = compressedData.Length;
            bw.Write(fontDataSize);//FontDataSize

            // Third means the root string and version-three fields must follow the names, and
            // ConvertToTtf will read them.
            EOTVersion version = EOTVersion.Third;
            bw.Write((int)version);//version


            ProcessingFlags flags = ProcessingFlags.TTEMBED_TTCOMPRESSED;//still could be ProcessingFlags.TTEMBED_XORENCRYPTDATA
            bw.Write((int)flags);

            byte[] panose = sfntFont.OS2.Panose;//        Panose[ PANOSE_COUNT ]; // The PANOSE font classification number for this font

            // This zero byte lands where ConvertToTtf reads charSet.
            byte[] reserved = new byte[1];
            bw.Write(panose);
            bw.Write(reserved[0]);
            //charset
            int dummyresult;
            // The 0 or 1 from the OS/2 italic selection bit is written next, into the slot
            // ConvertToTtf reads as italic.
            if ((sfntFont.OS2.Selection & CYMENEX.Drawing.Internal.Fonts.Sfnt.FontSelection.Italic) == 0)
                dummyresult = 0;
            else
                dummyresult = 1;

            byte charSet = (byte)dummyresult;
            bw.Write(charSet);

            // WeightClass is widened here because the header stores weight as a 32-bit value.
            uint weight = sfntFont.OS2.WeightClass;//A 32-bit little-endian unsigned integer that represents the weight of the 
            bw.Write(weight);

            ushort fsType = (ushort)sfntFont.OS2.EmbeddingType;
            bw.Write(fsType);

            ushort reserved2 = EOTmagicNumber;
            bw.Write(reserved2);//Reserved

            uint unicodeRange1 = (uint)sfntFont.OS2.UnicodeRange1;
            bw.Write(unicodeRange1);//Unicode Range bit-mask

            uint unicodeRange2 = (uint)sfntFont.OS2.UnicodeRange2;
            bw.Write(unicodeRange2);//Unicode Range bit-mask

            uint unicodeRange3 = (uint)sfntFont.OS2.UnicodeRange3;
            bw.Write(unicodeRange3);//Unicode Range bit-mask

            uint unicodeRange4 = (uint)sfntFont.OS2.UnicodeRange4;
            bw.Write(unicodeRange4);//Unicode Range bit-mask

            uint codePage1 = (uint)sfntFont.OS2.CodePageRange1;
            bw.Write(codePage1);//CodePageRange1

            uint codePage2 = (uint)sfntFont.OS2.CodePageRange2;
            bw.Write(codePage2);//CodePageRange2

            uint checkSumAdjustment = sfntFont.Head.CheckSumAdjustment;
            bw.Write(checkSumAdjustment);//checkSumAdjustment

            uint reserved31 = 0;
            bw.Write(reserved31);
            uint reserved32 = 0;
            bw.Write(reserved32);
            uint reserved33 = 0;
            bw.Write(reserved33);
            uint reserved34 = 0;
            bw.Write(reserved34);

            ushort padding1 = 0x0000;
            bw.Write(padding1);

            // Names is indexed by position. Family, subfamily, version and full name are written
            // in the same order ConvertToTtf reads them, each as raw bytes after a ushort byte
            // count; a length over 65535 would be cut by the cast.
            byte[] familyName = sfntFont.Name.Names[1].Data;
            bw.Write((ushort)familyName.Length);
            bw.Write(familyName);

            ushort padding2 = 0x0000;
            bw.Write(padding2);

            byte[] subFamilyName = sfntFont.Name.Names[2].Data;
            bw.Write((ushort)subFamilyName.Length);
            bw.Write(subFamilyName);

            ushort padding3 = 0x0000;
            bw.Write(padding3);

            byte[] varsion = sfntFont.Name.Names[5].Data;
            bw.Write((ushort)varsion.Length);
            bw.Write(varsion);

            ushort padding4 = 0x0000;
            bw.Write(padding4);

            byte[] fullFontName = sfntFont.Name.Names[4].Data;
            bw.Write((ushort)fullFontName.Length);
            bw.Write(fullFontName);

            ushort padding5 = 0x0000;
            bw.Write(padding5);

            // A zero-length root string means no string bytes follow its size.
            ushort rootStringSize = 0x0000;
            bw.Write(rootStringSize);
            int rootStringChecksum = 0x50475342;
            bw.Write(rootStringChecksum);
            int eudcCodePage = 0x04E4;
            bw.Write(eudcCodePage);
            ushort padding6 = 0x0000;
            bw.Write(padding6);
            // Signature and EUDC data are both empty, so the compressed payload follows the last
            // size field directly.
            ushort signatureSize = 0x0000;
            bw.Write(signatureSize);
            int eudcFontSize = 0x00;
            bw.Write(eudcFontSize);
            int sizeof_EUDCFONTDATA = 0x00;
            bw.Write(sizeof_EUDCFONTDATA);

            bw.Write(compressedData);

            // The length includes the four size bytes themselves: a 200-byte header plus a
            // 5000-byte payload writes 5200.
            bw.BaseStream.Position = 0;
            bw.Write((int)bw.BaseStream.Length);

            //Read all from BaseStream
            bw.BaseStream.Position = 0;
            // Position was reset to 0 above, so the array is filled from the first byte of the
            // stream.
            byte[] dataOut = new byte[bw.BaseStream.Length];
            bw.BaseStream.Read(dataOut, 0, dataOut.Length);
            return dataOut;
        }
        #endregion
        #region Algo

        /// <summary>
        /// Works in place on the first dataSize bytes; the caller must pass a size no larger than
        /// the array.
        /// </summary>
        void XORBufferData(byte[] data, int dataSize)
        {
            for (int i = 0; i < dataSize; i++)
                data[i] = (byte)(data[i] ^ XORKEY);
        }
        #region Decompress
        /// <summary>
        /// Parses a 10-byte header (a version byte, the decompressed size and two block offsets,
        /// each 24-bit), checks that the offsets lie in order inside the array, and throws
        /// InvalidDataException if not. It decodes each of the three blocks with its own
        /// LZDecompression, using outLen as the copy window, and passes them to CTFParser.
        /// </summary>
        byte[] DecompressBufferData(byte[] data)
        {
            CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader dataStream = new CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamReader(data);

            // The version byte is read only to move past it.
            byte version = dataStream.ReadByte();
            /* Size of decompressed font. */
            int outLen = dataStream.Read24BitInt();

            /* Offsets to the second and third subpieces of data */
            int offsetToCode = dataStream.Read24BitInt();
            int offsetToEnd = dataStream.Read24BitInt();

            // Example: after the header Position is 10, so offsets 300 and 700 in a 1000-byte
            // array give blocks of 290, 400 and 300 bytes.
            if (offsetToCode < (int)dataStream.Position || offsetToEnd < offsetToCode || offsetToEnd > data.Length)
                throw new System.IO.InvalidDataException();

            /* Get size of the different chunks to be decompressed */
            int inputSizeCtf = offsetToCode - (int)dataStream.Position;
            int inputSizeCode = offsetToEnd - offsetToCode;
            int inputSizeData = data.Length - offsetToEnd;

            /* Extract data to decompress */
            byte[] inputBufferCtf = dataStream.ReadArray(inputSizeCtf);

            // Each block needs a fresh decoder because LZDecompression keeps its history and model
            // in instance fields.
            LZBase decoderInst1 = new LZDecompression(outLen);
            byte[] decodeCtf = decoderInst1.ProcessData(inputBufferCtf);

            byte[] inputBufferCode = dataStream.ReadArray(inputSizeCode);
            LZBase decoderInst2 = new LZDecompression(outLen);
            byte[] decodeCode = decoderInst2.ProcessData(inputBufferCode);

            /* Extract data portion of the font data */
            byte[] inputBufferData = dataStream.ReadArray(inputSizeData);
            LZBase decoderInst3 = new LZDecompression(outLen);
            byte[] decodeData = decoderInst3.ProcessData(inputBufferData);

            CTFParser ctfParserInst = new CTFParser();

            byte[] ttfByteArray = ctfParserInst.CtfToTtf(decodeCtf, decodeCode, decodeData);

            return ttfByteArray;
        }
        #endregion

        #region Compress

        /// <summary>
        /// TtfToCtf must run first: it returns the main buffer and fills the parser's Data and Code
        /// buffers read below. Each of the three buffers is LZ-compressed with the original font
        /// length as the copy window, and the results are written after a 10-byte header.
        /// </summary>
        byte[] CompressBufferData(byte[] data)
        {
            CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamWriter outCtf = new CYMENEX.Drawing.Internal.Fonts.Sfnt.SfntStreamWriter(new System.IO.MemoryStream());
            CTFParser ctfParser = new CTFParser();

            byte[] ctfBuffer = ctfParser.TtfToCtf(data);
            int outLen = data.Length;

            LZBase encoderInst1 = new LZCompression(outLen);
            byte[] encodedCtfBuffer = encoderInst1.ProcessData(ctfBuffer);

            LZBase encoderInst2 = new LZCompression(outLen);
            byte[] encodedDataBuffer = encoderInst2.ProcessData(ctfParser.Data);

            LZBase encoderInst3 = new LZCompression(outLen);
            byte[] encodedCodeBuffer = encoderInst3.ProcessData(ctfParser.Code);


            outCtf.WriteByte(0x03);
            outCtf.Write24BitInt(outLen);
            // 10 is the version byte plus three 24-bit fields, so the first block starts at offset
            // 10; a 400-byte first block puts the second block at 410.
            outCtf.Write24BitInt(10 + encodedCtfBuffer.Length);
            outCtf.Write24BitInt(10 + encodedCtfBuffer.Length + encodedDataBuffer.Length);
            outCtf.WriteArray(encodedCtfBuffer);
            outCtf.WriteArray(encodedDataBuffer);
            outCtf.WriteArray(encodedCodeBuffer);


            // The blocks are written in the same order as the offsets above.
            return outCtf.GetData();
        }
        #endregion
        #endregion
    }
    #endregion
}
