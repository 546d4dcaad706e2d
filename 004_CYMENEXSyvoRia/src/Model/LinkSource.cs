/*
 * Reads a file path and a range reference out of a link-source byte buffer. Parse only walks
 * buffers of at least 22 bytes whose bytes 20 and 21 are both 3. Any other buffer gets an info
 * with both properties null. Lengths are read through TryReadInt32 and text is sliced by
 * ExtractString. An out-of-range read returns whatever fields were already set.
 */
namespace CYMENEX.SyvoRia.Model
{
    using System;
    using System.Text;

    public struct ClipboardLinkParsedInfo
    {
        public string FilePath { get; set; }
        public string RangeReference { get; set; }
    }

    public static class ClipboardLinkSourceParser
    {
        public static ClipboardLinkParsedInfo Parse(byte[] linkSourceBytes)
        {
            ClipboardLinkParsedInfo output = new();

            if (linkSourceBytes.Length < 22)
                return output;

            bool isClsIdLocalFile = CheckClsIdIsLocalFilePath(linkSourceBytes);

            if (isClsIdLocalFile) {
                return ParseWithClsId2LocalFilePath(linkSourceBytes);
            }

            return output;
        }

        static ClipboardLinkParsedInfo ParseWithClsId2LocalFilePath(byte[] linkSourceBytes)
        {
            ClipboardLinkParsedInfo output = new();

            if (!TryReadInt32(linkSourceBytes, 38, out int itemNameLength))
                return output;

            // identifier + UnknownData + itemNameLength + itemName
            int oleLinkStructureStart = 42 + itemNameLength + 24;

            // With an itemNameLength of 10, the structure starts at 76. The path length is read
            // there, and the range block is located after the path.
            if (!TryReadInt32(linkSourceBytes, oleLinkStructureStart, out int filePathLength))
                return output;
            int rangeReferenceSizeAndFilePathSize = oleLinkStructureStart + 4 + filePathLength;

            if (filePathLength == 0)
            {
                output.FilePath = string.Empty;
            }
            else
            {
                // The path's own byte count is the value right after filePathLength, at offset 80
                // in the example. Its UTF-16 text starts six bytes further on, at offset 86.
                int fileLengthAndASCII = oleLinkStructureStart + 4;
                if (!TryReadInt32(linkSourceBytes, fileLengthAndASCII, out int UnicodeFilePathLength))
                    return output;

                var startIndex = fileLengthAndASCII + 2 + 4;

                // If the slice is out of range, FilePath becomes null but parsing still continues
                // on to the range reference.
                output.FilePath = ExtractString(linkSourceBytes, startIndex, UnicodeFilePathLength, Encoding.Unicode, false);
            }

            // This skips 22 bytes past the path. With a filePathLength of 20, the range size is
            // read at 122 and the ASCII text starts at 126, minus its trailing terminator byte.
            var startAt = rangeReferenceSizeAndFilePathSize + 16 + 6;

            if (!TryReadInt32(linkSourceBytes, startAt, out int rangeSizeWithNullTerminator))
                return output;
            int rangeSizeIncreseStartAt = startAt + 4;

            output.RangeReference = ExtractString(linkSourceBytes, rangeSizeIncreseStartAt, rangeSizeWithNullTerminator, Encoding.ASCII, true);

            return output;
        }

        static bool TryReadInt32(byte[] bytes, int offset, out int value)
        {
            // Comparing the offset against Length - 4, instead of adding 4 to it, avoids integer
            // overflow. Negative offsets produced by bad lengths are rejected as well.
            if (offset < 0 || offset > bytes.Length - 4)
            {
                value = 0;
                return false;
            }
            value = BitConverter.ToInt32(bytes, offset);
            return true;
        }

        static bool CheckClsIdIsLocalFilePath(byte[] linkSourceBytes)
        {
            return (linkSourceBytes[20] == 3
                && linkSourceBytes[21] == 3);
        }

        static string ExtractString(byte[] bytes, int start, int size, Encoding encoding, bool whithoutTerminatedNull)
        {
            int sizeNoTerminatedNull = size;
            if (whithoutTerminatedNull)
                sizeNoTerminatedNull = size - 1;

            // Negative sizes are rejected; a size of 0 with the terminator flag set becomes -1.
            // Any slice that runs past the end is also rejected, and this is checked without
            // computing start + size.
            if (sizeNoTerminatedNull < 0 || start < 0 || start > bytes.Length - sizeNoTerminatedNull)
                return null;

            byte[] arr = new byte[sizeNoTerminatedNull];
            Array.Copy(bytes, start, arr, 0, sizeNoTerminatedNull);

            return encoding.GetString(arr, 0, sizeNoTerminatedNull);
        }
    }
}
